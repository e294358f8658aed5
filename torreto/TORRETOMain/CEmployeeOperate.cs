/*
 * Reads, writes, deletes and locks rows of tblEmployee through the inherited TORRETOBiz helpers
 * and the shared Sqlca connection object, and turns a tab-separated search string into SQL where
 * text. GetEmployeeInfoByID copies one row into an st_EmployeeInfo and HTML-decodes most text
 * columns, while SetEmployeeInfo quotes each field with SqlConvert before splicing it into an
 * update or insert statement. Failures reported by Sqlca, or a missing row, return false and leave
 * a message in the inherited LastError. In edit mode SetEmployeeInfo calls CheckIn on the same ID
 * inside its transaction, pairing with CheckOutEmployee.
 */
using System;
using System.Data;
using torreto.IxveTia;
using torreto.IxveTia.Data;

namespace torreto.TORRETOMain
{
	public class CEmployeeOperate : TORRETOBiz
	{
		public CEmployeeOperate(string sConnectString, enumConnectType ConnectType,
			enumDbmsType DbmsType) : base(sConnectString, ConnectType, DbmsType)
		{
		}
		/// <summary>
		/// Delegates to the inherited GetRecordSet with tblEmployee as the table and szID as the
		/// key column; the where text from GetQueryFilterString fits sFilter.
		/// </summary>
		public bool GetEmployeeRecordSet(string sFilter, ref DataTable dtEmployee)
		{
			return GetRecordSet("tblEmployee", "szID", sFilter, ref dtEmployee);
		}

