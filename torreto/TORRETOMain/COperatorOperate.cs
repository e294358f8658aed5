/*
 * Manages operator accounts in tblOperator and their right assignments in tblOperatorRight, using
 * the inherited TORRETOBiz helpers and the shared Sqlca connection. Lookups copy the first
 * matching row into an st_OperatorInfo, writes quote each field with SqlConvert and splice it into
 * SQL, and failures return false with a message in the inherited LastError. SetOperatorRightInfo
 * rewrites assignments one right ID at a time inside a single transaction. Tab-separated search
 * strings are turned into where text both for operators and for the tblRight catalog.
 */
using System;
using System.Data;
using System.Collections;
using torreto.IxveTia;
using torreto.IxveTia.Data;

namespace torreto.TORRETOMain
{
	public class COperatorOperate : TORRETOBiz
	{
		public COperatorOperate(string sConnectString, enumConnectType ConnectType,
			enumDbmsType DbmsType) : base(sConnectString, ConnectType, DbmsType)
		{
		}
		/// <summary>
		/// Delegates to the inherited GetRecordSet for tblOperator, keyed on szID.
		/// </summary>
		public bool GetOperatorRecordSet(string sFilter, ref DataTable dtOperator)
		{
			return GetRecordSet("tblOperator", "szID", sFilter, ref dtOperator);
		}

		/// <summary>
		/// Returns true only when the query returns at least one row, and copies the first row into
		/// stOperatorInfo. szID and szPassword are HTML-decoded along with the other text columns,
		/// while szActiveFlag and dtRecordTime are copied as stored. On no rows it sets a not-found
		/// message, and on query failure it copies Sqlca's error.
		/// </summary>
		public bool GetOperatorInfoByID(string sOperatorID, ref st_OperatorInfo stOperatorInfo)
		{
			int iReturnCount = 0;
			string sSqlString = string.Empty;
			bool bReturnType = false;
			DataTable dtOperator = null;
			DataRow drOperator = null;

			sSqlString = "select * from tblOperator where szID = " + SqlConvert.ToSqlString(sOperatorID);
			if(Sqlca.GetDataTable(sSqlString, ref iReturnCount, ref dtOperator))
			{
				if(0 < iReturnCount)
				{
					drOperator = dtOperator.Rows[0];
					stOperatorInfo.sID = SqlConvert.ToHtmlDecodeString(drOperator["szID"].ToString());
					stOperatorInfo.sPassword = SqlConvert.ToHtmlDecodeString(drOperator["szPassword"].ToString());
					stOperatorInfo.sEmployeeID = SqlConvert.ToHtmlDecodeString(drOperator["szEmployeeID"].ToString());
					stOperatorInfo.sActiveFlag = drOperator["szActiveFlag"].ToString();
					stOperatorInfo.sFunctionRight = SqlConvert.ToHtmlDecodeString(drOperator["szFunctionRight"].ToString());
					stOperatorInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(drOperator["szOwnerID"].ToString());
					stOperatorInfo.sMemo = SqlConvert.ToHtmlDecodeString(drOperator["szMemo"].ToString());
					stOperatorInfo.sRecordTime = drOperator["dtRecordTime"].ToString();
					bReturnType = true;
				}
				else
				{
					base.LastError = "不存在指定的操作员";
					bReturnType = false;
				}
			}
			else
			{
				base.LastError = Sqlca.LastError;
				bReturnType = false;
			}
			return bReturnType;
		}

		/// <summary>
		/// Locks the operator row through the inherited CheckOut; CheckOutRight makes the same call
		/// on the same table.
		/// </summary>
		public bool CheckOutOperator(string sID)
		{
			return base.CheckOut("tblOperator", sID);
		}

		public bool CheckInOperator(string sID)
		{
			return base.CheckIn("tblOperator", sID);
		}

		public bool DeleteOperator(string sID)
		{
			return base.DeleteRecord("tblOperator", "szID", sID);
		}

