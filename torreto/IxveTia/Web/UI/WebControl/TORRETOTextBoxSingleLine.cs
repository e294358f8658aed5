/*
 * Single-line text box that replaces the base CSS class with TextBoxSingleLine and otherwise
 * behaves exactly like the base text box.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using torreto.IxveTia.Data;

	/// <summary>
	/// TORRETOTextBoxSingLine 的摘要说明。
	/// </summary>
	public class TORRETOTextBoxSingleLine : TORRETOTextBox
	{
		#region 构造

		public TORRETOTextBoxSingleLine() : base()
		{
			this.TextMode = TextBoxMode.SingleLine;
			this.CssClass = "TextBoxSingleLine";
		}
		#endregion
	}
}
