using System;
using System.Data;
using torreto.IxveTia.Data;

namespace torreto.IxveTia.RightControl
{
	/// <summary>
	/// 功能权限控制: 读取操作员已授予的权限(tblOperatorRight),判断页面功能是否在其中
	/// </summary>
	public class TORRETOFunctionRightControl : TORRETOBiz
	{
		public TORRETOFunctionRightControl(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
			: base(sConnectString, ConnectType, DbmsType)
		{
		}

		/// <summary>
		/// 得到操作员已授予的权限
		/// </summary>
		public bool GetOperatorRight(string sLoginID, ref DataTable dtRight)
		{
			return GetRecordSet("tblOperatorRight", "szRightID", "szOperatorID = " + SqlConvert.ToSqlString(sLoginID), ref dtRight);
		}

		/// <summary>
		/// 判断页面功能(权限编号为功能名或"页面名.功能名")是否已授予
		/// </summary>
		public bool HaveFunctionRight(string sPageName, string sFunctionName, DataTable dtRight)
		{
			foreach (DataRow drRight in dtRight.Rows)
			{
				string sRightID = drRight["szRightID"].ToString();
				if (0 == string.Compare(sRightID, sFunctionName, true)
					|| 0 == string.Compare(sRightID, sPageName + "." + sFunctionName, true))
				{
					return true;
				}
			}
			return false;
		}
	}
}
