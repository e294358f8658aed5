/*
 * Modal dialog page that, after the base initialization, calls the client script function
 * LockFocus.
 */
using System;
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
	/// <summary>
	/// TORRETOModalPage 是WTC平台中WEB页面的类，其扩展了WTCPage类。
	/// 该类用于实现模态窗口，其功能与WTCPage类似，不同之处在于根据
	/// 模态窗口的特殊性，对OnInit方法进行了调整，使模态窗口
	/// 的控件在页面加载后快捷选定。
	/// </summary>
	public class TORRETOModalPage : TORRETOPage
	{
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			CallScriptFunction("LockFocus");
		}
	}
}
