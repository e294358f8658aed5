/*
 * Declares a modal query dialog holding an ID box, help boxes for owner, sales and state, paired
 * B/E text boxes for earnest, total money and several dates, a box for ShouGoodsMan, labels, and
 * query OK and cancel buttons. Only the Load handler is wired, and its body is empty, so nothing
 * in this class reads or fills the controls.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
// Out torreto Library namespace
using torreto;
using torreto.IxveTia;
using torreto.IxveTia.Web;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.Bill
{
	/// <summary>
	/// Derives from TORRETOModalPage rather than the TORRETOListPage used by FB_BillMRP.
	/// </summary>
	public class FB_BillQuery : TORRETOModalPage
	{
		protected TORRETOButtonQueryOk       TORRETOButtonQueryOk1;
		protected TORRETOButtonQueryCancel   TORRETOButtonQueryCancel1;
		protected TORRETOLabel               TORRETOLabel1;
		protected TORRETOTextBox             tb_ID;
		protected TORRETOLabel               TORRETOLabel2;
		protected TORRETOLabel               TORRETOLabel4;
		/// <summary>
		/// TORRETOTextBoxHelp is used for owner, sales and state, unlike the plain TORRETOTextBox
		/// fields.
		/// </summary>
		protected TORRETOTextBoxHelp         tb_Owner;
		protected TORRETOLabel               lb_Bdt;
		protected TORRETOLabel               lb_Edt;
		protected TORRETOTextBoxHelp         tb_Sales;
		protected TORRETOLabel               TORRETOLabel3;
		protected TORRETOLabel               TORRETOLabel5;
		protected TORRETOLabel               TORRETOLabel6;
		protected TORRETOLabel               TORRETOLabel7;
		protected TORRETOLabel               TORRETOLabel8;
		protected TORRETOLabel               TORRETOLabel9;
		protected TORRETOLabel               TORRETOLabel10;
		protected TORRETOLabel               TORRETOLabel11;
		protected TORRETOLabel               TORRETOLabel12;
		protected TORRETOLabel               TORRETOLabel13;
		protected TORRETOLabel               TORRETOLabel14;
		protected TORRETOLabel               TORRETOLabel15;
		protected TORRETOLabel               TORRETOLabel16;
		protected TORRETOLabel               TORRETOLabel17;
		/// <summary>
		/// Each B/E pair names the same item, as tb_BEarnest and tb_EEarnest do; this class sets no
		/// rule tying their values together.
		/// </summary>
		protected TORRETOTextBox             tb_BEarnest;
		protected TORRETOTextBox             tb_EEarnest;
		protected TORRETOTextBox             tb_BTotalMoney;
		protected TORRETOTextBox             tb_ETotalMoney;
		protected TORRETOTextBoxHelp         tb_State;
		protected TORRETOTextBox             tb_BPrePayDate;
		protected TORRETOTextBox             tb_EPrePayDate;
		protected TORRETOTextBox             tb_BPreShouGoodsDate;
		protected TORRETOTextBox             tb_EPreShouGoodsDate;
		protected TORRETOTextBox             tb_BFaGoodsDate;
		protected TORRETOTextBox             tb_EFaGoodsDate;
		protected TORRETOTextBox             tb_BShouGoodsDate;
		protected TORRETOTextBox             tb_EShouGoodsDate;
		protected TORRETOTextBox             tb_BPayDate;
		protected TORRETOTextBox             tb_EPayDate;
		protected TORRETOTextBox             tb_ShouGoodsMan;

		#region "页面装入及初始化 OnInit()"
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region "Web 窗体设计器生成的代码"
		protected override void OnInit(EventArgs e)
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
