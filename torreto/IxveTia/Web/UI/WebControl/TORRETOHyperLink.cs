/*
 * Hyperlink whose constructor presets the HyperLink CSS class; later assignments can override it.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using torreto.IxveTia.Data;

	public class TORRETOHyperLink : System.Web.UI.WebControls.HyperLink
	{

		public TORRETOHyperLink()
		{
			this.CssClass = "HyperLink";
		}
	}
}
