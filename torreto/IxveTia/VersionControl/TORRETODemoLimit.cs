/*
 * Refuses new records on the listed demo pages once the page's table holds its maximum row count;
 * pages that are not listed are never limited.
 */
using System;
using torreto.IxveTia.Data;

namespace torreto.IxveTia.VersionControl
{
	/// <summary>
	/// 演示版的数据录入限制: 原料200条, 材料200条, 款式100条, 订单80条
	/// </summary>
	public class TORRETODemoLimit : TORRETOBiz
	{
		/// <summary>
		/// 受限页面, 对应的表, 允许的最大记录数及名称
		/// </summary>
		private static readonly string[,] DemoLimitTable = {
			{"fm_originallist.aspx", "tblOriginal", "200", "原料"},
			{"fm_materiallist.aspx", "tblMaterial", "200", "材料"},
			{"fg_goodslist.aspx",    "tblGoods",    "100", "款式"},
			{"fb_billlist.aspx",     "tblBill",     "80",  "订单"}};

		public TORRETODemoLimit(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
			: base(sConnectString, ConnectType, DbmsType)
		{
		}

		/// <summary>
		/// 检查指定页面是否还允许增加数据
		/// </summary>
		/// <param name="sPageName">页面名称</param>
		/// <returns>允许返回true, 否则返回false,出错信息在LastError中</returns>
		public bool GetDemoLimit(string sPageName)
		{
			int i = 0;
			int nLimit = 0;
			object oCount = null;

			// Each row holds the page name, table, limit and display name; page matching ignores
			// case.
			for (i = 0; i < DemoLimitTable.GetLength(0); i++)
			{
				if (0 != string.Compare(DemoLimitTable[i, 0], sPageName, true))
				{
					continue;
				}
				if (!Sqlca.ExecuteScalar("select count(*) from " + DemoLimitTable[i, 1], ref oCount))
				{
					LastError = Sqlca.LastError;
					return false;
				}
				nLimit = Int32.Parse(DemoLimitTable[i, 2]);
				// Existing rows count toward the limit: with 80 orders stored, the count equals
				// the limit and the add is refused, while 79 still allows one more.
				if (Convert.ToInt32(oCount) >= nLimit)
				{
					LastError = "演示版中" + DemoLimitTable[i, 3] + "允许录入的最大记录数为" + nLimit + "条";
					return false;
				}
			}
			return true;
		}
	}
}
