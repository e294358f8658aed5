// 款式 (MMS/Goods): 款式的列表/查询/新增/修改/查看/复制/删除, 款式材料, 辅料, 加工, 成本 (取价, 测算, 保存, 报表)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace MMS.Tests
{
	/// <summary>
	/// Drives the style pages through a Browser session as a logged-in user and checks them:
	/// adding, listing, querying, editing, viewing, copying and deleting styles, their material
	/// lines, the assistant and machining item lists, and the cost page's price fetch, calculation,
	/// save and report. Most tests first call Style, which creates the shared materials once
	/// through Materials and then adds a style with material lines through the material-lines
	/// window. The cost tests then open that style's cost window through CostSet. Grid text boxes
	/// are addressed through Box, which needs a row index taken from the page's Row lookup.
	/// </summary>
	[Collection("site")]
	public class GoodsTests
	{
		readonly Site site;
		public GoodsTests(Site s) { site = s; }

		/// <summary>
		/// Relative folder of every style page the tests request.
		/// </summary>
		const string Dir = "MMS/Goods/";
		/// <summary>
		/// Static because xUnit makes a new GoodsTests for each test. After the first Materials
		/// call, every later test reuses the same materials.
		/// </summary>
		static bool bMaterials;

		/// <summary>表格 sGrid 中名为 ...$sBox 的第 nRow 行文本框的字段名</summary>
		static string Box(WebPage p, string sGrid, string sBox, int nRow)
		{
			// Matches every input whose name starts with sGrid, contains a '$'-separated segment
			// and ends with sBox, in page order. ElementAt throws when nRow is negative or past
			// the last match, so a Row result of -1 fails here.
			return Regex.Matches(p.Html, "name=\"(" + sGrid + @"\$[^""]*\$" + sBox + ")\"").Cast<Match>().ElementAt(nRow).Groups[1].Value;
		}

		/// <summary>款式列表页按款号过滤</summary>
		static WebPage List(Browser c, string sPage, string sID)
		{
			// The query page has five text fields in the order ID, name, start date, end date,
			// owner (see the query-page assertion). The four tabs leave all but the ID empty.
			return c.Query(Dir + sPage, sID + "\t\t\t\t");
		}

		/// <summary>经原辅料页面建原料 CGD, 规格 50米/卷 价格 20元/米 的材料 MGD1 (领料单位米) 与 MGD2 (领料单位卷), 无规格的 MGD3</summary>
		static void Materials(Browser c)
		{
			// Materials are created only once; every later call returns at once.
			if (bMaterials) return;
			var p = c.Post(c.Get("MMS/Material/FM_OriginalList.aspx"), "TORRETOButtonAdd1");
			c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_ID", "GD" }, { "tb_Name", "成本原料&丙" } });
			// 金属类别的材料在新增页选了类别后输入规格、价格和单位
			p = c.Post(c.Get("MMS/Material/FM_MaterialTypeList.aspx"), "TORRETOButtonAdd1");
			// The add page fills in a new type ID, which is kept so the metal materials can select
			// this type.
			string sType = p.Fields["tb_ID"];
			c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Name", "成本类别" }, { "tb_Sequence", "971" }, { "cb_IsMetal", "on" } });
			foreach (var m in new[] { "GD1", "GD2", "GD3" })
			{
				p = c.Post(c.Get("MMS/Material/FM_MaterialList.aspx"), "TORRETOButtonAdd1");
				// GD3 gets a different type and skips the block below, so it has no spec or price;
				// CostErrors relies on this.
				var f = p.Combo("ddl_Type", m == "GD3" ? "00000001" : sType, new Dictionary<string, string> { { "tb_ID", m }, { "tb_Name", "材料" + m + "&丙" } });
				if (m != "GD3")
				{
					p = c.Post(p, "ddl_Type", f);
					// GD1 and GD2 differ only in the standard and fetch unit. The cost tests see
					// GD2 converted to rolls by the 50 per roll spec.
					string sUnit = m == "GD1" ? "00000001" : "00000009";
					f = new Dictionary<string, string> { { "tb_Spec", "50" }, { "tb_Price", "20" } };
					// Combo is called for its effect of adding each selection to f; the return
					// value is ignored.
					p.Combo("ddl_StandardUnit", sUnit, f); p.Combo("ddl_FetchUnit", sUnit, f); p.Combo("ddl_SpecUnit", "00000015", f); p.Combo("ddl_PriceUnit", "00000011", f);
				}
				// An empty message string means the save was accepted.
				Assert.Equal("", c.Post(p, "TORRETOButtonOk1", f).Messages);
			}
			bMaterials = true;
		}

		/// <summary>新增款式, 再经 "材料设置" 窗口加材料行 {材料, 宽, 长, 数量, 损耗} (单位厘米), 返回材料列表窗口</summary>
		static WebPage Style(Browser c, string sID, params string[][] aLine)
		{
			Materials(c);
			var p = c.Post(c.Get(Dir + "FG_GoodsList.aspx"), "TORRETOButtonAdd1");
			p = c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_ID", sID }, { "tb_Name", "款式" + sID } });
			// Filters the style list to the new style, clicks its row's material-settings button
			// and opens the window that button points to.
			var l = c.Open(c.Click(List(c, "FG_GoodsList.aspx", sID), "TORRETOButtonDataSet1", "dg_GoodsList", sID));
			foreach (var a in aLine)
			{
				p = c.Post(l, "TORRETOButtonAdd1");
				// Each line is selected by its original and material codes through the help-box
				// state fields. The spec unit is fixed so the sizes are read as centimetres.
				l = c.Post(p, "TORRETOButtonOk1", p.Combo("ddl_SpecUnit", "00000002", new Dictionary<string, string> { { "__tb_OriginalID_State", "CGD" }, { "__tb_MaterialID_State", a[0] }, { "tb_Width", a[1] }, { "tb_Length", a[2] }, { "tb_Num", a[3] }, { "tb_WasteRate", a[4] } }));
				Assert.Equal("", l.Messages);
			}
			return l;
		}

		static WebPage CostSet(Browser c, string sID)
		{
			// Opens the cost window of one style from the style cost list.
			return c.Open(c.Click(List(c, "FG_GoodsCostList.aspx", sID), "TORRETOButtonCost1", "dg_GoodsList", sID));
		}

		[Fact]
		public void StyleAddEditViewQueryCopyDelete()
		{
			var c = site.Login();
			Style(c, "GS1", new[] { "MGD1", "1", "120", "2", "110" });
			// Whitespace is collapsed so the check does not depend on how the main page lays out
			// its newest-style entry.
			Assert.Contains("最新款式 GS1 款式GS1", Regex.Replace(c.Get("MMS/MMSLogin/MMSMain.aspx").Text, @"\s+", " "));
			var p = c.Post(c.Get(Dir + "FG_GoodsList.aspx"), "TORRETOButtonAdd1");
			Assert.Contains("已经存在该款号的款式", c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_ID", "GS1" } }).Messages);

			p = List(c, "FG_GoodsList.aspx", "GS1");
			// Columns are ID, name, memo (still empty) and creator.
			Assert.Equal(new[] { "GS1", "款式GS1", "", "系统管理员" }, p.Rows("dg_GoodsList").Single().Take(4));
			p = c.Click(p, "TORRETOButtonEdit1", "dg_GoodsList", "GS1");
			// An existing style's ID cannot be changed when editing.
			Assert.Contains("readonly", p.Tag("tb_ID"));
			p = c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Name", "改名款" }, { "tb_Memo", "备注甲" } });
			Assert.Equal(new[] { "GS1", "改名款", "备注甲" }, List(c, "FG_GoodsList.aspx", "GS1").Rows("dg_GoodsList").Single().Take(3));
			Assert.Equal(new[] { "tb_ID", "tb_Name", "tb_Bdt", "tb_Edt", "tb_Owner" }, Regex.Matches(c.Get(Dir + "FG_GoodsQuery.aspx").Html, "<input[^>]*type=\"text\"[^>]*id=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value));
			Func<string, IEnumerable<string>> Query = s => c.Query(Dir + "FG_GoodsList.aspx", s).Rows("dg_GoodsList").Select(r => r[0]);
			// GS% is a wildcard. With name, date range and owner all set, only GS1 matches,
			// because GS+2 does not exist yet.
			Assert.Equal(new[] { "GS1" }, Query("GS%\t改名款\t2000-01-01\t2099-12-31\t00000000"));
			// The same query with an unknown owner code returns no rows.
			Assert.Empty(Query("GS%\t改名款\t\t\t12345678"));
			Assert.Equal(new[] { "GS1" }, Query("\t改名款\t\t\t"));

			var v = c.Click(List(c, "FG_GoodsList.aspx", "GS1"), "TORRETOButtonView1", "dg_GoodsList", "GS1");
			Assert.Equal("改名款", v.Fields["tb_Name"]);
			Assert.True(v.Disabled("TORRETOButtonOk1"));

			// Copying prefills the source ID but leaves it editable, so the new style must be
			// saved under another ID.
			p = c.Click(List(c, "FG_GoodsList.aspx", "GS1"), "TORRETOButtonCopy1", "dg_GoodsList", "GS1");
			Assert.Equal("GS1", p.Fields["tb_ID"]);
			Assert.DoesNotContain("readonly", p.Tag("tb_ID"));
			p = c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_ID", "GS+2" } });
			var l = c.Open(c.Click(List(c, "FG_GoodsList.aspx", "GS+2"), "TORRETOButtonDataSet1", "dg_GoodsList", "GS+2"));
			// The copy brings over GS1's material line, with the size shown to two decimals.
			Assert.Equal(new[] { "材料GD1&丙", "1.00*120.00(厘米)", "2" }, l.Rows("dg_GoodsItemList").Single().Skip(3).Take(3));

			// 删除在浏览器中被演示版挡住, 这里按确认后的提交来试
			Assert.Contains("数据已经被引用,不允许删除!", c.Click(List(c, "FG_GoodsList.aspx", "GS1"), "TORRETOButtonDelete1", "dg_GoodsList", "GS1").Messages);
			// GS3 is made without material lines and, unlike GS1, can be deleted.
			c.Post(c.Post(c.Get(Dir + "FG_GoodsList.aspx"), "TORRETOButtonAdd1"), "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_ID", "GS3" } });
			p = c.Click(List(c, "FG_GoodsList.aspx", "GS3"), "TORRETOButtonDelete1", "dg_GoodsList", "GS3");
			Assert.Equal("", p.Messages);
			Assert.Empty(List(c, "FG_GoodsList.aspx", "GS3").Rows("dg_GoodsList"));
		}

		[Fact]
		public void StyleMaterialLines()
		{
			var c = site.Login();
			// The empty waste rate shows as 100 when the line is viewed.
			var l = Style(c, "GI1", new[] { "MGD1", "1", "120", "2", "" });
			Assert.Contains("款式GI1的材料列表", l.Text);
			// Skip(1) drops the line ID column. Width 1 × length 120 gives 120 cm per piece, and ×
			// quantity 2 gives 240.
			Assert.Equal(new[] { "成本类别", "CGD", "材料GD1&丙", "1.00*120.00(厘米)", "2", "120.000厘米", "240.000" }, l.Rows("dg_GoodsItemList").Single().Skip(1));
			var p = c.Post(l, "TORRETOButtonAdd1");
			// Adding the same material to the same style is rejected even with different sizes.
			p = c.Post(p, "TORRETOButtonOk1", p.Combo("ddl_SpecUnit", "00000002", new Dictionary<string, string> { { "__tb_OriginalID_State", "CGD" }, { "__tb_MaterialID_State", "MGD1" }, { "tb_Num", "1" } }));
			Assert.Contains("已经为该款式设置了该材料", p.Messages);

			// The first cell of a line row is its ID, used to click that row.
			string sID = l.Rows("dg_GoodsItemList")[0][0];
			var v = c.Click(l, "TORRETOButtonView1", "dg_GoodsItemList", sID);
			Assert.Equal(new[] { "GI1", "成本原料&丙", "材料GD1&丙", "100" }, new[] { v.Fields["tb_GoodsID"], v.Fields["tb_OriginalName"], v.Fields["tb_MaterialName"], v.Fields["tb_WasteRate"] });
			Assert.True(v.Disabled("TORRETOButtonOk1"));
			p = c.Click(l, "TORRETOButtonEdit1", "dg_GoodsItemList", sID);
			l = c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Width", "2" }, { "tb_Num", "3" } });
			// Width 2 × 120 = 240 cm per piece; × quantity 3 = 720.
			Assert.Equal(new[] { "2.00*120.00(厘米)", "3", "240.000厘米", "720.000" }, l.Rows("dg_GoodsItemList").Single().Skip(4));

			l = c.Click(l, "TORRETOButtonDelete1", "dg_GoodsItemList", sID);
			Assert.Empty(l.Rows("dg_GoodsItemList"));
			// After the last line is deleted, a new line still gets the style ID prefilled.
			Assert.Equal("GI1", c.Post(l, "TORRETOButtonAdd1").Fields["tb_GoodsID"]);
			Assert.Contains("CloseWebForm();", c.Post(l, "TORRETOButtonExit1").Html);
		}

		/// <summary>辅料 (有单位) 与加工 (无单位) 的新增, 修改, 查看, 删除</summary>
		[Theory]
		[InlineData("FG_AssistantList.aspx", "dg_AssistantList", "缝纫辅料")]
		[InlineData("FG_MachiningList.aspx", "dg_MachiningList", "裁剪")]
		public void AssistantAndMachining(string sList, string sGrid, string sTypeName)
		{
			var c = site.Login();
			// Only the assistant page has a unit dropdown, so the expected row has one more
			// column.
			bool bUnit = sList.Contains("Assistant");
			var p = c.Post(c.Get(Dir + sList), "TORRETOButtonAdd1");
			// The add page generates the item ID itself.
			string sID = p.Fields["tb_ID"];
			var f = p.Combo("ddl_Type", "00000001", new Dictionary<string, string> { { "tb_Name", "条目" + sGrid }, { "tb_Memo", "甲" } });
			if (bUnit) p.Combo("ddl_Unit", "00000004", f);
			p = c.Post(p, "TORRETOButtonOk1", f);
			// Rows are found by the ID in column 1; column 0 holds the type name.
			var r = p.Cells(sGrid, sID, 1);
			Assert.Equal(bUnit ? new[] { sTypeName, sID, "条目" + sGrid, "个", "甲", "系统管理员" } : new[] { sTypeName, sID, "条目" + sGrid, "甲", "系统管理员" }, r);

			p = c.Post(c.Click(p, "TORRETOButtonEdit1", sGrid, sID, 1), "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Name", "改名" + sGrid } });
			var v = c.Click(p, "TORRETOButtonView1", sGrid, sID, 1);
			Assert.Equal("改名" + sGrid, v.Fields["tb_Name"]);
			Assert.True(v.Disabled("TORRETOButtonOk1"));
			p = c.Click(p, "TORRETOButtonDelete1", sGrid, sID, 1);
			// Row returns -1 once no row in the grid carries the ID.
			Assert.Equal(-1, p.Row(sGrid, sID, 1));
		}

		[Fact]
		public void CostSetComputeSaveAndReport()
		{
			var c = site.Login();
			Style(c, "GC1", new[] { "MGD1", "1", "120", "2", "110" }, new[] { "MGD2", "2", "50", "1", "105" });
			// Creates one assistant and one machining item so each shows up as a row in the cost
			// page's grids.
			foreach (var a in new[] { new[] { "FG_AssistantList.aspx", "成本辅料" }, new[] { "FG_MachiningList.aspx", "成本加工" } })
			{
				var e = c.Post(c.Get(Dir + a[0]), "TORRETOButtonAdd1");
				c.Post(e, "TORRETOButtonOk1", e.Combo("ddl_Type", "00000002", new Dictionary<string, string> { { "tb_Name", a[1] } }));
			}
			var p = CostSet(c, "GC1");
			Assert.Contains("款式GC1的成本维护", p.Text);
			// Fetches prices: the material row shows its spec, waste and unit price, but its
			// computed columns are still empty.
			p = c.Post(p, "TORRETOButtonCost1");
			Assert.Equal(new[] { "成本类别", "CGD", "材料GD1&丙", "240.000厘米", "50.00米/卷", "110", "", "20.00", "元/米", "" }, p.Cells("dg_GoodsItemCost", "材料GD1&丙", 2));
			var f = new Dictionary<string, string> { { Box(p, "dg_AssistantCost", "tb_Money", p.Row("dg_AssistantCost", "成本辅料", 1)), "6.2" },
				{ Box(p, "dg_MachiningCost", "tb_Money", p.Row("dg_MachiningCost", "成本加工", 1)), "10" },
				{ "tb_Sell", "1" }, { "tb_Manage", "2" }, { "tb_Logistics", "3" }, { "rbl_OutOperator", "*" }, { "tb_OutWarp", "1.5" }, { "rbl_TaxOperator", "+" }, { "tb_TaxWarp", "6" } };
			p = c.Post(p, "TORRETOButtonOk1", f);
			Assert.Contains("保存款式GC1的成本信息成功。", p.Messages);
			// Materials: 240 cm = 2.4 m × 1.10 × 20 = 52.80, plus 100 cm = 1 m × 1.05 × 20 =
			// 21.00, total 73.80. Factory cost = 73.80 + 6.2 + 10 = 90. All costs = 90 + 1 + 2 + 3
			// = 96. Out-of-factory = 96 × 1.5 = 144. Market = 144 + 6 = 150.
			Assert.Equal(new[] { "10", "90", "96", "144", "150" }, new[] { "tb_Machining", "tb_Factory", "tb_AllCost", "tb_OutFactoryCost", "tb_MarketCost" }.Select(s => p.Fields[s]));

			var l = List(c, "FG_GoodsCostList.aspx", "GC1");
			Assert.Contains("QueryPage=\"FG_GoodsQuery.aspx\"", l.Tag("TORRETOButtonQuery1"));
			// The cost list shows the saved totals to two decimals.
			Assert.Equal(new[] { "96.00", "144.00", "150.00" }, l.Rows("dg_GoodsList").Single().Skip(3).Take(3));
			Assert.Equal("款式GC1", c.Click(l, "TORRETOButtonView1", "dg_GoodsList", "GC1").Fields["tb_Name"]);
			p = CostSet(c, "GC1");
			// Reopening the window shows the saved assistant amount, so Ok stored the grid values.
			Assert.Equal("6.2", p.Cells("dg_AssistantCost", "成本辅料", 1)[4]);
			var r = c.Open(c.Post(p, "TORRETOButtonDataSet1"));
			Assert.Contains("150.00 144.00 96.00 90.00 10.00 1.00 2.00 3.00", Regex.Replace(r.Text, @"\s+", " "));
			// GD2 is fetched in rolls: 1.05 m ÷ 50 m per roll = 0.021 rolls, priced per metre at
			// 21.00.
			Assert.Contains("成本类别 MGD2 材料GD2&丙 100.000厘米 50.000米/卷 105 0.021卷 20.00元/米 21.00 合计 73.80", Regex.Replace(r.Text, @"\s+", " "));
			Assert.Contains("Print(); return false;", r.Tag("TORRETOButtonPrint1"));
			Assert.Contains("refurbish();", c.Post(p, "TORRETOButtonExit1").Html);
		}

		/// <summary>单位换算 (厘米→米, 米→卷经规格), 损耗 (空为100%), 合计与出厂/税率运算 (系数0时按1)</summary>
		[Fact]
		public void CostRules()
		{
			var c = site.Login();
			Style(c, "GR1", new[] { "MGD1", "1", "50", "1", "" }, new[] { "MGD2", "1", "250", "2", "120" });
			// GD1: 50 cm = 0.5 m, empty waste counts as 100%, × 20 = 10. GD2: 1 × 250 × 2 = 500 cm
			// = 5 m × 1.2 = 6 m ÷ 50 = 0.12 rolls, 6 × 20 = 120. Total 130. Out factor 0 is shown
			// as 1, so 130 ÷ 1 = 130, and 130 − 30 = 100.
			var p = c.Post(CostSet(c, "GR1"), "TORRETOButtonCompute1", new Dictionary<string, string> { { "rbl_OutOperator", "/" }, { "tb_OutWarp", "0" }, { "rbl_TaxOperator", "-" }, { "tb_TaxWarp", "30" } });
			var a = p.Cells("dg_GoodsItemCost", "材料GD1&丙", 2);
			Assert.Equal(new[] { "0.500米", "10.00" }, new[] { a[6], a[9] });
			a = p.Cells("dg_GoodsItemCost", "材料GD2&丙", 2);
			Assert.Equal(new[] { "0.120卷", "120.00" }, new[] { a[6], a[9] });
			Assert.Equal(new[] { "130", "1", "130", "100" }, new[] { "tb_AllCost", "tb_OutWarp", "tb_OutFactoryCost", "tb_MarketCost" }.Select(s => p.Fields[s]));
			// 130 + 20 = 150; 150 ÷ 2 = 75.
			p = c.Post(p, "TORRETOButtonCompute1", new Dictionary<string, string> { { "rbl_OutOperator", "+" }, { "tb_OutWarp", "20" }, { "rbl_TaxOperator", "/" }, { "tb_TaxWarp", "2" } });
			Assert.Equal(new[] { "150", "75" }, new[] { "tb_OutFactoryCost", "tb_MarketCost" }.Select(s => p.Fields[s]));
			// 130 − 30 = 100; 100 × 1.5 = 150.
			p = c.Post(p, "TORRETOButtonCompute1", new Dictionary<string, string> { { "rbl_OutOperator", "-" }, { "tb_OutWarp", "30" }, { "rbl_TaxOperator", "*" }, { "tb_TaxWarp", "1.5" } });
			Assert.Equal(new[] { "100", "150" }, new[] { "tb_OutFactoryCost", "tb_MarketCost" }.Select(s => p.Fields[s]));
		}

		[Fact]
		public void CostErrors()
		{
			var c = site.Login();
			Style(c, "GE1", new[] { "MGD3", "1", "100", "1", "" });
			var p = CostSet(c, "GE1");
			// GD3 has no spec, so only a price is entered for the single row 0. Both compute and
			// save then stop at the missing spec.
			var f = new Dictionary<string, string> { { Box(p, "dg_GoodsItemCost", "tb_Price", 0), "10" } };
			Assert.Contains("请输入规格", c.Post(p, "TORRETOButtonCompute1", f).Messages);
			Assert.Contains("请输入规格", c.Post(p, "TORRETOButtonOk1", f).Messages);
			// The report refuses a style whose cost was never saved.
			Assert.Contains("当前款式还没有计算成本或计算成本后没有保存", c.Get(Dir + "FG_GoodsCostRpt.aspx?asGoodsID=GE1").Messages);

			Style(c, "GE2", new[] { "MGD1", "1", "100", "1", "" });
			p = CostSet(c, "GE2");
			// On the cost page an empty waste rate is an error, unlike on the material line where
			// it means 100%.
			Assert.Contains("请输入损耗", c.Post(p, "TORRETOButtonCompute1", new Dictionary<string, string> { { Box(p, "dg_GoodsItemCost", "tb_WasteRate", 0), "" } }).Messages);
			Assert.Contains("请输入价格", c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { Box(p, "dg_GoodsItemCost", "tb_Price", 0), "" } }).Messages);

			Style(c, "GE3");
			// A style with no material lines cannot have its cost saved.
			Assert.Contains("请为该款式设置材料信息。", c.Post(CostSet(c, "GE3"), "TORRETOButtonOk1").Messages);
		}
	}
}
