// 测试用: 从构建好的 MMSSite/ 复制一份, 用 ./start 在空闲端口启动, 并按浏览器方式提交表单
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace MMS.Tests
{
	/// <summary>
	/// xUnit creates a single Site for all classes marked [Collection("site")] and disposes it
	/// after they finish.
	/// </summary>
	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<Site> { }

	/// <summary>运行中的网站(一次测试运行共用一个), 数据库经设置页面创建</summary>
	public class Site : IDisposable
	{
		/// <summary>
		/// Root is found by walking up from the test binaries to the folder holding MMS.csproj.
		/// </summary>
		public static readonly string Root = FindRoot();
		/// <summary>1×1 的 PNG 图片 (上传测试用)</summary>
		public static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
		public readonly string Dir, SitePath, SqlDir, BaseUrl;
		/// <summary>
		/// Per-instance flag, so the database is created at most once for each running site.
		/// </summary>
		bool bDatabase;

		public Site()
		{
			// Eight random hex characters keep separate runs from sharing a temp folder.
			Dir = Path.Combine(Path.GetTempPath(), "mms-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			SitePath = Path.Combine(Dir, "MMSSite");
			SqlDir = Path.Combine(Dir, "sqlserver");
			// Tests run on a copy, so uploaded pictures and database changes never touch the built
			// site.
			Copy(Path.Combine(Root, "MMSSite"), SitePath);
			// The listener that found the port is already closed, so the start script can bind to
			// it.
			int nPort = FreePort();
			BaseUrl = "http://127.0.0.1:" + nPort + "/MMSSite/";
			var psi = new ProcessStartInfo(Path.Combine(Root, "start"), nPort.ToString()) { UseShellExecute = false, RedirectStandardOutput = true };
			psi.EnvironmentVariables["MMS_SITE_DIR"] = SitePath;
			psi.EnvironmentVariables["MMS_RUN_DIR"] = Path.Combine(Dir, "run");
			psi.EnvironmentVariables["MMS_SQL_DIR"] = SqlDir;
			// Standard output is read to the end before waiting, so a full pipe cannot block the
			// script. The servers it launches keep running until Dispose stops them through their
			// pid files in run.
			using (var p = Process.Start(psi)) { p.StandardOutput.ReadToEnd(); p.WaitForExit(); }
		}

		/// <summary>经 FDB_Login/FDB_Main 建立数据库 MMS 并保存连接(只做一次)</summary>
		public void EnsureDatabase()
		{
			// Later callers return at once after the first successful setup.
			if (bDatabase) return;
			var c = new Browser(this);
			var p = c.Get("TORRETO/DBSet/FDB_Login.aspx");
			p = c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_UserID", "DBAdmin" }, { "tb_Password", "dbadmin" } });
			var f = new Dictionary<string, string> { { "tb_ServerName", "localhost" }, { "tb_DataBaseName", "MMS" }, { "tb_MasterLoginID", "sa" }, { "tb_MasterPwd", "" }, { "tb_DatabaseLoginID", "sa" }, { "tb_DatabasePwd", "" } };
			p = c.Post(p, "bt_CreateDB", f);
			Assert.Contains("数据库创建成功", p.Messages);
			p = c.Post(p, "bt_Save", f);
			// After a successful save, the form's action points at the application login page.
			Assert.Contains("MMSLogin", p.Action);
			// The flag is set only after both the create and the save have passed their checks.
			bDatabase = true;
		}

		/// <summary>以指定操作员登录, 返回登录后的浏览器</summary>
		public Browser Login(string sUser = "Admin", string sPassword = "admin")
		{
			EnsureDatabase();
			var c = new Browser(this);
			var p = c.Get("MMS/MMSLogin/MMSLogin.aspx");
			// The cookie container now holds the logged-in session that callers use.
			c.Last = c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_UserID", sUser }, { "tb_Password", sPassword } });
			return c;
		}

		/// <summary>以 Admin 在权限设置(RightSet)中授予操作员 sOperator 页面权限 aRightID, 再退出该窗口</summary>
		public void GrantRights(string sOperator, params string[] aRightID)
		{
			var c = Login();
			// Filters the operator list to sOperator, selects that row and opens the right-setting
			// popup.
			var r = c.Open(c.Click(c.Query("TORRETO/TORRETOMain/OperatorList.aspx", sOperator), "TORRETOButtonDataSet1", null, sOperator));
			// Collects the names of the right checkboxes in page order; the n-th name is taken to
			// belong to grid row n.
			var lBox = Regex.Matches(r.Html, @"name=""([^""]*cb_Right)""").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
			// Each right ID is looked up in column 1 of dg_RightList, and that row's checkbox is
			// posted as "on". For example, a right in row 3 ticks lBox[3]. Boxes that are already
			// ticked stay in Fields and stay on.
			var f = aRightID.ToDictionary(sRightID => lBox[r.Row("dg_RightList", sRightID, 1)], sRightID => "on");
			Assert.Contains("权限设置成功", c.Post(r, "TORRETOButtonOk1", f).Messages);
			// Exit closes the right-setting window.
			c.Post(r, "TORRETOButtonExit1");
		}

		/// <summary>直接在数据库替身的 SQLite 文件中 (经网站 bin 中的 Mono.Data.Sqlite) 以一个事务执行 aSql, 返回最后一句的结果</summary>
		public object Sql(params string[] aSql)
		{
			// The SQLite file exists only after EnsureDatabase, so it is called first.
			EnsureDatabase();
			// The sqlite3 shell runs on the site copy's Data/MMS_Data.mdf; -bail stops at the
			// first failing statement.
			var psi = new ProcessStartInfo("sqlite3", "-bail \"" + Path.Combine(SitePath, "Data", "MMS_Data.mdf") + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8 };
			using (var p = Process.Start(psi))
			{
				// UTF-8 without a byte-order mark, so the first command is not preceded by stray
				// bytes.
				var w = new StreamWriter(p.StandardInput.BaseStream, new UTF8Encoding(false));
				// .timeout waits up to 30 seconds while the site holds the database lock. The
				// statements run in one transaction, so with -bail a failure exits before commit.
				w.Write(".timeout 30000\nbegin;\n" + string.Join(";\n", aSql) + ";\ncommit;\n");
				w.Close();
				string sOut = p.StandardOutput.ReadToEnd(), sError = p.StandardError.ReadToEnd();
				p.WaitForExit();
				// A non-zero exit fails the test and shows sqlite3's error output.
				Assert.True(p.ExitCode == 0, sError);
				sOut = sOut.Trim();
				// Returns only the last output line, e.g. "57" for a count query, or null when the
				// statements printed nothing.
				return sOut.Length == 0 ? null : sOut.Substring(sOut.LastIndexOf('\n') + 1);
			}
		}

		public void Dispose()
		{
			foreach (var sPid in new[] { "nginx.pid", "mono.pid" })
			{
				string sFile = Path.Combine(Dir, "run", sPid);
				// Sends signal 15 (SIGTERM) to each server; a missing or unreadable pid file is
				// ignored.
				try { kill(int.Parse(File.ReadAllText(sFile).Trim()), 15); } catch { }
			}
		}

		[System.Runtime.InteropServices.DllImport("libc")]
		static extern int kill(int nPid, int nSignal);

		static string FindRoot()
		{
			string s = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(s, "MMS.csproj"))) s = Path.GetDirectoryName(s.TrimEnd('/'));
			return s;
		}

		static int FreePort()
		{
			// Port 0 lets the OS pick a free loopback port, which is read back and then released.
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int n = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return n;
		}

		static void Copy(string sFrom, string sTo)
		{
			// Copies files, then recurses into each subfolder.
			Directory.CreateDirectory(sTo);
			foreach (var f in Directory.GetFiles(sFrom)) File.Copy(f, Path.Combine(sTo, Path.GetFileName(f)));
			foreach (var d in Directory.GetDirectories(sFrom)) Copy(d, Path.Combine(sTo, Path.GetFileName(d)));
		}
	}

	/// <summary>一个页面的应答: 网址, 内容, 表单字段</summary>
	public class WebPage
	{
		/// <summary>
		/// Action is the absolute URL that the page's form posts to; ContentType is set by
		/// Browser.Send.
		/// </summary>
		public string Url, Html, Action, ContentType;
		/// <summary>
		/// The fields a browser would submit, keyed by the posted name.
		/// </summary>
		public Dictionary<string, string> Fields = new Dictionary<string, string>();

		/// <summary>页面弹出的提示框(MessageBox)文字</summary>
		public string Messages
		{
			get
			{
				var sb = new StringBuilder();
				// Finds each dialog.message='…' string, allowing escaped characters. The text is
				// unescaped and each message ends with a newline, so a page with no message gives
				// "".
				foreach (Match m in Regex.Matches(Html, @"dialog\.message='((?:[^'\\]|\\.)*)'"))
					sb.Append(m.Groups[1].Value.Replace("\\n", "\n").Replace("\\'", "'")).Append('\n');
				return sb.ToString();
			}
		}

		/// <summary>页面中可见的文字(去掉标签)</summary>
		public string Text { get { return HttpUtility.HtmlDecode(Regex.Replace(Html, "<[^>]*>", " ")); } }

		public WebPage(string sUrl, string sHtml)
		{
			Url = sUrl; Html = sHtml;
			var mForm = Regex.Match(sHtml, @"<form[^>]*action=""([^""]*)""", RegexOptions.IgnoreCase);
			// The action is resolved against the page URL; with no form, posts go back to the page
			// itself.
			Action = mForm.Success ? new Uri(new Uri(sUrl), HttpUtility.HtmlDecode(mForm.Groups[1].Value)).ToString() : sUrl;
			// The pattern lets quoted attribute values contain ">", so the whole input tag is
			// matched.
			foreach (Match m in Regex.Matches(sHtml, @"<input\b(?:[^>""']|""[^""]*""|'[^']*')*>", RegexOptions.IgnoreCase))
			{
				string sName = Attr(m.Value, "name"), sType = (Attr(m.Value, "type") ?? "text").ToLower();
				// Buttons are sent only as __EVENTTARGET, and file inputs only by PostFile, so
				// none of them are kept as fields.
				if (sName == null || sType == "submit" || sType == "button" || sType == "image" || sType == "file") continue;
				// Unchecked checkboxes and radios are left out, as a browser would leave them out.
				if ((sType == "checkbox" || sType == "radio") && !Regex.IsMatch(m.Value, @"\bchecked\b", RegexOptions.IgnoreCase)) continue;
				// A checked checkbox with no value attribute posts "on".
				Fields[sName] = Attr(m.Value, "value") ?? (sType == "checkbox" ? "on" : "");
			}
			foreach (Match m in Regex.Matches(sHtml, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				string sName = Attr(m.Groups[1].Value, "name");
				// The line break right after <textarea> is dropped, as HTML parsing does.
				if (sName != null) Fields[sName] = HttpUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
			}
			foreach (Match m in Regex.Matches(sHtml, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				string sName = Attr(m.Groups[1].Value, "name");
				var mSel = Regex.Match(m.Groups[2].Value, @"<option[^>]*selected[^>]*>", RegexOptions.IgnoreCase);
				// Without a selected option, the first option is the posted value.
				if (!mSel.Success) mSel = Regex.Match(m.Groups[2].Value, @"<option[^>]*>", RegexOptions.IgnoreCase);
				if (sName != null && mSel.Success) Fields[sName] = Attr(mSel.Value, "value");
			}
		}

		/// <summary>取标签的属性值</summary>
		public static string Attr(string sTag, string sName)
		{
			// Accepts double-quoted, single-quoted or unquoted values; the word boundary stops a
			// name from matching inside a longer word.
			var m = Regex.Match(sTag, @"\b" + sName + @"\s*=\s*(""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
			if (!m.Success) return null;
			return HttpUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value);
		}

		/// <summary>按 id 找到元素的开始标签</summary>
		public string Tag(string sId)
		{
			// Returns the first start tag with exactly this id, or null; tests use null to show
			// that a control is absent.
			var m = Regex.Match(Html, @"<[a-z]+\b[^>]*\bid=""" + Regex.Escape(sId) + @"""[^>]*>", RegexOptions.IgnoreCase);
			return m.Success ? m.Value : null;
		}

		/// <summary>元素 sId 带 disabled 属性 (按钮的 onclick 脚本中也有 this.disabled, 不算)</summary>
		public bool Disabled(string sId)
		{
			// Only a disabled="disabled" attribute after whitespace counts.
			return Regex.IsMatch(Tag(sId), @"\sdisabled=""disabled""");
		}

		/// <summary>表单中名称以 sId 结尾的字段名(控件在容器中时名称带前缀)</summary>
		public string Name(string sId)
		{
			// Maps a control ID to its posted name: "tb_Name" finds "Panel1$tb_Name". With no
			// match, the bare ID is posted.
			foreach (var k in Fields.Keys) if (k == sId || k.EndsWith("$" + sId)) return k;
			return sId;
		}

		/// <summary>表格 sGrid (为 null 时整个页面) 的数据行, 每行为各单元格的文字 (文本框取其值)</summary>
		public List<string[]> Rows(string sGrid = null)
		{
			int n = sGrid == null ? 0 : Html.IndexOf("id=\"" + sGrid + "\"");
			// With a grid name, only the HTML from the grid's id up to its _tb_selectedrow field
			// is searched.
			string s = sGrid == null ? Html : Html.Substring(n, Html.IndexOf("id=\"" + sGrid + "_tb_selectedrow\"") - n);
			// Only rows with onmouseover count as data rows, so header rows are skipped. In each
			// cell, a text box is replaced by its value and other tags are removed.
			return Regex.Matches(s, @"<tr[^>]*onmouseover[^>]*>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
				.Select(r => Regex.Matches(r.Groups[1].Value, @"<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
					.Select(m => HttpUtility.HtmlDecode(Regex.Replace(m.Groups[1].Value, @"<input[^>]*value=""([^""]*)""[^>]*>|<[^>]*>", "$1")).Trim()).ToArray()).ToList();
		}

		/// <summary>表格 sGrid 中第 nCol 列 (小于 0 时任一列) 为 sKey 的数据行序号 (从 0 起, 没有时为 -1)</summary>
		public int Row(string sGrid, string sKey, int nCol = 0)
		{
			// With nCol < 0 the key must equal a whole cell somewhere in the row.
			return Rows(sGrid).FindIndex(r => nCol < 0 ? r.Contains(sKey) : r[nCol] == sKey);
		}

		/// <summary>表格 sGrid 中第 nCol 列 (小于 0 时任一列) 为 sKey 的行的各单元格文字 (没有时为 null)</summary>
		public string[] Cells(string sGrid, string sKey, int nCol = 0)
		{
			int n = Row(sGrid, sKey, nCol);
			// The rows are parsed again here rather than reusing the ones Row already read.
			return n < 0 ? null : Rows(sGrid)[n];
		}

		/// <summary>TORRETOComboBox sId 选中值为 sValue 的项: 在 f (为 null 时新建) 中填可见文字与选中序号隐藏域, 返回 f</summary>
		public Dictionary<string, string> Combo(string sId, string sValue, Dictionary<string, string> f = null)
		{
			f = f ?? new Dictionary<string, string>();
			// The items state lists entries as [Text]…[/Text][Value]…[/Value]; the index is found
			// by value.
			var m = Regex.Matches(Fields["__" + sId + "_Items_State"], @"\[Text\](.*?)\[/Text\]\[Value\](.*?)\[/Value\]").Cast<Match>().ToList();
			int i = m.FindIndex(x => x.Groups[2].Value == sValue);
			// An unknown value fails the test and names the combo.
			Assert.True(i >= 0, sId + " 中没有 " + sValue);
			f["__" + sId + "_SelectedIndex_State"] = i.ToString();
			f[sId] = m[i].Groups[1].Value;
			return f;
		}
	}

	/// <summary>带会话 Cookie 的浏览器</summary>
	public class Browser
	{
		readonly Site site;
		readonly CookieContainer cookies = new CookieContainer();
		/// <summary>
		/// The most recent page; every Get, Post and PostFile sets it.
		/// </summary>
		public WebPage Last;

		public Browser(Site s) { site = s; }

		public WebPage Get(string sUrl)
		{
			// Relative paths are joined to the site's BaseUrl.
			return Last = Send(sUrl.StartsWith("http") ? sUrl : site.BaseUrl + sUrl, null, null);
		}

		/// <summary>提交页面的表单: sTarget 为 __EVENTTARGET (按钮的 UniqueID), fFields 按控件 ID 覆盖字段</summary>
		public WebPage Post(WebPage p, string sTarget, IDictionary<string, string> fFields = null, string sArgument = "")
		{
			var sb = new StringBuilder();
			foreach (var kv in Form(p, sTarget, fFields, sArgument))
			{
				if (sb.Length > 0) sb.Append('&');
				// Keys and values are URL-encoded; the body is sent as UTF-8 bytes.
				sb.Append(HttpUtility.UrlEncode(kv.Key)).Append('=').Append(HttpUtility.UrlEncode(kv.Value));
			}
			return Last = Send(p.Action, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(sb.ToString()));
		}

		/// <summary>同 Post, 但以 multipart/form-data 提交, 并在文件字段 sFileField 上传名为 sFileName 的文件 bFile (null 时为空)</summary>
		public WebPage PostFile(WebPage p, string sTarget, IDictionary<string, string> fFields, string sFileField, string sFileName, byte[] bFile)
		{
			string sBoundary = "----MMS" + Guid.NewGuid().ToString("N");
			var sb = new StringBuilder();
			foreach (var kv in Form(p, sTarget, fFields, ""))
				sb.Append("--" + sBoundary + "\r\nContent-Disposition: form-data; name=\"" + kv.Key + "\"\r\n\r\n" + kv.Value + "\r\n");
			sb.Append("--" + sBoundary + "\r\nContent-Disposition: form-data; name=\"" + sFileField + "\"; filename=\"" + sFileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
			// The file bytes are joined as raw bytes, so binary data is never run through UTF-8
			// encoding.
			byte[] b = Encoding.UTF8.GetBytes(sb.ToString()).Concat(bFile ?? new byte[0]).Concat(Encoding.UTF8.GetBytes("\r\n--" + sBoundary + "--\r\n")).ToArray();
			return Last = Send(p.Action, "multipart/form-data; boundary=" + sBoundary, b);
		}

		/// <summary>像 TORRETODataGrid.js 那样选中表格 sGrid (为 null 时页面中唯一的表格) 的第 nRow 行 (隐藏域 sGrid$tb_selectedrow), 再按按钮 sButton</summary>
		public WebPage Click(WebPage p, string sButton, string sGrid = null, int nRow = 0)
		{
			// Sets the hidden (grid$)tb_selectedrow field that the grid script would set; Form
			// resolves it to the full posted name. nRow 1 picks the second data row.
			return Post(p, sButton, new Dictionary<string, string> { { (sGrid == null ? "" : sGrid + "$") + "tb_selectedrow", nRow.ToString() } });
		}

		/// <summary>选中表格 sGrid 中第 nCol 列 (小于 0 时任一列) 为 sKey 的行, 再按按钮 sButton</summary>
		public WebPage Click(WebPage p, string sButton, string sGrid, string sKey, int nCol = 0)
		{
			int n = p.Row(sGrid, sKey, nCol);
			// A missing key fails with a message instead of selecting row -1.
			Assert.True(n >= 0, sKey + " 不在列表中");
			return Click(p, sButton, sGrid, n);
		}

		/// <summary>像查询页返回那样, 把以 Tab 连接的条件 aFilter 写入列表页的 tb_QueryFilterString 提交 (__EVENTTARGET 为空)</summary>
		public WebPage Query(WebPage p, params string[] aFilter)
		{
			// With a null target, __EVENTTARGET is posted empty, as when the query page returns to
			// the list.
			return Post(p, null, new Dictionary<string, string> { { "tb_QueryFilterString", string.Join("\t", aFilter) } });
		}

		/// <summary>打开列表页 sUrl, 按条件 aFilter 查询</summary>
		public WebPage Query(string sUrl, params string[] aFilter)
		{
			return Query(Get(sUrl), aFilter);
		}

		/// <summary>打开页面脚本 OpenWebForm 弹出的窗口</summary>
		public WebPage Open(WebPage p)
		{
			var m = Regex.Match(p.Html, @"OpenWebForm\(""([^""]*)""");
			Assert.True(m.Success, p.Messages);
			// Follows the first OpenWebForm URL, resolved against the current page's URL.
			return Get(new Uri(new Uri(p.Url), HttpUtility.HtmlDecode(m.Groups[1].Value)).ToString());
		}

		/// <summary>要提交的字段: 页面的字段按控件 ID 以 fFields 覆盖 (值为 null 的不提交), 加上 __EVENTTARGET 与 __EVENTARGUMENT</summary>
		static IEnumerable<KeyValuePair<string, string>> Form(WebPage p, string sTarget, IDictionary<string, string> fFields, string sArgument)
		{
			var f = new Dictionary<string, string>(p.Fields);
			// Overrides are keyed by control ID and mapped to posted names by Name.
			if (fFields != null) foreach (var kv in fFields) f[p.Name(kv.Key)] = kv.Value;
			f["__EVENTTARGET"] = sTarget == null ? "" : p.Name(sTarget);
			f["__EVENTARGUMENT"] = sArgument;
			// Fields set to null are dropped, so a caller can remove a field from the post.
			return f.Where(kv => kv.Value != null);
		}

		WebPage Send(string sUrl, string sContentType, byte[] bBody)
		{
			var req = (HttpWebRequest)WebRequest.Create(sUrl);
			req.CookieContainer = cookies;
			// Five minutes allows for slow requests such as the MRP computation.
			req.Timeout = 300000;
			req.AllowAutoRedirect = true;
			if (bBody != null)
			{
				req.Method = "POST";
				req.ContentType = sContentType;
				using (var s = req.GetRequestStream()) s.Write(bBody, 0, bBody.Length);
			}
			HttpWebResponse resp;
			try { resp = (HttpWebResponse)req.GetResponse(); }
			catch (WebException e) when (e.Response != null) { resp = (HttpWebResponse)e.Response; }
			using (resp)
			using (var r = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
				return new WebPage(resp.ResponseUri.ToString(), r.ReadToEnd()) { ContentType = resp.ContentType };
		}
	}
}
