// 登录与主页面 (MMS/MMSLogin): 登录, 主菜单, 在线人数, 关于/注册, 退出; 帮助查找 (TORRETOHelp)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace MMS.Tests
{
	/// <summary>
	/// Checks login and the main page as a browser would: operator and password errors, menu
	/// buttons limited to the operator's rights, the demo About and registration page, logout and
	/// the online count, and the help lookup page. Tests share one Site through the xUnit "site"
	/// collection, so they run one after another against the same data. Site.Login gives a fresh
	/// session. AddOperator and site.Sql add data that later tests can see. The registration test
	/// rewrites a site XML file and puts the original text back in finally.
	/// </summary>
	[Collection("site")]
	public class LoginTests
	{
		readonly Site site;
		public LoginTests(Site s) { site = s; }

		static string[] MenuButtons(WebPage p)
		{
			// Takes the prefix of each class name ending in Button on INPUT tags and sorts them
			// ordinally, so comparisons ignore menu order.
			return Regex.Matches(p.Html, @"<INPUT class='(\w+)Button'").Cast<Match>().Select(m => m.Groups[1].Value).OrderBy(s => s, StringComparer.Ordinal).ToArray();
		}

		int OnlineCount(Browser c)
		{
			// Reads the number before 人 on the desktop info page; int.Parse throws if the text is
			// missing, as after logout.
			return int.Parse(Regex.Match(c.Get("MMS/MMSLogin/DesktopInfo.aspx").Html, @"id=""hl_OnlineUserCount""[^>]*>(\d+) 人").Groups[1].Value);
		}

		/// <summary>经操作员列表新增操作员 (员工 00000000, 密码 pw): 勾选 aCheck 中的复选框, 以 "-" 开头的取消勾选</summary>
		static void AddOperator(Browser c, string sID, params string[] aCheck)
		{
			var f = new Dictionary<string, string> { { "tb_ID", sID }, { "tb_Password", "pw" }, { "__tb_EmployeeID_State", "00000000" } };
			// A leading "-" names a checkbox to clear; its value is set to null instead of "on".
			foreach (var s in aCheck) f[s.TrimStart('-')] = s.StartsWith("-") ? null : "on";
			c.Post(c.Post(c.Get("TORRETO/TORRETOMain/OperatorList.aspx"), "TORRETOButtonAdd1"), "TORRETOButtonOk1", f);
		}

		[Fact]
		public void LoginChecksOperatorAndPassword()
		{
			Assert.Equal("Admin", new Browser(site).Get("MMS/MMSLogin/MMSLogin.aspx").Fields["tb_UserID"]);
			// A bad operator name and a bad password give different messages.
			Assert.Contains("用户名错误", site.Login("NoSuchOperator", "admin").Last.Messages);
			Assert.Contains("密码错误", site.Login("Admin", "wrong").Last.Messages);
			var p = site.Login().Last;
			Assert.Equal("", p.Messages);
			Assert.Contains("function ExitWindow(){window.open('MMSExit.aspx'", p.Html);
		}

		[Fact]
		public void MainMenuShowsTheRightsOfAdmin()
		{
			var mCode = new Dictionary<string, string> {
				{ "00000001", "employee" }, { "00000002", "operator" }, { "00000003", "simpleData" }, { "00000004", "unit" },
				{ "00000010", "original" }, { "00000011", "materialtype" }, { "00000012", "material" }, { "00000013", "assistant" },
				{ "00000014", "machining" }, { "00000015", "goods" }, { "00000016", "bill" }, { "00000017", "inStock" },
				{ "00000018", "nowStock" }, { "00000019", "outStock" }, { "00000020", "goodscost" }, { "00000021", "billmp" } };
			string sSeed = File.ReadAllText(Path.Combine(site.SitePath, "Resource/TORRETO/TableData.dat"));
			// Takes Admin's comma-separated rights codes from the seed data's tblOperator insert.
			// A code missing from mCode throws KeyNotFoundException on the next line.
			string sRights = Regex.Match(sSeed, @"into tblOperator \([^)]*\) values \('Admin', '[^']*', '[^']*', '1', '([^']*)'").Groups[1].Value;
			// The four fixed buttons are expected whatever the rights are.
			var lExpected = sRights.Split(',').Select(s => mCode[s]).Concat(new[] { "modifypassword", "onlineuser", "about", "exit" }).OrderBy(s => s, StringComparer.Ordinal).ToArray();
			var p = site.Login().Last;
			Assert.Equal(lExpected, MenuButtons(p));
			Assert.Contains("function employee(){OpenWebForm('../../TORRETO/TORRETOMain/EmployeeList.aspx', 0, 0, 0, 0);}", p.Html);
			Assert.Contains("function billmp(){OpenWebForm('../Bill/FB_BillMPList.aspx', 0, 0, 0, 0);}", p.Html);
		}

		[Fact]
		public void MainMenuShowsOnlyTheOperatorsRightsAndInactiveIsRefused()
		{
			var c = site.Login();
			AddOperator(c, "LGMenu", "cbl_FunctionRight$1", "cbl_FunctionRight$11");
			AddOperator(c, "LGOff", "-cb_ActiveFlag");
			// The two checked rights give exactly the operator and inStock buttons besides the
			// four fixed ones.
			Assert.Equal(new[] { "about", "exit", "inStock", "modifypassword", "onlineuser", "operator" }, MenuButtons(site.Login("LGMenu", "pw").Last));
			// An operator whose active flag is cleared is refused at login.
			Assert.Contains("当前用户[LGOff]被设置为不允许登录系统", site.Login("LGOff", "pw").Last.Messages);
		}

		[Fact]
		public void AboutAndRegisterInTheDemo()
		{
			var c = site.Login();
			var p = c.Get("MMS/MMSLogin/MMSAbout.aspx");
			Assert.Contains("：1.0企业版", p.Text);
			Assert.Contains("：演示用户", p.Text);
			Assert.Contains("：1用户", p.Text);
			Assert.False(string.IsNullOrWhiteSpace(p.Fields["mtb_About"]));
			Assert.NotNull(p.Tag("tb_RegCode5"));
			Assert.Null(p.Tag("tb_Limit"));

			string sFile = Path.Combine(site.SitePath, "Resource/TORRETO/XML/FunctionValue.xml");
			string sXml = File.ReadAllText(sFile);
			var f = new Dictionary<string, string> { { "tb_RegCode1", "11" }, { "tb_RegCode2", "22" }, { "tb_RegCode3", "" }, { "tb_RegCode4", "44" }, { "tb_RegCode5", "ABC" } };
			try
			{
				// The third code part is blank, so registration is refused and the file must stay
				// byte-for-byte unchanged.
				Assert.Contains("请输入完整的注册码", c.Post(p, "bt_Register", f).Messages);
				Assert.Equal(sXml, File.ReadAllText(sFile));
				f["tb_RegCode3"] = "33";
				Assert.Contains("注册完成，请重新登录系统", c.Post(p, "bt_Register", f).Messages);
				string sNew = File.ReadAllText(sFile);
				// A full code writes Value1 to Value5 and leaves Value6 to Value8 as they were.
				for (int i = 1; i <= 5; i++) Assert.Matches("<Value" + i + ">[^<]+</Value" + i + ">", sNew);
				foreach (var s in new[] { "Value6", "Value7", "Value8" })
					Assert.Equal(Regex.Match(sXml, "<" + s + ">.*</" + s + ">").Value, Regex.Match(sNew, "<" + s + ">.*</" + s + ">").Value);
				// 重新登录后仍为演示版
				Assert.Equal("Admin", new Browser(site).Get("MMS/MMSLogin/MMSLogin.aspx").Fields["tb_UserID"]);
				p = site.Login().Get("MMS/MMSLogin/MMSAbout.aspx");
				Assert.NotNull(p.Tag("tb_RegCode5"));
				Assert.Contains("：演示用户", p.Text);
			}
			finally
			{
				// Restores the registration file so later tests and runs start from the same
				// state.
				File.WriteAllText(sFile, sXml);
			}
		}

		[Fact]
		public void ExitRemovesTheOnlineUser()
		{
			var a = site.Login();
			var b = site.Login();
			// Counts from b's session, since a's session stops showing the count once it has
			// logged out.
			int n = OnlineCount(b);
			Assert.Contains("CloseWebForm();", a.Get("MMS/MMSLogin/MMSExit.aspx").Html);
			// Assumes no other session logs in meanwhile, which the shared collection ensures.
			Assert.Equal(n - 1, OnlineCount(b));
			Assert.Contains("当前用户已退出系统", a.Get("MMS/MMSLogin/DesktopInfo.aspx").Html);
		}

		[Fact]
		public void HelpListsTheTableAndFindsTheChosenRow()
		{
			var c = site.Login();
			var q = c.Get("MMS/Stock/FS_InStockQuery.aspx");
			var p = c.Get(HelpUrl(q, "tb_PositionID", null));
			Assert.Equal(new[] { "00000001", "00000002", "00000003" }, Codes(p));
			p = c.Post(p, null, new Dictionary<string, string> { { "tb_FilterValue", "辅料" } });
			Assert.Equal(new[] { "00000002" }, Codes(p));
			// 帮助页只执行本会话的页面上帮助框给出的查询
			site.Sql("insert or ignore into tblOriginal (szID, szName) values ('CH41', '帮助面料')");
			Assert.Contains("CH41", Codes(c.Get(HelpUrl(q, "tb_OMID_Help", null))));
			Assert.Empty(Codes(c.Get(HelpUrl(q, "tb_OMID_Help", "select szID, szName from tblEmployee"))));
		}

		/// <summary>按帮助框的属性拼出帮助页地址, 同 TORRETO.js 的 TORRETOTextBoxHelp; sSqlString 不为 null 时替换其查询语句</summary>
		static string HelpUrl(WebPage p, string sBoxID, string sSqlString)
		{
			// TableName comes first without "&". SqlFilter is sent as asSql, and every other
			// attribute as "as" plus its name.
			string sTag = p.Tag(sBoxID), sUrl = "TORRETO/RaldeDex/TORRETOHelp.aspx?";
			foreach (var s in new[] { "TableName", "IDField", "NameField", "SqlFilter", "SqlString", "MultiSelect" })
			{
				// Attribute values are HTML-decoded before URL-escaping, so entities in the tag
				// are not sent literally.
				string sValue = System.Net.WebUtility.HtmlDecode(Regex.Match(sTag, @"\b" + s + @"=""([^""]*)""").Groups[1].Value);
				if ("SqlString" == s && null != sSqlString) sValue = sSqlString;
				sUrl += (s == "TableName" ? "" : "&") + "as" + (s == "SqlFilter" ? "Sql" : s) + "=" + Uri.EscapeDataString(sValue);
			}
			return sUrl;
		}

		static string[] Codes(WebPage p)
		{
			// Each result row of the help page carries its code in a code attribute; the match
			// ignores case.
			return Regex.Matches(p.Html, @"<tr\b[^>]*\bcode=""([^""]*)""", RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
		}
	}
}
