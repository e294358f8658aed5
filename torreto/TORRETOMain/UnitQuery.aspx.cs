/*
 * Backs the modal query page for units. Fields for ID, name, owner, base unit and the base-unit
 * choice are declared to match the page's controls, but no code here reads them. The only wiring
 * is an empty Page_Load.
 */
namespace torreto.TORRETOMain
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using torreto.IxveTia;
	using torreto.IxveTia.Data;
	using torreto.IxveTia.Web.UI;
	using torreto.IxveTia.Web.UI.WebControl;

	public class UnitQuery : torreto.IxveTia.Web.UI.TORRETOModalPage
	{
		#region 定义Web服务控件变量
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Name;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Name;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Owner;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQueryOk TORRETOButtonQueryOk1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQueryCancel TORRETOButtonQueryCancel1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_Owner;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_IsBaseUnit;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_BaseUnit;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_BaseUnit;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_IsBaseUnit;
		#endregion
		#region Web 窗体设计器生成的代码
        #region Web 窗体页面加载控制
        private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
		}
		  /// <summary>
		  /// The Load handler is attached before base.OnInit so that it is in place before Load is
		  /// raised.
		  /// </summary>
		  protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 表单设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
		///<summary>
		///设计器支持所需的方法 - 不要使用代码编辑器修改
		///此方法的内容。
		///</summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
        #endregion
    }
}
