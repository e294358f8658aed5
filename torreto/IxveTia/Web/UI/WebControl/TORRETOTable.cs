/*
 * Table whose constructor presets the Table CSS class; markup or code may replace it afterwards.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using torreto.IxveTia.Data;

	public class TORRETOTable : System.Web.UI.WebControls.Table
	{
		
		public TORRETOTable()
		{
			this.CssClass = "Table";
		}
	}
}
