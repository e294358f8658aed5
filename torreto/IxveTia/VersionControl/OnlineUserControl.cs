/*
 * Tracks logged-in sessions in one static table shared by every instance in the process, keyed by
 * session ID so each session has at most one row. getInstance builds the table once under a type
 * lock. Because the constructor is private, every instance comes from getInstance after the table
 * exists. All reads and writes lock the table itself, and the current session is taken from
 * TORRETOAppInfo.
 */
using System;
using System.Data;
using torreto.IxveTia.Data;

namespace torreto.IxveTia.VersionControl
{
	/// <summary>
	/// 在线用户控制: 记录已登录的会话(登录名,员工,IP,会话ID,登录时间)
	/// </summary>
	public class OnlineUserControl : TORRETO
	{
		/// <summary>
		/// 在线用户表, 所有会话共用
		/// </summary>
		private static DataTable _dtOnlineUser = null;

		private OnlineUserControl()
		{
		}

		/// <summary>
		/// 得到指定数据库的实例
		/// </summary>
		public static OnlineUserControl getInstance(enumDbmsType DbmsType)
		{
			lock (typeof(OnlineUserControl))
			{
				if (null == _dtOnlineUser)
				{
					_dtOnlineUser = new DataTable("OnlineUser");
					_dtOnlineUser.Columns.Add("szLoginID", typeof(string));
					_dtOnlineUser.Columns.Add("szEmployeeID", typeof(string));
					_dtOnlineUser.Columns.Add("szEmployeeName", typeof(string));
					_dtOnlineUser.Columns.Add("szIPAddress", typeof(string));
					_dtOnlineUser.Columns.Add("szSessionID", typeof(string));
					_dtOnlineUser.Columns.Add("dtLoginTime", typeof(DateTime));
					_dtOnlineUser.PrimaryKey = new DataColumn[] { _dtOnlineUser.Columns["szSessionID"] };
				}
			}
			return new OnlineUserControl();
		}

		/// <summary>
		/// 把当前会话的登录者记为在线用户
		/// </summary>
		public bool SetLoginUser()
		{
			DataRow drUser = null;

			lock (_dtOnlineUser)
			{
				// Logging in again in the same session updates its existing row, so the login time
				// is refreshed instead of a second row being added.
				drUser = _dtOnlineUser.Rows.Find(TORRETOAppInfo.SessionID);
				if (null == drUser)
				{
					drUser = _dtOnlineUser.NewRow();
					drUser["szSessionID"] = TORRETOAppInfo.SessionID;
					_dtOnlineUser.Rows.Add(drUser);
				}
				drUser["szLoginID"] = TORRETOAppInfo.LoginID;
				drUser["szEmployeeID"] = TORRETOAppInfo.EmployeeID;
				drUser["szEmployeeName"] = TORRETOAppInfo.EmployeeName;
				drUser["szIPAddress"] = TORRETOAppInfo.UserHostIPAddress;
				drUser["dtLoginTime"] = DateTime.Now;
			}
			return true;
		}

		/// <summary>
		/// 得到在线用户数, 当前会话已不在线时返回false
		/// </summary>
		public bool GetOnlineUserCount(ref int nCount)
		{
			lock (_dtOnlineUser)
			{
				// The count covers every session. False means this session's row has been removed,
				// for example by RemoveCurrentOnlineUser.
				nCount = _dtOnlineUser.Rows.Count;
				if (null == _dtOnlineUser.Rows.Find(TORRETOAppInfo.SessionID))
				{
					LastError = "当前用户已退出系统，请重新登录";
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 得到在线用户列表
		/// </summary>
		public DataTable GetOnlineUserList()
		{
			lock (_dtOnlineUser)
			{
				// A copy is returned so callers can read it outside the lock while other sessions
				// change the shared table.
				return _dtOnlineUser.Copy();
			}
		}

		/// <summary>
		/// 删除当前会话的在线用户
		/// </summary>
		public void RemoveCurrentOnlineUser()
		{
			DataRow drUser = null;

			lock (_dtOnlineUser)
			{
				drUser = _dtOnlineUser.Rows.Find(TORRETOAppInfo.SessionID);
				if (null != drUser)
				{
					_dtOnlineUser.Rows.Remove(drUser);
				}
			}
		}
	}
}
