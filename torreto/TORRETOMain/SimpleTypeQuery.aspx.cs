/*
 * Modal query form for simple types, with fields for type ID, name, module, owner and default
 * flag. Page_Load creates the CSimpleTypeOperate object and fills the module combo box from the
 * "module" simple data category on every request, postbacks included.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using torreto.IxveTia;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.TORRETOMain
{
	/// <summary>
	///		SimpleTypeQuery 的摘要说明。
	/// </summary>
	public class SimpleTypeQuery : TORRETOModalPage
    {
        // 自定义操作类
        private CSimpleTypeOperate SimpleTypeOperate;

        // 控件变量定义
        protected TORRETOLabel lb_TypeID;
        protected TORRETOTextBox tb_TypeID;
        protected TORRETOLabel lb_Name;
        protected TORRETOTextBox tb_Name;
        protected TORRETOLabel lb_Module;
        /// <summary>
        /// Filled in Page_Load from the same module category that SimpleTypeList translates for
        /// display.
        /// </summary>
        protected TORRETOComboBox ddl_Module;
        protected TORRETOLabel lb_Owner;
        protected TORRETOButtonQueryOk TORRETOButtonQueryOk1;
        protected TORRETOTextBoxHelp tb_Owner;
        protected TORRETOLabel lb_DefaultFlag;
        /// <summary>
        /// Holds the default-flag choice. Nothing in this class fills it.
        /// </summary>
        protected TORRETOComboBox ddl_DefaultFlag;
        protected TORRETOButtonQueryCancel TORRETOButtonQueryCancel1;

        /// <summary>
        /// 页面初始化
        /// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            // 初始化数据操作类
            SimpleTypeOperate = new CSimpleTypeOperate (ConnectString, ConnectType, DbmsType);

            // 模块分类下拉框
            SimpleTypeOperate.SetSimpleDataToComboBox("module",  ddl_Module);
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
