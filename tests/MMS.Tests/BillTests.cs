// 订单 (MMS/Bill): 订单的列表/查询/新增(带名片)/修改/查看/删除与锁; 订单款式与总金额; 生产计划与物料需求(按登录); 打印
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace MMS.Tests
{
	/// <summary>
	/// Joining the "site" collection makes every test here share one running Site, so rows they add
	/// stay in the database; each test therefore uses its own order codes (BT31, BT32, …).
	/// </summary>
	[Collection("site")]
	public class BillTests
	{
		readonly Site site;
		public BillTests(Site s) { site = s; }

		const string Dir = "MMS/Bill/";

		/// <summary>第二个操作员 (另一个登录)</summary>
		Browser Login2()
		{
			// "insert or ignore" lets Login2 run in several tests without failing on the rows an
			// earlier call already added.
			site.Sql("insert or ignore into tblEmployee (szID, szName) values ('90000091', '订单测试员')",
				"insert or ignore into tblOperator (szID, szPassword, szEmployeeID, szActiveFlag, szFunctionRight) values ('BillUser2', 'pw2', '90000091', '1', '00000016,00000021')");
			// Without these page rights the second operator could not open the order list or the
			// production-plan list that the lock tests use.
			site.GrantRights("BillUser2", "FB_BillList.aspx", "FB_BillMPList.aspx");
			// A new Browser has its own cookie container, so the server sees this as a separate
			// session and a different operator for record locking.
			return site.Login("BillUser2", "pw2");
		}

		/// <summary>经订单列表新增订单 (可带名片图片, multipart/form-data), 回到列表</summary>
		static WebPage AddBill(Browser c, string sID, Dictionary<string, string> fFields = null, byte[] bPicture = null)
		{
			// Adding starts from the list page's Add button; the page that comes back is the entry
			// form that the final post submits.
			var p = c.Post(c.Get(Dir + "FB_BillList.aspx"), "TORRETOButtonAdd1");
			// The caller's dictionary is copied so that adding tb_ID and the combo fields does not
			// change it.
			var f = new Dictionary<string, string>(fFields ?? new Dictionary<string, string>());
			// Combo turns a stored value such as "00000001" into the item text and the
			// selected-index hidden field that the combo control posts, and writes both into f.
			if (f.ContainsKey("ddl_State")) p.Combo("ddl_State", f["ddl_State"], f);
			f["tb_ID"] = sID;
			// The post is always multipart; with no picture, the file part has an empty file name
			// and no bytes, as a browser sends when no file is chosen.
			return c.PostFile(p, "TORRETOButtonOk1", f, "objPicture", bPicture == null ? "" : "card.png", bPicture);
		}

		/// <summary>在订单款式列表上新增一行, 回到列表</summary>
		static WebPage AddLine(Browser c, WebPage pList, string sGoodsID, string sNum, string sPrice)
		{
			var p = c.Post(pList, "TORRETOButtonAdd1");
			// Both the visible goods box and its __…_State hidden field get the goods code, so the
			// control reads the same code either way.
			return c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "__tb_GoodsID_State", sGoodsID }, { "tb_GoodsID", sGoodsID }, { "tb_Num", sNum }, { "tb_Price", sPrice } });
		}

		/// <summary>订单列表上按"款式维护"打开订单款式列表</summary>
		static WebPage Lines(Browser c, string sBillID, out string sMessage)
		{
			// Selects the row whose first cell is the order code, then presses the
			// line-maintenance button; the reply holds either a message or an OpenWebForm script.
			var p = c.Click(c.Get(Dir + "FB_BillList.aspx"), "TORRETOButtonDataSet1", null, sBillID);
			// The message is read before Open follows the popup, because the returned page is the
			// lines list and no longer holds the lock warning.
			sMessage = p.Messages;
			// Open fails the test, showing the page messages, when the reply has no OpenWebForm
			// call.
			return c.Open(p);
		}

		[Fact]
		public void OrderAddWithCardQueryEditLockViewDelete()
		{
			var c = site.Login();
			// The row checked below is the code, an empty column, earnest "100.00", state text
			// "新建" for value 00000001, the customer, the expected receive date and, last, the
			// operator who added it.
			var p = AddBill(c, "BT31", new Dictionary<string, string> { { "tb_Custom", "客户甲" }, { "tb_Earnest", "100" }, { "tb_PreShouGoodsDate", "2024-05-01" }, { "ddl_State", "00000001" } }, Site.Png);
			Assert.Equal(new[] { "BT31", "", "100.00", "", "新建", "客户甲", "", "", "2024-05-01", "", "", "", "系统管理员" }, p.Cells(null, "BT31"));
			// The uploaded card is saved under Data/Picture/BusCard and named after the order code
			// with a .png extension.
			Assert.Equal(Site.Png, File.ReadAllBytes(Path.Combine(site.SitePath, "Data", "Picture", "BusCard", "BT31.png")));
			Assert.Contains("已经存在该编码的订单", AddBill(c, "BT31").Messages);
			// BT31B is added so the query below can show that its conditions leave an order out.
			AddBill(c, "BT31B");
			// Edit is pressed without Click, so no row is selected and the page answers with a
			// message instead of the form.
			Assert.Contains("请选择要修改的订单记录", c.Post(c.Get(Dir + "FB_BillList.aspx"), "TORRETOButtonEdit1").Messages);

			// 查询页按列表读取的次序返回 19 项条件
			Assert.Equal("tb_ID,tb_Sales,tb_BEarnest,tb_EEarnest,tb_BTotalMoney,tb_ETotalMoney,tb_State,tb_ShouGoodsMan,tb_BPreShouGoodsDate,tb_EPreShouGoodsDate,tb_BPrePayDate,tb_EPrePayDate,tb_BFaGoodsDate,tb_EFaGoodsDate,tb_BShouGoodsDate,tb_EShouGoodsDate,tb_BPayDate,tb_EPayDate,tb_Owner",
				string.Join(",", Regex.Matches(c.Get(Dir + "FB_BillQuery.aspx").Html, @"<input type=""text""[^>]*\bid=""(\w+)""").Cast<Match>().Select(m => m.Groups[1].Value)));

			// The arguments line up with the 19 query fields above: code pattern BT31%, earnest
			// from 50, state 00000001 and owner 00000000. BT31B, which has no earnest, must not be
			// returned.
			p = c.Query(Dir + "FB_BillList.aspx", "BT31%", "", "50", "", "", "", "00000001", "", "", "", "", "", "", "", "", "", "", "", "00000000");
			Assert.Equal(0, p.Row(null, "BT31"));
			Assert.Equal(-1, p.Row(null, "BT31B"));

			// Opening BT31 for edit locks it for the Admin session until that form is saved or
			// left.
			var pa = c.Click(p, "TORRETOButtonEdit1", null, "BT31");
			Assert.Equal("BT31", pa.Fields["tb_ID"]);
			var b = Login2();
			// While Admin holds the lock, the second login is refused with a message that names
			// the operator who holds it.
			Assert.Contains("该记录正在被[系统管理员]修改", b.Click(b.Get(Dir + "FB_BillList.aspx"), "TORRETOButtonEdit1", null, "BT31").Messages);
			// Ok saves the change, releases the lock and returns to the list, where column 5 is
			// the customer.
			p = c.Post(pa, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Custom", "客户乙" } });
			Assert.Equal("客户乙", p.Cells(null, "BT31")[5]);
			// Once Admin has saved, the second login can open the same record for edit.
			var pb = b.Click(b.Get(Dir + "FB_BillList.aspx"), "TORRETOButtonEdit1", null, "BT31");
			Assert.Equal("BT31", pb.Fields["tb_ID"]);
			// Back leaves the edit form so the second login's lock does not block the later steps.
			b.Post(pb, "TORRETOButtonBack1");

			var v = c.Click(c.Get(Dir + "FB_BillList.aspx"), "TORRETOButtonView1", null, "BT31");
			Assert.Equal("客户乙", v.Fields["tb_Custom"]);
			// View shows the same form read-only, with the Ok button disabled.
			Assert.True(v.Disabled("TORRETOButtonOk1"));

			p = c.Click(c.Get(Dir + "FB_BillList.aspx"), "TORRETOButtonDelete1", null, "BT31");
			// An empty Messages string means the delete went through with no warning.
			Assert.Equal("", p.Messages);
			Assert.Equal(-1, p.Row(null, "BT31"));
		}

		[Fact]
		public void OrderLinesKeepTheTotalAndTheOrderLocked()
		{
			// The line form looks goods codes up in tblGoods, so both goods must exist before
			// lines are added.
			site.Sql("insert or ignore into tblGoods (szID, szName) values ('G32A', '衬衫'), ('G32B', '长裤')");
			var c = site.Login();
			AddBill(c, "BT32");
			string sMessage;
			var p = Lines(c, "BT32", out sMessage);
			// The first session to open the lines gets no message and holds the lock on the order.
			Assert.Equal("", sMessage);
			Assert.Contains("订单BT32的款式列表", p.Text);
			// Exit is a postback button, not a client-side close; its postback is what later
			// releases the lock (see the end of this test).
			Assert.Contains("__doPostBack", p.Tag("TORRETOButtonExit1"));
			var b = Login2();
			// A second session opening the same lines is given a read-only list: Add is disabled
			// and the lock message is shown.
			Assert.True(Lines(b, "BT32", out sMessage).Disabled("TORRETOButtonAdd1"));
			Assert.Contains("该记录正在被[系统管理员]修改，只能以查看的方式打开", sMessage);

			p = AddLine(c, p, "G32A", "10", "12.5");
			// Line amount is 10 × 12.50 = 125.00; the list shows quantity and price with their
			// units.
			Assert.Equal(new[] { "BT32", "G32A", "衬衫", "10个", "12.50元/个", "125.00元" }, p.Cells(null, "BT32").Take(6));
			p = AddLine(c, p, "G32B", "5", "20");
			// Column 3 of the order list is the total, recalculated from the lines: 125.00 + 5 ×
			// 20 = 225.00.
			Assert.Equal("225.00", c.Get(Dir + "FB_BillList.aspx").Cells(null, "BT32")[3]);

			// Click with no row number selects row 0, which is the G32A line.
			var e = c.Click(p, "TORRETOButtonEdit1");
			Assert.Equal("G32A", e.Fields["tb_GoodsID"]);
			p = c.Post(e, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Num", "20" } });
			// Raising G32A to 20 gives 20 × 12.5 + 100 = 350.00.
			Assert.Equal("350.00", c.Get(Dir + "FB_BillList.aspx").Cells(null, "BT32")[3]);
			// Row 1 is the G32B line.
			var v = c.Click(p, "TORRETOButtonView1", null, 1);
			Assert.Equal("G32B", v.Fields["tb_GoodsID"]);
			Assert.True(v.Disabled("TORRETOButtonOk1"));
			p = c.Click(p, "TORRETOButtonDelete1", null, 1);
			Assert.Equal("", p.Messages);
			// Removing the G32B line (100.00) leaves 250.00.
			Assert.Equal("250.00", c.Get(Dir + "FB_BillList.aspx").Cells(null, "BT32")[3]);
			// An order that still has lines cannot be deleted.
			Assert.Contains("数据已经被引用,不允许删除!", c.Click(c.Get(Dir + "FB_BillList.aspx"), "TORRETOButtonDelete1", null, "BT32").Messages);

			p = c.Post(p, "TORRETOButtonExit1");
			// The Exit reply calls refurbish( so that the opener page refreshes.
			Assert.Contains("refurbish(", p.Html);
			Lines(b, "BT32", out sMessage);
			// After Exit the lock is gone, so the second session now opens the lines with no
			// message.
			Assert.Equal("", sMessage);
		}

		[Fact]
		public void ProductionPlanComputesRequirementsPerLogin()
		{
			// Fixture: CB33 has spec 100; G33A uses 1.5 of CB33 plus 2 of the CB33X/MB33 item;
			// G33B uses 2 of CB33. Stock is 1 of CB33 and 50 of MB33.
			site.Sql("insert or ignore into tblOriginal (szID, szName, fSpec, szSpecUnit, szStandardUnit, szFetchUnit, szIsCollectStat) values ('CB33', '面料B33', 100, '00000015', '00000009', '00000001', '1'), ('CB33X', '辅料类B33', 1, '00000012', '00000004', '00000004', '0')",
				"insert or ignore into tblMaterial (szID, szName, fSpec, szSpecUnit, szStandardUnit, szFetchUnit, szIsCanSplit) values ('MB33', '纽扣B33', 1, '00000012', '00000004', '00000004', '0')",
				"insert or ignore into tblGoods (szID, szName) values ('G33A', '夹克'), ('G33B', '风衣')",
				"insert or ignore into tblGoodsItem (szID, szGoodsID, szOriginalID, szMaterialID, fUnitDosage, szSpecUnit, fNum, fWasteRate) values ('B3301', 'G33A', 'CB33', '', 1.5, '00000001', 1, 100), ('B3302', 'G33A', 'CB33X', 'MB33', 2, '00000004', 1, 100), ('B3303', 'G33B', 'CB33', '', 2, '00000001', 1, 100)",
				"insert or ignore into tblStockNow (szOMID, szOMName, fStockNum, szParentMaterialID) values ('CB33', '面料B33', 1, ''), ('MB33', '纽扣B33', 50, '')");
			var c = site.Login();
			string sMessage;
			AddBill(c, "BT33");
			var p = AddLine(c, Lines(c, "BT33", out sMessage), "G33A", "40", "10");
			AddLine(c, p, "G33B", "10", "10");
			// Exit releases the order lock before the plan pages are used.
			c.Post(p, "TORRETOButtonExit1");

			var ml = c.Query(Dir + "FB_BillMPList.aspx", "BT33");
			Assert.Equal(0, ml.Row(null, "BT33"));
			// Compute on the plan list opens the production-plan popup for the selected order.
			var mp = c.Open(c.Click(ml, "TORRETOButtonCompute1", null, "BT33"));
			Assert.Contains("订单BT33的生产计划", mp.Text);
			Assert.Contains("请在列表中选择要计算物料需求的款式", c.Post(mp, "TORRETOButtonCompute1").Messages);
			// TORRETOButton1 selects all goods; its caption changing to "全不选" shows that every row
			// is now ticked.
			mp = c.Post(mp, "TORRETOButton1");
			Assert.Contains("全不选", mp.Tag("TORRETOButton1"));
			var r = c.Open(c.Post(mp, "TORRETOButtonCompute1"));
			// Report rows are keyed by their first cell. Row "0" holds the goods codes in the
			// columns after the four leading ones.
			Assert.Equal(new[] { "0", "款号", "", "", "", "G33A", "G33B" }, r.Cells(null, "0"));
			// The quantity row's total is 40 + 10 = 50, then one column per goods.
			Assert.Equal(new[] { "1", "数量", "", "", "50", "40", "10" }, r.Cells(null, "1"));
			// CB33 total 80.000 = 40 × 1.5 (60.000 for G33A) + 10 × 2 (20.000 for G33B).
			Assert.Equal(new[] { "CB33", "面料B33", "米", "100.000", "80.000", "60.000", "20.000" }, r.Cells(null, "CB33"));
			// MB33 comes only from G33A: 40 × 2 = 80.000. Its G33B cell is empty and its name
			// carries " *".
			Assert.Equal(new[] { "MB33", "纽扣B33 *", "个", "50.000", "80.000", "80.000", "" }, r.Cells(null, "MB33"));
			var pr = c.Post(r, "TORRETOButtonPrint1");
			// Print puts the report as HTML into the __PrintData__State hidden field instead of
			// returning a new page.
			Assert.Matches("<h3[^>]*>.*</h3><table.*<th>编码</th>.*<td>CB33</td><td>面料B33</td>", pr.Fields["__PrintData__State"]);

			// 另一个登录计算另一张订单: 只改写自己的需求
			var b = Login2();
			AddBill(b, "BT33B");
			var pb = Lines(b, "BT33B", out sMessage);
			// Second login's order BT33B has one line, G33B × 5, so CB33 needs 5 × 2 = 10.000.
			AddLine(b, pb, "G33B", "5", "10");
			mp = b.Open(b.Click(b.Get(Dir + "FB_BillMPList.aspx"), "TORRETOButtonCompute1", null, "BT33B"));
			var rb = b.Open(b.Post(b.Post(mp, "TORRETOButton1"), "TORRETOButtonCompute1"));
			// Only one goods column follows, so the row has six cells.
			Assert.Equal(new[] { "CB33", "面料B33", "米", "100.000", "10.000", "10.000" }, rb.Cells(null, "CB33"));
			// Reloading Admin's report still shows 80.000; the second login's computation did not
			// overwrite Admin's rows.
			Assert.Equal(new[] { "CB33", "面料B33", "米", "100.000", "80.000", "60.000", "20.000" }, c.Get(r.Url).Cells(null, "CB33"));

			// 计算失败时只提示, 不打开报表
			site.Sql("create trigger if not exists trMRPFail before insert on tblMRPInfo when new.szLoginID = 'BillUser2' begin select raise(abort, 'MRP写入失败'); end");
			// The try/finally drops the trigger even if an assertion fails; otherwise every later
			// computation by BillUser2 would abort.
			try
			{
				// The trigger aborts only BillUser2's inserts into tblMRPInfo, so this computation
				// fails inside the database.
				var pf = b.Post(b.Post(mp, "TORRETOButton1"), "TORRETOButtonCompute1");
				Assert.Contains("MRP写入失败", pf.Messages);
				// On failure the page only shows the message and contains no script that opens the
				// report page.
				Assert.DoesNotContain("FB_BillMRP.aspx", pf.Html);
			}
			finally { site.Sql("drop trigger trMRPFail"); }
		}

		[Fact]
		public void OrderAddStopsAtTheDemoLimit()
		{
			// With 80 DEMO orders plus any already present, the order count reaches at least the
			// 80-record limit.
			site.Sql(Enumerable.Range(0, 80).Select(i => "insert or ignore into tblBill (szID) values ('DEMO" + i + "')").ToArray());
			try
			{
				var c = site.Login();
				var p = c.Post(c.Get(Dir + "FB_BillList.aspx"), "TORRETOButtonAdd1");
				Assert.Contains("演示版中订单允许录入的最大记录数为80条", p.Messages);
				// When the limit is hit, Add returns just the message: there is no entry form, so
				// tb_Custom is absent.
				Assert.Null(p.Tag("tb_Custom"));
			}
			finally { site.Sql("delete from tblBill where szID like 'DEMO%'"); }
		}

		[Fact]
		public void PrintPutsTheListIntoThePrintData()
		{
			var c = site.Login();
			AddBill(c, "BT35", new Dictionary<string, string> { { "tb_Custom", "打印客户" } });
			var p = c.Post(c.Get(Dir + "FB_BillList.aspx"), "TORRETOButtonPrint1");
			// Print returns the list page with the printable HTML in a hidden field, and calls
			// OBJPrint() to print it.
			string sData = p.Fields["__PrintData__State"];
			Assert.Contains("<h3 align=\"center\">订单列表</h3>", sData);
			Assert.Matches("<th>订单号</th><th>销售员</th>.*<td>BT35</td>.*<td>打印客户</td>", sData);
			Assert.Contains("OBJPrint()", p.Html);
		}
	}
}
