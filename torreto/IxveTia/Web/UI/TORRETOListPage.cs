/*
 * Base page for list forms built around DataGridOfPage. On first load, OnInit restores the grid
 * page from asCurrentPage and asks the online-user control for a count, closing the window if that
 * fails. When rights control is on, it then disables buttons and hides grid columns the operator
 * may not use. OnLoad saves the grid's page index on every postback, and OnPreRender reselects the
 * grid row from asCurrentIndex on first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.VersionControl;
using torreto.IxveTia.RightControl;

namespace torreto.IxveTia.Web.UI
{
	public class TORRETOListPage:TORRETOPage
	{
		protected override void OnInit(EventArgs e)
		{
			int nCount = 0;
			bool blnRes = false;

			base.OnInit(e);

			if (!IsPostBack)
			{
				OnlineUserControl control;
				string sCurrentPage = string.Empty;

				sCurrentPage = GetParam("asCurrentPage");
				// A missing or non-numeric parameter leaves the grid on its default page, because
				// Parse errors are swallowed.
				try
				{
					DataGridOfPage.CurrentPageIndex = Int32.Parse(sCurrentPage);
				}
				catch{}

				control = OnlineUserControl.getInstance(DbmsType);
				blnRes = control.GetOnlineUserCount(ref nCount);
				
				// If the count fails, the page shows the error, closes the form and asks the
				// opener window to exit.
				if (!blnRes)
				{
					MessageBox(control.LastError);
					CloseWebForm();
					// The script's own try/catch keeps a missing opener from raising a browser
					// error.
					CallScriptDirect("closeMain","try{javascript:window.opener.ExitWindow()}catch(e){}");
				}
			}
			if (IsNeedRightControl)
			{
				RightControl();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Any exception here, such as an out-of-range value or a missing grid, is ignored.
			try
			{
				if (IsPostBack)
				{
					string sCurrentPage = string.Empty;
					sCurrentPage = DataGridOfPage.CurrentPageIndex.ToString();
					SetParam("asCurrentPage",sCurrentPage);
				}
			}
			catch{}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			if (!IsPostBack)
			{
				string sCurrentIndex = string.Empty;
				
				sCurrentIndex = GetParam("asCurrentIndex");
				try
				{
					// Same swallowing rule as the page index: a bad or absent value leaves the
					// grid's selection as it was.
					DataGridOfPage.SelectedIndex = Int32.Parse(sCurrentIndex);
				}
				catch{}
			}
		}

		#region RightControl
		private void RightControl()
		{
			int i,j,k;
			int nIndex = 0;
			int nCount = 0;
			int nSubCount = 0;
			int nGridCount = 0;
			bool blnRes = false;
			string sControlName = string.Empty;
			string sFunctionName = string.Empty;
			string sLoginID = string.Empty;
			string sPageName = string.Empty;
			string sError = string.Empty;
			Button btn = null;
			DataGrid dg = null;
			DataTable dt = null;
			TORRETOFunctionRightControl functionright = null;

			functionright = new TORRETOFunctionRightControl(ConnectString,ConnectType,DbmsType);

			sLoginID = TORRETOAppInfo.LoginID;
			sPageName = GetPageName();

			blnRes = functionright.GetOperatorRight(sLoginID,ref dt);
			if (!blnRes)
			{
				sError = functionright.LastError;
				Response.Redirect(RaldeDexUrl + "ErrorPage.aspx?asErrorID=0001&asErrorText=" + sError);
			}
			// Unlike the edit page, the page right is looked up with the page name itself as the
			// function name.
			blnRes = functionright.HaveFunctionRight(sPageName,sPageName,dt);
			if (!blnRes)
			{
				sError = "当前操作员没有此页面权限";
				Response.Redirect(RaldeDexUrl + "ErrorPage.aspx?asErrorID=0001&asErrorText=" + sError);
			}

			nCount = Page.Controls.Count;

			for(i = 0;i<nCount;i++)
			{
				nSubCount = Page.Controls[i].Controls.Count;
				for (j = 0;j<nSubCount;j++)
				{
					sControlName = Page.Controls[i].Controls[j].GetType().Name;

					// Exit and query buttons are never restricted. Other controls whose type name
					// contains "TORRETOButton" are checked using that type name, and a denied
					// button is disabled rather than hidden.
					nIndex = sControlName.IndexOf("TORRETOButtonExit");
					if (0 > nIndex)
					{
						nIndex = sControlName.IndexOf("TORRETOButtonQuery");
						if (0 > nIndex)
						{
							nIndex = sControlName.IndexOf("TORRETOButton");
							if (0 <= nIndex)
							{
								blnRes = functionright.HaveFunctionRight(sPageName,sControlName,dt);
								if (!blnRes)
								{
                                    btn = (Button)Page.Controls[i].Controls[j];
									btn.Enabled = blnRes;
								}
							}

							// Grids are checked only under the same two-level scan; a grid placed
							// deeper in the control tree keeps all its columns.
							nIndex = sControlName.IndexOf("TORRETODataGrid");
							if (0 <= nIndex)
							{
								dg = (DataGrid)Page.Controls[i].Controls[j];
								nGridCount = dg.Columns.Count;
								for (k = 0; k < nGridCount; k++)
								{
									// The FooterText of each column names the function that guards
									// it. Columns with empty text or "reduce" always stay visible,
									// and others are hidden when the right is denied.
									sFunctionName = dg.Columns[k].FooterText;

									if (string.Empty != sFunctionName && "reduce" != sFunctionName)
									{
										blnRes = functionright.HaveFunctionRight(sPageName,sFunctionName,dt);
										if (!blnRes)
										{
											dg.Columns[k].Visible = blnRes;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		#endregion
	}
}
