/*
 * Reads, writes and searches the tblSimpleData table. Each record belongs to a type (szTypeID) and
 * carries a data code (szDataID) alongside its record key (szID). Reads, record-set queries, ID
 * generation, check-out/check-in and deletes are one-line calls into the inherited TORRETOBiz
 * helpers. Single-record reads and saves build SQL text here and run it through the shared Sqlca
 * object. SetSimpleDataInfo is the main write path: an "edit" runs an update and a CheckIn in one
 * transaction, while any other mode inserts. An insert may replace a clashing data code or record
 * key and report the change through LastError. GetQueryFilterString turns tab-separated search
 * values into a condition string for the record-set query.
 */
namespace torreto.TORRETOMain
{
    using System;
    using System.Data;
    using System.Data.SqlTypes;
    using torreto.IxveTia;
    using torreto.IxveTia.Data;

    /// <summary>
    /// Title:CSimpleDataOperate
    /// Description:系统中简单数据的数据操作类
    /// @version 1.0
    /// </summary>
    public class CSimpleDataOperate : TORRETOBiz
    {
        //构造函数
        public CSimpleDataOperate(String sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
            : base(sConnectString,ConnectType,DbmsType)
        {

        }

        #region 数据库操作基本函数
       
        /// sFilter string 数据筛选条件 如：" where iTypeID = 0 ";
        /// dtSimpleData DataTable 系统数据集
        /// return bool 成功返回true，不成功返回false
        /// 名称: GetSimpleDataRecordSet
        /// 描述：读取符合给定条件的系统数据记录数据集
        /// @version 1.0
        public bool GetSimpleDataRecordSet(String sFilter ,ref DataTable dtSimpleData)
        {
            // Passes the caller's filter through unchanged, with "szDataID" as the column
            // argument; the result lands in dtSimpleData and any failure is reported by the base
            // class.
            return  base.GetRecordSet("tblSimpleData", "szDataID", sFilter,ref dtSimpleData);
        }

        /// sID String 需要查找的系统简单数据唯一标识
        /// stSimpleDataInfo st_SimpleDataInfo 需要查找的系统简单数据信息
        /// return bool 成功返回true，不成功返回false
        /// 名称: GetSimpleDataInfoByID
        /// 描述：读取给定ID指定的系统数据信息
        /// @version 1.0
        public bool GetSimpleDataInfoByID(String sID, ref st_SimpleDataInfo stSimpleDataInfo)
        {
            int iCount = 0;
            String sFilter = String.Empty;
            String sSql = String.Empty;
            bool bResult = false;
            DataTable dtSimpleData = null;
            DataRow row = null;

            // The ID goes through SqlConvert.ToSqlString before it is concatenated, which is the
            // same conversion every value gets before it enters SQL in this class.
            sSql = "select * from tblSimpleData where szID = " + SqlConvert.ToSqlString(sID);
            if (Sqlca.GetDataTable(sSql,  ref iCount, ref dtSimpleData))
            {//如果成功的得到了数据集描述
                // iCount comes from GetDataTable, so a successful query that matched nothing takes
                // the else branch and sets its own message instead of Sqlca's error.
                if (iCount > 0)
                {//如果成功的得到了数据
                    // Only the first matching row is read; further rows with the same szID are
                    // ignored.
                    row = dtSimpleData.Rows[0];
                    stSimpleDataInfo.sID = SqlConvert.ToHtmlDecodeString(row["szID"].ToString());
                    stSimpleDataInfo.sTypeID = SqlConvert.ToHtmlDecodeString(row["szTypeID"].ToString());
                    stSimpleDataInfo.sDataID = SqlConvert.ToHtmlDecodeString(row["szDataID"].ToString());
                    stSimpleDataInfo.sName = SqlConvert.ToHtmlDecodeString(row["szName"].ToString());
                    stSimpleDataInfo.sMemo = SqlConvert.ToHtmlDecodeString(row["szMemo"].ToString());
                    stSimpleDataInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(row["szOwnerID"].ToString());
                    // dtRecordTime is copied as the column's ToString text, without the HTML
                    // decoding applied to the text columns above.
                    stSimpleDataInfo.sRecordTime = row["dtRecordTime"].ToString();
                    bResult = true;
                }
                else
                {//没有满足条件的数据
                    // This message is set only when the query succeeded with no rows; a query
                    // failure copies Sqlca.LastError below.
                    base.LastError = "不存在指定的简单数据类型数据";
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

        /// sMaxID string 新系统数据类型唯一标识
        /// bool 成功返回true，失败返回false
        /// 描述：为tblSimpleData数据表生成主键值 
        /// @version 1.0
        public bool GetMaxID(ref String sMaxID)
        {
            bool bResult = false;

            // Generates a new szID value for the whole table; the 8 is passed through unchanged to
            // the base generator.
            bResult = base.GenerateID("tblSimpleData", 8, ref sMaxID);

            return bResult;
        }

        /// <param name="sTypeID">标识指出的数据类型</param>
        /// sMaxDataID string 新系统简单数据数据唯一标识
        /// bool 成功返回true，失败返回false
        /// 描述：为tblSimpleData数据表生成系统简单数据表DataID主键值
        /// @version 1.0
        public bool GetMaxDataID(String sTypeID, ref String sMaxDataID)
        {
            bool bResult = false;

            // Unlike GetMaxID, generation here is scoped to rows whose szTypeID equals sTypeID, so
            // each type gets its own run of data codes.
            bResult = base.GenerateID("tblSimpleData", "szDataID", "szTypeID", sTypeID, 8, ref sMaxDataID);

            return bResult;
        }

        /// sID String 简单数据类型
        /// bool 成功返回true，失败返回false
        /// 名称：CheckOutSimpleData 
        /// 描述：借出简单数据记录
        /// @version 1.0
        public bool CheckOutSimpleData(String sID)
        {
            // Check-out is keyed by the record's szID value within tblSimpleData.
            return base.CheckOut("tblSimpleData", sID);
        }

        /// sID String 简单数据类型
        /// bool 成功返回true，失败返回false
        /// 名称：CheckInSimpleData 
        /// 描述：进入简单数据记录的查询状态
        /// @version 1.0
        public bool CheckInSimpleData(String sID)
        {
            // SetSimpleDataInfo calls the same base CheckIn after a successful update, so an edit
            // both saves and checks the record back in.
            return base.CheckIn("tblSimpleData", sID);
        }

        /// sID String 简单数据类型
        /// bool 成功返回true，失败返回false
        /// 名称：DeleteSimpleData 
        /// 描述：删除简单数据记录
        /// @version 1.0
        public bool DeleteSimpleData(String sID)
        {
            // Deletes by szID, not by szDataID.
            return base.DeleteRecord("tblSimpleData", "szID", sID);
        }

        
        /// stSimpleDataInfo SimpleDataInfo 系统数据
        /// sMode string 编辑模式
        /// return bool 成功返回true，失败返回false
        /// 名称：SetSimpleDataInfo 
        /// 描述：插入或更新系统简单数据
        /// @version 1.0
        public bool SetSimpleDataInfo(st_SimpleDataInfo stSimpleDataInfo, String sMode)
        {
            int iTimes = 1;
            string sSql = String.Empty;
            String sSqlValue = String.Empty;
            String sID = String.Empty;             //需要借出的编码
            String sTypeID = String.Empty;    //需要借出的类型
            String sDataID = String.Empty;    //需要要保存的数据编码
            bool bResult = false;

            // The raw values are kept before conversion because CheckIn, GetMaxDataID and the
            // final code comparison need the unconverted forms.
            sID = stSimpleDataInfo.sID;
            sTypeID = stSimpleDataInfo.sTypeID;
            sDataID = stSimpleDataInfo.sDataID;

            // The struct arrives by value, so these conversions change only this local copy and
            // the caller's struct keeps its original values.
            stSimpleDataInfo.sID = SqlConvert.ToSqlString(stSimpleDataInfo.sID);
            stSimpleDataInfo.sTypeID = SqlConvert.ToSqlString(stSimpleDataInfo.sTypeID);
            stSimpleDataInfo.sDataID = SqlConvert.ToSqlString(stSimpleDataInfo.sDataID);
            stSimpleDataInfo.sName = SqlConvert.ToSqlString(stSimpleDataInfo.sName);
            stSimpleDataInfo.sDefaultFlag = SqlConvert.ToSqlString(stSimpleDataInfo.sDefaultFlag);
            stSimpleDataInfo.sMemo = SqlConvert.ToSqlString(stSimpleDataInfo.sMemo);
            stSimpleDataInfo.sOwnerID = SqlConvert.ToSqlString(stSimpleDataInfo.sOwnerID);
            stSimpleDataInfo.sRecordTime = SqlConvert.ToSqlDateTime(stSimpleDataInfo.sRecordTime);

            // Only the exact string "edit" takes the update path; every other value, including
            // null, inserts a new record.
            if ("edit" == sMode)
            {
                sSqlValue = "update tblSimpleData set ";
                sSqlValue = sSqlValue + "szTypeID = " + stSimpleDataInfo.sTypeID + ",";
                sSqlValue = sSqlValue + "szDataID = " + stSimpleDataInfo.sDataID + ",";
                sSqlValue = sSqlValue + "szName = " + stSimpleDataInfo.sName + ",";
                sSqlValue = sSqlValue + "szDefaultFlag = " + stSimpleDataInfo.sDefaultFlag + ",";
                sSqlValue = sSqlValue + "szMemo = " + stSimpleDataInfo.sMemo ;
                // The update does not touch szOwnerID or dtRecordTime, so those keep the values
                // written at insert time.
                sSqlValue = sSqlValue + " where szID = " + stSimpleDataInfo.sID;

                // Order matters: open, begin, update, check in, commit, close; each failure step
                // copies Sqlca.LastError and closes the connection before returning false.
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

                bResult = Sqlca.ExecuteNonQuery(sSqlValue);
                if (false == bResult)
                {
                    //更新数据失败
                    base.LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                // CheckIn uses the raw sID saved before conversion; if it fails, the update is
                // rolled back so the record is not left changed but still checked out.
                bResult = base.CheckIn("tblSimpleData", sID);
                if (false == bResult)
                {
                    //进入查询状态失败
                    base.LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                // If the commit itself fails, the connection is closed and false returned without
                // a rollback call.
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
                // Counts existing rows with the same type and data code, so a clash is detected
                // per type rather than across the table.
                sSqlValue = "select count(*) from tblSimpleData where szTypeID = " + stSimpleDataInfo.sTypeID + " and szDataID = " + stSimpleDataInfo.sDataID;
                // sID is reused to hold the count text, so from here on it no longer holds the
                // record key captured earlier.
                bResult = Sqlca.GetString(sSqlValue, ref sID);
                if (false == bResult)
                {
                    base.LastError = Sqlca.LastError;
                    return false;
                }
                else
                {
                    // Any count other than "0" means the code is taken, e.g. a count of "1"
                    // triggers generation of a fresh data code for the same type.
                    if (sID != "0")
                    {//如果有一样的ID
                        //重新生成ID
                        if (GetMaxDataID(sTypeID, ref sID))
                        {
                            stSimpleDataInfo.sDataID = SqlConvert.ToSqlString(sID);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // The insert runs directly through Sqlca, without the Open and BeginTransaction
                // calls the edit path makes.
                sSqlValue = "insert into tblSimpleData";
                sSqlValue += "(szID, szTypeID, szDataID, szName, szDefaultFlag, szMemo, szOwnerID, dtRecordTime) ";
                sSqlValue += "values(" + stSimpleDataInfo.sID + "," + stSimpleDataInfo.sTypeID + "," + stSimpleDataInfo.sDataID + ",";
                sSqlValue += stSimpleDataInfo.sName + "," + stSimpleDataInfo.sDefaultFlag + "," + stSimpleDataInfo.sMemo + "," + stSimpleDataInfo.sOwnerID + ",";
                sSqlValue += stSimpleDataInfo.sRecordTime + ")";

                bResult = Sqlca.ExecuteNonQuery(sSqlValue);
                // iTimes starts at 1 and stops at 5, so a failing insert is retried at most four
                // times, five attempts in all.
                while (false == bResult && iTimes < 5)
                {
                    // Each retry assumes the failure was a key clash and asks for a new szID; if
                    // generation fails, the same ID is tried again.
                    if (GetMaxID(ref sID))
                    {
                        stSimpleDataInfo.sID = SqlConvert.ToSqlString(sID);
                    }

                    sSqlValue = "insert into tblSimpleData";
                    sSqlValue += "(szID, szTypeID, szDataID, szName, szDefaultFlag, szMemo, szOwnerID, dtRecordTime) ";
                    sSqlValue += "values(" + stSimpleDataInfo.sID + "," + stSimpleDataInfo.sTypeID + "," + stSimpleDataInfo.sDataID + ",";
                    sSqlValue += stSimpleDataInfo.sName + "," + stSimpleDataInfo.sDefaultFlag + "," + stSimpleDataInfo.sMemo + "," + stSimpleDataInfo.sOwnerID + ",";
                    sSqlValue += stSimpleDataInfo.sRecordTime + ")";

                    bResult = Sqlca.ExecuteNonQuery(sSqlValue);
                    iTimes++;
                }

                //如果最后处理结果失败，则返回错误
                if (false == bResult)
                {
                    //插入新记录失败
                    base.LastError = Sqlca.LastError;
                    return false;
                }
                else
                {
                    // Both sides are in converted form, so a changed data code is detected. In
                    // that case the method returns false even though the row was saved, and
                    // LastError holds the old and new codes.
                    sID = SqlConvert.ToSqlString(sDataID);
                    if (sID != stSimpleDataInfo.sDataID)
                    {
                        base.LastError = "保存成功，数据编码已由" + sID + "调整为" + stSimpleDataInfo.sDataID;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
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

            // A null or empty input yields an empty string, not "1 = 1".
            if ((null == sQueryFilterValue) || (String.Empty == sQueryFilterValue))
            {
                return String.Empty;
            }
            else
            {
                // Fields are positional: 0 data code (like), 1 name (like), 2 default flag
                // (equals), 3 owner IDs (in); fields past index 3 are ignored.
                sQueryFilterValueArray = sQueryFilterValue.Split('\t');
                i = sQueryFilterValueArray.Length;
                if (i > 0)
                {
                    sTempValue = SqlConvert.ToSqlString(sQueryFilterValueArray[0]);
                    // A blank first field becomes "1 = 1" so every later clause can start with "
                    // and ". For example, input "\tab" gives "1 = 1 and szName like " plus the
                    // converted "ab".
                    sQueryFilter = ("null" != sTempValue && "''" != sTempValue) ? "szDataID like " + sTempValue : "1 = 1";
                }

                if (i > 1)
                {
                    sTempValue = SqlConvert.ToSqlString(sQueryFilterValueArray[1]);
                    // A converted value of "null" or "''" counts as blank and adds no clause.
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
                        sQueryFilter = sQueryFilter + " and szDefaultFlag = " + sTempValue;
                    }
                }

                if (i > 3)
                {
                    sTempValue = SqlConvert.ToSqlString(sQueryFilterValueArray[3]);
                    if (("null" != sTempValue) && ("''" != sTempValue))
                    {
                        // The owner field is converted twice, first by ToSqlString for the blank
                        // test and then by ToInSqlString to form the in-list.
                        sTempValue = SqlConvert.ToInSqlString(sTempValue);
                        sQueryFilter = sQueryFilter + " and szOwnerID in " + sTempValue;
                    }
                }

                // The result is a bare condition with no leading "where".
                return sQueryFilter;
            }
        }
        #endregion 数据库操作基本函数
    }
}
