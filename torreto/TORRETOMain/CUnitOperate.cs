/*
 * Reads, writes and searches the tblUnit table, keyed by szID. Lookups, check-out/check-in, ID
 * generation and deletes use the inherited TORRETOBiz helpers. Single-record reads and saves build
 * SQL text here and run it through the shared Sqlca object. SaveUnitInfo updates in a transaction
 * with a CheckIn when the mode is "edit". Otherwise it inserts inside its own transaction,
 * choosing a new key when the requested one exists or the insert fails, and reports a changed key
 * through LastError. GetQueryFilterString builds a condition string from tab-separated search
 * values that GetUnitRecordSet can take.
 */
namespace torreto.TORRETOMain
{
    using System;
    using System.Data;
    using System.Data.SqlTypes;
    using torreto.IxveTia;
    using torreto.IxveTia.Data;

    /// <summary>
    /// Title:CUnitOperate
    /// Description:常用类,提供公共的数据实体操作方法
    /// @version 1.0
    /// </summary>
    public class CUnitOperate : TORRETOBiz
    {
        //构造函数
        public CUnitOperate(String sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
            : base(sConnectString,ConnectType,DbmsType)
        {

        }

        #region 数据库操作基本函数
        /// <param name="sFilter">过滤条件用户</param>
        /// <param name="dtUnit">单位信息集(返回)</param>
        /// <returns>成功返回true,失败返回false</returns>
        public bool GetUnitRecordSet(String sFilter ,ref DataTable dtUnit)
        {
            String sFilterValue = String.Empty;

            // Starting from "1 = 1" lets a null or blank filter still produce a valid condition.
            // For example, "szUnitType = 'A'" becomes "1 = 1 and szUnitType = 'A'".
            sFilterValue = "1 = 1";
            // A filter of only spaces counts as blank, but a non-blank filter is appended
            // untrimmed.
            if (((null != sFilter) && (sFilter.Trim().Length > 0)))
            {
                sFilterValue = sFilterValue + " and " + sFilter;
            }

            // This call uses the five-argument base overload, selecting "tblUnit.*" with
            // "tblUnit.szID" as the column argument.
            return base.GetRecordSet("tblUnit", "tblUnit.*", "tblUnit.szID", sFilterValue, ref dtUnit);
        }

        /// sUnitID String 需要查找的单位ID
        /// stUnitInfo UnitInfo 需要查找的单位信息
        /// return bool 成功返回true，不成功返回false
        /// 描述：读取给定ID指定的单位信息
        /// @version 1.0
        public bool GetUnitInfoByID(String sUnitID, ref st_UnitInfo stUnitInfo)
        {
            int iCount = 0;
            String sSql = String.Empty;
            String sFilter = String.Empty;
            bool bResult = false;
            DataTable dtUnit = null;
            DataRow row = null;

            // Only the first row of the converted-ID query is read into stUnitInfo.
            sSql = "select * from tblUnit where szID = " + SqlConvert.ToSqlString(sUnitID);
            if (Sqlca.GetDataTable(sSql,ref iCount, ref dtUnit))
            {//如果成功的得到了数据集描述
                if (iCount > 0)
                {//如果成功的得到了数据
                    row = dtUnit.Rows[0];
                    stUnitInfo.sID = SqlConvert.ToHtmlDecodeString(row["szID"].ToString());
                    stUnitInfo.sName = SqlConvert.ToHtmlDecodeString(row["szName"].ToString());
                    stUnitInfo.sUnitType = SqlConvert.ToHtmlDecodeString(row["szUnitType"].ToString());
                    // fConversionNum is read back as text and passed through the same HTML
                    // decoding as the string columns.
                    stUnitInfo.sConversionNum = SqlConvert.ToHtmlDecodeString(row["fConversionNum"].ToString());
                    stUnitInfo.sBaseUnit = SqlConvert.ToHtmlDecodeString(row["szBaseUnit"].ToString());
                    stUnitInfo.sSplitUnit1 = SqlConvert.ToHtmlDecodeString(row["szSplitUnit1"].ToString());
                    stUnitInfo.sSplitUnit2 = SqlConvert.ToHtmlDecodeString(row["szSplitUnit2"].ToString());
                    stUnitInfo.sSplitOperator = SqlConvert.ToHtmlDecodeString(row["szSplitOperator"].ToString());
                    stUnitInfo.sMemo = SqlConvert.ToHtmlDecodeString(row["szMemo"].ToString());
                    stUnitInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(row["szOwnerID"].ToString());
                    // dtRecordTime is copied as its ToString text without decoding.
                    stUnitInfo.sRecordTime = row["dtRecordTime"].ToString();
                    bResult = true;
                }
                else
                {//没有满足条件的数据
                    // Set only for a successful query with no rows; query errors copy
                    // Sqlca.LastError.
                    base.LastError = "不存在指定的计量单位信息";
                    bResult = false;
                }
            }
            else
            {//出错
                base.LastError = Sqlca.LastError;
                bResult = false;
            }

            return bResult;
        }

        /// sID String 需要借出的计量单位
        /// bool 成功返回true，失败返回false
        /// 描述：借出计量单位记录
        /// @version 1.0
        public bool CheckOutUnit(String sID)
        {
            // Check-out and check-in are keyed by the unit's szID.
            return base.CheckOut("tblUnit", sID);
        }

        /// sID String 需要进入进入查询状态的计量单位记录
        /// bool 成功返回true，失败返回false
        /// 描述：进入计量单位记录的查询状态
        /// @version 1.0
        public bool CheckInUnit(String sID)
        {
            return base.CheckIn("tblUnit", sID);
        }

        /// sMaxID string 计量单位唯一标识
        /// bool 成功返回true，失败返回false
        /// 描述：为tblUnit数据表生成主键值 
        /// @version 1.0
        public bool GetMaxID(ref String sMaxID)
        {
            bool bResult = false;

            // Generates a new szID for tblUnit; the 8 is passed through unchanged to the base
            // generator.
            bResult = base.GenerateID("tblUnit", 8, ref sMaxID);

            return bResult;
        }

        /// stInfo st_UnitInfo 计量单位信息
        /// sMode string 编辑模式
        /// return bool 成功返回true，不成功返回false
        /// 描述：插入或更新计量单位信息
        /// @version 1.0
        public bool SaveUnitInfo(st_UnitInfo stInfo, String sMode)
        {
            int iTimes = 1;
            string sSql = String.Empty;
            String sSqlValue = String.Empty;
            String sID = String.Empty;             //需要借出的编码 
            String sNewID = String.Empty;     //需要保存的编码
            bool bResult = false;

            // The raw ID is kept for CheckIn, IsExist and the final comparison that detects a
            // changed key.
            sNewID = stInfo.sID;

            // stInfo is a by-value struct, so these SQL conversions never reach the caller's copy.
            stInfo.sID = SqlConvert.ToSqlString(stInfo.sID);
            stInfo.sName = SqlConvert.ToSqlString(stInfo.sName);
            stInfo.sUnitType = SqlConvert.ToSqlString(stInfo.sUnitType);
            // The conversion number goes through ToSqlNumber rather than ToSqlString, matching the
            // numeric fConversionNum column.
            stInfo.sConversionNum = SqlConvert.ToSqlNumber(stInfo.sConversionNum);
            stInfo.sBaseUnit = SqlConvert.ToSqlString(stInfo.sBaseUnit);
            stInfo.sSplitUnit1 = SqlConvert.ToSqlString(stInfo.sSplitUnit1);
            stInfo.sSplitUnit2 = SqlConvert.ToSqlString(stInfo.sSplitUnit2);
            stInfo.sSplitOperator = SqlConvert.ToSqlString(stInfo.sSplitOperator);
            stInfo.sMemo = SqlConvert.ToSqlString(stInfo.sMemo);
            stInfo.sOwnerID = SqlConvert.ToSqlString(stInfo.sOwnerID);
            stInfo.sRecordTime = SqlConvert.ToSqlDateTime(stInfo.sRecordTime);

            // Only the exact string "edit" updates; any other mode inserts.
            if ("edit" == sMode)
            {
                sSql = "update tblUnit set ";
                sSql = sSql + "szName = " + stInfo.sName + ",";
                sSql = sSql + "szUnitType = " + stInfo.sUnitType + ",";
                sSql = sSql + "fConversionNum = " + stInfo.sConversionNum + ",";
                sSql = sSql + "szBaseUnit = " + stInfo.sBaseUnit + ",";
                sSql = sSql + "szSplitUnit1 = " + stInfo.sSplitUnit1 + ",";
                sSql = sSql + "szsplitOperator = " + stInfo.sSplitOperator + ",";
                sSql = sSql + "szSplitUnit2 = " + stInfo.sSplitUnit2 + ",";
                sSql = sSql + "szMemo = " + stInfo.sMemo;
                // szID, szOwnerID and dtRecordTime are not rewritten by an edit.
                sSql = sSql + " where szID = " + stInfo.sID;

                // Each failure from here on sets LastError from Sqlca, undoes what was started and
                // returns bResult, which is false.
                bResult = Sqlca.Open();
                if (false == bResult)
                {
                    //数据库连接失败
                    base.LastError = Sqlca.LastError;
                    return bResult;
                }

                bResult = Sqlca.BeginTransaction();
                if (false == bResult)
                {
                    //打开事物失败
                    base.LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return bResult;
                }

                bResult = Sqlca.ExecuteNonQuery(sSql);
                if (false == bResult)
                {
                    //更新数据失败
                    base.LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return bResult;
                }

                // CheckIn uses the raw ID; if it fails, the update is rolled back so the two stay
                // consistent.
                bResult = base.CheckIn("tblUnit", sNewID);
                if (false == bResult)
                {
                    //进入查询状态失败
                    base.LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return bResult;
                }

                bResult = Sqlca.CommitTransaction();
                if (false == bResult)
                {
                    //提交事务失败
                    base.LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return bResult;
                }

                Sqlca.Close();
                return true;
            }
            else
            {
                // If the requested ID already exists, a generated key replaces it before any
                // insert is attempted.
                bResult = base.IsExist("tblUnit", "szID", sNewID, "");
                if (true == bResult)
                {//如果有一样的ID
                    if (GetMaxID(ref sID))
                    {
                        stInfo.sID = SqlConvert.ToSqlString(sID);
                    }
                    else
                    {
                        // If ID generation fails, the save stops before opening a connection and
                        // reports Sqlca's last error.
                        base.LastError = Sqlca.LastError;
                        return false;
                    }
                }

                // Unlike the other insert paths in these classes, this insert and all its retries
                // share one transaction.
                bResult = Sqlca.Open();
                if (false == bResult)
                {
                    //数据库连接失败
                    base.LastError = Sqlca.LastError;
                    return bResult;
                }
               
                bResult = Sqlca.BeginTransaction();
                if (false == bResult)
                {
                    //打开事物失败
                    base.LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return bResult;
                }

                sSql = "insert into tblUnit";
                sSql = sSql + "(szID, szName, szUnitType, fConversionNum, szBaseUnit, ";
                sSql = sSql + "szSplitUnit1, szSplitOperator, szSplitUnit2,szMemo, szOwnerID, dtRecordTime) ";
                sSql = sSql + "values(" + stInfo.sID + "," + stInfo.sName + "," + stInfo.sUnitType + ",";
                sSql = sSql + stInfo.sConversionNum + "," + stInfo.sBaseUnit + "," + stInfo.sSplitUnit1 + "," + stInfo.sSplitOperator + ",";
                sSql = sSql + stInfo.sSplitUnit2 + "," + stInfo.sMemo + "," + stInfo.sOwnerID + ",";
                sSql = sSql + stInfo.sRecordTime + ")";

                bResult = Sqlca.ExecuteNonQuery(sSql);
                // iTimes runs from 1 while below 5, so at most four retries follow the first
                // attempt.
                while (false == bResult && iTimes < 5)
                {
                    // Each retry draws a new szID; if generation fails, the previous ID is used
                    // again.
                    if (GetMaxID(ref sID))
                    {
                        stInfo.sID = SqlConvert.ToSqlString(sID);
                    }
                    sSql = "insert into tblUnit";
                    sSql = sSql + "(szID, szName, szUnitType, fConversionNum, szBaseUnit, ";
                    sSql = sSql + "szSplitUnit1, szSplitOperator, szSplitUnit2,szMemo, szOwnerID, dtRecordTime) ";
                    sSql = sSql + "values(" + stInfo.sID + "," + stInfo.sName + "," + stInfo.sUnitType + ",";
                    sSql = sSql + stInfo.sConversionNum + "," + stInfo.sBaseUnit + "," + stInfo.sSplitUnit1 + "," + stInfo.sSplitOperator + ",";
                    sSql = sSql + stInfo.sSplitUnit2 + "," + stInfo.sMemo + "," + stInfo.sOwnerID + ",";
                    sSql = sSql + stInfo.sRecordTime + ")";

                    bResult = Sqlca.ExecuteNonQuery(sSql);
                    iTimes++;
                }

                //如果最后处理结果失败，则返回错误
                if (false == bResult)
                {
                    //插入新记录失败
                    base.LastError = Sqlca.LastError;
                    // After the last failed attempt, the rollback discards everything done in this
                    // transaction.
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return bResult;
                }

                // A failed commit closes the connection and returns false without a rollback call.
                bResult = Sqlca.CommitTransaction();
                if (false == bResult)
                {
                    //提交事务失败
                    base.LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return bResult;
                }

                Sqlca.Close();

                // Both IDs are in converted form here, so any key replacement from the duplicate
                // check or the retries shows up as a mismatch.
                sID = SqlConvert.ToSqlString(sNewID);
                if (sID != stInfo.sID)
                {
                    // Returns false although the row is committed; callers must read LastError to
                    // tell this from a real failure.
                    base.LastError = "保存成功，编码已由" + sID + "调整为" + stInfo.sID;
                    return false;
                }
                else
                {
                    return true;
                }
               
            }
        }

        /// sID String 需要删除的计量单位
        /// bool 成功返回true，失败返回false
        /// 描述：根据ID，删除计量单位
        /// @version 1.0
        public bool DeleteUnit(String sID)
        {
            // Deletes the unit whose szID matches sID.
            return base.DeleteRecord("tblUnit", "szID", sID);
        }

        /// 描述：根据过滤器的值，获得的过滤字符串
        /// @version 1.0
        public string GetQueryFilterString(string sQueryFilterValue)
        {
            int i = 0;
            String sTempValue = String.Empty;
            String sQueryFilter = String.Empty;
            String[] sQueryFilterValueArray = null;

            if ((null == sQueryFilterValue) || (String.Empty == sQueryFilterValue))
            {
                return String.Empty;
            }
            else
            {
                // Positions: 0 ID (like), 1 name (like), 2 unit type (equals), 3 base units (in),
                // 4 owner IDs (in); later fields are ignored.
                sQueryFilterValueArray = sQueryFilterValue.Split('\t');
                i = sQueryFilterValueArray.Length;
                if (i > 0)
                {
                    sTempValue = SqlConvert.ToSqlString(sQueryFilterValueArray[0]);
                    // A blank first field gives "1 = 1" so appended clauses always start with "
                    // and ". For example, "\t\tKG" gives "1 = 1 and szUnitType = " plus the
                    // converted "KG".
                    sQueryFilter = ("null" != sTempValue && "''" != sTempValue) ? "szID like " + sTempValue : "1 = 1";
                }

                if (i > 1)
                {
                    sTempValue = SqlConvert.ToSqlString(sQueryFilterValueArray[1]);
                    // Converted values "null" and "''" are treated as blank and add no clause.
                    if (("null" != sTempValue) && ("''" != sTempValue))
                    {
                        sQueryFilter = sQueryFilter + " and szName like " + sTempValue;
                    }
                }

                if (i > 2)
                {
                    sTempValue = SqlConvert.ToSqlString(sQueryFilterValueArray[2]);
                    if (("null" != sTempValue) && ("''" != sTempValue))
                    {
                        sQueryFilter = sQueryFilter + " and szUnitType = " + sTempValue;
                    }
                }

                if (i > 3)
                {
                    sTempValue = SqlConvert.ToSqlString(sQueryFilterValueArray[3]);
                    if (("null" != sTempValue) && ("''" != sTempValue))
                    {
                        // Base-unit and owner values become in-lists through ToInSqlString after
                        // the blank test.
                        sTempValue = SqlConvert.ToInSqlString(sTempValue);
                        sQueryFilter = sQueryFilter + " and szBaseUnit in " + sTempValue;
                    }
                }

                if (i > 4)
                {
                    sTempValue = SqlConvert.ToSqlString(sQueryFilterValueArray[4]);
                    if (("null" != sTempValue) && ("''" != sTempValue))
                    {
                        sTempValue = SqlConvert.ToInSqlString(sTempValue);
                        sQueryFilter = sQueryFilter + " and szOwnerID in " + sTempValue;
                    }
                }

                // An empty or null input returned an empty string earlier, so only non-empty input
                // yields a condition.
                return sQueryFilter;
            }
        }
        #endregion 数据库操作基本函数
    }
}
