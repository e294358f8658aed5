// 系统资料 (TORRETO/TORRETOMain): 员工, 操作员, 操作员权限, 简单数据类型及数据, 计量单位, 修改密码, 在线用户
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace MMS.Tests
{
	/// <summary>
	/// Exercises the system-data pages through the same logged-in browser sessions: employees,
	/// operators and their rights, simple types and their data, units, record locks, password
	/// change and online users. `F` turns alternating name/value arguments into a form field set,
	/// and `AddOperator` posts a new operator through the operator list for the other tests.
	/// Several tests open a second session for a fresh operator. This checks per-operator behaviour
	/// such as page rights, edit locks held by another user, and logins after a password change.
	/// </summary>
	[Collection("site")]
	public class SystemDataTests
	{
		const string Dir = "TORRETO/TORRETOMain/";
		readonly Site site;
		public SystemDataTests(Site s) { site = s; }

		/// <summary>成对给出的 控件ID, 值</summary>
		static Dictionary<string, string> F(params string[] a)
		{
			var f = new Dictionary<string, string>();
			// Pairs are read two at a time, so an odd count throws on the last name; a repeated
			// name keeps its last value, and null values are kept.
			for (int i = 0; i < a.Length; i += 2) f[a[i]] = a[i + 1];
			return f;
		}

		/// <summary>经操作员列表新增操作员 (员工 00000000), 返回列表页</summary>
		static WebPage AddOperator(Browser c, string sID, string sPassword, params string[] a)
		{
			var f = F("tb_ID", sID, "tb_Password", sPassword, "__tb_EmployeeID_State", "00000000");
			// Extra pairs are copied after the defaults, so they can override the ID, password or
			// employee.
			foreach (var kv in F(a)) f[kv.Key] = kv.Value;
			// Posts add and then OK; on a duplicate ID the returned page holds the error message
			// instead of the list.
			return c.Post(c.Post(c.Get(Dir + "OperatorList.aspx"), "TORRETOButtonAdd1"), "TORRETOButtonOk1", f);
		}

		[Fact]
		public void Employees()
		{
			var c = site.Login();
			var e = c.Post(c.Get(Dir + "EmployeeList.aspx"), "TORRETOButtonAdd1");
			// The add page prefills a new employee ID, which later queries use.
			string sID = e.Fields["tb_ID"];
			// Each dropdown value travels with its selected-index state field.
			var f = F("tb_Name", "SD员工甲", "ddl_sex", "女", "__ddl_sex_SelectedIndex_State", "2", "ddl_DepartmentID", "技术部", "__ddl_DepartmentID_SelectedIndex_State", "2", "tb_Birthday", "1990-05-06");
			var l = c.Post(e, "TORRETOButtonOk1", f);
			// Reusing the default employee's ID must be refused.
			f["tb_ID"] = "00000000";
			Assert.Contains("已经存在该编码的员工", c.Post(c.Post(l, "TORRETOButtonAdd1"), "TORRETOButtonOk1", f).Messages);
			// The positional query fields here are ID, name and sex.
			l = c.Query(l, sID, "SD员工甲", "女");
			Assert.Equal(new[] { sID, "SD员工甲", "女" }, l.Rows().Single().Take(3));
			Assert.Equal("技术部", l.Rows()[0][6]);
			c.Get(Dir + "EmployeeQuery.aspx").Combo("ddl_DepartmentID", "00000002");
			// The fourth query field filters by department.
			Assert.Equal(sID, c.Query(l, sID, "", "", "00000002").Rows().Single()[0]);
			Assert.Empty(c.Query(l, sID, "", "", "00000001").Rows());
			Assert.Equal(sID, c.Query(l, "", "SD员工甲").Rows().Single()[0]);
			l = c.Post(c.Click(l, "TORRETOButtonEdit1"), "TORRETOButtonOk1", F("tb_Name", "SD员工乙"));
			var v = c.Click(c.Query(l, sID), "TORRETOButtonView1");
			Assert.Equal("SD员工乙", v.Fields["tb_Name"]);
			Assert.Equal("1990-05-06", v.Fields["tb_Birthday"]);
			Assert.True(v.Disabled("TORRETOButtonOk1"));
			l = c.Query(c.Post(v, "TORRETOButtonBack1"), sID);
			// Deleting the single queried employee empties the list.
			Assert.Empty(c.Click(l, "TORRETOButtonDelete1").Rows());
			Assert.Contains("系统默认的员工，不能删除", c.Click(c.Query(l, "00000000"), "TORRETOButtonDelete1").Messages);
		}

		[Fact]
		public void Operators()
		{
			var c = site.Login();
			var l = AddOperator(c, "SDOper", "pw", "cbl_FunctionRight$0", "on", "tb_Memo", "备注一");
			Assert.Contains("已经存在该编码的操作员", AddOperator(c, "SDOper", "x").Messages);
			l = c.Query(l, "SDOper");
			// The list masks the password and shows the employee's name, the active flag and the
			// memo.
			Assert.Equal(new[] { "SDOper", "********", "系统管理员", "是", "备注一" }, l.Rows().Single().Take(5));
			var e = c.Click(l, "TORRETOButtonEdit1");
			Assert.Contains("SetPasswordText('')", e.Html);
			Assert.Equal("on", e.Fields["cbl_FunctionRight$0"]);
			// An empty password with the flag set to null; the stored password must stay "pw", and
			// the list then shows the operator as inactive.
			l = c.Post(e, "TORRETOButtonOk1", F("tb_Password", "", "cb_ActiveFlag", null, "cbl_FunctionRight$1", "on"));
			Assert.Equal("pw", site.Sql("select szPassword from tblOperator where szID = 'SDOper'"));
			l = c.Query(l, "SDOper");
			Assert.Equal("否", l.Rows()[0][3]);
			var v = c.Click(l, "TORRETOButtonView1");
			// The view page carries exactly the two rights checked so far.
			Assert.Equal(new[] { "cbl_FunctionRight$0", "cbl_FunctionRight$1" }, v.Fields.Keys.Where(k => k.StartsWith("cbl_")));
			Assert.Contains("系统默认操作员,不能删除", c.Click(c.Query(l, "Admin"), "TORRETOButtonDelete1").Messages);
			Assert.Empty(c.Click(l, "TORRETOButtonDelete1").Rows());
		}

		[Fact]
		public void OperatorRights()
		{
			var c = site.Login();
			// Opens the rights window for the new operator, which must open in add mode.
			var r = c.Open(c.Click(c.Query(AddOperator(c, "SDRight", "pw"), "SDRight"), "TORRETOButtonDataSet1"));
			Assert.Contains("asOpenType=add", r.Url);
			// Names of all rights checkboxes, in page order.
			var lBox = Regex.Matches(r.Html, @"name=""([^""]*cb_Right)""").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
			Assert.Contains("__doPostBack('TORRETOButtonExit1'", HttpUtility.HtmlDecode(r.Tag("TORRETOButtonExit1")));
			// Index of the row for OperatorList.aspx, so granting `lBox[n]` lets this operator
			// open the operator list later.
			int n = r.Row("dg_RightList", "OperatorList.aspx", 1);
			Assert.Contains("权限设置成功", c.Post(r, "TORRETOButtonOk1", F(lBox[0], "on", lBox[n], "on")).Messages);
			r = c.Get(r.Url);
			// After reload only the two granted boxes come back checked.
			Assert.Equal(new[] { lBox[0], lBox[n] }, r.Fields.Keys.Where(k => k.EndsWith("cb_Right")));
			// Select-all checks every box on the page.
			Assert.Equal(lBox.Count, c.Post(r, "TORRETOButtonSelectAll").Fields.Keys.Count(k => k.EndsWith("cb_Right")));
			// 权限窗口打开时该操作员被占用, 退出(回发)时解除; 已授予的页面可以打开
			var o = site.Login("SDRight", "pw");
			var lo = o.Query(Dir + "OperatorList.aspx", "SDRight");
			// While the rights window is open, the operator record is locked by the admin.
			Assert.Contains("该记录正在被[系统管理员]修改", o.Click(lo, "TORRETOButtonEdit1").Messages);
			Assert.Contains("CloseWebForm()", c.Post(r, "TORRETOButtonExit1").Html);
			// Exiting the window released the lock, so the operator can now edit its own record.
			Assert.Equal("SDRight", o.Click(lo, "TORRETOButtonEdit1").Fields["tb_ID"]);
		}

		[Fact]
		public void ListPagesOpenOnlyWithTheirRight()
		{
			AddOperator(site.Login(), "SDPage", "pw");
			site.GrantRights("SDPage", "FS_InStockList.aspx");
			var o = site.Login("SDPage", "pw");
			var p = o.Get("MMS/Stock/FS_InStockList.aspx");
			Assert.NotNull(p.Tag("dg_InStockList"));
			// Each toolbar button stays enabled for the operator holding this page's right.
			Assert.All(new[] { "Add", "Edit", "View", "Query", "Print", "Exit" }, s => Assert.False(p.Disabled("TORRETOButton" + s + "1")));
			Assert.Contains("当前操作员没有此页面权限", o.Get(Dir + "EmployeeList.aspx").Text);
			// The denied page redirects to the error page.
			Assert.Contains("/ErrorPage.aspx", o.Last.Url);
		}

		[Fact]
		public void SimpleTypesAndData()
		{
			var c = site.Login();
			// The module dropdown value travels with its selected-index state.
			var f = F("tb_TypeID", "SDColor", "tb_Name", "颜色", "ddl_Module", "成衣", "__ddl_Module_SelectedIndex_State", "3");
			var l = c.Post(c.Post(c.Get(Dir + "SimpleTypeList.aspx"), "TORRETOButtonAdd1"), "TORRETOButtonOk1", f);
			Assert.Contains("已经存在该标识的简单数据类型", c.Post(c.Post(l, "TORRETOButtonAdd1"), "TORRETOButtonOk1", f).Messages);
			l = c.Post(c.Click(c.Query(l, "SDColor"), "TORRETOButtonEdit1"), "TORRETOButtonOk1", F("tb_Name", "颜色二"));
			// Filters by ID pattern, name and module ID.
			l = c.Query(l, "SD%", "颜色二", "00000003");
			Assert.Equal(new[] { "SDColor", "颜色二", "成衣", "否", "系统管理员" }, l.Rows().Single());
			Assert.Equal("成衣", c.Click(l, "TORRETOButtonView1").Fields["ddl_Module"]);
			// 类型的数据维护
			var d = c.Open(c.Click(l, "TORRETOButtonDataSet1"));
			string sData = d.Url;
			foreach (var s in new[] { "红色", "蓝色" })
				d = c.Post(c.Post(d, "TORRETOButtonAdd1"), "TORRETOButtonOk1", F("tb_Name", s));
			// Data IDs are numbered per type in insert order.
			Assert.Equal(new[] { "SDColor", "00000001", "红色", "SDColor", "00000002", "蓝色" }, d.Rows().SelectMany(r => r.Skip(1).Take(3)));
			d = c.Post(c.Click(c.Query(d, "%", "蓝色"), "TORRETOButtonEdit1"), "TORRETOButtonOk1", F("tb_Name", "深蓝"));
			Assert.Equal("深蓝", c.Click(c.Query(d, "00000002"), "TORRETOButtonView1").Fields["tb_Name"]);
			// 有数据的类型不能删除 (deletecheck.xml); 系统默认的类型不能删除
			Assert.Contains("数据已经被引用,不允许删除!", c.Click(l, "TORRETOButtonDelete1").Messages);
			Assert.Contains("系统默认的简单数据类型，不允许删除", c.Click(c.Query(l, "Department"), "TORRETOButtonDelete1").Messages);
			d = c.Get(sData);
			// Each delete click removes one row, so two clicks clear both data entries.
			for (int i = 0; i < 2; i++) d = c.Click(d, "TORRETOButtonDelete1");
			Assert.Empty(d.Rows());
			// With its data gone, the type can be deleted.
			Assert.Empty(c.Click(l, "TORRETOButtonDelete1").Rows());
		}

		[Fact]
		public void Units()
		{
			var c = site.Login();
			// Choosing the conversion unit type posts back and shows the conversion-count input
			// but not the split-unit inputs.
			var e = c.Post(c.Post(c.Get(Dir + "UnitList.aspx"), "TORRETOButtonAdd1"), "ddl_UnitType", F("ddl_UnitType", "换算", "__ddl_UnitType_SelectedIndex_State", "3"));
			Assert.NotNull(e.Tag("tb_ConversionNum"));
			Assert.Null(e.Tag("tb_SplitUnit1"));
			Assert.Contains("换算单位必须设置'换算数量'和'基本单位'", c.Post(e, "TORRETOButtonOk1", F("tb_Name", "SD半米")).Messages);
			// A half metre based on unit 00000001, which the list later shows as 米.
			var l = c.Post(e, "TORRETOButtonOk1", F("tb_Name", "SD半米", "tb_ConversionNum", "0.5", "__tb_BaseUnit_State", "00000001"));
			l = c.Post(c.Click(c.Query(l, "%", "SD半米"), "TORRETOButtonEdit1"), "TORRETOButtonOk1", F("tb_ConversionNum", "0.25"));
			l = c.Query(l, "%", "SD半米", "2", "00000001");
			// The conversion count is shown with eight decimals after the edit to 0.25.
			Assert.Equal(new[] { "SD半米", "换算", "", "", "", "0.25000000", "米" }, l.Rows().Single().Skip(1).Take(7));
			Assert.Equal("米", c.Click(l, "TORRETOButtonView1").Fields["tb_BaseUnit"]);
			// 被其他单位引用的单位不能删除 (deletecheck.xml)
			Assert.Contains("数据已经被引用,不允许删除!", c.Click(c.Query(l, "00000001"), "TORRETOButtonDelete1").Messages);
			Assert.Empty(c.Click(l, "TORRETOButtonDelete1").Rows());
		}

		[Fact]
		public void RecordLockTakenAndReleased()
		{
			var c = site.Login();
			AddOperator(c, "SDLock", "pw");
			var o = site.Login("SDLock", "pw");
			// The list URL carries the type and a URL-encoded SQL filter selecting that type's
			// rows.
			const string sList = "SimpleDataList.aspx?asTypeID=PayType&asOpenType=list&asSql=szTypeID%3d%27PayType%27";
			var e = c.Click(c.Query(Dir + sList, "00000001"), "TORRETOButtonEdit1");
			var od = o.Query(Dir + sList, "00000001");
			Assert.Contains("该记录正在被[系统管理员]修改", o.Click(od, "TORRETOButtonEdit1").Messages);
			// Backing out of the edit page releases the lock.
			c.Post(e, "TORRETOButtonBack1");
			var oe = o.Click(od, "TORRETOButtonEdit1");
			// No message means the lock was free.
			Assert.Equal("", oe.Messages);
			Assert.Equal("PayType", oe.Fields["tb_TypeID"]);
			// The second operator backs out too, so the record is not left locked.
			o.Post(oe, "TORRETOButtonBack1");
		}

		[Fact]
		public void ModifyPasswordThenLogin()
		{
			AddOperator(site.Login(), "SDPass", "old1");
			var o = site.Login("SDPass", "old1");
			var p = o.Get(Dir + "ModifyPassword.aspx");
			Assert.Equal("SDPass", p.Fields["tb_ID"]);
			Assert.Contains("旧密码输入不正确", o.Post(p, "TORRETOButtonOk1", F("tb_OldPassword", "bad", "tb_NewPassword1", "new1", "tb_NewPassword2", "new1")).Messages);
			Assert.Contains("新密码与确认密码不一样", o.Post(p, "TORRETOButtonOk1", F("tb_OldPassword", "old1", "tb_NewPassword1", "new1", "tb_NewPassword2", "new2")).Messages);
			Assert.Contains("密码修改成功", o.Post(p, "TORRETOButtonOk1", F("tb_OldPassword", "old1", "tb_NewPassword1", "new1", "tb_NewPassword2", "new1")).Messages);
			// The old password no longer logs in.
			Assert.Contains("密码错误", site.Login("SDPass", "old1").Last.Messages);
			Assert.Equal("SDPass", site.Login("SDPass", "new1").Get(Dir + "ModifyPassword.aspx").Fields["tb_ID"]);
		}

		[Fact]
		public void OnlineUsers()
		{
			AddOperator(site.Login(), "SDOnline", "pw");
			var o = site.Login("SDOnline", "pw");
			var p = o.Get(Dir + "OnlineUserList.aspx");
			// Reads the page count from the pager HTML.
			int nPages = int.Parse(Regex.Match(p.Html, @"页/共<font color = '#ff0000'>(\d+)</font>页").Groups[1].Value);
			// Pages are numbered from zero, so the last page has index nPages − 1.
			if (nPages > 1) p = o.Post(p, "dg_OnlineUserList", null, "ChangePageIndex:" + (nPages - 1));
			// Posting the pager with -1 must give the same rows as the current page.
			Assert.Equal(p.Rows(), o.Post(p, "dg_OnlineUserList", null, "ChangePageIndex:-1").Rows());
			var r = p.Rows().Last();
			// The new login is the last row, whose first column equals the number of rows on that
			// page.
			Assert.Equal(new[] { p.Rows().Count.ToString(), "SDOnline", "系统管理员" }, r.Take(3));
		}
	}
}
