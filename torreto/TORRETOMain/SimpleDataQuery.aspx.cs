/*
 * Declares the controls of a modal query form for simple data records, with fields for ID, name,
 * default flag and owner plus OK and Cancel buttons. Page_Load is empty, so this class adds no
 * server-side behaviour beyond wiring the Load event.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.TORRETOMain
{
	/// <summary>
	///		SimpleDataQuery 的摘要说明。
	/// </summary>
	public class SimpleDataQuery : TORRETOModalPage
    {
        // 控件变量定义
        protected TORRETOLabel lb_Name;
        protected TORRETOTextBox tb_ID;
        protected TORRETOTextBox tb_Name;
        /// <summary>
        /// Holds the default-flag choice. Unlike the module list in SimpleTypeQuery, nothing in
        /// this class fills it.
        /// </summary>
        protected TORRETOComboBox ddl_DefaultFlag;
        protected TORRETOLabel lb_DefaultFlag;
        protected TORRETOTextBoxHelp tb_Owner;
        protected TORRETOLabel lb_Owner;
        protected TORRETOButtonQueryOk TORRETOButtonQueryOk1;
        protected TORRETOButtonQueryCancel TORRETOButtonQueryCancel1;
        protected TORRETOLabel lb_ID;

        /// <summary>
        /// 页面初始化
        /// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form 设计器生成的代码
        override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
    }
}
