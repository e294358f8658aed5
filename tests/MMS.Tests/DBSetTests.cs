// 数据库设置 (TORRETO/DBSet): 设置登录, 创建数据库, 测试连接, 保存连接, 修改设置登录
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace MMS.Tests
{
	[Collection("site")]
	public class DBSetTests
	{
		readonly Site site;
		public DBSetTests(Site s) { site = s; }

		/// <summary>
		/// The database-setup login uses its own DBAdmin credentials, not the application's
		/// operators.
		/// </summary>
		WebPage SetupLogin(Browser c, string sUser = "DBAdmin", string sPassword = "dbadmin")
		{
			var p = c.Get("TORRETO/DBSet/FDB_Login.aspx");
			return c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_UserID", sUser }, { "tb_Password", sPassword } });
		}

		static Dictionary<string, string> Fields(string sServer, string sDatabase, string sPassword = "")
		{
			// The same password is used for the master login and the database login; it defaults
			// to empty.
			return new Dictionary<string, string> { { "tb_ServerName", sServer }, { "tb_DataBaseName", sDatabase }, { "tb_MasterLoginID", "sa" }, { "tb_MasterPwd", sPassword }, { "tb_DatabaseLoginID", "sa" }, { "tb_DatabasePwd", sPassword } };
		}

		[Fact]
		public void SetupLoginChecksUserAndPassword()
		{
			var p = SetupLogin(new Browser(site), "DBAdmin", "wrong");
			Assert.Contains("用户名密码不正确", p.Messages);
			p = SetupLogin(new Browser(site));
			// A correct setup login opens the settings form, shown by the tb_ServerName box.
			Assert.NotNull(p.Tag("tb_ServerName"));
		}

		[Fact]
		public void CreateSaveAndShowConnection()
		{
			site.EnsureDatabase();
			// The saved connection file must contain a non-empty ConnectString but not the text
			// "Initial Catalog".
			string sXml = File.ReadAllText(Path.Combine(site.SitePath, "Resource/TORRETO/DataSource.xml"));
			Assert.DoesNotContain("Initial Catalog", sXml);
			Assert.Matches("<ConnectString>[^<]+</ConnectString>", sXml);
			var p = SetupLogin(new Browser(site));
			// The settings form is filled in from the connection saved by EnsureDatabase.
			Assert.Equal("localhost", p.Fields["tb_ServerName"]);
			Assert.Equal("MMS", p.Fields["tb_DataBaseName"]);
			Assert.Equal("sa", p.Fields["tb_DatabaseLoginID"]);
		}

		[Fact]
		public void CreateRefusesMissingFieldAndExistingName()
		{
			site.EnsureDatabase();
			var c = new Browser(site);
			var p = SetupLogin(c);
			// An empty database name is refused before anything is created.
			Assert.Contains("数据库设置参数输入不完整", c.Post(p, "bt_CreateDB", Fields("localhost", "")).Messages);
			// MMS was already created by EnsureDatabase, so creating it again is refused.
			Assert.Contains("指定的数据库名已经存在", c.Post(p, "bt_CreateDB", Fields("localhost", "MMS")).Messages);
		}

		[Fact]
		public void TestConnection()
		{
			site.EnsureDatabase();
			var c = new Browser(site);
			var p = SetupLogin(c);
			Assert.Contains("数据库连接测试成功", c.Post(p, "bt_Test", Fields("localhost", "MMS")).Messages);
			// A wrong server must still produce some message, just not a success message.
			string sWrongServer = c.Post(p, "bt_Test", Fields("dbserver9", "MMS")).Messages;
			Assert.False(string.IsNullOrWhiteSpace(sWrongServer));
			Assert.DoesNotContain("成功", sWrongServer);
			// A wrong password and an unknown database must not report success either.
			Assert.DoesNotContain("成功", c.Post(p, "bt_Test", Fields("localhost", "MMS", "secret")).Messages);
			Assert.DoesNotContain("成功", c.Post(p, "bt_Test", Fields("localhost", "NoSuchDB")).Messages);
		}

		[Fact]
		public void ModifySetupLogin()
		{
			var c = new Browser(site);
			// The first post only checks the old credentials, with a wrong password.
			var p = SetupLogin(c);
			var f = new Dictionary<string, string> { { "tb_OldLoginID", "DBAdmin" }, { "tb_OldPwd", "bad" }, { "tb_NewLoginID", "Setup2" }, { "tb_NewPwd", "pw2" }, { "tb_NewPwd1", "pw2" } };
			Assert.Contains("原来的操作员和密码输入有误", c.Post(p, "bt_ModifyLogin", f).Messages);
			f["tb_OldPwd"] = "dbadmin";
			f["tb_NewPwd1"] = "pw3";
			// With the right old password, a mismatched confirmation is refused next.
			Assert.Contains("新密码和确认新密码不相同", c.Post(p, "bt_ModifyLogin", f).Messages);
			f["tb_NewPwd1"] = "pw2";
			Assert.Contains("操作员信息修改成功", c.Post(p, "bt_ModifyLogin", f).Messages);
			// After the change, the old DBAdmin/dbadmin pair no longer logs in.
			Assert.Contains("用户名密码不正确", SetupLogin(new Browser(site)).Messages);
			var c2 = new Browser(site);
			p = SetupLogin(c2, "Setup2", "pw2");
			f = new Dictionary<string, string> { { "tb_OldLoginID", "Setup2" }, { "tb_OldPwd", "pw2" }, { "tb_NewLoginID", "DBAdmin" }, { "tb_NewPwd", "dbadmin" }, { "tb_NewPwd1", "dbadmin" } };
			// The setup login is changed back, because EnsureDatabase and other tests log in as
			// DBAdmin/dbadmin.
			Assert.Contains("操作员信息修改成功", c2.Post(p, "bt_ModifyLogin", f).Messages);
		}
	}
}
