namespace torreto.RaldeDex
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


	/// <summary>
	/// 错误页。
	/// 所有的出错页以该页为基础进行制作
	/// 该页面在整个产品中为统一的错误处理页面
	/// 所有的错误处理都通过该页面进行
	/// </summary>
	public class ErrorPage : torreto.IxveTia.Web.UI.TORRETOPage
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl ErrorMessage;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;

		
		private void Page_Load(object sender, System.EventArgs e)
		{			
			string	szErrorID	= string.Empty;
			string	szErrorText	= string.Empty;


			szErrorID = this.GetParam("asErrorID");
			szErrorText = this.GetParam("asErrorText");

			if(string.Empty != szErrorText)
			{
				this.ErrorMessage.InnerText = szErrorText;
				return;
			}

			if("0001" == szErrorID)
			{
				this.ErrorMessage.InnerHtml = "系统错误，请联系软件供应商获得技术支持";
			}
		}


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
			// 此页错误页不需要右框架
			//
			this.IsNeedRightControl = false;


			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
