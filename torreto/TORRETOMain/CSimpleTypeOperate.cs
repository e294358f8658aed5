/*
 * Reads, writes and searches the tblSimpleType table, whose key is szTypeID. Record-set queries,
 * check-out/check-in and deletes go straight to the inherited TORRETOBiz helpers. The
 * single-record read and the save build SQL text here and run it through the shared Sqlca object.
 * SetSimpleTypeInfo updates in a transaction that also checks the record back in when the mode is
 * "edit". Otherwise it inserts, but only after confirming the type ID is not already present.
 * GetQueryFilterString builds a condition string from tab-separated search values.
 */
namespace torreto.TORRETOMain
{
    using System;
    using System.Data;
    using System.Data.SqlTypes;
    using torreto.IxveTia;
    using torreto.IxveTia.Data;

    /// <summary>
    /// Title:CSimpleTypeOperate
    /// Description:系统中简单数据类型的数据操作类
    /// @version 1.0
    /// </summary>
    public class CSimpleTypeOperate : TORRETOBiz
    {
        //构造函数
        public CSimpleTypeOperate(String sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
            : base(sConnectString, ConnectType, DbmsType)
        {

        }

        #region 数据库操作基本函数
        /// sFilter: 数据筛选条件
        /// dtSimpleType: 系统数据集
        /// return bool 成功返回true，不成功返回false
        /// 描述：读取符合给定条件的系统数据记录数据集
        /// @version 1.0
        public bool GetSimpleTypeRecordSet(String sFilter ,ref DataTable dtSimpleType)
        {
            // The filter is forwarded unchanged, with "szTypeID" as the column argument.
            return base.GetRecordSet("tblSimpleType", "szTypeID", sFilter, ref dtSimpleType);
        }

        /// sSimpleTypeID:标识指出的数据类型
        /// stSimpleTypeInfo SimpleTypeInfo 需要查找的系统数据类型信息
        /// return bool 成功返回true，不成功返回false
        /// 描述：读取给定ID指定的系统数据类型信息
        /// @version 1.0
        public bool GetSimpleTypeInfoByID(String sSimpleTypeID, ref st_SimpleTypeInfo stSimpleTypeInfo)
        {
            int iCount = 0;
            String sFilter = String.Empty;
            String sSql = String.Empty;
            bool bResult = false;
            DataTable dtSimpleType = null;
            DataRow row = null;

            // The type ID is converted with ToSqlString before concatenation; only the first
            // returned row is used.
            sSql = "select * from tblSimpleType where szTypeID = " + SqlConvert.ToSqlString(sSimpleTypeID);
            if (Sqlca.GetDataTable(sSql,ref iCount, ref dtSimpleType))
            {//如果成功的得到了数据集描述
                if (iCount > 0)
                {//如果成功的得到了数据
                    row = dtSimpleType.Rows[0];
                    stSimpleTypeInfo.sTypeID = SqlConvert.ToHtmlDecodeString(row["szTypeID"].ToString());
                    stSimpleTypeInfo.sName = SqlConvert.ToHtmlDecodeString(row["szName"].ToString());
                    stSimpleTypeInfo.sModule = SqlConvert.ToHtmlDecodeString(row["szModule"].ToString());
                    // szDefaultFlag and dtRecordTime are copied as plain text, while the other
                    // text columns are HTML-decoded.
                    stSimpleTypeInfo.sDefaultFlag = row["szDefaultFlag"].ToString();
                    stSimpleTypeInfo.sMemo = SqlConvert.ToHtmlDecodeString(row["szMemo"].ToString());
                    stSimpleTypeInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(row["szOwnerID"].ToString());
                    stSimpleTypeInfo.sRecordTime = row["dtRecordTime"].ToString();
                    bResult = true;
                }
                else
                {//没有满足条件的数据
                    // Set only when the query succeeded but matched no row; a failed query copies
                    // Sqlca.LastError instead.
                    base.LastError = "不存在指定的简单数据类型";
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

       /// sID String 需要借出的简单数据类型
       /// bool 成功返回true，失败返回false
        /// 描述：借出简单数据类型记录
        /// @version 1.0
        public bool CheckOutSimpleType(String sID)
        {
            // Check-out, check-in and delete here all key on the szTypeID value.
            return base.CheckOut("tblSimpleType", sID);
        }

        /// sID String 需要进入进入查询状态的简单数据类型
        /// bool 成功返回true，失败返回false
        /// 描述：进入简单数据类型记录的查询状态
        /// @version 1.0
        public bool CheckInSimpleType(String sID)
        {
            return base.CheckIn("tblSimpleType", sID);
        }

        /// sID String 需要删除的简单数据类型
        /// bool 成功返回true，失败返回false
        /// 描述：删除简单数据类型记录
        /// @version 1.0
        public bool DeleteSimpleType(String sID)
        {
            // Deletes by szTypeID, the same key used for lookups and updates in this class.
            return base.DeleteRecord("tblSimpleType", "szTypeID", sID);
        }

        
        /// stSimpleTypeInfo SimpleTypeInfo 系统数据类型
        /// sMode string 编辑模式
        /// return bool 成功返回true，失败返回false
        /// 描述：插入或更新系统数据类型
        /// @version 1.0
        public bool SetSimpleTypeInfo(st_SimpleTypeInfo stSimpleTypeInfo, String sMode)
        {
            String sSql = String.Empty;
            String sSqlValue = String.Empty;
            String sTypeID = String.Empty;             //需要借出的编码 
            bool bResult = false;

            // The raw type ID is kept because CheckIn and IsExist take the unconverted value.
            sTypeID = stSimpleTypeInfo.sTypeID;

            // The struct is a by-value copy, so converting its fields for SQL leaves the caller's
            // struct unchanged.
            stSimpleTypeInfo.sTypeID = SqlConvert.ToSqlString(stSimpleTypeInfo.sTypeID);
            stSimpleTypeInfo.sName = SqlConvert.ToSqlString(stSimpleTypeInfo.sName);
            stSimpleTypeInfo.sModule = SqlConvert.ToSqlString(stSimpleTypeInfo.sModule);
            stSimpleTypeInfo.sDefaultFlag = SqlConvert.ToSqlString(stSimpleTypeInfo.sDefaultFlag);
            stSimpleTypeInfo.sMemo = SqlConvert.ToSqlString(stSimpleTypeInfo.sMemo);
            stSimpleTypeInfo.sOwnerID = SqlConvert.ToSqlString(stSimpleTypeInfo.sOwnerID);
            stSimpleTypeInfo.sRecordTime = SqlConvert.ToSqlDateTime(stSimpleTypeInfo.sRecordTime);

            // Only the exact string "edit" updates; any other mode, including null, inserts.
            if ("edit" == sMode)
            {
                sSql = "update tblSimpleType set ";
                sSql = sSql + "szName = " + stSimpleTypeInfo.sName + ",";
                sSql = sSql + "szModule = " + stSimpleTypeInfo.sModule + ",";
                sSql = sSql + "szDefaultFlag = " + stSimpleTypeInfo.sDefaultFlag + ",";
                sSql = sSql + "szMemo = " + stSimpleTypeInfo.sMemo;
                // The update cannot change szTypeID, szOwnerID or dtRecordTime; only name, module,
                // default flag and memo are rewritten.
                sSql = sSql + " where szTypeID = " + stSimpleTypeInfo.sTypeID;

                // Open, begin, update, check in, commit, close must run in this order; every
                // failure sets LastError from Sqlca and closes the connection.
                bResult = Sqlca.Open();
                if (false == bResult)
                {
                    //数据库连接失败
                    base.LastError = Sqlca.LastError;
                    return false;
                }

                bResult = Sqlca.BeginTransaction();
                if (false == bResult)
                {
                    //打开事物失败
                    base.LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return false;
                }

                bResult = Sqlca.ExecuteNonQuery(sSql);
                if (false == bResult)
                {
                    //更新数据失败
                    base.LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                // A failed CheckIn rolls the update back, so edit and check-in succeed or fail
                // together.
                bResult = base.CheckIn("tblSimpleType", sTypeID);
                if (false == bResult)
                {
                    //进入查询状态失败
                    base.LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                // A failed commit closes the connection and returns false without a rollback call.
                bResult = Sqlca.CommitTransaction();
                if (false == bResult)
                {
                    //提交事物失败
                    base.LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return false;
                }

                Sqlca.Close();
                return true;
            }
            else
            {
                // The existence check uses the raw ID with an empty extra condition; a duplicate
                // type ID fails the save with a message rather than generating a new key.
                bResult = base.IsExist("tblSimpleType", "szTypeID", sTypeID, "");
                if (true==bResult)
                {//如果有一样的ID
                    base.LastError = "已经存在该标识的简单数据类型";
                    return false;
                }

                // There is no retry here: one insert attempt, run without an explicit transaction.
                sSql = "insert into tblSimpleType";
                sSql = sSql + "(szTypeID, szName, szModule, szDefaultFlag, szMemo, szOwnerID, dtRecordTime) ";
                sSql = sSql + "values(" + stSimpleTypeInfo.sTypeID + "," + stSimpleTypeInfo.sName + "," + stSimpleTypeInfo.sModule + ",";
                sSql = sSql + stSimpleTypeInfo.sDefaultFlag + "," + stSimpleTypeInfo.sMemo + "," + stSimpleTypeInfo.sOwnerID + ",";
                sSql = sSql + stSimpleTypeInfo.sRecordTime + ")";
                
                bResult = Sqlca.ExecuteNonQuery(sSql);
                if (false == bResult)
                {
                    //插入新记录失败
                    base.LastError = Sqlca.LastError;
                    // Insert failures report Sqlca's error text unchanged.
                    return false;
                }

                return true;
            }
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
                // Positions: 0 type ID (like), 1 name (like), 2 module (equals), 3 default flag
                // (equals), 4 owner IDs (in); extra fields are ignored.
                sQueryFilterValueArray = sQueryFilterValue.Split('\t');
                i = sQueryFilterValueArray.Length;
                if (i > 0)
                {
                    sTempValue = SqlConvert.ToSqlString(sQueryFilterValueArray[0]);
                    // A blank first field yields "1 = 1" so later clauses can be appended with "
                    // and ". For example, "\t\tM1" gives "1 = 1 and szModule = " plus the
                    // converted "M1".
                    sQueryFilter = ("null" != sTempValue && "''" != sTempValue) ? "szTypeID like " + sTempValue : "1 = 1";
                }

                if (i > 1)
                {
                    sTempValue = SqlConvert.ToSqlString(sQueryFilterValueArray[1]);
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
                        sQueryFilter = sQueryFilter + " and szModule = " + sTempValue;
                    }
                }

                if (i > 3)
                {
                    sTempValue = SqlConvert.ToSqlString(sQueryFilterValueArray[3]);
                    // Converted values "null" and "''" are treated as blank and skipped.
                    if (("null" != sTempValue) && ("''" != sTempValue))
                    {
                        sQueryFilter = sQueryFilter + " and szDefaultFlag = " + sTempValue;
                    }
                }

                if (i > 4)
                {
                    sTempValue = SqlConvert.ToSqlString(sQueryFilterValueArray[4]);
                    if (("null" != sTempValue) && ("''" != sTempValue))
                    {
                        // The owner field is turned into an in-list with ToInSqlString after
                        // passing the blank test.
                        sTempValue = SqlConvert.ToInSqlString(sTempValue);
                        sQueryFilter = sQueryFilter + " and szOwnerID in " + sTempValue;
                    }
                }

                // A null or empty input returned early with an empty string; otherwise the result
                // is a condition with no "where".
                return sQueryFilter;
            }
        }
        #endregion 数据库操作基本函数
    }
}
