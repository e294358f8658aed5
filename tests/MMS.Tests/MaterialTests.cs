// 原辅料 (MMS/Material): 材料类型; 材料 (编码 M…) 与原料 (编码 C…) 的列表/查询, 新增(带图片), 修改, 查看, 删除;
// 锁 (第二个用户), 演示版新增上限, 被引用的数据不能删除, 可拆分材料与其子件
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace MMS.Tests
{
	/// <summary>
	/// Shares the same running Site as the other test classes.
	/// </summary>
	[Collection("site")]
	public class MaterialTests
	{
		readonly Site site;
		public MaterialTests(Site s) { site = s; }

		const string Dir = "MMS/Material/";

		/// <summary>经列表页新增一个原料 (不统计, 无单位), 回到列表</summary>
		static WebPage AddOriginal(Browser c, string sCode, string sName, byte[] bPicture = null)
		{
			var p = c.Post(c.Get(Dir + "FM_OriginalList.aspx"), "TORRETOButtonAdd1");
			var f = new Dictionary<string, string> { { "tb_ID", sCode }, { "tb_Name", sName } };
			// Posts a plain form when no picture is given and multipart only for an upload; the
			// list shows the code with a "C" prefix (J22 becomes CJ22).
			return bPicture == null ? c.Post(p, "TORRETOButtonOk1", f) : c.PostFile(p, "TORRETOButtonOk1", f, "objPicture", "pic.png", bPicture);
		}

		/// <summary>经列表页新增一个材料 (类别 sType), 回到列表</summary>
		static WebPage AddMaterial(Browser c, string sCode, string sName, string sType, byte[] bPicture = null)
		{
			var p = c.Post(c.Get(Dir + "FM_MaterialList.aspx"), "TORRETOButtonAdd1");
			// The type is picked through the combo's items; the saved code gets an "M" prefix (J21
			// becomes MJ21).
			var f = p.Combo("ddl_Type", sType, new Dictionary<string, string> { { "tb_ID", sCode }, { "tb_Name", sName } });
			return bPicture == null ? c.Post(p, "TORRETOButtonOk1", f) : c.PostFile(p, "TORRETOButtonOk1", f, "objPicture", "pic.png", bPicture);
		}

		/// <summary>经列表页新增一个材料类型, 返回其编码</summary>
		static string AddMaterialType(Browser c, string sName, string sSequence, bool bMetal)
		{
			var p = c.Post(c.Get(Dir + "FM_MaterialTypeList.aspx"), "TORRETOButtonAdd1");
			// The server fills in the new type's ID on the add form, so it is read before the form
			// is submitted.
			string sID = p.Fields["tb_ID"];
			var f = new Dictionary<string, string> { { "tb_Name", sName }, { "tb_Sequence", sSequence } };
			// The checkbox is posted only when ticked; WebPage drops unchecked boxes, so leaving
			// it out means "no".
			if (bMetal) f["cb_IsMetal"] = "on";
			p = c.Post(p, "TORRETOButtonOk1", f);
			// Row with column -1 matches the ID in any cell; on failure the page messages explain
			// why the add failed.
			Assert.True(p.Row(null, sID, -1) >= 0, p.Messages);
			return sID;
		}

		[Fact]
		public void MaterialTypeAddEditViewDelete()
		{
			var c = site.Login();
			string sID = AddMaterialType(c, "测试类别甲", "901", false);
			var p = c.Get(Dir + "FM_MaterialTypeList.aspx");
			Assert.Contains("测试类别甲", p.Text);

			p = c.Click(p, "TORRETOButtonEdit1", null, sID, -1);
			Assert.Equal(sID, p.Fields["tb_ID"]);
			p = c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Name", "测试类别乙" }, { "cb_IsMetal", "on" } });
			// The row after the edit is ID, name, sequence 901, metal "是", an empty column and the
			// operator.
			Assert.Equal(new[] { sID, "测试类别乙", "901", "是", "", "系统管理员" }, p.Cells(null, sID, -1));

			var v = c.Click(p, "TORRETOButtonView1", null, sID, -1);
			Assert.Equal("测试类别乙", v.Fields["tb_Name"]);
			Assert.True(v.Disabled("TORRETOButtonOk1"));

			p = c.Click(c.Get(Dir + "FM_MaterialTypeList.aspx"), "TORRETOButtonDelete1", null, sID, -1);
			Assert.Equal("", p.Messages);
			Assert.Equal(-1, p.Row(null, sID, -1));
		}

		[Fact]
		public void MaterialTypeAddRefusesATakenSequence()
		{
			var c = site.Login();
			AddMaterialType(c, "测试类别丙", "902", false);
			var p = c.Post(c.Get(Dir + "FM_MaterialTypeList.aspx"), "TORRETOButtonAdd1");
			p = c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Name", "测试类别丁" }, { "tb_Sequence", "902" } });
			// A second type with the taken sequence 902 is refused by a message.
			Assert.Contains("已经存在该显示顺序", p.Messages);
		}

		[Fact]
		public void MaterialWithPictureAddEditViewQueryDelete()
		{
			var c = site.Login();
			var p = AddMaterial(c, "J21", "测试纽扣", "00000001", Site.Png);
			Assert.True(p.Row(null, "MJ21", -1) >= 0, p.Messages);
			string sFile = Path.Combine(site.SitePath, "Data", "Picture", "Material", "MJ21.png");
			// The uploaded picture is stored under Data/Picture/Material, named after the prefixed
			// code.
			Assert.Equal(Site.Png, File.ReadAllBytes(sFile));
			Assert.Contains("已经存在该编码的材料", AddMaterial(c, "J21", "重复", "00000001").Messages);
			// J21X is added so the query below can show that the code condition leaves it out.
			Assert.True(AddMaterial(c, "J21X", "测试拉链", "00000001").Row(null, "MJ21X", -1) >= 0);

			var q = c.Get(Dir + "FM_MaterialQuery.aspx");
			// The query page's field names come in this order, which sets the order of the
			// tab-separated conditions.
			Assert.Matches("tb_ID.*tb_Name.*tb_Type.*tb_Owner", string.Join(" ", q.Fields.Keys));
			// One argument with embedded tabs posts the same string as four arguments would: code
			// MJ21 and three empty conditions.
			p = c.Query(Dir + "FM_MaterialList.aspx", "MJ21\t\t\t");
			// In the material list, the first three cells are the type text, the code and the
			// name.
			Assert.Equal(new[] { "面料", "MJ21", "测试纽扣" }, p.Cells(null, "MJ21", -1).Take(3));
			Assert.Equal(-1, p.Row(null, "MJ21X", -1));
			var v = c.Click(p, "TORRETOButtonView1", null, "MJ21", -1);
			Assert.Equal("测试纽扣", v.Fields["tb_Name"]);
			Assert.True(v.Disabled("TORRETOButtonOk1"));
			// The view page's preview image points at the stored picture file.
			Assert.Contains("Data/Picture/Material/MJ21.png", v.Tag("img_PicturePreView"));

			p = c.Click(p, "TORRETOButtonEdit1", null, "MJ21", -1);
			Assert.Equal("MJ21", p.Fields["tb_ID"]);
			// Clone keeps the shared Site.Png unchanged. Flipping one bit makes the new upload
			// differ from it, so the later file comparison proves the picture was replaced.
			byte[] bNew = (byte[])Site.Png.Clone();
			bNew[bNew.Length - 13] ^= 1;
			p = c.PostFile(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Name", "测试纽扣二" } }, "objPicture", "pic.png", bNew);
			Assert.Contains("测试纽扣二", p.Text);
			Assert.Equal(bNew, File.ReadAllBytes(sFile));

			p = c.Click(c.Query(Dir + "FM_MaterialList.aspx", "MJ21\t\t\t"), "TORRETOButtonDelete1", null, "MJ21", -1);
			Assert.Equal("", p.Messages);
			Assert.Equal(-1, p.Row(null, "MJ21", -1));
		}

		[Fact]
		public void OriginalWithPictureAddEditViewQueryDelete()
		{
			var c = site.Login();
			var p = AddOriginal(c, "J22", "测试面料", Site.Png);
			Assert.True(p.Row(null, "CJ22", -1) >= 0, p.Messages);
			string sFile = Path.Combine(site.SitePath, "Data", "Picture", "Original", "CJ22.png");
			Assert.Equal(Site.Png, File.ReadAllBytes(sFile));
			Assert.Contains("已经存在该编码的原料", AddOriginal(c, "J22", "重复").Messages);
			Assert.True(AddOriginal(c, "J22X", "测试里料").Row(null, "CJ22X", -1) >= 0);

			var q = c.Get(Dir + "FM_OriginalQuery.aspx");
			Assert.Matches("tb_ID.*tb_Name.*ddl_StatType.*tb_Owner", string.Join(" ", q.Fields.Keys));
			// The statistics combo lists "是" with value 1 in its items-state hidden field.
			Assert.Contains("[Text]是[/Text][Value]1[/Value]", q.Fields["__ddl_StatType_Items_State"]);
			p = c.Query(Dir + "FM_OriginalList.aspx", "CJ22\t\t\t");
			Assert.Equal(new[] { "CJ22", "测试面料" }, p.Cells(null, "CJ22", -1).Take(2));
			Assert.Equal(-1, p.Row(null, "CJ22X", -1));
			var v = c.Click(p, "TORRETOButtonView1", null, "CJ22", -1);
			Assert.Equal("测试面料", v.Fields["tb_Name"]);
			Assert.Contains("Data/Picture/Original/CJ22.png", v.Tag("img_PicturePreView"));

			p = c.Click(p, "TORRETOButtonEdit1", null, "CJ22", -1);
			Assert.Equal("CJ22", p.Fields["tb_ID"]);
			byte[] bNew = (byte[])Site.Png.Clone();
			bNew[bNew.Length - 13] ^= 1;
			p = c.PostFile(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Name", "测试面料二" } }, "objPicture", "pic.png", bNew);
			Assert.Contains("测试面料二", p.Text);
			Assert.Equal(bNew, File.ReadAllBytes(sFile));

			p = c.Click(c.Query(Dir + "FM_OriginalList.aspx", "CJ22\t\t\t"), "TORRETOButtonDelete1", null, "CJ22", -1);
			Assert.Equal("", p.Messages);
			Assert.Equal(-1, p.Row(null, "CJ22", -1));
		}

		[Fact]
		public void SecondUserIsBlockedUntilTheEditIsSaved()
		{
			site.Sql("insert or ignore into tblEmployee (szID, szName) values ('90000002', '测试员二')",
				"insert or ignore into tblOperator (szID, szPassword, szEmployeeID, szActiveFlag, szFunctionRight) values ('MatUser2', 'pw2', '90000002', '1', '00000010,00000012')");
			site.GrantRights("MatUser2", "FM_OriginalList.aspx", "FM_MaterialList.aspx");
			var a = site.Login();
			var b = site.Login("MatUser2", "pw2");
			AddOriginal(a, "LOCK", "锁定测试原料");
			AddMaterial(a, "LOCK", "锁定测试材料", "00000001");
			// The same lock checks run on the original list (CLOCK) and the material list (MLOCK).
			foreach (var t in new[] { new[] { "FM_OriginalList.aspx", "CLOCK" }, new[] { "FM_MaterialList.aspx", "MLOCK" } })
			{
				var pa = a.Click(a.Get(Dir + t[0]), "TORRETOButtonEdit1", null, t[1], -1);
				Assert.Equal(t[1], pa.Fields["tb_ID"]);
				var pb = b.Click(b.Get(Dir + t[0]), "TORRETOButtonEdit1", null, t[1], -1);
				Assert.Contains("该记录正在被[系统管理员]修改", pb.Messages);
				// A blocked edit returns only the lock message; there is no form, so tb_ID is
				// absent.
				Assert.Null(pb.Tag("tb_ID"));

				// Ok with no changes still saves and releases Admin's lock.
				a.Post(pa, "TORRETOButtonOk1");
				pb = b.Click(b.Get(Dir + t[0]), "TORRETOButtonEdit1", null, t[1], -1);
				Assert.Equal(t[1], pb.Fields["tb_ID"]);
				// Back releases the second user's lock, which the next edit by Admin depends on.
				b.Post(pb, "TORRETOButtonBack1");
				pa = a.Click(a.Get(Dir + t[0]), "TORRETOButtonEdit1", null, t[1], -1);
				Assert.Equal(t[1], pa.Fields["tb_ID"]);
				a.Post(pa, "TORRETOButtonBack1");
			}
		}

		[Fact]
		public void AddStopsAtTheDemoLimit()
		{
			var c = site.Login();
			foreach (var t in new[] { new[] { "tblOriginal", "FM_OriginalList.aspx", "原料", "C" }, new[] { "tblMaterial", "FM_MaterialList.aspx", "材料", "M" } })
			{
				// The count of existing rows sets how many filler rows are needed to reach 200; if
				// there are already 200 or more, none are added.
				int nCount = Convert.ToInt32(site.Sql("select count(*) from " + t[0]));
				var aSql = new List<string>();
				for (int i = nCount; i < 200; i++)
					aSql.Add("insert into " + t[0] + " (szID, szName) values ('" + t[3] + "DEMO" + i + "', '上限')");
				site.Sql(aSql.ToArray());
				try
				{
					var p = c.Post(c.Get(Dir + t[1]), "TORRETOButtonAdd1");
					Assert.Contains("演示版中" + t[2] + "允许录入的最大记录数为200条", p.Messages);
					// At the limit, Add gives only the message and no entry form.
					Assert.Null(p.Tag("tb_ID"));
				}
				finally
				{
					// Deleting by name removes every row named 上限, which leaves the rows other
					// tests added.
					site.Sql("delete from " + t[0] + " where szName = '上限'");
				}
			}
		}

		[Fact]
		public void SplittableMaterialsAndTheirChildren()
		{
			// 新增页选了金属类别后, 规格、价格、单位与可拆分都可输入
			var c = site.Login();
			// The type is added as metal, which is what enables the spec, price, unit and
			// splittable inputs.
			string sType = AddMaterialType(c, "测试类别己", "904", true);
			WebPage p = null;
			foreach (string sCode in new[] { "SPLIT", "CHILD" })
			{
				p = c.Post(c.Get(Dir + "FM_MaterialList.aspx"), "TORRETOButtonAdd1");
				// Posting with ddl_Type as the event target runs the server's type-change
				// handling, which enables those inputs.
				p = c.Post(p, "ddl_Type", p.Combo("ddl_Type", sType));
				Assert.False(p.Disabled("cb_IsCanSplit"));
				var f = p.Combo("ddl_StandardUnit", "00000001", new Dictionary<string, string> { { "tb_ID", sCode }, { "tb_Name", sCode == "SPLIT" ? "可拆分&材料" : "子件材料" } });
				p.Combo("ddl_FetchUnit", "00000001", f);
				// Spec unit 00000015 is shown later on the edit form as "米/卷".
				p.Combo("ddl_SpecUnit", "00000015", f);
				p.Combo("ddl_PriceUnit", "00000011", f);
				f["tb_Spec"] = sCode == "SPLIT" ? "50" : "20";
				f["tb_Price"] = "3.5";
				if (sCode == "SPLIT") f["cb_IsCanSplit"] = "on";
				p = c.Post(p, "TORRETOButtonOk1", f);
			}
			// Column 4 of the material list is the splittable flag.
			Assert.Equal("是", c.Query(Dir + "FM_MaterialList.aspx", "MSPLIT\t\t\t").Cells(null, "MSPLIT", -1)[4]);

			// 可拆分的材料修改时不能再取消可拆分或指定父件
			p = c.Click(c.Query(Dir + "FM_MaterialList.aspx", "MSPLIT\t\t\t"), "TORRETOButtonEdit1", null, "MSPLIT", -1);
			Assert.Equal("米/卷", p.Fields["ddl_SpecUnit"]);
			// When a material is already splittable, the edit form locks the flag, makes the
			// needed-quantity box read-only and removes the parent help button.
			Assert.True(p.Disabled("cb_IsCanSplit"));
			Assert.Contains("readonly", p.Tag("tb_NeedNum"));
			Assert.Null(p.Tag("tb_ParentMaterialID_HelpButton"));
			c.Post(p, "TORRETOButtonBack1");

			// 子件: 取父件的规格、价格和单位; 有父件时必须输入组装需量
			p = c.Click(c.Query(Dir + "FM_MaterialList.aspx", "MCHILD\t\t\t"), "TORRETOButtonEdit1", null, "MCHILD", -1);
			// The parent's code goes into the help box's state field; this button copies the
			// parent's spec (50 → "50.00"), price and units.
			p = c.Post(p, "bt_getparentMaterialinfo", new Dictionary<string, string> { { "__tb_ParentMaterialID_State", "MSPLIT" } });
			Assert.Equal("50.00", p.Fields["tb_Spec"]);
			// With a parent set, saving without a needed quantity is refused.
			Assert.Contains("请输入组装需量", c.Post(p, "TORRETOButtonOk1").Messages);
			p = c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_NeedNum", "2" } });
			// Cells 4 to 6 are: not splittable (empty), the parent's name, and the needed quantity
			// 2.
			Assert.Equal(new[] { "", "可拆分&材料", "2" }, p.Cells(null, "MCHILD", -1).Skip(4).Take(3));
			p = c.Click(c.Query(Dir + "FM_MaterialList.aspx", "MCHILD\t\t\t"), "TORRETOButtonEdit1", null, "MCHILD", -1);
			// The edit form's parent box shows the parent's name, not its code.
			Assert.Equal("可拆分&材料", p.Fields["tb_ParentMaterialID"]);
			c.Post(p, "TORRETOButtonBack1");
		}

		[Fact]
		public void DeleteOfAReferencedMaterialTypeIsRefused()
		{
			var c = site.Login();
			string sType = AddMaterialType(c, "测试类别戊", "903", false);
			AddMaterial(c, "REF", "引用类别的材料", sType);
			var p = c.Click(c.Get(Dir + "FM_MaterialTypeList.aspx"), "TORRETOButtonDelete1", null, sType, -1);
			// A type that is used by a material cannot be deleted and stays in the list.
			Assert.Contains("数据已经被引用,不允许删除!", p.Messages);
			Assert.True(p.Row(null, sType, -1) >= 0);
		}
	}
}
