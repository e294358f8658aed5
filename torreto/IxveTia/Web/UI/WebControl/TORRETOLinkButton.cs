/*
 * Link button whose constructor presets the LinkButton CSS class; markup or code can still replace
 * it.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using torreto.IxveTia.Data;

	public class TORRETOLinkButton : System.Web.UI.WebControls.LinkButton
	{

		public TORRETOLinkButton()
		{
			this.CssClass = "LinkButton";
		}
	}
}
