// 宿主适配 (not part of MMS): stands in for IIS's rendering of a server form's action.
// After Server.Transfer, Mono's HtmlForm writes the action relative to the application root,
// where ASP.NET on IIS writes it relative to the page the browser asked for. Web.config maps
// every <form runat="server"> to this class (pages/tagMapping), so postbacks reach the page shown.
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace MMSHost
{
	public class TransferForm : HtmlForm
	{
		protected override void RenderAttributes(HtmlTextWriter writer)
		{
			HttpRequest req = Context.Request;
			if (req.FilePath != req.CurrentExecutionFilePath && Attributes["action"] == null)
			{
				string sQuery = string.Empty;
				foreach (string sKey in req.QueryString)
					sQuery += (sQuery.Length > 0 ? "&" : string.Empty) + HttpUtility.UrlEncode(sKey) + "=" + HttpUtility.UrlEncode(req.QueryString[sKey]);
				Attributes["action"] = VirtualPathUtility.MakeRelative(req.FilePath, req.CurrentExecutionFilePath)
					+ (sQuery.Length > 0 ? "?" + sQuery : string.Empty);
			}
			base.RenderAttributes(writer);
		}
	}
}
