/*
 * Multi-line text box with its own CSS class and a 40-pixel height, which keeps Render's 18-pixel
 * default from applying.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using torreto.IxveTia.Data;

	public class TORRETOTextBoxMultiLine : TORRETOTextBox
	{
		#region 构造

		public TORRETOTextBoxMultiLine() : base()
		{
			this.TextMode = TextBoxMode.MultiLine;
			this.CssClass = "TextBoxMultiLine";
			this.Height = new Unit("40");
		}
		#endregion
	}
}
