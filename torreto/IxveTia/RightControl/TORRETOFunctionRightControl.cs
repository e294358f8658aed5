/*
 * Decides whether a login may use a page function. GetOperatorRight loads every defined right and
 * marks the grantee only when it is that login. HaveFunctionRight then searches the resulting
 * table, so the table from the first call must be passed to the second.
 */
using System;
using System.Data;
using torreto.IxveTia.Data;

namespace torreto.IxveTia.RightControl
{
	/// <summary>
	/// 功能权限控制: 系统定义的权限(tblRight)中的功能,只有操作员已授予(tblOperatorRight)时才可用;未定义的功能不受控制
	/// </summary>
	public class TORRETOFunctionRightControl : TORRETOBiz
	{
		public TORRETOFunctionRightControl(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
			: base(sConnectString, ConnectType, DbmsType)
		{
		}

		/// <summary>
		/// 得到系统定义的权限(szID),及操作员是否已授予(szOperatorID,未授予时为空)
		/// </summary>
		public bool GetOperatorRight(string sLoginID, ref DataTable dtRight)
		{
			if (!GetRecordSet("tblRight left join tblOperatorRight on tblOperatorRight.szRightID = tblRight.szID", "tblRight.szID, tblOperatorRight.szOperatorID", "tblRight.szID", string.Empty, ref dtRight))
			{
				return false;
			}
			foreach (DataRow drRight in dtRight.Rows)
			{
				// Grants to other operators are blanked, so a right granted only to others reads
				// as defined but not granted; the login comparison ignores case.
				if (0 != string.Compare(drRight["szOperatorID"].ToString(), sLoginID, true))
				{
					drRight["szOperatorID"] = DBNull.Value;
				}
			}
			return true;
		}

		/// <summary>
		/// 判断页面功能(权限编号为功能名或"页面名.功能名")是否可用: 未定义为权限的功能可用,已定义的须已授予
		/// </summary>
		public bool HaveFunctionRight(string sPageName, string sFunctionName, DataTable dtRight)
		{
			bool bDefined = false;

			foreach (DataRow drRight in dtRight.Rows)
			{
				string sRightID = drRight["szID"].ToString();
				if (0 == string.Compare(sRightID, sFunctionName, true)
					|| 0 == string.Compare(sRightID, sPageName + "." + sFunctionName, true))
				{
					if (!drRight.IsNull("szOperatorID"))
					{
						return true;
					}
					bDefined = true;
				}
			}
			// Example: a right named "Save" that is defined but not granted gives false; with no
			// row named "Save" or "Page.Save", the result is true.
			return !bDefined;
		}
	}
}
