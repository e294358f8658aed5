/*
 * Declares the controls of a modal query form for out-stock records, with fields for ID, owner,
 * OMID, out employee and two out dates. The code-behind holds no logic, so any filter built from
 * these fields is not assembled here.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto.IxveTia;
using torreto.IxveTia.Web;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.Stock
{
	/// <summary>
	/// FS_OutStockQuery 的摘要说明。
	/// </summary>
	public class FS_OutStockQuery : TORRETOModalPage 
	{
		protected TORRETOButtonQueryOk TORRETOButtonQueryOk1;
		protected TORRETOButtonQueryCancel TORRETOButtonQueryCancel1;

		protected TORRETOLabel TORRETOLabel1;
		protected TORRETOTextBox tb_ID;
		protected TORRETOLabel TORRETOLabel2;
		protected TORRETOLabel TORRETOLabel4;
		protected TORRETOTextBoxHelp tb_Owner;
		protected TORRETOLabel TORRETOLabel5;
		protected TORRETOLabel TORRETOLabel6;
		protected TORRETOTextBox tb_OMID;
		protected TORRETOLabel TORRETOLabel7;
		protected TORRETOTextBoxHelp tb_OMID_Help;
		protected TORRETOTextBoxHelp tb_OutEmployeeID;
		protected TORRETOTextBox tb_BOutDate;
		protected TORRETOTextBox tb_EOutDate;
		protected TORRETOLabel TORRETOLabel8;

		#region constructure
		#endregion
		
		/// <summary>
		/// Left empty; the page has no server-side work on load or postback.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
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
