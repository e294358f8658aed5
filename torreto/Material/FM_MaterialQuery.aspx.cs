/*
 * Declares the controls of a modal query form: ID, name, type and owner inputs plus OK and cancel
 * buttons. The server side wires only an empty Page_Load, so nothing here reads the inputs or
 * builds a filter.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using  torreto.IxveTia;
using torreto.IxveTia.Web.UI;

namespace torreto.Material
{
	/// <summary>
	/// 材料多条件查询界面
	/// </summary>
	public class FM_MaterialQuery : TORRETOModalPage
	{
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQueryOk TORRETOButtonQueryOk1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQueryCancel TORRETOButtonQueryCancel1;
		//区域“查询条件输入区” 
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel TORRETOLabel1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel TORRETOLabel2;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Name;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel TORRETOLabel3;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel TORRETOLabel4;
		/// <summary>
		/// Type and owner use the help textbox, which the edit page's parent field uses to keep a
		/// Code next to its Text.
		/// </summary>
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_Type;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_Owner;

		private void Page_Load(object sender, System.EventArgs e)
		{
		
		}

		#region Web 窗体设计器生成的代码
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
