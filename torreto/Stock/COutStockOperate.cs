/*
 * Manages stock-out records in tblStockOut through the inherited Sqlca connection and base
 * helpers. It can list records by filter, load one record into st_OutStockInfo, take and release
 * the record's check-out lock, generate IDs, delete records, and build a where clause from
 * tab-separated query values. Saving in add mode inserts the record and then, in the same
 * transaction, deducts the quantity from tblStockNow. The first letter of the item ID chooses how,
 * and splittable "M" items deduct from their child materials instead. Saving in edit mode only
 * rewrites the tblStockOut row and releases its lock. Each saving path follows the same order:
 * Open, BeginTransaction, statements, then CommitTransaction or RollbackTransaction, then Close.
 */
using System;
using System.Data;
using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.MMSBase;

namespace torreto.Stock
{
    /// <summary>
    /// 出库操作类
    /// </summary>
    public class COutStockOperate : MMSBiz
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sConnectString">数据库连接字符串</param>
        /// <param name="ConnectType">数据库连接类型</param>
        /// <param name="DbmsType">数据库类型</param>
        public COutStockOperate(
            string sConnectString,
            enumConnectType ConnectType,
            enumDbmsType DbmsType)
            : base(sConnectString, ConnectType, DbmsType)
        {
        }

        /// <summary>
        /// 返回满足条件的出库记录
        /// </summary>
        /// <param name="sFilter">过滤条件</param>
        /// <param name="dtOutStock">记录集</param>
        /// <returns>true 成功, false 失败</returns>
        public bool GetOutStockRecordSet(
            string sFilter,
            ref DataTable dtOutStock)
        {
            string	sSqlFilter 		= string.Empty;

            // A null or whitespace-only filter becomes "1 = 1", so GetRecordSet always gets a
            // condition, and with it every row matches. A non-empty filter is passed through
            // untrimmed, so the output of GetQueryFilterString, including its empty result, can be
            // handed straight to this method.
            if ((sFilter != null) && (0 < sFilter.Trim().Length))
            {
                sSqlFilter = sFilter;
            }
            else
            {
                sSqlFilter = "1 = 1";
            }

            return GetRecordSet("tblStockOut",
                                "tblStockOut.*",
                                "tblStockOut.szID",
                                sSqlFilter,
                                ref dtOutStock);
        }

        /// <summary>
        /// 根据ID返回出库单的信息
        /// </summary>
        /// <param name="sOutStockID">出库ID</param>
        /// <param name="stOutStockInfo">出库记录信息</param>
        /// <returns>true 成功, false 失败</returns>
        public bool GetOutStockInfoByID(
            string sOutStockID,
            ref st_OutStockInfo stOutStockInfo)
        {
            int 		nCount		= 0;
            string		sSql 		= string.Empty;
            bool		bIsOK		= false;
            DataTable	dtTable		= null;
            DataRow		drRow		= null;

            // The ID is quoted by SqlConvert.ToSqlString before being spliced into the query text,
            // so callers pass the raw ID.
            sSql = "select * " +
                   "from tblStockOut " +
                   "where szID = " +
                   SqlConvert.ToSqlString(sOutStockID);

            // nCount is filled by GetDataTable and is read below as the number of rows returned.
            if (Sqlca.GetDataTable(sSql, ref nCount, ref dtTable))
            {
                // Only the first row is used. Zero rows is reported as a failure with its own
                // LastError message, while a failed query copies the message from Sqlca, so
                // callers can tell "not found" from a database error only by the text.
                if (0 < nCount)
                {
                    drRow = dtTable.Rows[0];

                    // Every column except dtRecordTime goes through ToHtmlDecodeString, including
                    // the numeric fOutNum and the date dtOutDate, which are first turned into text
                    // with ToString.
                    stOutStockInfo.sID              = SqlConvert.ToHtmlDecodeString(
                                                        drRow["szID"].ToString());
                    stOutStockInfo.sOMID            = SqlConvert.ToHtmlDecodeString(
                                                        drRow["szOMID"].ToString());
                    stOutStockInfo.sOMName          = SqlConvert.ToHtmlDecodeString(
                                                        drRow["szOMName"].ToString());
                    stOutStockInfo.sOutNum          = SqlConvert.ToHtmlDecodeString(
                                                        drRow["fOutNum"].ToString());
                    stOutStockInfo.sOutNumUnit      = SqlConvert.ToHtmlDecodeString(
                                                        drRow["szOutNumUnit"].ToString());
                    stOutStockInfo.sOutDate         = SqlConvert.ToHtmlDecodeString(
                                                        drRow["dtOutDate"].ToString());
                    stOutStockInfo.sOutEmployeeID   = SqlConvert.ToHtmlDecodeString(
                                                        drRow["szOutEmployeeID"].ToString());
                    stOutStockInfo.sMemo            = SqlConvert.ToHtmlDecodeString(
                                                        drRow["szMemo"].ToString());
                    stOutStockInfo.sOwnerID         = SqlConvert.ToHtmlDecodeString(
                                                        drRow["szOwnerID"].ToString());
                    // dtRecordTime is the one column copied with plain ToString and no decoding.
                    stOutStockInfo.sRecordTime      = drRow["dtRecordTime"].ToString();

                    bIsOK = true;
                }
                else
                {
                    base.LastError = "不存在指定的出库单信息";
                    bIsOK = false;
                }
            }
            else
            {
                base.LastError = Sqlca.LastError;
                bIsOK = false;
            }

            return bIsOK;
        }

