// 原辅料 (MMS/Material): 材料类型; 材料 (编码 M…) 与原料 (编码 C…) 的列表/查询, 新增(带图片), 修改, 查看, 删除;
// 锁 (第二个用户), 演示版新增上限, 被引用的数据不能删除, 可拆分材料与其子件
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace MMS.Tests
{
	[Collection("site")]
	public class MaterialTests
	{
		readonly Site site;
		public MaterialTests(Site s) { site = s; }

		const string Dir = "MMS/Material/";
		static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");

		/// <summary>列表中 sID 所在行 (从 0 起, 表头和翻页行除外)</summary>
		static int Row(WebPage p, string sID)
		{
			var mRows = Regex.Matches(p.Html, @"<tr[^>]*onmouseover[^>]*>(.*?)</tr>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			for (int i = 0; i < mRows.Count; i++) if (mRows[i].Groups[1].Value.Contains(">" + sID + "<")) return i;
			return -1;
		}

		/// <summary>列表中 sID 所在行各单元格的文字</summary>
		static string[] Cells(WebPage p, string sID)
		{
			var mRow = Regex.Match(p.Html, @"<tr[^>]*onmouseover[^>]*>((?:(?!</tr>).)*>" + sID + "<.*?)</tr>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			var l = new List<string>();
			foreach (Match m in Regex.Matches(mRow.Groups[1].Value, @"<td[^>]*>(.*?)</td>", RegexOptions.Singleline)) l.Add(System.Web.HttpUtility.HtmlDecode(m.Groups[1].Value).Trim());
			return l.ToArray();
		}

		/// <summary>像 TORRETODataGrid.js 那样选中 sID 所在行, 再按按钮</summary>
		static WebPage Click(Browser c, WebPage p, string sButton, string sID)
		{
			int n = Row(p, sID);
			Assert.True(n >= 0, sID + " 不在列表中");
			return c.Post(p, sButton, new Dictionary<string, string> { { "tb_selectedrow", n.ToString() } });
		}

		/// <summary>TORRETOComboBox 选中值为 sValue 的项: 文本框与选中序号隐藏域</summary>
		static Dictionary<string, string> Combo(WebPage p, string sId, string sValue, Dictionary<string, string> f = null)
		{
			f = f ?? new Dictionary<string, string>();
			var mItems = Regex.Matches(p.Fields["__" + sId + "_Items_State"], @"\[Text\](.*?)\[/Text\]\[Value\](.*?)\[/Value\]");
			for (int i = 0; i < mItems.Count; i++)
				if (mItems[i].Groups[2].Value == sValue) { f["__" + sId + "_SelectedIndex_State"] = i.ToString(); f[sId] = mItems[i].Groups[1].Value; return f; }
			throw new ArgumentException(sId + " 中没有 " + sValue);
		}

		/// <summary>按列表页的查询 (查询页返回的以 Tab 分隔的条件) 过滤</summary>
		static WebPage Query(Browser c, WebPage p, string sFilter)
		{
			return c.Post(p, null, new Dictionary<string, string> { { "tb_QueryFilterString", sFilter } });
		}

		/// <summary>带图片提交 (multipart/form-data), 图片放在 objPicture</summary>
		static WebPage PostPicture(Browser c, WebPage p, string sTarget, Dictionary<string, string> fFields, byte[] bPicture)
		{
			var f = new Dictionary<string, string>(p.Fields);
			foreach (var kv in fFields) f[p.Name(kv.Key)] = kv.Value;
			f["__EVENTTARGET"] = p.Name(sTarget);
			f["__EVENTARGUMENT"] = "";
			string sBoundary = "----MMS" + Guid.NewGuid().ToString("N");
			var ms = new MemoryStream();
			Action<string> Write = s => { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); };
			foreach (var kv in f)
				Write("--" + sBoundary + "\r\nContent-Disposition: form-data; name=\"" + kv.Key + "\"\r\n\r\n" + kv.Value + "\r\n");
			Write("--" + sBoundary + "\r\nContent-Disposition: form-data; name=\"objPicture\"; filename=\"pic.png\"\r\nContent-Type: image/png\r\n\r\n");
			ms.Write(bPicture, 0, bPicture.Length);
			Write("\r\n--" + sBoundary + "--\r\n");
			var req = (HttpWebRequest)WebRequest.Create(p.Action);
			// Site.cs 的 Browser 不公开 Cookie, 只好取其私有字段以带上会话
			req.CookieContainer = (CookieContainer)typeof(Browser).GetField("cookies", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
			req.Method = "POST";
			req.ContentType = "multipart/form-data; boundary=" + sBoundary;
			using (var s = req.GetRequestStream()) ms.WriteTo(s);
			using (var resp = (HttpWebResponse)req.GetResponse())
			using (var r = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
				return c.Last = new WebPage(resp.ResponseUri.ToString(), r.ReadToEnd());
		}

		/// <summary>直接在数据库替身的 SQLite 文件中执行 (演示版上限要 200 行, 第二个操作员)</summary>
		object Sql(params string[] aSql)
		{
			object o = null;
			site.EnsureDatabase();
			var asm = Assembly.LoadFrom(Path.Combine(site.SitePath, "bin", "Mono.Data.Sqlite.dll"));
			using (var cn = (IDbConnection)Activator.CreateInstance(asm.GetType("Mono.Data.Sqlite.SqliteConnection"), "Data Source=" + Path.Combine(site.SitePath, "Data", "MMS_Data.mdf")))
			{
				cn.Open();
				using (var tr = cn.BeginTransaction())
				{
					foreach (string s in aSql)
						using (var cmd = cn.CreateCommand()) { cmd.Transaction = tr; cmd.CommandText = s; o = cmd.ExecuteScalar(); }
					tr.Commit();
				}
			}
			return o;
		}

		/// <summary>经列表页新增一个原料 (不统计, 无单位), 回到列表</summary>
		static WebPage AddOriginal(Browser c, string sCode, string sName, byte[] bPicture = null)
		{
			var p = c.Post(c.Get(Dir + "FM_OriginalList.aspx"), "TORRETOButtonAdd1");
			var f = new Dictionary<string, string> { { "tb_ID", sCode }, { "tb_Name", sName } };
			return bPicture == null ? c.Post(p, "TORRETOButtonOk1", f) : PostPicture(c, p, "TORRETOButtonOk1", f, bPicture);
		}

		/// <summary>经列表页新增一个材料 (类别 sType), 回到列表</summary>
		static WebPage AddMaterial(Browser c, string sCode, string sName, string sType, byte[] bPicture = null)
		{
			var p = c.Post(c.Get(Dir + "FM_MaterialList.aspx"), "TORRETOButtonAdd1");
			var f = Combo(p, "ddl_Type", sType, new Dictionary<string, string> { { "tb_ID", sCode }, { "tb_Name", sName } });
			return bPicture == null ? c.Post(p, "TORRETOButtonOk1", f) : PostPicture(c, p, "TORRETOButtonOk1", f, bPicture);
		}

		/// <summary>经列表页新增一个材料类型, 返回其编码</summary>
		static string AddMaterialType(Browser c, string sName, string sSequence, bool bMetal)
		{
			var p = c.Post(c.Get(Dir + "FM_MaterialTypeList.aspx"), "TORRETOButtonAdd1");
			string sID = p.Fields["tb_ID"];
			var f = new Dictionary<string, string> { { "tb_Name", sName }, { "tb_Sequence", sSequence } };
			if (bMetal) f["cb_IsMetal"] = "on";
			p = c.Post(p, "TORRETOButtonOk1", f);
			Assert.True(Row(p, sID) >= 0, p.Messages);
			return sID;
		}

		[Fact]
		public void MaterialTypeAddEditViewDelete()
		{
			var c = site.Login();
			string sID = AddMaterialType(c, "测试类别甲", "901", false);
			var p = c.Get(Dir + "FM_MaterialTypeList.aspx");
			Assert.Contains("测试类别甲", p.Text);

			p = Click(c, p, "TORRETOButtonEdit1", sID);
			Assert.Equal(sID, p.Fields["tb_ID"]);
			p = c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Name", "测试类别乙" }, { "cb_IsMetal", "on" } });
			Assert.Equal(new[] { sID, "测试类别乙", "901", "是", "", "系统管理员" }, Cells(p, sID));

			var v = Click(c, p, "TORRETOButtonView1", sID);
			Assert.Equal("测试类别乙", v.Fields["tb_Name"]);
			Assert.Contains("disabled", v.Tag("TORRETOButtonOk1"));

			p = Click(c, c.Get(Dir + "FM_MaterialTypeList.aspx"), "TORRETOButtonDelete1", sID);
			Assert.Equal("", p.Messages);
			Assert.Equal(-1, Row(p, sID));
		}

		[Fact]
		public void MaterialTypeAddRefusesATakenSequence()
		{
			var c = site.Login();
			AddMaterialType(c, "测试类别丙", "902", false);
			var p = c.Post(c.Get(Dir + "FM_MaterialTypeList.aspx"), "TORRETOButtonAdd1");
			p = c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Name", "测试类别丁" }, { "tb_Sequence", "902" } });
			Assert.Contains("已经存在该显示顺序", p.Messages);
		}

		[Fact]
		public void MaterialWithPictureAddEditViewQueryDelete()
		{
			var c = site.Login();
			var p = AddMaterial(c, "J21", "测试纽扣", "00000001", Png);
			Assert.True(Row(p, "MJ21") >= 0, p.Messages);
			string sFile = Path.Combine(site.SitePath, "Data", "Picture", "Material", "MJ21.png");
			Assert.Equal(Png, File.ReadAllBytes(sFile));
			Assert.Contains("已经存在该编码的材料", AddMaterial(c, "J21", "重复", "00000001").Messages);
			Assert.True(Row(AddMaterial(c, "J21X", "测试拉链", "00000001"), "MJ21X") >= 0);

			var q = c.Get(Dir + "FM_MaterialQuery.aspx");
			Assert.Matches("tb_ID.*tb_Name.*tb_Type.*tb_Owner", string.Join(" ", q.Fields.Keys));
			p = Query(c, c.Get(Dir + "FM_MaterialList.aspx"), "MJ21\t\t\t");
			Assert.Equal(new[] { "面料", "MJ21", "测试纽扣" }, Cells(p, "MJ21").Take(3));
			Assert.Equal(-1, Row(p, "MJ21X"));
			var v = Click(c, p, "TORRETOButtonView1", "MJ21");
			Assert.Equal("测试纽扣", v.Fields["tb_Name"]);
			Assert.Contains("disabled", v.Tag("TORRETOButtonOk1"));
			Assert.Contains("Data/Picture/Material/MJ21.png", v.Tag("img_PicturePreView"));

			p = Click(c, p, "TORRETOButtonEdit1", "MJ21");
			Assert.Equal("MJ21", p.Fields["tb_ID"]);
			byte[] bNew = (byte[])Png.Clone();
			bNew[bNew.Length - 13] ^= 1;
			p = PostPicture(c, p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Name", "测试纽扣二" } }, bNew);
			Assert.Contains("测试纽扣二", p.Text);
			Assert.Equal(bNew, File.ReadAllBytes(sFile));

			p = Click(c, Query(c, c.Get(Dir + "FM_MaterialList.aspx"), "MJ21\t\t\t"), "TORRETOButtonDelete1", "MJ21");
			Assert.Equal("", p.Messages);
			Assert.Equal(-1, Row(p, "MJ21"));
		}

		[Fact]
		public void OriginalWithPictureAddEditViewQueryDelete()
		{
			var c = site.Login();
			var p = AddOriginal(c, "J22", "测试面料", Png);
			Assert.True(Row(p, "CJ22") >= 0, p.Messages);
			string sFile = Path.Combine(site.SitePath, "Data", "Picture", "Original", "CJ22.png");
			Assert.Equal(Png, File.ReadAllBytes(sFile));
			Assert.Contains("已经存在该编码的原料", AddOriginal(c, "J22", "重复").Messages);
			Assert.True(Row(AddOriginal(c, "J22X", "测试里料"), "CJ22X") >= 0);

			var q = c.Get(Dir + "FM_OriginalQuery.aspx");
			Assert.Matches("tb_ID.*tb_Name.*ddl_StatType.*tb_Owner", string.Join(" ", q.Fields.Keys));
			Assert.Contains("[Text]是[/Text][Value]1[/Value]", q.Fields["__ddl_StatType_Items_State"]);
			p = Query(c, c.Get(Dir + "FM_OriginalList.aspx"), "CJ22\t\t\t");
			Assert.Equal(new[] { "CJ22", "测试面料" }, Cells(p, "CJ22").Take(2));
			Assert.Equal(-1, Row(p, "CJ22X"));
			var v = Click(c, p, "TORRETOButtonView1", "CJ22");
			Assert.Equal("测试面料", v.Fields["tb_Name"]);
			Assert.Contains("Data/Picture/Original/CJ22.png", v.Tag("img_PicturePreView"));

			p = Click(c, p, "TORRETOButtonEdit1", "CJ22");
			Assert.Equal("CJ22", p.Fields["tb_ID"]);
			byte[] bNew = (byte[])Png.Clone();
			bNew[bNew.Length - 13] ^= 1;
			p = PostPicture(c, p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_Name", "测试面料二" } }, bNew);
			Assert.Contains("测试面料二", p.Text);
			Assert.Equal(bNew, File.ReadAllBytes(sFile));

			p = Click(c, Query(c, c.Get(Dir + "FM_OriginalList.aspx"), "CJ22\t\t\t"), "TORRETOButtonDelete1", "CJ22");
			Assert.Equal("", p.Messages);
			Assert.Equal(-1, Row(p, "CJ22"));
		}

		[Fact]
		public void SecondUserIsBlockedUntilTheEditIsSaved()
		{
			Sql("insert or ignore into tblEmployee (szID, szName) values ('90000002', '测试员二')",
				"insert or ignore into tblOperator (szID, szPassword, szEmployeeID, szActiveFlag, szFunctionRight) values ('MatUser2', 'pw2', '90000002', '1', '00000010,00000012')");
			var a = site.Login();
			var b = new Browser(site);
			b.Post(b.Get("MMS/MMSLogin/MMSLogin.aspx"), "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_UserID", "MatUser2" }, { "tb_Password", "pw2" } });
			AddOriginal(a, "LOCK", "锁定测试原料");
			AddMaterial(a, "LOCK", "锁定测试材料", "00000001");
			foreach (var t in new[] { new[] { "FM_OriginalList.aspx", "CLOCK" }, new[] { "FM_MaterialList.aspx", "MLOCK" } })
			{
				var pa = Click(a, a.Get(Dir + t[0]), "TORRETOButtonEdit1", t[1]);
				Assert.Equal(t[1], pa.Fields["tb_ID"]);
				var pb = Click(b, b.Get(Dir + t[0]), "TORRETOButtonEdit1", t[1]);
				Assert.Contains("该记录正在被[系统管理员]修改", pb.Messages);
				Assert.Null(pb.Tag("tb_ID"));

				a.Post(pa, "TORRETOButtonOk1");
				pb = Click(b, b.Get(Dir + t[0]), "TORRETOButtonEdit1", t[1]);
				Assert.Equal(t[1], pb.Fields["tb_ID"]);
				b.Post(pb, "TORRETOButtonBack1");
				pa = Click(a, a.Get(Dir + t[0]), "TORRETOButtonEdit1", t[1]);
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
				int nCount = Convert.ToInt32(Sql("select count(*) from " + t[0]));
				var aSql = new List<string>();
				for (int i = nCount; i < 200; i++)
					aSql.Add("insert into " + t[0] + " (szID, szName) values ('" + t[3] + "DEMO" + i + "', '上限')");
				Sql(aSql.ToArray());
				try
				{
					var p = c.Post(c.Get(Dir + t[1]), "TORRETOButtonAdd1");
					Assert.Contains("演示版中" + t[2] + "允许录入的最大记录数为200条", p.Messages);
					Assert.Null(p.Tag("tb_ID"));
				}
				finally
				{
					Sql("delete from " + t[0] + " where szName = '上限'");
				}
			}
		}

		[Fact]
		public void SplittableMaterialsAndTheirChildren()
		{
			// 新增页换成金属类别后单位框仍为只读 (TORRETOComboBox 禁用后不再恢复可选), 故先以非金属类别新增, 再把类别改为金属后修改
			var c = site.Login();
			string sType = AddMaterialType(c, "测试类别己", "904", false);
			AddMaterial(c, "SPLIT", "可拆分材料", sType);
			AddMaterial(c, "CHILD", "子件材料", sType);
			var p = Click(c, c.Get(Dir + "FM_MaterialTypeList.aspx"), "TORRETOButtonEdit1", sType);
			c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "cb_IsMetal", "on" } });

			p = Click(c, Query(c, c.Get(Dir + "FM_MaterialList.aspx"), "MSPLIT\t\t\t"), "TORRETOButtonEdit1", "MSPLIT");
			Assert.DoesNotContain("disabled", p.Tag("cb_IsCanSplit"));
			var f = Combo(p, "ddl_StandardUnit", "00000001");
			Combo(p, "ddl_FetchUnit", "00000001", f);
			Combo(p, "ddl_SpecUnit", "00000015", f);
			Combo(p, "ddl_PriceUnit", "00000011", f);
			f["tb_Spec"] = "50";
			f["tb_Price"] = "3.5";
			f["cb_IsCanSplit"] = "on";
			p = c.Post(p, "TORRETOButtonOk1", f);
			Assert.Equal("是", Cells(p, "MSPLIT")[4]);

			// 可拆分的材料修改时不能再取消可拆分或指定父件
			p = Click(c, Query(c, c.Get(Dir + "FM_MaterialList.aspx"), "MSPLIT\t\t\t"), "TORRETOButtonEdit1", "MSPLIT");
			Assert.Equal("米/卷", p.Fields["ddl_SpecUnit"]);
			Assert.Contains("disabled", p.Tag("cb_IsCanSplit"));
			Assert.Contains("readonly", p.Tag("tb_NeedNum"));
			Assert.Null(p.Tag("tb_ParentMaterialID_HelpButton"));
			c.Post(p, "TORRETOButtonBack1");

			// 子件: 取父件的规格、价格和单位; 有父件时必须输入组装需量
			p = Click(c, Query(c, c.Get(Dir + "FM_MaterialList.aspx"), "MCHILD\t\t\t"), "TORRETOButtonEdit1", "MCHILD");
			p = c.Post(p, "bt_getparentMaterialinfo", new Dictionary<string, string> { { "__tb_ParentMaterialID_State", "MSPLIT" } });
			Assert.Equal("元/米", p.Fields["ddl_PriceUnit"]);
			Assert.Contains("请输入组装需量", c.Post(p, "TORRETOButtonOk1").Messages);
			p = c.Post(p, "TORRETOButtonOk1", new Dictionary<string, string> { { "tb_NeedNum", "2" } });
			Assert.Equal(new[] { "", "可拆分材料", "2" }, Cells(p, "MCHILD").Skip(4).Take(3));
		}

		[Fact]
		public void DeleteOfAReferencedMaterialTypeIsRefused()
		{
			var c = site.Login();
			string sType = AddMaterialType(c, "测试类别戊", "903", false);
			AddMaterial(c, "REF", "引用类别的材料", sType);
			var p = Click(c, c.Get(Dir + "FM_MaterialTypeList.aspx"), "TORRETOButtonDelete1", sType);
			Assert.Contains("数据已经被引用,不允许删除!", p.Messages);
			Assert.True(Row(p, sType) >= 0);
		}
	}
}
