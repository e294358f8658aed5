// 库存 (MMS/Stock): 入库 (现存量按库存单位增加, 套件记到子件), 出库 (不得超过现存量, 为零时删除现存量行), 现存量列表与查询
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace MMS.Tests
{
	/// <summary>
	/// Drives the stock pages through a logged-in browser session to check their behaviour. Each
	/// test first builds its own materials with `Materials`, using a distinct tag. It then posts
	/// in-stock and out-stock forms through `InStock` and `OutStock`, and reads the on-hand
	/// quantity back with `Now`. The helpers build the form posts by hand, with the hidden
	/// `__tb_OMID_State` carrying the material ID next to its display name. Because tests share one
	/// site, each test's quantities depend only on the materials carrying its own tag.
	/// </summary>
	[Collection("site")]
	public class StockTests
	{
		readonly Site site;
		public StockTests(Site s) { site = s; }

		/// <summary>
		/// Relative folder of the stock pages, prefixed to every list and query URL below.
		/// </summary>
		const string Dir = "MMS/Stock/";
		/// <summary>
		/// Unit IDs posted in the unit dropdowns; the tests rely on a roll converting through the
		/// material spec (50 m) and on a centimetre converting to a hundredth of a metre, while a
		/// piece has no relation to metres.
		/// </summary>
		const string Meter = "00000001", Centimeter = "00000002", Roll = "00000009", Piece = "00000004";

		/// <summary>经原辅料页面建材料 M{tag}A (库存单位米, 规格 50米/卷), 套件 M{tag}K 及其子件 M{tag}C (组装需量 2), 无单位的 M{tag}N</summary>
		static void Materials(Browser c, string sTag)
		{
			// 金属类别的材料在新增页选了类别后输入规格、价格和单位; N 为普通类别, 无单位
			var p = c.Post(c.Get("MMS/Material/FM_MaterialTypeList.aspx"), "TORRETOButtonAdd1");
			// The add page prefills the new type's ID, which the materials below select in
			// `ddl_Type`.
			string sType = p.Fields["tb_ID"];
			// The sequence is "98" plus the character code of the tag's second letter, e.g. "SI" →
			// 'I' = 73 → "9873", so each test's type gets a different sequence.
			c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Name", "库存类别" + sTag }, { "tb_Sequence", "98" + (int)sTag[1] }, { "cb_IsMetal", "on" } });
			// Order matters: K is created before C because C names K as its parent.
			foreach (var m in "AKCN")
			{
				string sID = "M" + sTag + m;
				p = c.Post(c.Get("MMS/Material/FM_MaterialList.aspx"), "TORRETOButtonAdd1");
				// `Combo` adds the type selection to the field set, which is then posted.
				var f = p.Combo("ddl_Type", m == 'N' ? "00000001" : sType, new Dictionary<string, string> { { "tb_ID", sTag + m }, { "tb_Name", "材料" + sTag + m } });
				if (m != 'N')
				{
					// Posting `ddl_Type` is a postback that returns the page with the spec, price
					// and unit inputs; tb_ID and tb_Name go only with this postback, so the final
					// save relies on the returned page still holding them.
					p = c.Post(p, "ddl_Type", f);
					f = new Dictionary<string, string> { { "tb_Spec", "50" }, { "tb_Price", "2" } };
					p.Combo("ddl_StandardUnit", Meter, f); p.Combo("ddl_FetchUnit", Meter, f); p.Combo("ddl_SpecUnit", "00000015", f); p.Combo("ddl_PriceUnit", "00000011", f);
				}
				if (m == 'K') f["cb_IsCanSplit"] = "on";
				// Makes C a part of kit K with a need of 2 per kit, so one kit posted into stock
				// adds 2 of C.
				if (m == 'C') { f["__tb_ParentMaterialID_State"] = "M" + sTag + "K"; f["tb_ParentMaterialID"] = "材料" + sTag + "K"; f["tb_NeedNum"] = "2"; }
				// The save must land back on the material list with a row for the new ID.
				Assert.NotNull(c.Post(p, "TORRETOButtonOk1", f).Cells("dg_MaterialList", sID, 1));
			}
		}

		/// <summary>经入库单列表新增一张入库单 (帮助框选材料, 数量及单位, fMore 填其他项), 返回提交后的页面</summary>
		static WebPage InStock(Browser c, string sOMID, string sNum, string sUnit, Action<WebPage, Dictionary<string, string>> fMore = null)
		{
			var p = c.Post(c.Get(Dir + "FS_InStockList.aspx"), "TORRETOButtonAdd1");
			// The display name is rebuilt from the ID the same way `Materials` names it, e.g.
			// "MSIA" → "材料SIA".
			var f = new Dictionary<string, string> { { "__tb_OMID_State", sOMID }, { "tb_OMID", "材料" + sOMID.Substring(1) }, { "tb_InNum", sNum } };
			// `fMore` runs before the unit is added, so it can set price, position or employee
			// fields, or override the quantity fields.
			if (fMore != null) fMore(p, f);
			// The returned page carries either the list or the validation messages that the tests
			// check.
			return c.Post(p, "TORRETOButtonOk1", p.Combo("ddl_InNumUnit", sUnit, f));
		}

		/// <summary>经出库单列表新增一张出库单, 返回提交后的页面</summary>
		static WebPage OutStock(Browser c, string sOMID, string sNum, string sUnit = Meter)
		{
			var p = c.Post(c.Get(Dir + "FS_OutStockList.aspx"), "TORRETOButtonAdd1");
			var f = new Dictionary<string, string> { { "__tb_OMID_State", sOMID }, { "tb_OMID", "材料" + sOMID.Substring(1) }, { "tb_OutNum", sNum } };
			return c.Post(p, "TORRETOButtonOk1", p.Combo("ddl_OutNumUnit", sUnit, f));
		}

		/// <summary>现存量列表中 sOMID 的库存数量一列 (没有该行时为 null)</summary>
		static string Now(Browser c, string sOMID)
		{
			// Queries the on-hand list by material ID, with the help and owner filters left empty;
			// column 2 is the quantity text, which for kits looks like "**    2.000".
			var r = c.Query(Dir + "FS_NowStockList.aspx", sOMID + "\t\t").Cells("dg_NowStockList", sOMID);
			return r == null ? null : r[2];
		}

		[Fact]
		public void InStockAddEditViewQuery()
		{
			var c = site.Login();
			Materials(c, "SI");
			string sToday = DateTime.Now.ToString("yyyy-MM-dd");
			// Only this first record gets price, position and employee; the later queries tell it
			// apart by those fields.
			InStock(c, "MSIA", "10", Meter, (p, f) =>
			{
				f["tb_InPrice"] = "2"; p.Combo("ddl_InPriceUnit", "00000011", f); p.Combo("ddl_PositionID", "00000001", f);
				f["__tb_InEmployeeID_State"] = "00000000"; f["tb_InEmployeeID"] = "系统管理员";
			});
			// The filter is tab-separated in the query page's input order (ID, material, position,
			// material help, dates, employee, owner), here ID "%" and material MSIA.
			var r = c.Query(Dir + "FS_InStockList.aspx", "%\tMSIA\t\t\t\t\t\t").Rows("dg_InStockList").Single();
			Assert.Equal(new[] { "MSIA", "材料SIA", "10.000", "米" }, r.Skip(1).Take(4));
			Assert.Equal(new[] { "元/米", "面料仓库", sToday, "系统管理员" }, r.Skip(6).Take(4));
			Assert.Equal("10.000", Now(c, "MSIA"));

			// 数量按库存单位入账: 2 卷 (规格 50米/卷) 为 100 米, 500 厘米为 5 米
			InStock(c, "MSIA", "2", Roll);
			InStock(c, "MSIA", "500", Centimeter);
			// 10 + 2 rolls × 50 m + 500 cm / 100 = 10 + 100 + 5 = 115 metres.
			Assert.Equal("115.000", Now(c, "MSIA"));

			var v = c.Click(c.Query(Dir + "FS_InStockList.aspx", r[0] + "\t\t\t\t\t\t\t"), "TORRETOButtonEdit1", "dg_InStockList", r[0]);
			c.Post(v, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_ManufacturerName", "甲厂" } });
			v = c.Click(c.Query(Dir + "FS_InStockList.aspx", r[0] + "\t\t\t\t\t\t\t"), "TORRETOButtonView1", "dg_InStockList", r[0]);
			Assert.Equal(new[] { "材料SIA", "甲厂" }, new[] { v.Fields["tb_OMID"], v.Fields["tb_ManufacturerName"] });
			Assert.True(v.Disabled("TORRETOButtonOk1"));
			// Editing the manufacturer must not re-post the quantity, so on-hand stays at 115.
			Assert.Equal("115.000", Now(c, "MSIA"));

			// All three saved in-stock records for MSIA were made today by the same owner; the
			// rejected ones below come later and are not stored.
			Assert.Equal(3, c.Query(Dir + "FS_InStockList.aspx", "%\t\t\tMSIA\t" + sToday + "\t" + sToday + "\t\t00000000").Rows("dg_InStockList").Count);
			// Position filter 00000001 with employee 00000000 matches only the first record, which
			// alone set them.
			Assert.Equal(r[0], c.Query(Dir + "FS_InStockList.aspx", "%\t\t00000001\tMSIA\t\t\t00000000\t").Rows("dg_InStockList").Single()[0]);
			Assert.Empty(c.Query(Dir + "FS_InStockList.aspx", "%\tMSIA\t00000002\t\t\t\t\t").Rows("dg_InStockList"));

			// 单位须与材料的规格单位有关联; 有价格须有价格单位
			Assert.Contains("数量单位、价格单位和原材料的规格单位之间必须要有关联", InStock(c, "MSIA", "1", Piece).Messages);
			Assert.Contains("数量单位、价格单位和原材料的规格单位之间必须要有关联", InStock(c, "MSIN", "1", Meter).Messages);
			Assert.Contains("输入了价格则必须输入价格的单位", InStock(c, "MSIA", "1", Meter, (p, f) => f["tb_InPrice"] = "3").Messages);
			// None of the three rejected in-stock posts changed the on-hand quantity.
			Assert.Equal("115.000", Now(c, "MSIA"));
		}

		[Fact]
		public void OutStockCheckedAndLowered()
		{
			var c = site.Login();
			Materials(c, "SO");
			string sToday = DateTime.Now.ToString("yyyy-MM-dd");
			InStock(c, "MSOA", "10", Meter);
			OutStock(c, "MSOA", "4");
			// After 10 in and 4 out only 6 remain, so 7 is refused and the quantity stays 6.
			Assert.Contains("出库数量不能大于库存数量", OutStock(c, "MSOA", "7").Messages);
			Assert.Equal("6.000", Now(c, "MSOA"));
			// Only the accepted out-stock record of 4 exists for MSOA.
			var r = c.Query(Dir + "FS_OutStockList.aspx", "%\tMSOA\t\t\t\t\t").Rows("dg_OutStockList").Single();
			Assert.Equal(new[] { "MSOA", "材料SOA", "4.000", "米", sToday, "", "系统管理员" }, r.Skip(1));

			Assert.Contains("请选择要查看的出库单记录", c.Post(c.Get(Dir + "FS_OutStockList.aspx"), "TORRETOButtonView1").Messages);
			var p = c.Post(c.Get(Dir + "FS_OutStockList.aspx"), "TORRETOButtonAdd1");
			// The get-current-quantity button fills the on-hand amount, unformatted, and its unit
			// for the chosen material.
			p = c.Post(p, "bt_getnowstocknum", new Dictionary<string, string> { { "__tb_OMID_State", "MSOA" }, { "tb_OMID", "材料SOA" } });
			Assert.Equal(new[] { "6", "米" }, new[] { p.Fields["tb_NowNum"], p.Fields["tb_NowNumUnit"] });

			// 修改时加锁, 保存后解锁: 第二个操作员随后可以修改
			p = c.Post(c.Get("TORRETO/TORRETOMain/OperatorList.aspx"), "TORRETOButtonAdd1");
			// A second active operator is needed to try editing a record while the admin session
			// holds it.
			c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_ID", "StockOp2" }, { "tb_Password", "pw2" }, { "__tb_EmployeeID_State", "00000000" }, { "tb_EmployeeID", "系统管理员" }, { "cb_ActiveFlag", "on" } });
			site.GrantRights("StockOp2", "FS_OutStockList.aspx");
			var b = site.Login("StockOp2", "pw2");
			// The out-stock record ID followed by six empty filter fields.
			string sOne = r[0] + "\t\t\t\t\t\t";
			p = c.Click(c.Query(Dir + "FS_OutStockList.aspx", sOne), "TORRETOButtonEdit1", "dg_OutStockList", r[0]);
			Assert.Contains("该记录正在被[系统管理员]修改", b.Click(b.Query(Dir + "FS_OutStockList.aspx", sOne), "TORRETOButtonEdit1", "dg_OutStockList", r[0]).Messages);
			// Saving releases the lock, so the second operator's edit right after succeeds.
			c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Memo", "领用" } });
			p = b.Click(b.Query(Dir + "FS_OutStockList.aspx", sOne), "TORRETOButtonEdit1", "dg_OutStockList", r[0]);
			Assert.Equal(r[0], p.Fields["tb_ID"]);
			// The second operator backs out so that the record is not left locked.
			b.Post(p, "TORRETOButtonBack1");
			p = c.Click(c.Query(Dir + "FS_OutStockList.aspx", sOne), "TORRETOButtonView1", "dg_OutStockList", r[0]);
			Assert.Equal("领用", p.Fields["tb_Memo"]);
			Assert.True(p.Disabled("TORRETOButtonOk1"));

			// 100 厘米按 1 米出库; 出完时现存量行删除, 再出库则没有该材料
			OutStock(c, "MSOA", "100", Centimeter);
			// 100 cm counts as 1 metre: 6 − 1 = 5.
			Assert.Equal("5.000", Now(c, "MSOA"));
			OutStock(c, "MSOA", "5");
			// Reaching zero removes the on-hand row, so `Now` returns null.
			Assert.Null(Now(c, "MSOA"));
			Assert.Contains("仓库中没有指定的原材料", OutStock(c, "MSOA", "1").Messages);
			// Three accepted out-stock posts today (4 m, 100 cm, 5 m); the refused ones are not
			// recorded.
			Assert.Equal(3, c.Query(Dir + "FS_OutStockList.aspx", "%\t\tMSOA\t" + sToday + "\t" + sToday + "\t\t00000000").Rows("dg_OutStockList").Count);
		}

		[Fact]
		public void KitsPostToTheirParts()
		{
			var c = site.Login();
			Materials(c, "SK");
			// Three kits put 3 × 2 = 6 of the part into stock; the part row shows that amount and
			// names MSKK as its parent.
			InStock(c, "MSKK", "3", Meter);
			var l = c.Query(Dir + "FS_NowStockList.aspx", "MSK%\t\t").Rows("dg_NowStockList");
			// Rows come back ordered by ID, so the part MSKC precedes the kit MSKK.
			Assert.Equal(new[] { "MSKC", "材料SKC", "*(6.000 + 0.000) 6.000", "米", "系统管理员", "MSKK" }, l[0]);
			Assert.Equal(new[] { "MSKK", "材料SKK", "**    3.000", "米", "系统管理员", "" }, l[1]);
			OutStock(c, "MSKK", "1");
			Assert.Equal("**    2.000", Now(c, "MSKK"));
			var p = c.Post(c.Get(Dir + "FS_OutStockList.aspx"), "TORRETOButtonAdd1");
			// The current quantity the out-stock form offers for the kit is the kit count left, 2.
			Assert.Equal("2", c.Post(p, "bt_getnowstocknum", new Dictionary<string, string> { { "__tb_OMID_State", "MSKK" }, { "tb_OMID", "材料SKK" } }).Fields["tb_NowNum"]);
			Assert.Contains("出库数量不能大于库存数量", OutStock(c, "MSKK", "3").Messages);
			OutStock(c, "MSKK", "2");
			// Taking the last two kits out removes the rows of both the kit and its part.
			Assert.Empty(c.Query(Dir + "FS_NowStockList.aspx", "MSK%\t\t").Rows("dg_NowStockList"));
		}

		[Fact]
		public void NowStockListAndQuery()
		{
			var c = site.Login();
			Materials(c, "SN");
			InStock(c, "MSNA", "8", Meter);
			InStock(c, "MSNK", "1", Meter);
			Assert.Contains("现存量列表", c.Get(Dir + "FS_NowStockList.aspx").Text);
			Func<string, string> Ids = s => string.Join(",", c.Query(Dir + "FS_NowStockList.aspx", s).Rows("dg_NowStockList").Select(x => x[0]));
			// MSNN never got stock and MSNC appears only through kit MSNK, so three IDs match
			// "MSN%".
			Assert.Equal("MSNA,MSNC,MSNK", Ids("MSN%\t\t"));
			Assert.Equal("MSNA,MSNK", Ids("%\tMSNA,MSNK\t"));
			// An empty material filter still lets the help-box list of IDs select rows.
			Assert.Equal("MSNA,MSNK", Ids("\tMSNA,MSNK\t"));
			Assert.Equal("MSNA,MSNC,MSNK", Ids("MSN%\t\t00000000"));
			// An owner with no stock yields no rows, so the joined IDs are empty.
			Assert.Equal("", Ids("MSN%\t\t99999999"));

			// 查询页的输入项按列表的 GetQueryFilterString 读取的顺序排列
			foreach (var q in new[] { "FS_InStockQuery:tb_ID,tb_OMID,tb_PositionID,tb_OMID_Help,tb_BInDate,tb_EInDate,tb_InEmployeeID,tb_Owner",
				"FS_OutStockQuery:tb_ID,tb_OMID,tb_OMID_Help,tb_BOutDate,tb_EOutDate,tb_OutEmployeeID,tb_Owner", "FS_NowStockQuery:tb_OMID,tb_OMID_Help,tb_Owner" })
			{
				var p = c.Get(Dir + q.Split(':')[0] + ".aspx");
				// Collects the ID of every text input in page order and compares it with the
				// expected filter order.
				Assert.Equal(q.Split(':')[1], string.Join(",", Regex.Matches(p.Html, @"<input\b[^>]*>").Cast<Match>().Where(m => WebPage.Attr(m.Value, "type") == "text").Select(m => WebPage.Attr(m.Value, "id"))));
			}
		}
	}
}
