/*
 * Modal query dialog for rights, with ID, name, module and memo fields. Page_Load creates a
 * COperatorOperate and fills the module drop-down from the "module" simple data, the same type
 * RightSet uses to show module names.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;
using torreto.IxveTia;

namespace torreto.TORRETOMain
{
	/// <summary>
	/// RightSetQuery 的摘要说明。
	/// </summary>
	public class RightSetQuery : TORRETOModalPage
	{
		protected TORRETOButtonQueryOk TORRETOButtonQueryOk1;
		protected TORRETOLabel TORRETOLabel1;
		protected TORRETOLabel TORRETOLabel2;
		protected TORRETOLabel TORRETOLabel3;
		protected TORRETOLabel TORRETOLabel4;
		protected TORRETOTextBox tb_ID;
		protected TORRETOTextBox tb_Name;
		protected TORRETOComboBox ddl_Module;
		protected TORRETOTextBox tb_Memo;
		protected TORRETOButtonQueryCancel TORRETOButtonQueryCancel1;

		private COperatorOperate	OperatorOperate=null;
	
		/// <summary>
		/// There is no IsPostBack check here, so the drop-down is filled again on every request,
		/// postbacks included.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{ 
			//-------初始化操作员操作类-----------------
			OperatorOperate=new COperatorOperate(this.ConnectString,this.ConnectType,this.DbmsType);
			//-------将类型数据绑定到下拉框中-----------
			this.OperatorOperate.SetSimpleDataToComboBox("module",this.ddl_Module);			
		}

		#region Web 窗体设计器生成的代码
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
