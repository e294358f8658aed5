using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using torreto.IxveTia;
using torreto.IxveTia.Web.UI;
using torreto.Material;

namespace torreto.Material
{
	/// <summary>
	/// FM_OriginalQuery 的摘要说明。
	/// </summary>
	public class FM_OriginalQuery : TORRETOModalPage
	{
		/// <summary>
		/// 物料编码输入框
		/// </summary>
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ID;
		/// <summary>
		/// 物料名称输入框
		/// </summary>
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Name;
		/// <summary>
		/// 物料责任人
		/// </summary>
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_Owner;

		/// <summary>
		/// 物料属性
		/// </summary>
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_StatType;

		#region ---页面关联文件定义----
		//界面文件
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQueryOk TORRETOButtonQueryOk1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel TORRETOLabel1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel TORRETOLabel2;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox TORRETOComboBox1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel TORRETOLabel3;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel TORRETOLabel4;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp TORRETOTextBoxHelp1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQueryCancel TORRETOButtonQueryCancel1;	
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{   
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