		/// <summary>
		/// Edit mode updates the password, employee ID, active flag, function rights and memo,
		/// leaving szOwnerID and dtRecordTime as stored. Any other sMode inserts a row after
		/// IsExist confirms that the raw ID is free.
		/// </summary>
		public bool SetOperatorInfo(st_OperatorInfo stOperatorInfo, string sMode)
		{
			string sSqlString = string.Empty;
			string sTempID = string.Empty;
			bool bReturnValue = false;

			// The unquoted ID is saved for IsExist and CheckIn before sID is replaced by its SQL
			// literal.
			sTempID = stOperatorInfo.sID;
			stOperatorInfo.sID = SqlConvert.ToSqlString(stOperatorInfo.sID);
			stOperatorInfo.sPassword = SqlConvert.ToSqlString(stOperatorInfo.sPassword);
			stOperatorInfo.sEmployeeID = SqlConvert.ToSqlString(stOperatorInfo.sEmployeeID);
			stOperatorInfo.sActiveFlag = SqlConvert.ToSqlString(stOperatorInfo.sActiveFlag);
			stOperatorInfo.sFunctionRight = SqlConvert.ToSqlString(stOperatorInfo.sFunctionRight);
			stOperatorInfo.sMemo = SqlConvert.ToSqlString(stOperatorInfo.sMemo);
			stOperatorInfo.sOwnerID = SqlConvert.ToSqlString(stOperatorInfo.sOwnerID);
			stOperatorInfo.sRecordTime = SqlConvert.ToSqlDateTime(stOperatorInfo.sRecordTime);

			if("edit" == sMode)
			{
				sSqlString = "update tblOperator set ";
				sSqlString += "szPassword = " + stOperatorInfo.sPassword + ",";
				sSqlString += "szEmployeeID = " + stOperatorInfo.sEmployeeID + ",";
				sSqlString += "szActiveFlag = " + stOperatorInfo.sActiveFlag + ",";
				sSqlString += "szFunctionRight = " + stOperatorInfo.sFunctionRight + ",";
				sSqlString += "szMemo = " + stOperatorInfo.sMemo;
				sSqlString += " where szID = " + stOperatorInfo.sID;
				// The sequence runs Open, BeginTransaction, update, CheckIn, Commit. Each failure
				// after Open closes the connection, and failures after BeginTransaction other than
				// the commit roll back first.
				bReturnValue = Sqlca.Open();
				if(!bReturnValue)
				{
					base.LastError = Sqlca.LastError;
					return false;
				}
				bReturnValue = Sqlca.BeginTransaction();
				if(!bReturnValue)
				{
					base.LastError = Sqlca.LastError;
					Sqlca.Close();
					return false;
				}
				bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
				if(!bReturnValue)
				{
					base.LastError = Sqlca.LastError;
					Sqlca.RollbackTransaction();
					Sqlca.Close();
					return false;
				}
				// CheckIn runs before the commit, so a failed check-in rolls the update back.
				bReturnValue = base.CheckIn("tblOperator", sTempID);
				if(!bReturnValue)
				{
					base.LastError = Sqlca.LastError;
					Sqlca.RollbackTransaction();
					Sqlca.Close();
					return false;
				}
				bReturnValue = Sqlca.CommitTransaction();
				if(!bReturnValue)
				{
					base.LastError = Sqlca.LastError;
					Sqlca.Close();
					return false;
				}
				Sqlca.Close();
				return true;
			}
			else
			{
				// Insert mode runs a single statement without an explicit transaction, after the
				// existence check.
				bReturnValue = base.IsExist("tblOperator", "szID", sTempID, string.Empty);
				if(bReturnValue)
				{
					base.LastError = "已经存在该编码的操作员";
					return false;
				}
				sSqlString = "insert into tblOperator";
				sSqlString += "(szID, szPassword, szEmployeeID, szActiveFlag, szFunctionRight, szMemo, szOwnerID, dtRecordTime) ";
				sSqlString += "values(";
				sSqlString += stOperatorInfo.sID + ",";
				sSqlString += stOperatorInfo.sPassword + ",";
				sSqlString += stOperatorInfo.sEmployeeID + ",";
				sSqlString += stOperatorInfo.sActiveFlag + ",";
				sSqlString += stOperatorInfo.sFunctionRight + ",";
				sSqlString += stOperatorInfo.sMemo + ",";
				sSqlString += stOperatorInfo.sOwnerID + ",";
				sSqlString += stOperatorInfo.sRecordTime + ")";
				bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
				if(!bReturnValue)
				{
					base.LastError = Sqlca.LastError;
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Changes only szPassword for one operator in one statement, without the open, transaction
		/// and check-in sequence used by SetOperatorInfo. It returns false with Sqlca's error when
		/// execution fails.
		/// </summary>
		public bool ModifyPassword(string sID, string sNewPassword)
		{
			bool bReturnValue = false;
			string sSqlString = string.Empty;

			sSqlString = "update tblOperator set ";
			sSqlString = sSqlString + "szPassword = " + SqlConvert.ToSqlString(sNewPassword);
			sSqlString = sSqlString + " where szID = " + SqlConvert.ToSqlString(sID);
			bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
			if(!bReturnValue)
			{
				base.LastError = Sqlca.LastError;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads up to four tab-separated fields: ID pattern, employee ID, active flag and owner
		/// list. Null or empty input returns an empty string.
		/// </summary>
		public string GetQueryFilterString(string sQueryFilterValue)
		{
			int iIndex = 0;
			string sTemp = string.Empty;
			string sQueryFilter = string.Empty;
			string[] sArValue = null;

			if(null == sQueryFilterValue || string.Empty == sQueryFilterValue)
			{
				return string.Empty;
			}
			sArValue = sQueryFilterValue.Split('\t');
			iIndex = sArValue.Length;
			if(iIndex > 0)
			{
				sTemp = SqlConvert.ToSqlString(sArValue[0]);
				// The first field always yields either a LIKE on szID or 1 = 1, so later clauses
				// can append " and ".
				sQueryFilter = ("null" != sTemp && "''" != sTemp) ? "szID like " + sTemp : "1 = 1";
			}
			if(iIndex > 1)
			{
				sTemp = SqlConvert.ToSqlString(sArValue[1]);
				if("null" != sTemp && "''" != sTemp)
				{
					sQueryFilter = sQueryFilter + " and szEmployeeID = " + sTemp;
				}
			}
			if(iIndex > 2)
			{
				sTemp = SqlConvert.ToSqlString(sArValue[2]);
				if("null" != sTemp && "''" != sTemp)
				{
					sQueryFilter = sQueryFilter + " and szActiveFlag = " + sTemp;
				}
			}
			if(iIndex > 3)
			{
				sTemp = SqlConvert.ToSqlString(sArValue[3]);
				if("null" != sTemp && "''" != sTemp)
				{
					// The owner field is quoted by ToSqlString first, and the quoted text is then
					// handed to ToInSqlString to form the operand of in.
					sTemp = SqlConvert.ToInSqlString(sTemp);
					sQueryFilter = sQueryFilter + " and szOwnerID in " + sTemp;
				}
			}
			return sQueryFilter;
		}

		/// <summary>
		/// Right editing locks the operator's own row in tblOperator, the same record that
		/// CheckOutOperator locks.
		/// </summary>
		public bool CheckOutRight(string sOperatorID)
		{
			return base.CheckOut("tblOperator", sOperatorID);
		}

		public bool CheckInRight(string sOperatorID)
		{
			return base.CheckIn("tblOperator", sOperatorID);
		}

		/// <summary>
		/// Reads the tblRight catalog keyed on szID, separate from any one operator's assignments.
		/// </summary>
		public bool GetRightRecordSet(string sFilter, ref DataTable dtRight)
		{
			return GetRecordSet("tblRight", "szID", sFilter, ref dtRight);
		}

		/// <summary>
		/// Reads up to four tab-separated fields: ID pattern, name pattern, module and memo
		/// pattern. Name and memo use LIKE and module uses exact match. For example, two blank
		/// fields followed by a module gives 1 = 1 and szModule = plus the quoted module.
		/// </summary>
		public string GetRightQueryFilterString(string sQueryFilterValue)
		{
			int iIndex = 0;
			string sTemp = string.Empty;
			string sQueryFilter = string.Empty;
			string[] sArValue = null;

			if(null == sQueryFilterValue || string.Empty == sQueryFilterValue)
			{
				return string.Empty;
			}
			sArValue = sQueryFilterValue.Split('\t');
			iIndex = sArValue.Length;
			if(iIndex > 0)
			{
				sTemp = SqlConvert.ToSqlString(sArValue[0]);
				sQueryFilter = ("null" != sTemp && "''" != sTemp) ? "szID like " + sTemp : "1 = 1";
			}
			if(iIndex > 1)
			{
				sTemp = SqlConvert.ToSqlString(sArValue[1]);
				if("null" != sTemp && "''" != sTemp)
				{
					sQueryFilter = sQueryFilter + " and szName like " + sTemp;
				}
			}
			if(iIndex > 2)
			{
				sTemp = SqlConvert.ToSqlString(sArValue[2]);
				if("null" != sTemp && "''" != sTemp)
				{
					sQueryFilter = sQueryFilter + " and szModule = " + sTemp;
				}
			}
			if(iIndex > 3)
			{
				sTemp = SqlConvert.ToSqlString(sArValue[3]);
				if("null" != sTemp && "''" != sTemp)
				{
					sQueryFilter = sQueryFilter + " and szMemo like " + sTemp;
				}
			}
			return sQueryFilter;
		}

		/// <summary>
		/// The operator filter is built here, so callers pass only the ID; rows come from
		/// tblOperatorRight keyed on szRightID.
		/// </summary>
		public bool GetOperatorRightRecodeSet(string sOperatorID, ref DataTable dtRight)
		{
			string sFilter = string.Empty;

			sFilter = "szOperatorID = " + SqlConvert.ToSqlString(sOperatorID);
			return GetRecordSet("tblOperatorRight", "szRightID", sFilter, ref dtRight);
		}

		/// <summary>
		/// Applies every item of alRightInfo inside one transaction, and any failed statement rolls
		/// back all earlier items. Rights absent from the list are left untouched. An empty list
		/// still opens, begins and commits a transaction, and returns true.
		/// </summary>
		public bool SetOperatorRightInfo(ArrayList alRightInfo, string sOperatorID)
		{
			int i;
			int iCount = 0;
			string sSqlString = string.Empty;
			bool bReturnValue = false;

			bReturnValue = Sqlca.Open();
			if(!bReturnValue)
			{
				base.LastError = Sqlca.LastError;
				return false;
			}
			bReturnValue = Sqlca.BeginTransaction();
			if(!bReturnValue)
			{
				base.LastError = Sqlca.LastError;
				Sqlca.Close();
				return false;
			}
			iCount = alRightInfo.Count;
			for(i = 0; i < iCount; i++)
			{
				// Each element must be an st_OperatorRightInfo; the cast throws for an element of
				// another type.
				st_OperatorRightInfo stRightInfo = (st_OperatorRightInfo)alRightInfo[i];
				stRightInfo.sOperatorID = SqlConvert.ToSqlString(stRightInfo.sOperatorID);
				stRightInfo.sRightID = SqlConvert.ToSqlString(stRightInfo.sRightID);
				stRightInfo.sOwnerID = SqlConvert.ToSqlString(stRightInfo.sOwnerID);
				stRightInfo.sRecordTime = SqlConvert.ToSqlDateTime(stRightInfo.sRecordTime);

				// Deleting the pair before the optional insert means a selected right ends with
				// exactly one row. For example, selecting a right that is already assigned deletes
				// it and then re-inserts it instead of adding a second row.
				sSqlString = "delete from tblOperatorRight where "
					+ "szOperatorID = " + stRightInfo.sOperatorID +
					" and szRightID = " + stRightInfo.sRightID;
				bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
				if(!bReturnValue)
				{
					base.LastError = Sqlca.LastError;
					Sqlca.RollbackTransaction();
					Sqlca.Close();
					return false;
				}
				// Only the exact string "1" marks a right as selected; any other value leaves the
				// pair deleted.
				if("1" == stRightInfo.sSelectedFlag)
				{
					sSqlString = "insert into tblOperatorRight";
					sSqlString += "(szOperatorID, szRightID, szOwnerID, dtRecordTime)";
					sSqlString += "values(";
					sSqlString += stRightInfo.sOperatorID + ",";
					sSqlString += stRightInfo.sRightID + ",";
					sSqlString += stRightInfo.sOwnerID + ",";
					sSqlString += stRightInfo.sRecordTime + ")";
					bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
					if(!bReturnValue)
					{
						base.LastError = Sqlca.LastError;
						Sqlca.RollbackTransaction();
						Sqlca.Close();
						return false;
					}
				}
			}
			// A failed commit is followed by a rollback attempt and a close before returning
			// false.
			bReturnValue = Sqlca.CommitTransaction();
			if(!bReturnValue)
			{
				base.LastError = Sqlca.LastError;
				Sqlca.RollbackTransaction();
				Sqlca.Close();
				return false;
			}
			Sqlca.Close();
			return true;
		}
	}
}