        /// <summary>
        /// 检查出库操作是否被占用
        /// </summary>
        /// <param name="sID">出库单ID</param>
        /// <returns>true 成功, false 失败</returns>
        public bool CheckOutOutStock(
            string	sID)
        {
            // Delegates the lock to the base class keyed by table name and the raw ID. It pairs
            // with CheckInOutStock, and the edit path of SaveOutStockInfo calls the same base
            // CheckIn itself.
            return base.CheckOut("tblStockOut", sID);
        }

        /// <summary>
        /// 检查出库操作是否被占用，并释放占用
        /// </summary>
        /// <param name="sID">出库单ID</param>
        /// <returns>true 成功, false 失败</returns>
        public bool CheckInOutStock(
            string	sID)
        {
            // After an edit saved through SaveOutStockInfo the lock has already been released
            // inside that save, so this is for callers that abandon an edit or use the add path.
            return base.CheckIn("tblStockOut", sID);
        }

        /// <summary>
        /// 生成出库单ID
        /// </summary>
        /// <param name="sMaxID">生成的最大的ID</param>
        /// <returns>true 成功, false 失败</returns>
        public bool GetMaxID(
            ref string	sMaxID)
        {
            bool	bRet	= false;

            // The base class generates the next ID for tblStockOut and writes it into sMaxID. The
            // add path of SaveOutStockInfo calls this both when the requested ID already exists
            // and before each insert retry.
            bRet = base.GenerateID("tblStockOut", 9, ref sMaxID);

            return bRet;
        }

