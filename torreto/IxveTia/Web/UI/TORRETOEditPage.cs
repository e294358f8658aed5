/*
 * Base page for edit forms. When rights control is on, OnInit checks whether the operator may open
 * the page in its current mode and redirects to the error page if the rights cannot be read or are
 * missing. It then masks any text box whose data type the operator may not see. On postback,
 * OnLoad passes the asCurrentPage and asCurrentIndex values it receives back through SetParam.
 */
using System;

using System.ComponentModel;

using System.Data;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;


using System.Resources;

using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;
using torreto.IxveTia.VersionControl;
using torreto.IxveTia.RightControl;

namespace torreto.IxveTia.Web.UI
{
	public class TORRETOEditPage:TORRETOPage
	{
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (IsNeedRightControl)
			{
				RightControl();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (IsPostBack)
			{
				string sParam = string.Empty;

				sParam = GetParam("asCurrentPage");
				// Empty or missing values are not passed back to SetParam.
				if (sParam != null && string.Empty != sParam)
				{
					SetParam("asCurrentPage",sParam);
				}

				sParam = GetParam("asCurrentIndex");
				if (sParam != null && string.Empty != sParam)
				{
					SetParam("asCurrentIndex",sParam);
				}
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
		}
		#region RightControl
		public void RightControl()
		{
			int i,j;
			int nIndex = 0;
			int nCount = 0;
			int nSubCount = 0;
			bool blnRes = false;
			string sControlName = string.Empty;
			string sFunctionType = string.Empty;
			string sLoginID = string.Empty;
			string sPageName = string.Empty;
			string sError = string.Empty;
			TORRETOTextBox textbox = null;
			DataTable dt = null;
			TORRETOFunctionRightControl functionright = null;

			// Uses the page's own connection settings, so the rights lookup queries the same
			// database as the page.
			functionright = new TORRETOFunctionRightControl(ConnectString,ConnectType,DbmsType);

			sLoginID = TORRETOAppInfo.LoginID;
			sPageName = GetPageName();

			blnRes = functionright.GetOperatorRight(sLoginID,ref dt);
			if (!blnRes)
			{
				sError = functionright.LastError;
				// Response.Redirect with only a URL ends the request, so the checks below do not
				// run after a failure.
				Response.Redirect(RaldeDexUrl + "ErrorPage.aspx?asErrorID=0001&asErrorText=" + sError);
			}
			// The page right is looked up with the lowercased OpenType as the function name.
			blnRes = functionright.HaveFunctionRight(sPageName,OpenType.ToLower(),dt);
			if (!blnRes)
			{
				sError = "当前操作员没有此页面权限";
				Response.Redirect(RaldeDexUrl + "ErrorPage.aspx?asErrorID=0001&asErrorText=" + sError);
			}

			// Only two levels are scanned: the page's top controls and their direct children. Text
			// boxes nested deeper are not checked.
			nCount = Page.Controls.Count;

			for(i = 0;i<nCount;i++)
			{
				nSubCount = Page.Controls[i].Controls.Count;
				for (j = 0;j<nSubCount;j++)
				{
					sControlName = Page.Controls[i].Controls[j].GetType().Name;

					// Matching is by whether the type name contains this text, so any type whose
					// name includes it is cast and checked.
					nIndex = sControlName.IndexOf("TORRETOTextBox");
					if (0 <= nIndex)
					{
						textbox = (TORRETOTextBox)Page.Controls[i].Controls[j];

						// The lowercased data type of the text box is the function name looked up
						// in the rights table.
						sFunctionType = textbox.DataType.ToString().ToLower();

						if (textbox.IsNeedRightControl)
						{
							blnRes = functionright.HaveFunctionRight(sPageName,sFunctionType,dt);
							if (!blnRes)
							{
								// Masks the box: the real text moves to Value, and the box becomes
								// a left-aligned, read-only string showing the prompt text.
								textbox.DataType = enumTextBoxDataType.String;
								textbox.Style["text-align"] = "left";
								textbox.Value = textbox.Text;
								textbox.Text = TORRETOAppInfo.NoRightTextBoxPrompt;
								textbox.ReadOnly = true;
							}
						}
					}

					nIndex = sControlName.IndexOf("TORRETOButton");
				}
			}
		}

		#endregion
	}
}
