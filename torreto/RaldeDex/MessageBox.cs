namespace torreto.RaldeDex
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


	/// <summary>
	/// 此页不用
	/// </summary>
	public class MessageBox : torreto.IxveTia.Web.UI.TORRETOPage
	{
		protected System.Web.UI.WebControls.TextBox messagetext;

		
		private void Page_Load(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler and IsNeedRightControl
		/// are set before base initialisation and the Load event.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			//
			// 此页不需要右框架
			//
			this.IsNeedRightControl = false;


			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