        /// <summary>
        /// 保存出库单
        /// </summary>
        /// <param name="stInfo">出库单信息</param>
        /// <param name="sMode">保存模式 add：新规；edit：编辑</param>
        /// <returns>true 成功, false 失败</returns>
        public bool SaveOutStockInfo(
            st_OutStockInfo	stInfo, 
            string			sMode)
        {
            int			nCount			= 0;
            // Counts insert attempts for the retry loop in add mode. Starting at 1 and stopping
            // once it reaches 5 gives one first attempt plus at most four retries.
            int			nCurrentStock	= 1;
            int			nStockUnitNum	= 0;

            string		sMaxID			= string.Empty;
            string		sSql			= string.Empty;
            string		sTemp			= string.Empty;
            string		sID_Bak			= string.Empty;
            string		sOMID_Bak		= string.Empty;
            string		sOutNum_Bak		= string.Empty;
            string		sOutNumUnit_Bak	= string.Empty;
            string		sStockNum		= string.Empty;
            string		sStockUnit		= string.Empty;
            string		sSql2			= string.Empty;
            string		sSql3			= string.Empty;
            string		sMaterialID		= string.Empty;
            string		sIsCanSplit		= string.Empty;
            string		sMetailUnit		= string.Empty;
            string		sMetailName		= string.Empty;

            double		dFromStockNum	= 0;
            double		dToStockNum		= 0;
            double		dOutNum			= 0;

            bool		bIsExist 		= false;
            bool		bIsOK			= false;
            bool		bIsDelete		= false;

            DataTable	dtTable			= null;
            DataRow		drRow			= null;

            // Raw copies are kept before quoting because later steps need unquoted values:
            // CheckIn, IsExist, the first-letter test, unit conversion and the final ID
            // comparison.
            sID_Bak				= stInfo.sID;
            sOMID_Bak			= stInfo.sOMID;
            sOutNum_Bak			= stInfo.sOutNum;
            sOutNumUnit_Bak		= stInfo.sOutNumUnit;

            // From here on every stInfo field holds SQL literal text, such as quoted strings,
            // numbers and datetimes, ready to be concatenated. Anything needing the plain values
            // must use the _Bak copies.
            stInfo.sID              = SqlConvert.ToSqlString(stInfo.sID);
            stInfo.sOMID            = SqlConvert.ToSqlString(stInfo.sOMID);
            stInfo.sOMName          = SqlConvert.ToSqlString(stInfo.sOMName);
            stInfo.sOutNum          = SqlConvert.ToSqlNumber(stInfo.sOutNum);
            stInfo.sOutNumUnit      = SqlConvert.ToSqlString(stInfo.sOutNumUnit);
            stInfo.sOutDate         = SqlConvert.ToSqlDateTime(stInfo.sOutDate);
            stInfo.sOutEmployeeID   = SqlConvert.ToSqlString(stInfo.sOutEmployeeID);                        
            stInfo.sMemo            = SqlConvert.ToSqlString(stInfo.sMemo);
            stInfo.sOwnerID         = SqlConvert.ToSqlString(stInfo.sOwnerID);
            stInfo.sRecordTime      = SqlConvert.ToSqlDateTime(stInfo.sRecordTime);

            // Only the exact lowercase string "edit" takes the update path. Any other value,
            // including null, goes to the add path.
            if ("edit" == sMode)
            {
                // 修改出库单
                sSql = "update tblStockOut set ";
                // The update leaves szID, szOwnerID and dtRecordTime as they were and never
                // touches tblStockNow, so changing the quantity or item here does not adjust
                // current stock.
                sSql = sSql + "szOMID = "				+ stInfo.sOMID + ",";
                sSql = sSql + "szOMName = "				+ stInfo.sOMName + ",";
                sSql = sSql + "fOutNum = "				+ stInfo.sOutNum + ",";
                sSql = sSql + "szOutNumUnit = "			+ stInfo.sOutNumUnit + ",";
                sSql = sSql + "dtOutDate = "			+ stInfo.sOutDate + ",";
                sSql = sSql + "szOutEmployeeID = "		+ stInfo.sOutEmployeeID + ",";
                sSql = sSql + "szMemo = "				+ stInfo.sMemo;
                sSql = sSql + " where szID = "			+ stInfo.sID;

                // The connection is opened explicitly so that the update and the lock release
                // share one transaction. Each failure after BeginTransaction rolls back before
                // closing.
                bIsOK = Sqlca.Open();
                if (false == bIsOK)
                {
                    base.LastError = Sqlca.LastError;
                    return false;
                }

                bIsOK = Sqlca.BeginTransaction();
                if (false == bIsOK)
                {
                    base.LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return false;
                }

                bIsOK = Sqlca.ExecuteNonQuery(sSql);
                if (false == bIsOK)
                {
                    base.LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                // The lock release uses the raw ID and runs between the update and the commit, so
                // a failed release also rolls back the update.
                bIsOK = base.CheckIn("tblStockOut", sID_Bak);
                if (false == bIsOK)
                {
                    base.LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                // A failed commit is not followed by a rollback; the connection is only closed.
                bIsOK = Sqlca.CommitTransaction();
                if (false == bIsOK)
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
                // 新规出库单
                bIsExist = base.IsExist("tblStockOut", "szID", sID_Bak, "");
                // If the requested ID is already taken, a fresh ID from GetMaxID replaces it
                // before the connection opens. That replacement is what makes the final comparison
                // return false with an adjusted-ID message.
                if (bIsExist)
                {
                    if (GetMaxID(ref sMaxID))
                    {
                        stInfo.sID = SqlConvert.ToSqlString(sMaxID);
                    }
                    else
                    {
                        base.LastError = Sqlca.LastError;
                        return false;
                    }
                }

                bIsOK = Sqlca.Open();
                if (false == bIsOK)
                {
                    base.LastError = Sqlca.LastError;
                    return false;
                }

                bIsOK = Sqlca.BeginTransaction();
                if (false == bIsOK)
                {
                    base.LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return false;
                }

                sSql = "insert into tblStockOut";
                sSql = sSql + "(szID, szOMID, szOMName, fOutNum, szOutNumUnit, dtOutDate, ";
                sSql = sSql + "szOutEmployeeID, szMemo, szOwnerID, dtRecordTime) ";
                sSql = sSql + "values(";
                // The values follow the column list order and are already literals from the
                // quoting step, so no further quoting happens here.
                sSql = sSql + stInfo.sID	 		+ ",";
                sSql = sSql + stInfo.sOMID	 		+ ",";
                sSql = sSql + stInfo.sOMName		+ ",";
                sSql = sSql + stInfo.sOutNum		+ ",";
                sSql = sSql + stInfo.sOutNumUnit	+ ",";
                sSql = sSql + stInfo.sOutDate		+ ",";
                sSql = sSql + stInfo.sOutEmployeeID	+ ",";
                sSql = sSql + stInfo.sMemo			+ ",";
                sSql = sSql + stInfo.sOwnerID		+ ",";
                sSql = sSql + stInfo.sRecordTime	+ ")";

                bIsOK = Sqlca.ExecuteNonQuery(sSql);

                // A failed insert is retried under a new ID from GetMaxID; when GetMaxID fails,
                // the previous ID is reused. With nCurrentStock going 1, 2, 3, 4, the loop makes
                // up to four retries, so five inserts in all.
                while ((false == bIsOK) && (5 > nCurrentStock))
                {
                    if (GetMaxID(ref sMaxID))
                    {
                        stInfo.sID = SqlConvert.ToSqlString(sMaxID);
                    }

                    sSql = "insert into tblStockOut";
                    sSql = sSql + "(szID, szOMID, szOMName, fOutNum, szOutNumUnit, dtOutDate, ";
                    sSql = sSql + "szOutEmployeeID, szMemo, szOwnerID, dtRecordTime) ";
                    sSql = sSql + "values(";
                    sSql = sSql + stInfo.sID	 		+ ",";
                    sSql = sSql + stInfo.sOMID	 		+ ",";
                    sSql = sSql + stInfo.sOMName		+ ",";
                    sSql = sSql + stInfo.sOutNum		+ ",";
                    sSql = sSql + stInfo.sOutNumUnit	+ ",";
                    sSql = sSql + stInfo.sOutDate		+ ",";
                    sSql = sSql + stInfo.sOutEmployeeID	+ ",";
                    sSql = sSql + stInfo.sMemo			+ ",";
                    sSql = sSql + stInfo.sOwnerID		+ ",";
                    sSql = sSql + stInfo.sRecordTime	+ ")";

                    bIsOK = Sqlca.ExecuteNonQuery(sSql);

                    nCurrentStock++;
                }

                // Reached with bIsOK false only after every attempt has failed. The LastError then
                // comes from the last insert tried.
                if (false == bIsOK)
                {
                    base.LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                // 出库单位
                bIsOK = this.GetOMStockUnit(sOMID_Bak, ref sStockUnit);
                // The quantity is converted to the item's stock unit only when both GetOMStockUnit
                // and GetUnitConversionOMNum succeed. If either fails, sOutNum_Bak keeps the
                // entered number in the entered unit and no error is raised, so the deduction
                // below uses that number unchanged.
                if (true == bIsOK)
                {
                    // Parses the raw, unquoted quantity text; the quoted stInfo.sOutNum is not
                    // used for arithmetic.
                    dOutNum = TORRETODataConvert.StringToQuantity(sOutNum_Bak);

                    bIsOK = this.GetUnitConversionOMNum(
                                            sOMID_Bak,
                                            dOutNum,
                                            sOutNumUnit_Bak,
                                            sStockUnit,
                                            ref dToStockNum);
                    if (true == bIsOK)
                    {
                        sOutNum_Bak = TORRETODataConvert.QuantityToString(dToStockNum);
                    }
                }

                // The first character of the raw item ID picks the stock handling. "C" deducts the
                // item directly and "M" checks whether the material splits. Any other prefix
                // changes no stock, yet the inserted record is still committed.
                if ("C" == sOMID_Bak.Substring(0, 1))
                {
                    // The item must already have a tblStockNow row. Without one, the whole save,
                    // including the inserted record, is rolled back with a message that the item
                    // is not in the warehouse.
                    bIsOK = base.IsExist("tblStockNow", "szOMID", sOMID_Bak, "");
                    if (true == bIsOK)
                    {
                        // Uses the quoted stInfo.sOMID, while IsExist above took the raw
                        // sOMID_Bak.
                        sSql = "select fStockNum from tblStockNow where szOMID = " + stInfo.sOMID;
                        bIsOK = Sqlca.GetString(sSql, ref sStockNum);
                        if (false == bIsOK)
                        {
                            base.LastError = Sqlca.LastError;
                            Sqlca.RollbackTransaction();
                            Sqlca.Close();
                            return false;
                        }

                        dFromStockNum = TORRETODataConvert.StringToQuantity(sStockNum);
                        dOutNum = TORRETODataConvert.StringToQuantity(sOutNum_Bak);

                        // Example: with stock 10, an outgoing 12 is rejected, an outgoing 10
                        // deletes the row, and an outgoing 4 leaves 6 through the update below.
                        if (dFromStockNum < dOutNum)
                        {
                            base.LastError = "出库数量不能大于库存数量";
                            Sqlca.RollbackTransaction();
                            Sqlca.Close();
                            return false;
                        }

                        // An exact double comparison decides between deleting the stock row and
                        // decreasing it. Only an exact match removes the row.
                        if (dFromStockNum == dOutNum)
                        {
                            sSql = "delete from tblStockNow where szOMID = " + stInfo.sOMID;
                        }
                        else
                        {
                            sSql = "update tblStockNow set ";
                            sSql = sSql + "szOMName = "				+ stInfo.sOMName + ",";
                            // The subtraction is done in SQL against the current column value
                            // rather than by writing dFromStockNum minus dOutNum. The same update
                            // also overwrites name, memo, owner and record time with this record's
                            // values.
                            sSql = sSql + "fStockNum = fStockNum - "+ SqlConvert.ToSqlNumber(sOutNum_Bak) + ",";
                            sSql = sSql + "szMemo = "				+ stInfo.sMemo + ",";
                            sSql = sSql + "szOwnerID = "			+ stInfo.sOwnerID + ",";
                            sSql = sSql + "dtRecordTime = "			+ stInfo.sRecordTime;
                            sSql = sSql + " where szOMID = "		+ stInfo.sOMID;
                        }

                        bIsOK = Sqlca.ExecuteNonQuery(sSql);
                        if (false == bIsOK)
                        {
                            base.LastError = Sqlca.LastError;
                            Sqlca.RollbackTransaction();
                            Sqlca.Close();
                            return false;
                        }
                    }
                    else
                    {
                        base.LastError = "仓库中没有指定的原材料";
                        Sqlca.RollbackTransaction();
                        Sqlca.Close();
                        return false;
                    }
                }
                else if ("M" == sOMID_Bak.Substring(0, 1))
                {
                    sSql = "select szIsCanSplit from tblMaterial where szID = " + stInfo.sOMID;
                    // szIsCanSplit decides the M handling. Only the string "1" deducts child
                    // materials, and any other value deducts the item itself like the C branch.
                    bIsOK = Sqlca.GetString(sSql, ref sIsCanSplit);
                    if (false == bIsOK)
                    {
                        base.LastError = Sqlca.LastError;
                        Sqlca.RollbackTransaction();
                        Sqlca.Close();
                        return false;
                    }

                    if ("1" == sIsCanSplit)
                    {
                        // Child materials are the tblMaterial rows whose szParentMaterialID is
                        // this item. With no children the loop does nothing and no stock changes.
                        sSql = "select szID, szName, fNeedNum from tblMaterial";
                        sSql = sSql + " where szParentMaterialID = " + stInfo.sOMID;
                        bIsOK = Sqlca.GetDataTable(sSql, ref nCount, ref dtTable);
                        if (false == bIsOK)
                        {
                            base.LastError = Sqlca.LastError;
                            Sqlca.RollbackTransaction();
                            Sqlca.Close();
                            return false;
                        }

                        nStockUnitNum = dtTable.Rows.Count;
                        for (int i = 0; i < nStockUnitNum; i++)
                        {
                            drRow = dtTable.Rows[i];
                            sMaterialID	= SqlConvert.ToHtmlDecodeString(drRow["szID"].ToString());
                            // fNeedNum is read into sMetailUnit and then multiplied by the
                            // converted outgoing quantity. Example: fNeedNum 3 and an outgoing
                            // quantity of 2 give a child deduction of 6.
                            sMetailUnit	= SqlConvert.ToHtmlDecodeString(drRow["fNeedNum"].ToString());
                            // sTemp holds the child deduction as DoubleToString text. It is both
                            // compared with stock and spliced unquoted into the update below.
                            sTemp = TORRETODataConvert.DoubleToString(
                                        TORRETODataConvert.StringToIntQuantity(sMetailUnit) * 
                                        TORRETODataConvert.StringToQuantity(sOutNum_Bak));
                            sMetailName	= SqlConvert.ToHtmlDecodeString(drRow["szName"].ToString());

                            // Every child must have a stock row. One missing child rolls back the
                            // whole save, including deductions already made for earlier children
                            // and the inserted record.
                            bIsOK = base.IsExist("tblStockNow", "szOMID", sMaterialID, "");
                            if (true == bIsOK)
                            {
                                sSql = "select fStockNum from tblStockNow where szOMID = " + 
                                        SqlConvert.ToSqlString(sMaterialID);

                                bIsOK = Sqlca.GetString(sSql, ref sStockNum);
                                if (false == bIsOK)
                                {
                                    base.LastError = Sqlca.LastError;
                                    Sqlca.RollbackTransaction();
                                    Sqlca.Close();
                                    return false;
                                }

                                dFromStockNum = TORRETODataConvert.StringToQuantity(sStockNum);
                                dOutNum = TORRETODataConvert.StringToQuantity(sTemp);

                                if (dFromStockNum < dOutNum)
                                {
                                    base.LastError = "出库数量不能大于库存数量";
                                    Sqlca.RollbackTransaction();
                                    Sqlca.Close();
                                    return false;
                                }

                                // bIsDelete stays true for the rest of the loop once any child's
                                // stock reaches exactly zero. It triggers the parent deletion
                                // after the loop.
                                if (dFromStockNum == dOutNum)
                                {
                                    sSql = "delete from tblStockNow where szOMID = " + 
                                            SqlConvert.ToSqlString(sMaterialID);

                                    bIsDelete = true;
                                }
                                else
                                {
                                    sSql2 = SqlConvert.ToSqlString(sMaterialID);
                                    sSql3 = SqlConvert.ToSqlString(sMetailName);

                                    sSql = "update tblStockNow set ";
                                    // The update rewrites szOMID with the same value and sets
                                    // szOMName to the child's own name from tblMaterial, with
                                    // memo, owner and record time taken from this record.
                                    sSql = sSql + "szOMID = "              + sSql2 + ",";
                                    sSql = sSql + "szOMName = "			   + sSql3 + ",";
                                    sSql = sSql + "fStockNum = fStockNum - "+ sTemp + ",";
                                    sSql = sSql + "szMemo = "				 + stInfo.sMemo + ",";
                                    sSql = sSql + "szOwnerID = "			 + stInfo.sOwnerID + ",";
                                    sSql = sSql + "dtRecordTime = "		 + stInfo.sRecordTime;
                                    sSql = sSql + " where szOMID = "		 + sSql2;
                                }

                                bIsOK = Sqlca.ExecuteNonQuery(sSql);
                                if (false == bIsOK)
                                {
                                    base.LastError = Sqlca.LastError;
                                    Sqlca.RollbackTransaction();
                                    Sqlca.Close();
                                    return false;
                                }
                            }
                            else
                            {
                                base.LastError = "仓库中没有指定的原材料";
                                Sqlca.RollbackTransaction();
                                Sqlca.Close();
                                return false;
                            }
                        }

                        // If any child row was deleted, the parent M item's own tblStockNow row is
                        // deleted as well, still inside the transaction.
                        if (bIsDelete)
                        {
                            bIsDelete = false;

                            sSql = "delete from tblStockNow where szOMID = " + stInfo.sOMID;
                            bIsOK = Sqlca.ExecuteNonQuery(sSql);
                            if (false == bIsOK)
                            {
                                base.LastError = Sqlca.LastError;
                                Sqlca.RollbackTransaction();
                                Sqlca.Close();
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // Non-splittable M items follow the same check, compare and deduct steps
                        // as the C branch, against the item's own tblStockNow row.
                        bIsOK = base.IsExist("tblStockNow", "szOMID", sOMID_Bak, "");
                        if (true == bIsOK)
                        {
                            sSql = "select fStockNum from tblStockNow where szOMID = " + stInfo.sOMID;
                            bIsOK = Sqlca.GetString(sSql, ref sStockNum);
                            if (false == bIsOK)
                            {
                                base.LastError = Sqlca.LastError;
                                Sqlca.RollbackTransaction();
                                Sqlca.Close();
                                return false;
                            }

                            dFromStockNum = TORRETODataConvert.StringToQuantity(sStockNum);
                            dOutNum = TORRETODataConvert.StringToQuantity(sOutNum_Bak);

                            if (dFromStockNum < dOutNum)
                            {
                                base.LastError = "出库数量不能大于库存数量";
                                Sqlca.RollbackTransaction();
                                Sqlca.Close();
                                return false;
                            }
                            if (dFromStockNum == dOutNum)
                            {
                                sSql = "delete from tblStockNow where szOMID = " + stInfo.sOMID;
                            }
                            else
                            {
                                sSql = "update tblStockNow set ";
                                sSql = sSql + "szOMName = "				+ stInfo.sOMName + ",";
                                sSql = sSql + "fStockNum = fStockNum - "+ SqlConvert.ToSqlNumber(sOutNum_Bak) + ",";
                                sSql = sSql + "szMemo = "				+ stInfo.sMemo + ",";
                                sSql = sSql + "szOwnerID = "			+ stInfo.sOwnerID + ",";
                                sSql = sSql + "dtRecordTime = "			+ stInfo.sRecordTime;
                                sSql = sSql + " where szOMID = "		+ stInfo.sOMID;
                            }

                            bIsOK = Sqlca.ExecuteNonQuery(sSql);
                            if (false == bIsOK)
                            {
                                base.LastError = Sqlca.LastError;
                                Sqlca.RollbackTransaction();
                                Sqlca.Close();
                                return false;
                            }
                        }
                        else
                        {
                            base.LastError = "仓库中没有指定的原材料";
                            Sqlca.RollbackTransaction();
                            Sqlca.Close();
                            return false;
                        }
                    }
                }

                // The commit covers the inserted record and all stock changes together. Every
                // earlier failure has already rolled all of them back.
                bIsOK = Sqlca.CommitTransaction();
                if (false == bIsOK)
                {
                    base.LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return false;
                }

                Sqlca.Close();

                // The quoted original ID is compared with the final quoted ID. If GetMaxID
                // replaced it, before the insert or during retries, the data is committed but the
                // method returns false with a LastError naming the old and new IDs, so callers
                // must read LastError to tell this from a real failure.
                sTemp = SqlConvert.ToSqlString(sID_Bak);
                if (sTemp != stInfo.sID)
                {
                    base.LastError = "保存成功，编码已由" + sTemp + "调整为" + stInfo.sID;
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// 删除出库单
        /// </summary>
        /// <param name="sID">出库单ID</param>
        /// <returns>true 成功, false 失败</returns>
        public bool DeleteOutStock(
            string sID)
        {
            // 删除出库单
            return base.DeleteRecord("tblStockOut", "szID", sID);
        }


        /// <summary>
        /// 得到查询条件的SQL的查询字符串
        /// 1	szID
        /// 2	szOMID
        /// 3	OMList
        /// 4	dtOutDateFrom
        /// 5	dtOutDateTo
        /// 6	szOutEmployeeID
        /// 7	szOwnerID
        /// </summary>
        /// <param name="sQueryFilterValue">查询条件</param>
        /// <returns>SQL查询条件字符串</returns>
        public string GetQueryFilterString(string sQueryFilterValue)
        {
            int		nCount			= 0;

            string	sTemp 			= string.Empty;
            string	sWhere			= string.Empty;
            string[]	sParameter		= null;

            // A null or empty input returns an empty string rather than "1 = 1".
            // GetOutStockRecordSet turns that empty result into a match-all condition.
            if (null == sQueryFilterValue || string.Empty == sQueryFilterValue)
            {
                return string.Empty;
            }

            // The listed items 1 to 7 map to array indexes 0 to 6. Fewer tab-separated parts
            // simply skip the later conditions, and parts beyond the seventh are ignored.
            sParameter = sQueryFilterValue.Split('\t');

            nCount = sParameter.Length;

            // 出库ID
            if (0 < nCount)
            {
                // A part counts as blank when its quoted form is "null" or "''". Only the first
                // part can produce "1 = 1", so every later clause can start with " and ".
                sTemp = SqlConvert.ToSqlString(sParameter[0]);
                // Example: an input whose first part is empty and whose second part is not yields
                // "1 = 1 and tblStockOut.szOMID like " followed by the quoted second value.
                sWhere = ("null" != sTemp && "''" != sTemp) ? "tblStockOut.szID like " + sTemp : "1 = 1";
            }

            // 材料ID
            if (1 < nCount)
            {
                // like is used without adding wildcards, so any pattern characters must come from
                // the caller's value.
                sTemp = SqlConvert.ToSqlString(sParameter[1]);
                if (("null" != sTemp) && ("''" != sTemp))
                {
                    sWhere = sWhere + " and tblStockOut.szOMID like " + sTemp;
                }
            }

            if (2 < nCount)
            {
                sTemp = SqlConvert.ToSqlString(sParameter[2]);
                if (("null" != sTemp) && ("''" != sTemp))
                {
                    // The already quoted value is handed to ToInSqlString, and its result follows
                    // "in" to form the list of item IDs.
                    sTemp = SqlConvert.ToInSqlString(sTemp);
                    sWhere = sWhere + " and tblStockOut.szOMID in " + sTemp;
                }
            }

            if (3 < nCount)
            {
                // Both date bounds use ToSqlDate, and both are inclusive, with >= for the start
                // and <= for the end.
                sTemp = SqlConvert.ToSqlDate(sParameter[3]);
                if (("null" != sTemp) && ("''" != sTemp))
                {
                    sWhere = sWhere + " and tblStockOut.dtOutDate >= " + sTemp;
                }
            }

            if (4 < nCount)
            {
                sTemp = SqlConvert.ToSqlDate(sParameter[4]);
                if (("null" != sTemp) && ("''" != sTemp))
                {
                    sWhere = sWhere + " and tblStockOut.dtOutDate <= " + sTemp;
                }
            }

            if (5 < nCount)
            {
                sTemp = SqlConvert.ToSqlString(sParameter[5]);
                if (("null" != sTemp) && ("''" != sTemp))
                {
                    // The employee and owner parts use the same quote, ToInSqlString and "in"
                    // steps as the item list in part three.
                    sTemp = SqlConvert.ToInSqlString(sTemp);
                    sWhere = sWhere + " and tblStockOut.szOutEmployeeID in " + sTemp;
                }
            }

            // 记录人
            if (6 < nCount)
            {
                sTemp = SqlConvert.ToSqlString(sParameter[6]);
                if (("null" != sTemp) && ("''" != sTemp))
                {
                    sTemp = SqlConvert.ToInSqlString(sTemp);
                    sWhere = sWhere + " and tblStockOut.szOwnerID in " + sTemp;
                }
            }

            return sWhere;
        }
    }
}
