/*
 * Image control whose constructor presets the Image CSS class; markup or code may replace it
 * afterwards.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using torreto.IxveTia.Data;

	public class TORRETOImage : System.Web.UI.WebControls.Image
	{

		public TORRETOImage()
		{
			this.CssClass = "Image";
		}
	}
}
