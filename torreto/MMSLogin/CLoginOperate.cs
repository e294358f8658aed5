/*
 * Login-side queries over the inherited Sqlca connection: checking an operator's ID, password and
 * active flag, then reading employee and department details, the function-right string and a goods
 * list. Every method returns false on failure, putting the message in LastError (copied from Sqlca
 * or set here), and hands results back through ref parameters. The methods share no state besides
 * that connection and LastError, so they can be called in any order.
 */
using System.Data;
using Microsoft.Win32;
using torreto.IxveTia.Data;
using torreto.MMSBase;

namespace torreto.MMSLogin
{
	/// <summary>
	/// Business Operate
	/// </summary>
	public class CLoginOperate : MMSBiz
	{
		public CLoginOperate(string sConnectString,enumConnectType ConnectType,enumDbmsType DbmsType):base(sConnectString, ConnectType, DbmsType)
		{
		}
		/// <summary>
		/// Runs its checks in sequence, stopping at the first failure: a count on the ID alone, so
		/// an unknown ID gets its own message before any password check; then a count on ID and
		/// password; then that same count again with a combined message; then the active flag. A
		/// count of "0" or an empty result counts as no match.
		/// </summary>
		public bool CheckPassport(string sOperatorID,string sPassword)
		{
			bool bRes = false;
			string sSQL = string.Empty;
			string sValue = string.Empty;

			sSQL	= "select count(*) from tblOperator where szID = "
					+ SqlConvert.ToSqlString(sOperatorID);

			bRes = Sqlca.GetString(sSQL,ref sValue);
			if(!bRes)
			{
				LastError = Sqlca.LastError;
				return false;
			}
			if(string.Empty == sValue || "0" == sValue)
			{
				LastError = "用户名错误";
				return false;
			}
			sSQL = "select count(*) from tblOperator where szID = "
				 + SqlConvert.ToSqlString(sOperatorID)
				 + " and szPassword = "
				 + SqlConvert.ToSqlString(sPassword);
			bRes = Sqlca.GetString(sSQL,ref sValue);
			if(!bRes)
			{
				LastError = Sqlca.LastError;
				return false;
			}
			if(string.Empty == sValue || "0" == sValue)
			{
				LastError = "密码错误";
				return false;
			}
	
			sSQL = "select count(*) from tblOperator where szID = "
				 + SqlConvert.ToSqlString(sOperatorID)
				 + " and szPassword = "
				 + SqlConvert.ToSqlString(sPassword);

			bRes = Sqlca.GetString(sSQL,ref sValue);
			if(!bRes)
			{
				LastError = Sqlca.LastError;
				return false;
			}
			if(string.Empty == sValue || "0" == sValue)
			{
				LastError = "用户名或密码错误";
				return false;
			}

			sSQL = "select szActiveFlag from tblOperator where szID = "
				 + SqlConvert.ToSqlString(sOperatorID)
				 + " and szPassword = "
				 + SqlConvert.ToSqlString(sPassword);
			
			bRes = Sqlca.GetString(sSQL,ref sValue);
			if(!bRes)
			{
				LastError = Sqlca.LastError;
				return false;
			}
			// Only the exact string "1" allows login; any other flag value fails here, including
			// an empty result.
			if("1" != sValue)
			{
				LastError = "当前用户["+sOperatorID+"]被设置为不允许登录系统，请与系统管理员联系";
				return false;
			}
			return true;
		}
		/// <summary>
		/// Follows a chain of lookups: operator to employee ID, employee ID to name and department
		/// ID, department ID to a name in tblSimpleData under type "Department". Outputs are
		/// assigned as each step succeeds, so an early false can leave some already filled.
		/// </summary>
		public bool GetOperatorEmpDept(string sOperatorID,ref string sEmployeeID,ref string sEmployeeName,ref string sDepartmentID,ref string sDepartmentName)
		{
			bool bRes = false;
			string sValue = string.Empty;
			string sVal = string.Empty;
			string sSQL = string.Empty;

			sSQL= "select szEmployeeID from tblOperator where szID = "
				+ SqlConvert.ToSqlString(sOperatorID);
			bRes= Sqlca.GetString(sSQL,ref sValue);
			if(!bRes)
			{
				LastError = Sqlca.LastError;
				return false;
			}
			sEmployeeID = sValue;

			sSQL= "select szName from tblEmployee where szID = "
				+ SqlConvert.ToSqlString(sValue);
			bRes= Sqlca.GetString(sSQL,ref sVal);
			if(!bRes)
			{
				LastError = Sqlca.LastError;
				return false;
			}
			sEmployeeName = sVal;

			// sValue still holds the employee ID here; this call overwrites it with the department
			// ID, which the next query relies on.
			sSQL= "select szDepartmentID from tblEmployee where szID = "
				+ SqlConvert.ToSqlString(sValue);
			bRes= Sqlca.GetString(sSQL,ref sValue);
			if(!bRes)
			{
				LastError = Sqlca.LastError;
				return false;
			}
			sDepartmentID  = sValue;

			sSQL= "select szName from tblSimpleData where szTypeID = "
				+ SqlConvert.ToSqlString("Department")
				+ " and szDataID = "
				+ SqlConvert.ToSqlString(sValue);
			bRes= Sqlca.GetString(sSQL,ref sVal);
			if(!bRes)
			{
				LastError = Sqlca.LastError;
				return false;
			}
			sDepartmentName= sVal;

			return true;
		}
		public bool GetLoginIDFunctionRight(string sLoginID,ref string sFunctionRight)
		{
			bool bRes = false;
			string sSQL = string.Empty;
			string sValue = string.Empty;
			
			// Returns the stored szFunctionRight text as is, without parsing it.
			sSQL	= "select szFunctionRight from tblOperator where szID = "
				+ SqlConvert.ToSqlString(sLoginID);
			bRes = Sqlca.GetString(sSQL,ref sValue);
			if(!bRes)
			{
				LastError = Sqlca.LastError;
				return false;
			}
			
			sFunctionRight = sValue;
			return true;
		}
		public bool GetNewGoodsList(ref DataTable dtGoods)
		{
			bool bRes = false;
			string sSQL = string.Empty;

			// Newest goods come first, ordered by dtRecordTime descending.
			sSQL	= "select szID, szName from tblGoods order by dtRecordTime desc";
			bRes = Sqlca.GetDataTable(sSQL,ref dtGoods);
			if(!bRes)
			{
				LastError = Sqlca.LastError;
				return false;
			}
			return true;
		}
	} // End class
} // End namespace
