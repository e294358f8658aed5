/*
 * Declares the server controls of a modal query page for current stock. Its only logic is wiring
 * an empty Page_Load in InitializeComponent, so this class processes none of the declared inputs.
 */
using System;
using torreto.IxveTia.Web.UI;

namespace torreto.Stock
{
	/// <summary>
	/// Summary description for FS_NowStockQuery.
	/// </summary>
	public class FS_NowStockQuery : torreto.IxveTia.Web.UI.TORRETOModalPage
	{
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQueryOk TORRETOButtonQueryOk1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQueryCancel TORRETOButtonQueryCancel1;

		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel TORRETOLabel2;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel TORRETOLabel4;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_Owner;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_OMID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_OMID_Help;

		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel TORRETOLabel8;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent has to run before base.OnInit so the Load handler is attached in
		/// time.
		/// </summary>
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
