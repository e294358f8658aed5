/*
 * Builds a per-login MRP statistics table (tblMRPInfo) from a list of planned goods rows carrying
 * GoodsID and Num, and reads it back. GenerateMRPByGoodsItem opens Sqlca and starts a transaction,
 * then runs the private steps in a fixed order. It clears this login's rows, writes a header row
 * of goods IDs (szOMID '0') and a row of quantities (szOMID '1'), adds one row per fabric or
 * material code the goods use, fills each code's unit, and fills each code's per-goods dosage into
 * columns G0, G1 and so on. Any failing step rolls back, closes the connection and copies
 * Sqlca.LastError into LastError. GetMRPRecordSet then reads the rows back with readable column
 * aliases.
 */
using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.MMSBase;
using System.Data;

namespace torreto.Bill
{
	/// <summary>
	/// Uses GetRecordSet, Sqlca and LastError from MMSBiz and keeps no state of its own. Every
	/// tblMRPInfo statement here filters or fills szLoginID with TORRETOAppInfo.LoginID, so each
	/// login has its own set of MRP rows in the shared table.
	/// </summary>
	public class CBillMPSOperate : MMSBiz
	{
        public CBillMPSOperate(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
            :
            base(sConnectString, ConnectType, DbmsType)
		{
		}

        #region Interface Function
        /// <summary>
        /// Asks the base GetRecordSet for the tblBillItem rows of one bill, handing it
        /// "dtRecordTime, szGoodsID" along with the condition. The rows come back through
        /// dtBillItem, and a false result from the base is passed straight through.
        /// </summary>
        public bool GetGoodsRecordSet(string sBillID, ref DataTable dtBillItem)
        {

            string sFields = string.Empty;
            // Despite its name, sFields holds the where condition here, not a field list.
            sFields = "szBillID = " + SqlConvert.ToSqlString(sBillID);

            if (this.GetRecordSet("tblBillItem", "dtRecordTime, szGoodsID", sFields, ref dtBillItem) == false)
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// 删除为当前用户生成的MRP统计信息
        /// </summary>
        /// <returns>True：成功    False：失败</returns>
        public bool DeleteMRPInfo()
        {
            // Removes only the current login's rows. It does not open Sqlca itself;
            // GenerateMRPByGoodsItem calls it after Open and BeginTransaction, so the delete
            // belongs to that transaction and is undone if a later step fails.
            bool bRet = false;
            string sSQLCommand = string.Empty;

            sSQLCommand = "delete from tblMRPInfo where szLoginID = " + SqlConvert.ToSqlString(TORRETOAppInfo.LoginID);

            bRet = Sqlca.ExecuteNonQuery(sSQLCommand);

            if (bRet == false)
            {
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// 获取生成的MRP统计信息
        /// </summary>
        /// <param name="nCount">款式计数</param>
        /// <param name="dtMRP">MRP统计信息</param>
        /// <returns>True：成功   False：失败</returns>
        public bool GetMRPRecordSet(int nCount, ref DataTable dtMRP)
        {
            // nCount decides how many G columns are selected. It should equal the number of goods
            // rows that were passed to GenerateMRPByGoodsItem, because those rows filled G0 to
            // G(n-1).
            int i;
            string sFields = string.Empty;
            string sCondition = string.Empty;

            //生成字段列表
            sFields = "szOMID as 编码, szOMName as 名称, szUnit as 单位, szStockNum as 库存量, szSum as 合计";
            // Adds one aliased column per goods. With nCount 3 the list gains ",G0 as 款式1,G1 as
            // 款式2,G2 as 款式3". A count beyond the G columns that exist in tblMRPInfo makes the
            // database reject the query, and a count of 0 returns only the five fixed columns.
            for (i = 0; i < nCount; i++)
            {
                sFields = sFields + ",G" + i.ToString() + " as 款式" + (i + 1).ToString();
            }

            sCondition = "szLoginID = " + SqlConvert.ToSqlString(TORRETOAppInfo.LoginID);

            // Rows are ordered by szOMID. The goods-ID header row ('0') therefore comes before the
            // quantity row ('1'), and both are listed among the fabric and material code rows by
            // the same ordering.
            if (this.GetRecordSet("tblMRPInfo", sFields, "szOMID", sCondition, ref dtMRP) == false)
            {
                return (false);
            }

            return (true);
        }
        #endregion

        #region Inner Function
        /// <summary>
        /// 根据企划款式生成MRP统计信息中的款式编码
        /// </summary>
        /// <param name="dtGoodsInfo">款式信息</param>
        /// <returns>True：成功   False：失败</returns>
        private bool InsertGoodsIDToMRP(DataTable dtGoodsInfo)
        {
            // Writes one row with szOMID '0' whose column Gi holds the GoodsID of dtGoodsInfo row
            // i. For rows A01 and B02 the statement fills szLoginID, szOMID '0', G0 with A01 and
            // G1 with B02. With an empty table only szLoginID and '0' are written. The column
            // index follows row order, which InsertRealDosageToMRPByGoodsItem relies on when it
            // writes dosages to the same Gi.
            int i;
            int nGoodsInfoCount = 0;
            string sFields = string.Empty;
            string sData = string.Empty;
            string sSQLCommand = string.Empty;
            bool bRet = false;

            //获取款式信息数
            nGoodsInfoCount = dtGoodsInfo.Rows.Count;

            sFields = "szLoginID, szOMID";
            sData = SqlConvert.ToSqlString(TORRETOAppInfo.LoginID) + ", '0'";

            //生成字段名
            for (i = 0; i < nGoodsInfoCount; i++)
            {
                //补全分割符
                sFields += ",";
                // The separator is added before each new name and value, so both lists end without
                // a trailing comma and stay the same length.
                sData += ",";

                sFields = sFields + "G" + i.ToString();
                // Each value goes through SqlConvert.ToSqlString so it lands in the VALUES list in
                // the same form as the login ID.
                sData += SqlConvert.ToSqlString(dtGoodsInfo.Rows[i]["GoodsID"].ToString());
            }

            //生成Insert语句
            sSQLCommand = "insert into tblMRPInfo(" + sFields + ")";
            sSQLCommand = sSQLCommand + "values(" + sData + ")";

            //执行Insert语句
            bRet = Sqlca.ExecuteNonQuery(sSQLCommand);

            if (bRet == false)
            {
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// 根据企划款式生成MRP统计信息中的款式计数
        /// </summary>
        /// <param name="dtGoodsInfo">款式信息</param>
        /// <returns>True：成功   False：失败</returns>
        private bool InsertGoodsNumToMRP(DataTable dtGoodsInfo)
        {
            // Same layout as InsertGoodsIDToMRP, but the row has szOMID '1' and Gi holds the Num
            // of goods row i as text. The two header rows together pair each goods ID with its
            // planned quantity column by column.
            int i;
            int nGoodsInfoCount = 0;
            string sFields = string.Empty;
            string sData = string.Empty;
            string sSQLCommand = string.Empty;
            bool bRet = false;

            //获取款式信息数
            nGoodsInfoCount = dtGoodsInfo.Rows.Count;

            sFields = "szLoginID, szOMID";
            sData = SqlConvert.ToSqlString(TORRETOAppInfo.LoginID) + ", '1'";

            //生成字段名
            for (i = 0; i < nGoodsInfoCount; i++)
            {
                //补全分割符
                sFields += ",";
                sData += ",";

                sFields = sFields + "G" + i.ToString();
                sData += SqlConvert.ToSqlString(dtGoodsInfo.Rows[i]["Num"].ToString());
            }

            //生成Insert语句
            sSQLCommand = "insert into tblMRPInfo(" + sFields + ")";
            sSQLCommand = sSQLCommand + "values(" + sData + ")";

            //执行Insert语句
            bRet = Sqlca.ExecuteNonQuery(sSQLCommand);

            if (bRet == false)
            {
                return (false);
            }

            return (true);
        }

        private bool InsertOMIDToMRPByGoodsItem(DataTable dtGoodsInfo, ref DataTable dtOMID)
        {
            // Inserts one tblMRPInfo row per distinct fabric or material code used by the goods in
            // dtGoodsInfo. It then returns the same code list through dtOMID, with fabrics first
            // and then materials, each in a column named szOMID. If the joined goods list is
            // empty, nothing runs and dtOMID keeps what the caller passed; GenerateMRPByGoodsItem
            // passes null, and the later steps treat null as zero codes.
            int i;
            int nGoodsInfoCount = 0;

            bool bRet = false;
            string sGoodsIDs = string.Empty;
            string sSQLCommand = string.Empty;
            DataTable dtMaterialID = null;

            //得到款式信息款式数量
            nGoodsInfoCount = dtGoodsInfo.Rows.Count;
            for (i = 0; i < nGoodsInfoCount; i++)
            {
                // A comma goes only between IDs, so rows A01 and B02 give "A01,B02". The existing
                // comments say the next two calls turn this into a quoted, parenthesised list for
                // use after "in".
                if (i != 0) sGoodsIDs += ",";
                sGoodsIDs += dtGoodsInfo.Rows[i]["GoodsID"].ToString();
            }

            //如果款式编码列表非空
            if (string.Empty != sGoodsIDs)
            {
                sGoodsIDs = SqlConvert.ToSqlString(sGoodsIDs);   //将用逗号(,)分割的字符串转换成‘号合成字符串
                sGoodsIDs = SqlConvert.ToInSqlString(sGoodsIDs);  //将字符串加上(）构成后台识别的筛选条件

                //往MRP统计表中插入面料
                sSQLCommand = "insert into tblMRPInfo(szOMID, szLoginID)";
                // Selects the distinct szOriginalID of goods items whose tblOriginal row has
                // szIsCollectStat '1'. It skips codes already stored for this login. The "szOMID
                // is not null" filter in the subquery matters because in SQL a NOT IN list
                // containing NULL matches no rows, which would stop every insert.
                sSQLCommand = sSQLCommand
                        + " select distinct tblGoodsItem.szOriginalID, " + SqlConvert.ToSqlString(TORRETOAppInfo.LoginID)
                        + " from tblGoodsItem, tblOriginal where tblGoodsItem.szGoodsID in " + sGoodsIDs
                        + " and tblGoodsItem.szOriginalID = tblOriginal.szID and tblOriginal.szIsCollectStat = '1' and tblGoodsItem.szOriginalID not in "
                        + "(select szOMID from tblMRPInfo where szLoginID = " + SqlConvert.ToSqlString(TORRETOAppInfo.LoginID) + " and szOMID is not null)";
                bRet = Sqlca.ExecuteNonQuery(sSQLCommand);
                if (bRet == false)
                {
                    return (false);
                }

                //往MRP统计表中插入辅料（不含印花部件）
                sSQLCommand = "insert into tblMRPInfo(szOMID, szLoginID)";
                // This second insert uses the items whose tblOriginal row has szIsCollectStat '0'
                // and stores their szMaterialID as the code. Those codes are the ones that later
                // take the 'M' branch.
                sSQLCommand = sSQLCommand
                        + " select distinct tblGoodsItem.szMaterialID, " + SqlConvert.ToSqlString(TORRETOAppInfo.LoginID)
                        + " from tblGoodsItem, tblOriginal where tblGoodsItem.szGoodsID in " + sGoodsIDs
                        + " and tblGoodsItem.szOriginalID = tblOriginal.szID and tblOriginal.szIsCollectStat = '0' and tblGoodsItem.szOriginalID not in "
                        + "(select szOMID from tblMRPInfo where szLoginID = " + SqlConvert.ToSqlString(TORRETOAppInfo.LoginID) + " and szOMID is not null)";
                bRet = Sqlca.ExecuteNonQuery(sSQLCommand);
                if (bRet == false)
                {
                    return (false);
                }

                //得到面料列表
                sSQLCommand = "select distinct tblGoodsItem.szOriginalID as szOMID from tblGoodsItem, tblOriginal where tblGoodsItem.szGoodsID in "
                            + sGoodsIDs + " and tblGoodsItem.szOriginalID = tblOriginal.szID and tblOriginal.szIsCollectStat = '1'";

                // The fabric list is selected without the NOT IN filter, so it holds every
                // qualifying code for these goods. This is the list the unit and dosage steps
                // iterate over.
                bRet = Sqlca.GetDataTable(sSQLCommand, ref dtOMID);
                if (bRet == false)
                {
                    return (false);
                }

                //得到辅料列表
                sSQLCommand = "select distinct tblGoodsItem.szMaterialID as szOMID from tblGoodsItem, tblOriginal where tblGoodsItem.szGoodsID in "
                            + sGoodsIDs + " and tblGoodsItem.szOriginalID = tblOriginal.szID and tblOriginal.szIsCollectStat = '0'";

                bRet = Sqlca.GetDataTable(sSQLCommand, ref dtMaterialID);
                if (bRet == false)
                {
                    return (false);
                }

                //将辅料插入面料列表
                nGoodsInfoCount = dtMaterialID.Rows.Count;
                for (i = 0; i < nGoodsInfoCount; i++)
                {
                    dtOMID.ImportRow(dtMaterialID.Rows[i]);
                }
            }

            return (true);
        }

        /// <summary>
        /// For each code in dtOMID, looks up szFetchUnit and writes it into that code's szUnit in
        /// this login's rows. A null dtOMID means zero iterations and a true result.
        /// </summary>
        private bool InsertUnitAndStockToMRPByGoodsItem(DataTable dtOMID)
        {
            int i;
            int nOMIDCount = 0;
            string sSQLCommand = string.Empty;
            string sClass = string.Empty;
            string sLabel = string.Empty;
            string sUnit = string.Empty;

            bool bRet = false;

            //获取MRP统计数量
            if (dtOMID != null)
            {
                nOMIDCount = dtOMID.Rows.Count;
            }
            else
            {
                nOMIDCount = 0;
            }
            //加入单位
            for (i = 0; i < nOMIDCount; i++)
            {
                //查询当前OMID的类型
                sLabel = dtOMID.Rows[i]["szOMID"].ToString();
                // The first character picks the lookup table: 'M' means tblMaterial, anything else
                // tblOriginal. An empty code makes Substring(0, 1) throw instead of returning
                // false.
                sClass = sLabel.Substring(0, 1);
                if ("M" == sClass)
                {
                    sSQLCommand = "select szFetchUnit from tblMaterial where szID = " + SqlConvert.ToSqlString(sLabel);
                    bRet = Sqlca.GetString(sSQLCommand, ref sUnit);
                    if (bRet == false)
                    {
                        return (false);
                    }
                }
                else
                {
                    sSQLCommand = "select szFetchUnit from tblOriginal where szID = " + SqlConvert.ToSqlString(sLabel);
                    bRet = Sqlca.GetString(sSQLCommand, ref sUnit);
                    if (bRet == false)
                    {
                        return (false);
                    }
                }

                //写单位
                sSQLCommand = "update tblMRPInfo set szUnit = " + SqlConvert.ToSqlString(sUnit) + " where szOMID = "
                            + SqlConvert.ToSqlString(sLabel) + " and szLoginID = " + SqlConvert.ToSqlString(TORRETOAppInfo.LoginID);
                bRet = Sqlca.ExecuteNonQuery(sSQLCommand);

                if (bRet == false)
                {
                    return (false);
                }
            }

            return (true);
        }
        
        /// <summary>
        /// 按每个单品的单耗计划数量计算每个辅料或面料的理论用量
        /// </summary>
        /// <param name="nAdjustCount">适应数量</param>
        /// <param name="dtGoodsInfo">企划明细</param>
        /// <param name="dtOMID">面料、辅料列表</param>
        /// <returns>True：成功  False：失败</returns>
        private bool InsertRealDosageToMRPByGoodsItem(int nAdjustCount, DataTable dtGoodsInfo, DataTable dtOMID)
        {
            // For each goods row i and each code j, gathers the summed unit dosage, the spec, the
            // weighted waste rate and the fetch unit. It passes them with their units to
            // GetRealDosage, multiplies the result by the goods quantity, and writes it into
            // column G(i + nAdjustCount) of the code's row. The loops are nested goods by codes,
            // so a call runs about 4 to 6 queries per pair.
            string sGoodsID = string.Empty;     //款式编码
            string sNum = string.Empty;     //款式数量
            double nNum = 0;                //款式数量（数值类型）
            double fRealDosage = 0;         //当前辅料、面料中需要的实际用量
            double fDosageUnitQuantity = 0;
            double fSpecQuantity = 0;
            double fWasteRateQuantity = 0;
            string sDosageUnitQuantity = string.Empty;
            string sSpec = string.Empty;
            string sWasteRate = string.Empty;
            string sLOMID = string.Empty;             //当前辅料、面料编码
            string sLOMIDPrefix = string.Empty;             //当前辅料、面料编码前缀
            string sDosageUnit = string.Empty;     //单耗单位
            string sSpecUnit = string.Empty;       //规格单位
            string sFetchUnit = string.Empty;      //领用单位
            string sFields = string.Empty;
            string sTable = string.Empty;
            string sCondition = string.Empty;
            string sGroup = string.Empty;
            string sSQLCommand = string.Empty;
            string sSetValue = string.Empty;
            int nGoodsInfoCount = 0;
            int nOMIDCount = 0;
            int i, j;         
            bool bRet = false;
            DataTable dtRecord = null;

            //获取款式信息款式数量
            if (dtGoodsInfo != null)
            {
                nGoodsInfoCount = dtGoodsInfo.Rows.Count;
            }
            else
            {
                nGoodsInfoCount = 0;
            }

            //获取MRP统计数量
            if (dtOMID != null)
            {
                nOMIDCount = dtOMID.Rows.Count;
            }
            else
            {
                nOMIDCount = 0;
            }

            //1.换算每个企划单品生成的辅料用量
            for (i = 0; i < nGoodsInfoCount; i++)
            {
                sGoodsID = dtGoodsInfo.Rows[i]["GoodsID"].ToString();
                sNum = dtGoodsInfo.Rows[i]["Num"].ToString();
                // Num is converted once per goods row and reused for every code in the inner loop.
                nNum = TORRETODataConvert.StringToDouble(sNum);
                for (j = 0; j < nOMIDCount; j++)
                {
                    sLOMID = dtOMID.Rows[j]["szOMID"].ToString();
                    // The same prefix rule as InsertUnitAndStockToMRPByGoodsItem: 'M' codes are
                    // matched on tblGoodsItem.szMaterialID and tblMaterial, others on szOriginalID
                    // and tblOriginal.
                    sLOMIDPrefix = sLOMID.Substring(0, 1);
                    if ("M" == sLOMIDPrefix)
                    {
                        //得到物料领用表中单位
                        sFields = "sum(fUnitDosage * fNum) as dDosage, szSpecUnit";
                        sTable = "tblGoodsItem";
                        sCondition = "tblGoodsItem.szGoodsID = " + SqlConvert.ToSqlString(sGoodsID)
                                   + " and tblGoodsItem.szMaterialID = " + SqlConvert.ToSqlString(sLOMID);
                        sGroup = "szSpecUnit";
                        sSQLCommand = "select " + sFields + " from " + sTable + " where " + sCondition + " group by " + sGroup;
                        bRet = Sqlca.GetDataTable(sSQLCommand, ref dtRecord);
                        if (bRet == false)
                        {
                            return (false);
                        }
                        if (dtRecord.Rows.Count > 0)
                        {
                            sDosageUnitQuantity = dtRecord.Rows[0]["dDosage"].ToString();
                            sDosageUnit = dtRecord.Rows[0]["szSpecUnit"].ToString();
                        }

                        //得到物料表中冗余的规格以及对应的规格单位
                        sFields = "tblMaterial.fSpec, tblMaterial.szSpecUnit";
                        sTable = "tblMaterial, tblGoodsItem";
                        sCondition = "tblGoodsItem.szGoodsID = " + SqlConvert.ToSqlString(sGoodsID)
                                   + " and tblGoodsItem.szMaterialID = " + SqlConvert.ToSqlString(sLOMID)
                                   + " and tblGoodsItem.szMaterialID = tblMaterial.szID";
                        sSQLCommand = "select " + sFields + " from " + sTable + " where " + sCondition;
                        bRet = Sqlca.GetDataTable(sSQLCommand, ref dtRecord);
                        if (bRet == false)
                        {
                            return (false);
                        }
                        if (dtRecord.Rows.Count > 0)
                        {
                            sSpec = dtRecord.Rows[0]["fSpec"].ToString();
                            sSpecUnit = dtRecord.Rows[0]["szSpecUnit"].ToString();
                        }
                        
                        //得到物料损耗的平均值
                        sFields = "(sum(tblGoodsItem.fNum * tblGoodsItem.fWasteRate) / sum(tblGoodsItem.fNum))";
                        sTable = "tblGoodsItem";
                        sCondition = "tblGoodsItem.szGoodsID = " + SqlConvert.ToSqlString(sGoodsID) 
                                   + " and tblGoodsItem.szMaterialID = " + SqlConvert.ToSqlString(sLOMID);
                        sGroup = "tblGoodsItem.szGoodsID";
                        sSQLCommand = "select " + sFields + " from " + sTable + " where " + sCondition + " group by " + sGroup;
                        bRet = Sqlca.GetString(sSQLCommand, ref sWasteRate);
                        if (bRet == false)
                        {
                            return (false);
                        }

                        //得到物料的分发单位（或者：列表单位）
                        sSQLCommand = "select szFetchUnit from tblMaterial where szID = " + SqlConvert.ToSqlString(sLOMID);
                        bRet = Sqlca.GetString(sSQLCommand, ref sFetchUnit);
                        if (bRet == false)
                        {
                            return (false);
                        }
                    }
                    else
                    {
                        //得到面料领用计划表中单位
                        sFields = "sum(fUnitDosage * fNum) as dDosage, szSpecUnit";
                        sTable = "tblGoodsItem";
                        sCondition = "tblGoodsItem.szGoodsID = " + SqlConvert.ToSqlString(sGoodsID)
                                   + " and tblGoodsItem.szOriginalID = " + SqlConvert.ToSqlString(sLOMID);
                        sGroup = "szSpecUnit";
                        sSQLCommand = "select " + sFields + " from " + sTable + " where " + sCondition + " group by " + sGroup;
                        bRet = Sqlca.GetDataTable(sSQLCommand, ref dtRecord);
                        if (bRet == false)
                        {
                            return (false);
                        }
                        if (dtRecord.Rows.Count > 0)
                        {
                            sDosageUnitQuantity = dtRecord.Rows[0]["dDosage"].ToString();
                            sDosageUnit = dtRecord.Rows[0]["szSpecUnit"].ToString();
                        }

                        //得到物料表中冗余的规格以及对应的规格单位
                        sFields = "tblOriginal.fSpec, tblOriginal.szSpecUnit";
                        sTable = "tblOriginal, tblGoodsItem";
                        sCondition = "tblGoodsItem.szGoodsID = " + SqlConvert.ToSqlString(sGoodsID)
                                   + " and tblGoodsItem.szOriginalID = " + SqlConvert.ToSqlString(sLOMID)
                                   + " and tblGoodsItem.szOriginalID = tblOriginal.szID";
                        sSQLCommand = "select " + sFields + " from " + sTable + " where " + sCondition;
                        bRet = Sqlca.GetDataTable(sSQLCommand, ref dtRecord);
                        if (bRet == false)
                        {
                            return (false);
                        }
                        if (dtRecord.Rows.Count > 0)
                        {
                            sSpec = dtRecord.Rows[0]["fSpec"].ToString();
                            sSpecUnit = dtRecord.Rows[0]["szSpecUnit"].ToString();
                        }

                        //得到物料损耗的平均值
                        sFields = "(sum(tblGoodsItem.fNum * tblGoodsItem.fWasteRate) / sum(tblGoodsItem.fNum))";
                        sTable = "tblGoodsItem";
                        sCondition = "tblGoodsItem.szGoodsID = " + SqlConvert.ToSqlString(sGoodsID)
                                   + " and tblGoodsItem.szOriginalID = " + SqlConvert.ToSqlString(sLOMID);
                        sGroup = "tblGoodsItem.szGoodsID";
                        sSQLCommand = "select " + sFields + " from " + sTable + " where " + sCondition + " group by " + sGroup;
                        bRet = Sqlca.GetString(sSQLCommand, ref sWasteRate);
                        if (bRet == false)
                        {
                            return (false);
                        }

                        //得到面料的领用单位
                        sSQLCommand = "select szFetchUnit from tblOriginal where szID = " + SqlConvert.ToSqlString(sLOMID);
                        bRet = Sqlca.GetString(sSQLCommand, ref sFetchUnit);
                        if (bRet == false)
                        {
                            return (false);
                        }
                    }


                    //计算实际用量
                    fDosageUnitQuantity = TORRETODataConvert.StringToQuantity(sDosageUnitQuantity);
                    fSpecQuantity = TORRETODataConvert.StringToQuantity(sSpec);
                    fWasteRateQuantity = TORRETODataConvert.StringToIntQuantity(sWasteRate);
                    // A pair is written only when dosage, waste rate and spec are all nonzero and
                    // all three units are non-empty. Otherwise its G column keeps whatever the
                    // insert left there, so a zero waste rate also leaves the cell unfilled.
                    if ((0 != fDosageUnitQuantity) && (0 != fWasteRateQuantity) && (0 != fSpecQuantity))
                    {                    
                        if ((sDosageUnit != "") && (sSpecUnit != "") && (sFetchUnit != ""))
                        {
                            bRet = this.GetRealDosage(fDosageUnitQuantity, sDosageUnit, fSpecQuantity, sSpecUnit, fWasteRateQuantity, sFetchUnit, ref fRealDosage);
                            if (bRet == true)
                            {
                                // When GetRealDosage returns false, the dosage becomes 0 and the
                                // update below still runs, writing 0 instead of aborting the
                                // method.
                                fRealDosage = TORRETODataConvert.DoubleToQuantity(fRealDosage);
                            }
                            else
                            {
                                fRealDosage = 0;
                            }

                            //回填基本用量
                            sSetValue = TORRETODataConvert.QuantityToString(nNum * fRealDosage);
                            // With nAdjustCount 0, as GenerateMRPByGoodsItem passes, goods row i
                            // fills Gi. That matches the column holding its ID in row '0' and its
                            // quantity in row '1'.
                            sSQLCommand = "update tblMRPInfo set G" + (i + nAdjustCount).ToString() + " = "
                                        + SqlConvert.ToSqlString(sSetValue) + " where szOMID = "
                                        + SqlConvert.ToSqlString(sLOMID) + " and szLoginID = " + SqlConvert.ToSqlString(TORRETOAppInfo.LoginID);
                            bRet = Sqlca.ExecuteNonQuery(sSQLCommand);
                            if (bRet == false)
                            {
                                return (false);
                            }
                        }
                    }
                }
            }
            return (true);
        }
        
        /// <summary>
        /// 计算单个款式下，按每个单品的单耗计划数量，计算每个辅料或面料的理论用量
        /// </summary>
        /// <param name="dtGoodsInfo">款式列表</param>
        /// <returns>True：成功   False：失败</returns>
        public bool GenerateMRPByGoodsItem(DataTable dtGoodsInfo)
        {
            // Public entry point that runs the whole build as one transaction on one open
            // connection. The steps must run in this order because each one reads what the earlier
            // ones wrote or returned. Every helper returns a bare bool, so on failure LastError is
            // copied from Sqlca here before the rollback and close.
            bool bRet = false;
            DataTable dtOMID = null;

            bRet = Sqlca.Open();
            if (bRet == false)
            {
                this.LastError = Sqlca.LastError;
                return (false);
            }

            // If the transaction cannot start there is nothing to roll back, so only Close is
            // called.
            bRet = Sqlca.BeginTransaction();
            if (bRet == false)
            {
                this.LastError = Sqlca.LastError;
                Sqlca.Close();
                return (false);
            }

            // Clearing first means the NOT IN checks in InsertOMIDToMRPByGoodsItem see only the
            // rows written in this run. It also keeps rows from an earlier run of the same login
            // out of the result.
            bRet = this.DeleteMRPInfo();
            if (bRet == false)
            {
                this.LastError = Sqlca.LastError;
                Sqlca.RollbackTransaction();
                Sqlca.Close();
                return (false);
            }

            // Header rows '0' and '1' go in before the code rows. Both use dtGoodsInfo's row order
            // for their G columns.
            bRet = this.InsertGoodsIDToMRP(dtGoodsInfo);
            if (bRet == false)
            {
                this.LastError = Sqlca.LastError;
                Sqlca.RollbackTransaction();
                Sqlca.Close();
                return (false);
            }

            bRet = this.InsertGoodsNumToMRP(dtGoodsInfo);
            if (bRet == false)
            {
                this.LastError = Sqlca.LastError;
                Sqlca.RollbackTransaction();
                Sqlca.Close();
                return (false);
            }

            // dtOMID starts null and is filled here. It is then the only source of codes for the
            // unit and dosage steps that follow.
            bRet = this.InsertOMIDToMRPByGoodsItem(dtGoodsInfo, ref dtOMID);
            if (bRet == false)
            {
                this.LastError = Sqlca.LastError;
                Sqlca.RollbackTransaction();
                Sqlca.Close();
                return (false);
            }

            bRet = this.InsertUnitAndStockToMRPByGoodsItem(dtOMID);
            if (bRet == false)
            {
                this.LastError = Sqlca.LastError;
                Sqlca.RollbackTransaction();
                Sqlca.Close();
                return (false);
            }

            bRet = this.InsertRealDosageToMRPByGoodsItem(0, dtGoodsInfo, dtOMID);
            if (bRet == false)
            {
                this.LastError = Sqlca.LastError;
                Sqlca.RollbackTransaction();
                Sqlca.Close();
                return (false);
            }

            // A failed commit closes the connection without calling RollbackTransaction. Only a
            // fully successful run reaches the final Close and returns true.
            bRet = Sqlca.CommitTransaction();
            if (bRet == false)
            {
                this.LastError = Sqlca.LastError;
                Sqlca.Close();
                return (false);
            }

            Sqlca.Close();
            return (true);
        }
        #endregion
	}
}
