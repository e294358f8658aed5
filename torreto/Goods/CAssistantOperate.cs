/*
 * Wraps the auxiliary-material table tblAssistant in a business class built on MMSBase.MMSBiz.
 * Reads, check-out/check-in and deletion pass the table name to inherited helpers, while the
 * single-record lookup and the save build SQL text themselves and run it through Sqlca. Saving has
 * two paths. An "edit" update runs inside an explicit transaction together with CheckIn. An insert
 * can swap the ID for one from GetMaxID when the requested ID already exists or the insert fails.
 */
using System.Data;
using torreto.IxveTia.Data;

namespace torreto.Goods
{
    public class CAssistantOperate : MMSBase.MMSBiz
    {
        public CAssistantOperate(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
            : base(sConnectString, ConnectType, DbmsType)
        {
        }

        /// <summary>
        ///  获取辅料信息 
        /// </summary>
        /// <param name="sFilter">过滤条件</param>
        /// <param name="dtList">辅料信息</param>
        /// <returns>成功/失败</returns>
        public bool GetAssistantRecordSet(string sFilter, ref DataTable dtList)
        {
            bool fRet = false;
            fRet = GetRecordSet("tblAssistant", "szTypeID", sFilter, ref dtList);
            return fRet;
        }

        /// <summary>
        /// 根据辅料编码获取辅料信息
        /// </summary>
        /// <param name="sID">辅料编码</param>
        /// <param name="stInfo">辅料信息</param>
        /// <returns>成功/失败</returns>
        public bool GetAssistantInfoByID(string sID, ref st_AssistantInfo stInfo)
        {
            int nRow = 0;
            string sFilter = string.Empty;
            string sColumns = string.Empty;

            bool fRet = false;
            DataTable dt = null;
            DataRow dr = null;

            // The ID is run through SqlConvert.ToSqlString and concatenated straight into the
            // statement text; only the first returned row is read.
            sFilter = "select * from tblAssistant where szID = " + SqlConvert.ToSqlString(sID);
            if (Sqlca.GetDataTable(sFilter, ref nRow, ref dt))
            {
                // A successful query with zero rows sets a "not found" message and returns false
                // without touching stInfo, so the caller must check the return value before using
                // the struct.
                if (nRow > 0)
                {
                    dr = dt.Rows[0];
                    // Text columns are HTML-decoded on the way out, matching the encoding applied
                    // on save; dtRecordTime is only converted with ToString.
                    stInfo.sID = SqlConvert.ToHtmlDecodeString(dr["szID"].ToString());
                    stInfo.sName = SqlConvert.ToHtmlDecodeString(dr["szName"].ToString());
                    stInfo.sTypeID = SqlConvert.ToHtmlDecodeString(dr["szTypeID"].ToString());
                    stInfo.sUnitID = SqlConvert.ToHtmlDecodeString(dr["szUnitID"].ToString());
                    stInfo.sMemo = SqlConvert.ToHtmlDecodeString(dr["szMemo"].ToString());
                    stInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(dr["szOwnerID"].ToString());
                    stInfo.sRecordTime = dr["dtRecordTime"].ToString();
                    fRet = true;
                }
                else
                {
                    LastError = "不存在指定的辅料信息";
                    fRet = false;
                }
            }
            else
            {
                LastError = Sqlca.LastError;
                fRet = false;
            }

            return fRet;
        }

        /// <summary>
        /// 将指定辅料产品检出(设置只读状态)
        /// </summary>
        /// <param name="sID">辅料产品编码</param>
        /// <returns>成功/失败</returns>
        public bool CheckOutAssistant(string sID)
        {
            bool fRet = false;
            // Check-out and CheckInAssistant form a pair on the same table; SaveAssistantInfo in
            // edit mode also calls CheckIn, so a successful edit releases the record itself.
            fRet = CheckOut("tblAssistant", sID);
            return fRet;
        }

        /// <summary>
        /// 将指定的辅料产品检入(取消只读状态)
        /// </summary>
        /// <param name="sID">辅料产品编码</param>
        /// <returns>成功/失败</returns>
        public bool CheckInAssistant(string sID)
        {
            bool fRet = false;
            fRet = CheckIn("tblAssistant", sID);
            return fRet;
        }

        /// <summary>
        /// 保存辅料信息 
        /// </summary>
        /// <param name="stInfo">辅料信息</param>
        /// <param name="sMode">模式:add/edit</param>
        /// <returns>成功/失败</returns>
        public bool SaveAssistantInfo(st_AssistantInfo stInfo, string sMode)
        {
            int nCircle = 1;
            string sSql = string.Empty;
            string sRet = string.Empty;
            string sMaxID = string.Empty;
            string sID = string.Empty;

            bool fRet = false;

            // Keeps the raw ID before conversion, because CheckIn, IsExist and the final
            // comparison need the unconverted value.
            sID = stInfo.sID;

            // From here on every field holds its SQL literal form and is concatenated directly
            // into the statements below.
            stInfo.sID = SqlConvert.ToSqlString(stInfo.sID);
            stInfo.sName = SqlConvert.ToSqlString(stInfo.sName);
            stInfo.sTypeID = SqlConvert.ToSqlString(stInfo.sTypeID);
            stInfo.sUnitID = SqlConvert.ToSqlString(stInfo.sUnitID);
            stInfo.sMemo = SqlConvert.ToSqlString(stInfo.sMemo);
            stInfo.sOwnerID = SqlConvert.ToSqlString(stInfo.sOwnerID);
            stInfo.sRecordTime = SqlConvert.ToSqlDateTime(stInfo.sRecordTime);

            // 编辑处理
            if ("edit" == sMode)
            {
                // The update writes name, unit, type and memo only; szOwnerID and dtRecordTime
                // keep their stored values on edit.
                sSql = "update tblAssistant set ";
                sSql += "szName = " + stInfo.sName + ",";
                sSql += "szUnitID = " + stInfo.sUnitID + ",";
                sSql += "szTypeID = " + stInfo.sTypeID + ",";
                sSql += "szMemo = " + stInfo.sMemo;
                sSql += " where szID = " + stInfo.sID;

                // Order is Open, BeginTransaction, update, CheckIn, Commit, Close; each failure
                // copies Sqlca.LastError and closes the connection before returning false.
                fRet = Sqlca.Open();
                if (!fRet)
                {
                    LastError = Sqlca.LastError;
                    return false;
                }

                fRet = Sqlca.BeginTransaction();
                if (!fRet)
                {
                    LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return false;
                }

                fRet = Sqlca.ExecuteNonQuery(sSql);
                if (!fRet)
                {
                    LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                // CheckIn runs after the update inside the open transaction, so a failed check-in
                // rolls back the update too.
                fRet = CheckIn("tblAssistant", sID);
                if (!fRet)
                {
                    LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                // If the commit fails, the connection is closed without calling
                // RollbackTransaction.
                fRet = Sqlca.CommitTransaction();
                if (!fRet)
                {
                    LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return false;
                }

                Sqlca.Close();

                return true;
            }

            // Any sMode other than exactly "edit", including null or "add", falls through to the
            // insert path.
            fRet = IsExist("tblAssistant", "szID", sID, "");

            // 数据表中存在该编码时，分配新编码进行保存
            if (fRet)
            {
                // An existing ID is replaced up front with a generated one; if generation fails,
                // nothing is inserted.
                if (GetMaxID(ref sMaxID))
                {
                    stInfo.sID = SqlConvert.ToSqlString(sMaxID);
                }
                else
                {
                    LastError = Sqlca.LastError;
                    return false;
                }
            }


            sSql = "insert into tblAssistant";
            sSql += "(szID, szName, szUnitID, szTypeID, szMemo, szOwnerID, dtRecordTime) ";
            sSql += "values(";
            sSql += stInfo.sID + ",";
            sSql += stInfo.sName + ",";
            sSql += stInfo.sUnitID + ",";
            sSql += stInfo.sTypeID + ",";
            sSql += stInfo.sMemo + ",";
            sSql += stInfo.sOwnerID + ",";
            sSql += stInfo.sRecordTime + ")";

            // Unlike the edit path, the insert runs without Open or a transaction.
            fRet = Sqlca.ExecuteNonQuery(sSql);

            // 保存失败时重试
            while (!fRet && nCircle < 5)
            {
                // If GetMaxID fails here, the retry reuses the previous ID unchanged.
                if (GetMaxID(ref sMaxID))
                {
                    stInfo.sID = SqlConvert.ToSqlString(sMaxID);
                }

                sSql = "insert into tblAssistant";
                sSql += "(szID, szName, szUnitID, szTypeID, szMemo, szOwnerID, dtRecordTime) ";
                sSql += "values(";
                sSql += stInfo.sID + ",";
                sSql += stInfo.sName + ",";
                sSql += stInfo.sUnitID + ",";
                sSql += stInfo.sTypeID + ",";
                sSql += stInfo.sMemo + ",";
                sSql += stInfo.sOwnerID + ",";
                sSql += stInfo.sRecordTime + ")";

                fRet = Sqlca.ExecuteNonQuery(sSql);

                // nCircle starts at 1, so the loop makes at most four retries (nCircle 1 to 4),
                // giving five insert attempts in total.
                nCircle++;
            }

            if (!fRet)
            {
                LastError = Sqlca.LastError;
                return false;
            }

            // 保存成功
            sRet = SqlConvert.ToSqlString(sID);
            // Both sides are in SQL literal form. If the ID was replaced, the row has already been
            // inserted, yet the method returns false with a message giving the old and new IDs.
            // Callers must read LastError to tell this apart from a real failure.
            if (sRet != stInfo.sID)
            {
                LastError = "保存成功，编码已由" + sRet + "调整为" + stInfo.sID;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 删除辅料产品
        /// </summary>
        /// <param name="sID">辅料产品编码</param>
        /// <returns>成功/失败</returns>
        public bool DeleteAssistant(string sID)
        {
            bool fRet = false;
            // Passes the raw ID; any conversion is left to the inherited DeleteRecord.
            fRet = DeleteRecord("tblAssistant", "szID", sID);
            return fRet;
        }

        /// <summary>
        /// 按流水规则取得最大辅料编码
        /// </summary>
        /// <param name="sMaxID">最大辅料编码</param>
        /// <returns>成功/失败</returns>
        public bool GetMaxID(ref string sMaxID)
        {
            bool fRet = false;
            // Passes the table name and 8 to the inherited generator; SaveAssistantInfo converts
            // the result with ToSqlString before use.
            fRet = base.GenerateID("tblAssistant", 8, ref sMaxID);
            return fRet;
        }
    }
}
