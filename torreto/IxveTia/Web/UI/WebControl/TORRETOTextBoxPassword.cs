/*
 * Password-mode text box that keeps the base TextBox CSS class and all the base behaviour.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using torreto.IxveTia.Data;

	public class TORRETOTextBoxPassword : TORRETOTextBox
	{
		public TORRETOTextBoxPassword() : base()
		{
			this.TextMode = TextBoxMode.Password;
		}
	}
}