		/// <summary>
		/// Returns true only when the query succeeds and yields at least one row. On zero rows it
		/// sets a not-found message, and on query failure it copies Sqlca's error; in both cases
		/// stEmployeeInfo is not written.
		/// </summary>
		public bool GetEmployeeInfoByID(string sEmployeeID, ref st_EmployeeInfo stEmployeeInfo)
		{
			int iReturnCount = 0;
			string sFilter = string.Empty;
			string sSqlString = string.Empty;
			bool bReturnType = false;
			DataTable dtEmployee = null;
			DataRow drEmployee = null;

			// The raw ID goes through SqlConvert.ToSqlString before being appended, so the where
			// clause compares szID against a SQL literal.
			sSqlString = "select * from tblEmployee where szID = " + SqlConvert.ToSqlString(sEmployeeID);
			if(Sqlca.GetDataTable(sSqlString, ref iReturnCount, ref dtEmployee))
			{
				if(0 < iReturnCount)
				{
					// Only the first row is read, whatever iReturnCount reports.
					drEmployee = dtEmployee.Rows[0];
					stEmployeeInfo.sID = drEmployee["szID"].ToString();
					// Free-text columns are HTML-decoded on the way out, while szID, szSex and
					// szDepartmentID are copied as stored.
					stEmployeeInfo.sName = SqlConvert.ToHtmlDecodeString(drEmployee["szName"].ToString());
					stEmployeeInfo.sSex = drEmployee["szSex"].ToString();
					stEmployeeInfo.sTel = SqlConvert.ToHtmlDecodeString(drEmployee["szTel"].ToString());
					stEmployeeInfo.sEmail = SqlConvert.ToHtmlDecodeString(drEmployee["szEmail"].ToString());
					// sFilter is reused here as scratch space for the date text. A DBNull column
					// yields an empty string from ToString, which maps to an empty sBirthday;
					// otherwise the value is reparsed and reformatted, so a stored 1990-03-05
					// 00:00:00 becomes 1990-03-05.
					sFilter = drEmployee["dBirthday"].ToString();
					if(null == sFilter || sFilter == string.Empty)
					{
						stEmployeeInfo.sBirthday = string.Empty;
					}
					else
					{
						stEmployeeInfo.sBirthday = DateTime.Parse(sFilter).ToString("yyyy-MM-dd");
					}
					stEmployeeInfo.sIDCard = SqlConvert.ToHtmlDecodeString(drEmployee["szIDCard"].ToString());
					sFilter = drEmployee["dJoinCompanyDate"].ToString();
					if(null == sFilter || sFilter == string.Empty)
					{
						stEmployeeInfo.sJoinCompanyDate = string.Empty;
					}
					else
					{
						stEmployeeInfo.sJoinCompanyDate = DateTime.Parse(sFilter).ToString("yyyy-MM-dd");
					}
					stEmployeeInfo.sDepartmentID = drEmployee["szDepartmentID"].ToString();
					stEmployeeInfo.sAddress = SqlConvert.ToHtmlDecodeString(drEmployee["szAddress"].ToString());
					stEmployeeInfo.sMemo = SqlConvert.ToHtmlDecodeString(drEmployee["szMemo"].ToString());
					stEmployeeInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(drEmployee["szOwnerID"].ToString());
					// dtRecordTime keeps its full ToString form including the time part, unlike
					// the two date columns above, which are cut to yyyy-MM-dd.
					stEmployeeInfo.sRecordTime = drEmployee["dtRecordTime"].ToString();
					bReturnType = true;
				}
				else
				{
					base.LastError = "不存在指定编号的员工";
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
		/// Delegates to the inherited GenerateID for tblEmployee with the fixed argument 8, writing
		/// the result into sMaxID and returning GenerateID's success flag.
		/// </summary>
		public bool GetMaxID(ref string sMaxID)
		{
			bool bReturnValue = false;

			bReturnValue = base.GenerateID("tblEmployee", 8, ref sMaxID);
			return bReturnValue;
		}

		public bool CheckOutEmployee(string sID)
		{
			return base.CheckOut("tblEmployee", sID);
		}

		public bool CheckInEmployee(string sID)
		{
			return base.CheckIn("tblEmployee", sID);
		}

		public bool DeleteEmployee(string sID)
		{
			return base.DeleteRecord("tblEmployee", "szID", sID);
		}

		/// <summary>
		/// The sMode value "edit" updates an existing row; any other value, including null, takes
		/// the insert path. The raw ID is kept in sTempID before quoting, because IsExist and
		/// CheckIn receive the unquoted value while the SQL text needs the quoted literal.
		/// </summary>
		public bool SetEmployeeInfo(st_EmployeeInfo stEmployeeInfo, string sMode)
		{
			string sSqlString = string.Empty;
			string sTempID = string.Empty;
			bool bReturnValue = false;

			sTempID = stEmployeeInfo.sID;
			// From here on every field holds SQL literal text rather than a display value: strings
			// go through ToSqlString, the two dates through ToSqlDate, and the record time through
			// ToSqlDateTime.
			stEmployeeInfo.sID = SqlConvert.ToSqlString(stEmployeeInfo.sID);
			stEmployeeInfo.sName = SqlConvert.ToSqlString(stEmployeeInfo.sName);
			stEmployeeInfo.sSex = SqlConvert.ToSqlString(stEmployeeInfo.sSex);
			stEmployeeInfo.sBirthday = SqlConvert.ToSqlDate(stEmployeeInfo.sBirthday);
			stEmployeeInfo.sIDCard = SqlConvert.ToSqlString(stEmployeeInfo.sIDCard);
			stEmployeeInfo.sTel = SqlConvert.ToSqlString(stEmployeeInfo.sTel);
			stEmployeeInfo.sEmail = SqlConvert.ToSqlString(stEmployeeInfo.sEmail);
			stEmployeeInfo.sJoinCompanyDate = SqlConvert.ToSqlDate(stEmployeeInfo.sJoinCompanyDate);
			stEmployeeInfo.sDepartmentID = SqlConvert.ToSqlString(stEmployeeInfo.sDepartmentID);
			stEmployeeInfo.sAddress = SqlConvert.ToSqlString(stEmployeeInfo.sAddress);
			stEmployeeInfo.sMemo = SqlConvert.ToSqlString(stEmployeeInfo.sMemo);
			stEmployeeInfo.sOwnerID = SqlConvert.ToSqlString(stEmployeeInfo.sOwnerID);
			stEmployeeInfo.sRecordTime = SqlConvert.ToSqlDateTime(stEmployeeInfo.sRecordTime);

			if("edit" == sMode)
			{
				// The update rewrites only the descriptive columns; szID, szOwnerID and
				// dtRecordTime keep their stored values.
				sSqlString = "update tblEmployee set ";
				sSqlString += "szName = " + stEmployeeInfo.sName + ",";
				sSqlString += "szSex = " + stEmployeeInfo.sSex + ",";
				sSqlString += "dBirthday = " + stEmployeeInfo.sBirthday + ",";
				sSqlString += "szIDCard = " + stEmployeeInfo.sIDCard + ",";
				sSqlString += "szTel = " + stEmployeeInfo.sTel + ",";
				sSqlString += "szEmail = " + stEmployeeInfo.sEmail + ",";
				sSqlString += "dJoinCompanyDate = " + stEmployeeInfo.sJoinCompanyDate + ",";
				sSqlString += "szDepartmentID = " + stEmployeeInfo.sDepartmentID + ",";
				sSqlString += "szAddress = " + stEmployeeInfo.sAddress + ",";
				sSqlString += "szMemo = " + stEmployeeInfo.sMemo;
				sSqlString += " where szID = " + stEmployeeInfo.sID;
				// Open, BeginTransaction, the update, CheckIn and Commit run in this order, and
				// each failure after Open closes the connection before returning false.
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
				// CheckIn runs after the update but before the commit, so if it returns false the
				// update is rolled back as well.
				bReturnValue = base.CheckIn("tblEmployee", sTempID);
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
				// Insert mode refuses an ID that IsExist reports as present and sets a
				// duplicate-ID message; the insert then runs as a single statement with no
				// explicit transaction.
				bReturnValue = base.IsExist("tblEmployee", "szID", sTempID, string.Empty);
				if(bReturnValue)
				{
					base.LastError = "已经存在该编码的员工";
					return false;
				}
				sSqlString = "insert into tblEmployee";
				sSqlString += "(szID, szName, szSex, dBirthday, szIDCard, szTel, szEmail,";
				sSqlString += "dJoinCompanyDate, szDepartmentID, szAddress, szMemo, szOwnerID, dtRecordTime) ";
				sSqlString += "values(";
				sSqlString += stEmployeeInfo.sID + ",";
				sSqlString += stEmployeeInfo.sName + ",";
				sSqlString += stEmployeeInfo.sSex + ",";
				sSqlString += stEmployeeInfo.sBirthday + ",";
				sSqlString += stEmployeeInfo.sIDCard + ",";
				sSqlString += stEmployeeInfo.sTel + ",";
				sSqlString += stEmployeeInfo.sEmail + ",";
				sSqlString += stEmployeeInfo.sJoinCompanyDate + ",";
				sSqlString += stEmployeeInfo.sDepartmentID + ",";
				sSqlString += stEmployeeInfo.sAddress + ",";
				sSqlString += stEmployeeInfo.sMemo + ",";
				sSqlString += stEmployeeInfo.sOwnerID + ",";
				sSqlString += stEmployeeInfo.sRecordTime + ")";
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
		/// Builds where text from up to eight tab-separated fields in fixed order: ID pattern,
		/// name, sex, department, join date from, join date to, birthday from, birthday to. Null or
		/// empty input returns an empty string, and missing trailing fields are simply skipped. For
		/// example, a blank first field followed by a name gives 1 = 1 and szName = plus the quoted
		/// name.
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
				// The first field always produces a clause, either a LIKE on szID or the
				// always-true 1 = 1, so every later clause can begin with " and ".
				sQueryFilter = ("null" != sTemp && "''" != sTemp) ? "szID like " + sTemp : "1 = 1";
			}
			if(iIndex > 1)
			{
				sTemp = SqlConvert.ToSqlString(sArValue[1]);
				if("null" != sTemp && "''" != sTemp)
				{
					sQueryFilter = sQueryFilter + " and szName = " + sTemp;
				}
			}
			if(iIndex > 2)
			{
				sTemp = SqlConvert.ToSqlString(sArValue[2]);
				if("null" != sTemp && "''" != sTemp)
				{
					sQueryFilter = sQueryFilter + " and szSex = " + sTemp;
				}
			}
			if(iIndex > 3)
			{
				sTemp = SqlConvert.ToSqlString(sArValue[3]);
				if("null" != sTemp && "''" != sTemp)
				{
					sQueryFilter = sQueryFilter + " and szDepartmentID = " + sTemp;
				}
			}
			// Date fields are skipped only when ToSqlDate returns "null"; the string fields above
			// also skip "''".
			if(iIndex > 4)
			{
				sTemp = SqlConvert.ToSqlDate(sArValue[4]);
				if("null" != sTemp)
				{
					sQueryFilter = sQueryFilter + " and dJoinCompanyDate >= " + sTemp;
				}
			}
			if(iIndex > 5)
			{
				sTemp = SqlConvert.ToSqlDate(sArValue[5]);
				if("null" != sTemp)
				{
					sQueryFilter = sQueryFilter + " and dJoinCompanyDate <= " + sTemp;
				}
			}
			if(iIndex > 6)
			{
				sTemp = SqlConvert.ToSqlDate(sArValue[6]);
				if("null" != sTemp)
				{
					sQueryFilter = sQueryFilter + " and dBirthday >= " + sTemp;
				}
			}
			if(iIndex > 7)
			{
				sTemp = SqlConvert.ToSqlDate(sArValue[7]);
				if("null" != sTemp)
				{
					sQueryFilter = sQueryFilter + " and dBirthday <= " + sTemp;
				}
			}
			return sQueryFilter;
		}
	}
}
