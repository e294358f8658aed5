/*
 * Reads, saves and deletes goods records (tblGoods) and their material lines (tblGoodsItem), built
 * on MMSBiz and its shared Sqlca connection, with a false return plus LastError on every failure.
 * CGoodsItemOperate handles the item rows; CGoodsOperate handles the goods header, uploads an
 * optional picture, and turns a tab-separated search record into a filter for GetGoodsRecordSet.
 * Save methods first turn each field into a SQL literal with SqlConvert, then build update or
 * insert text by concatenation. Read methods HTML-decode the columns back into the info struct's
 * string fields. Copying a goods record inserts the new header and duplicates the source goods'
 * item rows inside one transaction.
 */
using System;
using torreto.IxveTia;
using torreto.IxveTia.Web;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Data;
using torreto.MMSBase;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace torreto.Goods
{
    /// <summary>
    /// 管理款式材料信息，实现对款式材料信息的增加、删除、修改、查询等功能
    /// </summary>
    public class CGoodsItemOperate : MMSBiz
    {
        //构造方法
        public CGoodsItemOperate(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
            : base(sConnectString, ConnectType, DbmsType)
        {
        }

        // 获得指定查询条件的款式材料数据集
        // sFilter: 查询条件
        // dtGoodsItem: 返回的款式材料数据集
        public bool GetGoodsItemRecordSet(string sFilter, ref DataTable dtGoodsItem)
        {
            string sJoinFilter = string.Empty;

            // The two join conditions link each item row to its material, and that material to its
            // type. They are always present, so a caller's filter is only ever ANDed onto them.
            sJoinFilter = "tblGoodsItem.szMaterialID = tblMaterial.szID";
            sJoinFilter = sJoinFilter + " and tblMaterial.szTypeID = tblMaterialType.szID";
            // A null or empty filter leaves just the join. Otherwise sFilter is appended as raw
            // SQL text, so its columns should be table-qualified wherever a name appears in more
            // than one of the three tables.
            if ((null != sFilter) && (string.Empty != sFilter))
            {
                sJoinFilter = sJoinFilter + " and " + sFilter;
            }

            // fDosage is derived per row as unit dosage times quantity. For example, fUnitDosage
            // 1.5 and fNum 4 give 6. Rows are ordered by nSequence, then by szOriginalID.
            return GetRecordSet("tblMaterialType, tblMaterial, tblGoodsItem",
                "tblMaterialType.szName as szTypeName,tblGoodsItem.*,tblGoodsItem.fUnitDosage*fNum as fDosage",
                "nSequence, tblGoodsItem.szOriginalID",
                sJoinFilter, ref dtGoodsItem);
        }

        // 获得指定ID的款式材料信息
        // sID: 款式材料ID
        // stGoodsItemInfo: 返回的款式材料信息
        public bool GetGoodsItemInfoByID(string sID, ref st_GoodsItemInfo stGoodsItemInfo)
        {
            int nCount = 0;
            string sTableName = string.Empty;
            string sSql = string.Empty;
            bool bRet = false;

            DataTable dtTemp = null;
            DataRow drCurrent = null;

            sSql = "select * from tblGoodsItem where szID = " + SqlConvert.ToSqlString(sID);
            // Success needs both a working query and at least one row. Only the first row is read.
            // An empty result sets a not-found message in LastError instead of Sqlca's error.
            if (Sqlca.GetDataTable(sSql, ref nCount, ref dtTemp))
            {
                if (0 < nCount)
                {
                    drCurrent = dtTemp.Rows[0];
                    // Numeric columns such as fWidth or fNum come back in their ToString form
                    // rather than reformatted, and pass through the same HTML decoding as the text
                    // columns.
                    stGoodsItemInfo.sID = SqlConvert.ToHtmlDecodeString(drCurrent["szID"].ToString());
                    stGoodsItemInfo.sGoodsID = SqlConvert.ToHtmlDecodeString(drCurrent["szGoodsID"].ToString());
                    stGoodsItemInfo.sOriginalID = SqlConvert.ToHtmlDecodeString(drCurrent["szOriginalID"].ToString());
                    stGoodsItemInfo.sMaterialID = SqlConvert.ToHtmlDecodeString(drCurrent["szMaterialID"].ToString());
                    stGoodsItemInfo.sWidth = SqlConvert.ToHtmlDecodeString(drCurrent["fWidth"].ToString());
                    stGoodsItemInfo.sLength = SqlConvert.ToHtmlDecodeString(drCurrent["fLength"].ToString());
                    stGoodsItemInfo.sUnitDosage = SqlConvert.ToHtmlDecodeString(drCurrent["fUnitDosage"].ToString());
                    stGoodsItemInfo.sSpecUnit = SqlConvert.ToHtmlDecodeString(drCurrent["szSpecUnit"].ToString());
                    stGoodsItemInfo.sNum = SqlConvert.ToHtmlDecodeString(drCurrent["fNum"].ToString());
                    stGoodsItemInfo.sWasteRate = SqlConvert.ToHtmlDecodeString(drCurrent["fWasteRate"].ToString());
                    stGoodsItemInfo.sMemo = SqlConvert.ToHtmlDecodeString(drCurrent["szMemo"].ToString());
                    stGoodsItemInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(drCurrent["szOwnerID"].ToString());
                    // The record time alone is not decoded and keeps the DataRow value's default
                    // string form.
                    stGoodsItemInfo.sRecordTime = drCurrent["dtRecordTime"].ToString();

                    bRet = true;
                }
                else
                {
                    LastError = "不存在指定的款式材料信息";
                    bRet = false;
                }
            }
            else
            {
                LastError = Sqlca.LastError;
                bRet = false;
            }

            return bRet;

        }

        // 检入指定款式
        // sGoodsID: 款式ID
        public bool CheckInGoods(string sGoodsID)
        {
            // This checks in the parent row in tblGoods, not an item row, so the argument must be
            // a goods ID.
            return base.CheckIn("tblGoods", sGoodsID);
        }

        // 保存款式材料信息
        // stGoodsItemInfo: 保存的款式材料信息
        // sMode: 保存的模式：添加/修改
        public bool SaveGoodsItemInfo(st_GoodsItemInfo stGoodsItemInfo, string sMode)
        {
            int i = 1;
            string sSql = string.Empty;
            string sFilter = string.Empty;
            string sMaxID = string.Empty;
            bool bExist = false;
            string sOldID = string.Empty;

            double dDefaultDosage;

            // The unquoted ID is kept because IsExist below is given the raw value, while sID
            // itself is about to become a quoted literal.
            sOldID = stGoodsItemInfo.sID;

            //计算单件用料定额
            dDefaultDosage = TORRETODataConvert.StringToDouble(stGoodsItemInfo.sWidth)
                * TORRETODataConvert.StringToDouble(stGoodsItemInfo.sLength);

            // Any unit dosage supplied by the caller is replaced by width times length. For
            // example, width 1.2 and length 0.5 give 0.6. This product is what both the update and
            // the insert store in fUnitDosage.
            stGoodsItemInfo.sUnitDosage = dDefaultDosage.ToString();

            // From here each field holds a ready SQL literal (quoted text, number or date), so the
            // statements below concatenate them without adding any quoting of their own.
            stGoodsItemInfo.sID = SqlConvert.ToSqlString(stGoodsItemInfo.sID);
            stGoodsItemInfo.sGoodsID = SqlConvert.ToSqlString(stGoodsItemInfo.sGoodsID);
            stGoodsItemInfo.sOriginalID = SqlConvert.ToSqlString(stGoodsItemInfo.sOriginalID);
            stGoodsItemInfo.sMaterialID = SqlConvert.ToSqlString(stGoodsItemInfo.sMaterialID);
            stGoodsItemInfo.sWidth = SqlConvert.ToSqlNumber(stGoodsItemInfo.sWidth);
            stGoodsItemInfo.sLength = SqlConvert.ToSqlNumber(stGoodsItemInfo.sLength);
            stGoodsItemInfo.sUnitDosage = SqlConvert.ToSqlNumber(stGoodsItemInfo.sUnitDosage);
            stGoodsItemInfo.sSpecUnit = SqlConvert.ToSqlString(stGoodsItemInfo.sSpecUnit);
            stGoodsItemInfo.sNum = SqlConvert.ToSqlNumber(stGoodsItemInfo.sNum);
            stGoodsItemInfo.sWasteRate = SqlConvert.ToSqlNumber(stGoodsItemInfo.sWasteRate);
            stGoodsItemInfo.sMemo = SqlConvert.ToSqlString(stGoodsItemInfo.sMemo);
            stGoodsItemInfo.sOwnerID = SqlConvert.ToSqlString(stGoodsItemInfo.sOwnerID);
            stGoodsItemInfo.sRecordTime = SqlConvert.ToSqlDateTime(stGoodsItemInfo.sRecordTime);

            // Only the exact string "edit" updates; every other mode takes the insert path. The
            // update leaves szOwnerID and dtRecordTime as stored and does not run the
            // duplicate-material check.
            if ("edit" == sMode)
            {
                sSql = "update tblGoodsItem set ";
                sSql = sSql + "szGoodsID = " + stGoodsItemInfo.sGoodsID + ",";
                sSql = sSql + "szOriginalID = " + stGoodsItemInfo.sOriginalID + ",";
                sSql = sSql + "szMaterialID = " + stGoodsItemInfo.sMaterialID + ",";
                sSql = sSql + "fWidth = " + stGoodsItemInfo.sWidth + ",";
                sSql = sSql + "fLength = " + stGoodsItemInfo.sLength + ",";
                sSql = sSql + "fUnitDosage = " + stGoodsItemInfo.sUnitDosage + ",";
                sSql = sSql + "szSpecUnit = " + stGoodsItemInfo.sSpecUnit + ",";
                sSql = sSql + "fNum = " + stGoodsItemInfo.sNum + ",";
                sSql = sSql + "fWasteRate = " + stGoodsItemInfo.sWasteRate + ",";
                sSql = sSql + "szMemo = " + stGoodsItemInfo.sMemo;
                sSql = sSql + " where szID = " + stGoodsItemInfo.sID;

                // bExist is reused here to hold the statement's success, not an existence result.
                bExist = Sqlca.ExecuteNonQuery(sSql);
                if (false == bExist)
                {
                    LastError = Sqlca.LastError;
                    return false;
                }

                return true;
            }

            // On insert, a supplied ID that is already taken is not an error: a fresh ID from
            // GetMaxID replaces it. If generation fails, the method returns false with whatever
            // LastError that call left.
            bExist = this.IsExist("tblGoodsItem", "szID", sOldID, "");
            if (bExist)
            {
                if (false == GetMaxID(ref sMaxID))
                {
                    return false;
                }
                stGoodsItemInfo.sID = SqlConvert.ToSqlString(sMaxID);
            }

            // A goods may list a given material only once. A row with the same szGoodsID and
            // szMaterialID rejects the insert before anything is written.
            sFilter = "szGoodsID = " + stGoodsItemInfo.sGoodsID + " and szMaterialID = " + stGoodsItemInfo.sMaterialID;
            bExist = this.IsExist("tblGoodsItem", "", "", sFilter);
            if (bExist)
            {
                this.LastError = "已经为该款式设置了该材料";
                return false;
            }

            sSql = "insert into tblGoodsItem";
            sSql = sSql + "(szID, szGoodsID, szOriginalID, szMaterialID, fWidth, fLength, fUnitDosage, szSpecUnit, fNum, fWasteRate, szMemo, szOwnerID, dtRecordTime) ";
            sSql = sSql + "values(";
            sSql = sSql + stGoodsItemInfo.sID + ",";
            sSql = sSql + stGoodsItemInfo.sGoodsID + ",";
            sSql = sSql + stGoodsItemInfo.sOriginalID + ",";
            sSql = sSql + stGoodsItemInfo.sMaterialID + ",";
            sSql = sSql + stGoodsItemInfo.sWidth + ",";
            sSql = sSql + stGoodsItemInfo.sLength + ",";
            sSql = sSql + stGoodsItemInfo.sUnitDosage + ",";
            sSql = sSql + stGoodsItemInfo.sSpecUnit + ",";
            sSql = sSql + stGoodsItemInfo.sNum + ",";
            sSql = sSql + stGoodsItemInfo.sWasteRate + ",";
            sSql = sSql + stGoodsItemInfo.sMemo + ",";
            sSql = sSql + stGoodsItemInfo.sOwnerID + ",";
            sSql = sSql + stGoodsItemInfo.sRecordTime + ")";

            bExist = Sqlca.ExecuteNonQuery(sSql);

            // A failed insert is retried with a newly generated ID, so a clash on the primary key
            // can clear on a later attempt. With i starting at 1 and the loop running while i < 5,
            // there are at most four retries, five attempts in all. If GetMaxID fails during a
            // retry, the previous ID is reused.
            while (false == bExist && i < 5)
            {
                //重新构造主键值
                if (GetMaxID(ref sMaxID))
                {
                        stGoodsItemInfo.sID = SqlConvert.ToSqlString(sMaxID);
                }
                // The statement is rebuilt in full because sID is the only value that changes
                // between attempts.
                sSql = "insert into tblGoodsItem";
                sSql = sSql + "(szID, szGoodsID, szOriginalID, szMaterialID, fWidth, fLength, fUnitDosage, szSpecUnit, fNum, fWasteRate, szMemo, szOwnerID, dtRecordTime) ";
                sSql = sSql + "values(";
                sSql = sSql + stGoodsItemInfo.sID + ",";
                sSql = sSql + stGoodsItemInfo.sGoodsID + ",";
                sSql = sSql + stGoodsItemInfo.sOriginalID + ",";
                sSql = sSql + stGoodsItemInfo.sMaterialID + ",";
                sSql = sSql + stGoodsItemInfo.sWidth + ",";
                sSql = sSql + stGoodsItemInfo.sLength + ",";
                sSql = sSql + stGoodsItemInfo.sUnitDosage + ",";
                sSql = sSql + stGoodsItemInfo.sSpecUnit + ",";
                sSql = sSql + stGoodsItemInfo.sNum + ",";
                sSql = sSql + stGoodsItemInfo.sWasteRate + ",";
                sSql = sSql + stGoodsItemInfo.sMemo + ",";
                sSql = sSql + stGoodsItemInfo.sOwnerID + ",";
                sSql = sSql + stGoodsItemInfo.sRecordTime + ")";

                bExist = Sqlca.ExecuteNonQuery(sSql);
                i++;
            }

            // After the last failed attempt, LastError carries only the error of that final
            // insert.
            if (false == bExist)
            {
                LastError = Sqlca.LastError;
                return false;
            }

            return true;
        }

        // 删除款式材料信息
        // sID: 要删除的款式材料ID
        public bool DeleteGoodsItem(string sID)
        {
            return base.DeleteRecord("tblGoodsItem", "szID", sID);
        }


        // 获得一个新的MaxID
        // sMaxID: 返回的新的MaxID
        public bool GetMaxID(ref string sMaxID)
        {
            bool bRet = false;

            // IDs come from GenerateID on tblGoodsItem. SaveGoodsItemInfo calls this both when a
            // supplied ID is taken and on each insert retry.
            bRet = base.GenerateID("tblGoodsItem", 20, ref sMaxID);

            return bRet;
        }

    }


    /// <summary>
    /// 管理款式信息，实现对款式信息的增加、删除、修改、查询等功能
    /// </summary>
    public class CGoodsOperate : MMSBiz
    {
        //构造方法
        public CGoodsOperate(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
            : base(sConnectString, ConnectType, DbmsType)
        {
        }

        // 获得指定查询条件的款式数据集
        // sFilter: 查询条件
        // dtGoods: 返回的款式数据集
        public bool GetGoodsRecordSet(string sFilter, ref DataTable dtGoods)
        {
            string sTableName = string.Empty;
            string sFields = string.Empty;
            string sOrder = string.Empty;

            // The left outer join keeps goods that have no tblGoodsCost row; for those rows the
            // three cost columns come back as DBNull.
            sFields = "tblGoods.*, tblGoodsCost.fAllCost,tblGoodsCost.fOutFactoryCost,tblGoodsCost.fMarketCost";
            sTableName = "tblGoods left outer join tblGoodsCost on tblGoods.szID = tblGoodsCost.szGoodsID";
            sOrder = "tblGoods.szID";

            // sFilter goes to GetRecordSet unchanged, because the join lives in the table
            // expression rather than in the filter. GetQueryFilterString builds filters in this
            // shape, using tblGoods-qualified columns.
            return GetRecordSet(sTableName, sFields, sOrder, sFilter, ref dtGoods);
        }


        // 获得指定ID的款式信息
        // sGoodsID: 款式ID
        // stGoodsInfo: 返回的款式信息
        public bool GetGoodsInfoByID(string sGoodsID, ref st_GoodsInfo stGoodsInfo)
        {
            int nCount = 0;
            string sTableName = string.Empty;
            string sSql = string.Empty;
            bool bRet = false;

            DataTable dtTemp = null;
            DataRow drCurrent = null;

            sSql = "select * from tblGoods where szID = " + SqlConvert.ToSqlString(sGoodsID);
            // As with items, success needs a working query and at least one row, and only the
            // first row is read.
            if (Sqlca.GetDataTable(sSql, ref nCount, ref dtTemp))
            {
                if (0 < nCount)
                {
                    drCurrent = dtTemp.Rows[0];
                    stGoodsInfo.sID = SqlConvert.ToHtmlDecodeString(drCurrent["szID"].ToString());
                    stGoodsInfo.sName = SqlConvert.ToHtmlDecodeString(drCurrent["szName"].ToString());
                    // The picture URL is returned in the app-relative form that SaveGoodsInfo
                    // stores after an upload.
                    stGoodsInfo.sPictureUrl = SqlConvert.ToHtmlDecodeString(drCurrent["szPictureUrl"].ToString());
                    stGoodsInfo.sMemo = SqlConvert.ToHtmlDecodeString(drCurrent["szMemo"].ToString());
                    stGoodsInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(drCurrent["szOwnerID"].ToString());
                    stGoodsInfo.sRecordTime = drCurrent["dtRecordTime"].ToString();

                    bRet = true;
                }
                else
                {
                    LastError = "不存在指定的款式信息";
                    bRet = false;
                }
            }
            else
            {
                LastError = Sqlca.LastError;
                bRet = false;
            }

            return bRet;

        }

        // 检出指定款式
        // sID: 要检出的款式ID
        public bool CheckOutGoods(string sID)
        {
            return base.CheckOut("tblGoods", sID);
        }

        // 检入指定款式
        // sID: 要检入的款式ID
        public bool CheckInGoods(string sID)
        {
            // SaveGoodsInfo also checks the goods in after an edit, inside its own transaction. A
            // separate call is only needed when the record is released without saving.
            return base.CheckIn("tblGoods", sID);
        }


        //保存款式款式信息
        // stGoodsInfo: 保存的款式信息
        // sMode: 保存的模式：添加/修改
        public bool SaveGoodsInfo(TORRETOEditPage page, HtmlInputFile InputFile,
            st_GoodsInfo stGoodsInfo, string sOldID, string sMode)
        {
            int nRows = 0;
            int i = 0;
            int nGoodsItemCount = 0;
            string sSql = string.Empty;
            string sMaxID = string.Empty;
            string sID = string.Empty;
            string sPictureUrl = string.Empty;
            string sPicturePath = string.Empty;
            string sFilePath = string.Empty;
            string sWebFilePath = string.Empty;
            bool bRet = false;
            bool bExist = false;

            DataTable dtGoodsItem = null;

            FileTransfer ft = null;

            // sID keeps the unquoted goods ID for IsExist and CheckIn, which receive raw values,
            // while the SQL text uses the quoted copy.
            sID = stGoodsInfo.sID;

            //保存上传的图片
            sPictureUrl = stGoodsInfo.sPictureUrl;
            // A non-empty picture URL means a file was chosen for upload. The original value stays
            // in sPictureUrl so the edit branch can later decide whether to overwrite
            // szPictureUrl.
            if (string.Empty != sPictureUrl)
            {
                // For add and copy, the duplicate-ID check runs before the upload, so no file is
                // written for a goods ID that would be refused. The insert branch repeats the
                // check to cover saves that have no picture.
                if ("add" == sMode || "copy" == sMode)
                {
                    bExist = this.IsExist("tblGoods", "szID", sID, "");
                    if (bExist)
                    {
                        LastError = "已经存在该款号的款式";
                        return false;
                    }
                }

                ft = new FileTransfer();
                // sMaxID starts as the goods ID and is passed by reference. After the call, its
                // value is what gets appended to the picture folder to form the stored URL.
                sMaxID = sID;
                // MapPath turns the app-relative folder into a physical path for the file write,
                // while the database keeps the app-relative form built below.
                sWebFilePath = page.MapPath("~/Data/Picture/Goods/");

                bRet = true;
                bExist = ft.UpLoadFile(InputFile, sWebFilePath, ref sMaxID, ref nRows, bRet);
                if (!bExist)
                {
                    LastError = ft.LastError;
                    return false;
                }

                stGoodsInfo.sPictureUrl = "~/Data/Picture/Goods/" + sMaxID;

            }

            // From here the fields are SQL literals. The picture URL is converted even when
            // nothing was uploaded, so it carries the caller's value.
            stGoodsInfo.sID = SqlConvert.ToSqlString(stGoodsInfo.sID);
            stGoodsInfo.sName = SqlConvert.ToSqlString(stGoodsInfo.sName);
            stGoodsInfo.sPictureUrl = SqlConvert.ToSqlString(stGoodsInfo.sPictureUrl);
            stGoodsInfo.sMemo = SqlConvert.ToSqlString(stGoodsInfo.sMemo);
            stGoodsInfo.sOwnerID = SqlConvert.ToSqlString(stGoodsInfo.sOwnerID);
            stGoodsInfo.sRecordTime = SqlConvert.ToSqlDateTime(stGoodsInfo.sRecordTime);

            // An edit changes only the name and memo, plus the picture URL after an upload. The
            // ID, owner and record time stay as stored.
            if ("edit" == sMode)
            {
                if (string.Empty == sPictureUrl)
                {
                    sSql = "update tblGoods set ";
                    sSql = sSql + "szName = " + stGoodsInfo.sName + ",";
                    sSql = sSql + "szMemo = " + stGoodsInfo.sMemo;
                    sSql = sSql + " where szID = " + stGoodsInfo.sID;
                }
                else
                {
                    sSql = "update tblGoods set ";
                    sSql = sSql + "szName = " + stGoodsInfo.sName + ",";
                    sSql = sSql + "szPictureUrl = " + stGoodsInfo.sPictureUrl + ",";
                    sSql = sSql + "szMemo = " + stGoodsInfo.sMemo;
                    sSql = sSql + " where szID = " + stGoodsInfo.sID;
                }

                // The update and the check-in run in one transaction on an explicitly opened
                // connection, so a failed check-in also undoes the update. Each exit path after a
                // successful Open calls Close.
                bExist = Sqlca.Open();
                if (!bExist)
                {
                    LastError = Sqlca.LastError;
                    return false;
                }

                bExist = Sqlca.BeginTransaction();
                if (false == bExist)
                {
                    LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return false;
                }

                bExist = Sqlca.ExecuteNonQuery(sSql);
                if (false == bExist)
                {
                    LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                // CheckIn gets the raw sID, and its failure is reported with the text from
                // Sqlca.LastError.
                bExist = this.CheckIn("tblGoods", sID);
                if (false == bExist)
                {
                    LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                bExist = Sqlca.CommitTransaction();
                if (false == bExist)
                {
                    LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return false;
                }
                Sqlca.Close();

            }
            else
            {
                // Every mode other than "edit" inserts a header. The insert stops with a message
                // when the goods ID is already taken, whether or not a picture was sent.
                bExist = this.IsExist("tblGoods", "szID", sID, "");
                if (bExist)
                {
                    LastError = "已经存在该款号的款式";
                    return false;
                }

                sSql = "insert into tblGoods";
                sSql = sSql + "(szID, szName, szPictureUrl, szMemo, szOwnerID, dtRecordTime) ";
                sSql = sSql + "values(";
                sSql = sSql + stGoodsInfo.sID + ",";
                sSql = sSql + stGoodsInfo.sName + ",";
                sSql = sSql + stGoodsInfo.sPictureUrl + ",";
                sSql = sSql + stGoodsInfo.sMemo + ",";
                sSql = sSql + stGoodsInfo.sOwnerID + ",";
                sSql = sSql + stGoodsInfo.sRecordTime + ")";

                // Copy mode wraps the header insert and the item duplication in a single
                // transaction, so a failure on any item also removes the new header.
                if ("copy" == sMode)
                {
                    bExist = Sqlca.Open();
                    if (!bExist)
                    {
                        LastError = Sqlca.LastError;
                        return false;
                    }

                    bExist = Sqlca.BeginTransaction();
                    if (false == bExist)
                    {
                        LastError = Sqlca.LastError;
                        Sqlca.Close();
                        return false;
                    }

                    bExist = Sqlca.ExecuteNonQuery(sSql);
                    if (false == bExist)
                    {
                        LastError = Sqlca.LastError;
                        Sqlca.RollbackTransaction();
                        Sqlca.Close();
                        return false;
                    }

                    // Items are read from the source goods sOldID on the open transaction. A
                    // source with no items leaves the loop at zero passes, and only the header is
                    // committed.
                    sSql = "select * from tblGoodsItem where szGoodsID = " 
                            + SqlConvert.ToSqlString(sOldID);
                    bExist = Sqlca.GetDataTable(sSql, ref dtGoodsItem);
                    if (!bExist)
                    {
                        LastError = Sqlca.LastError;
                        Sqlca.RollbackTransaction();
                        Sqlca.Close();
                        return false;
                    }
                    nGoodsItemCount = dtGoodsItem.Rows.Count;

                    
                    // Each copied item gets a new ID from GetMaxID, the new goods ID, and the new
                    // header's owner and record time. Original ID, material, width, length, unit
                    // dosage, unit, quantity, waste rate and memo come from the source row, turned
                    // back into literals.
                    for (i = 0; i < nGoodsItemCount; i++)
                    {
                        bExist = this.GetMaxID(ref sMaxID);
                        if (!bExist)
                        {
                            LastError = Sqlca.LastError;
                            Sqlca.RollbackTransaction();
                            Sqlca.Close();
                            return false;
                        }

                        sSql = "insert into tblGoodsItem";
                        sSql = sSql + "(szID, szGoodsID, szOriginalID, szMaterialID, fWidth, fLength, fUnitDosage,";
                        sSql = sSql + "szSpecUnit, fNum, fWasteRate, szMemo, szOwnerID, dtRecordTime) ";
                        sSql = sSql + "values(";
                        sSql = sSql + SqlConvert.ToSqlString(sMaxID) + ",";
                        sSql = sSql + stGoodsInfo.sID + ",";
                        sSql = sSql + SqlConvert.ToSqlString(dtGoodsItem.Rows[i]["szOriginalID"].ToString()) + ",";
                        sSql = sSql + SqlConvert.ToSqlString(dtGoodsItem.Rows[i]["szMaterialID"].ToString()) + ",";
                        sSql = sSql + SqlConvert.ToSqlNumber(dtGoodsItem.Rows[i]["fWidth"].ToString()) + ",";
                        sSql = sSql + SqlConvert.ToSqlNumber(dtGoodsItem.Rows[i]["fLength"].ToString()) + ",";
                        sSql = sSql + SqlConvert.ToSqlNumber(dtGoodsItem.Rows[i]["fUnitDosage"].ToString()) + ",";
                        sSql = sSql + SqlConvert.ToSqlString(dtGoodsItem.Rows[i]["szSpecUnit"].ToString()) + ",";
                        sSql = sSql + SqlConvert.ToSqlNumber(dtGoodsItem.Rows[i]["fNum"].ToString()) + ",";
                        sSql = sSql + SqlConvert.ToSqlNumber(dtGoodsItem.Rows[i]["fWasteRate"].ToString()) + ",";
                        sSql = sSql + SqlConvert.ToSqlString(dtGoodsItem.Rows[i]["szMemo"].ToString()) + ",";
                        sSql = sSql + stGoodsInfo.sOwnerID + ",";
                        sSql = sSql + stGoodsInfo.sRecordTime + ")";

                        bExist = Sqlca.ExecuteNonQuery(sSql);
                        if (false == bExist)
                        {
                            LastError = Sqlca.LastError;
                            Sqlca.RollbackTransaction();
                            Sqlca.Close();
                            return false;
                        }
                    }

                    bExist = Sqlca.CommitTransaction();
                    if (false == bExist)
                    {
                        LastError = Sqlca.LastError;
                        Sqlca.Close();
                        return false;
                    }
                    Sqlca.Close();

                }
                else
                {
                    // Plain add inserts the header alone, without Open, Close or a transaction
                    // around it.
                    bExist = Sqlca.ExecuteNonQuery(sSql);
                    if (false == bExist)
                    {
                        LastError = Sqlca.LastError;
                        return false;
                    }
                }

            }

            return true;
        }


        // 删除款式信息
        // sID: 要删除的款式ID
        public bool DeleteGoods(string sID)
        {
            return base.DeleteRecord("tblGoods", "szID", sID);
        }


        // 获得一个新的MaxID
        // sMaxID: 返回的新的MaxID
        public bool GetMaxID(ref string sMaxID)
        {
            bool bRet = false;

            // Although this method sits on the goods class, it generates tblGoodsItem IDs, which
            // is what the copy loop in SaveGoodsInfo needs for the duplicated item rows.
            bRet = base.GenerateID("tblGoodsItem", 20, ref sMaxID);

            return bRet;
        }


        //根据查询条件的数据生成查询条件
        public string GetQueryFilterString(string sQueryFilterValue)
        {
            int nCount = 0;
            string sQueryFilter = string.Empty;
            string sTmp = string.Empty;
            string[] sValues = null;


            // The input is one tab-separated record: goods ID pattern, name pattern, start date,
            // end date and owner list, in that order. Missing trailing fields only skip their
            // clauses. For example, an input with just an ID and a name gives nCount 2, so only
            // the first two steps can add conditions.
            if (null == sQueryFilterValue || string.Empty == sQueryFilterValue)
            {
                return string.Empty;
            }

            sValues = sQueryFilterValue.Split('\t');
            nCount = sValues.Length;
            //款号
            if (nCount > 0)
            {
                // A first condition is always emitted when any input is present. Every later clause
                // starts with " and ", so it relies on this first condition existing.
                sTmp = SqlConvert.ToSqlString(sValues[0]);
                // A value that SqlConvert renders as null or as an empty quoted string adds no ID
                // condition. The neutral 1 = 1 then takes its place.
                if ("null" != sTmp && "''" != sTmp)
                {
                    // like receives the literal as typed, so wildcards must already be part of the
                    // user's text; without them the ID must match as a whole.
                    sQueryFilter = "tblGoods.szID like " + sTmp;
                }
                else
                {
                    sQueryFilter = "1 = 1";
                }
            }

            //款名
            if (nCount > 1)
            {
                sTmp = SqlConvert.ToSqlString(sValues[1]);
                if ("null" != sTmp && "''" != sTmp)
                {
                    sQueryFilter = sQueryFilter + " and tblGoods.szName like " + sTmp;
                }

            }

            //录入时间起始时间
            if (nCount > 2)
            {
                // The start date is compared with >= against the converted literal. A value that
                // ToSqlDateTime renders as null is skipped.
                sTmp = SqlConvert.ToSqlDateTime(sValues[2]);
                if ("null" != sTmp)
                {
                    sQueryFilter = sQueryFilter + " and tblGoods.dtRecordTime >= " + sTmp;
                }
            }

            //录入时间结束时间
            if (nCount > 3)
            {
                DateTime tmpDateTime = DateTime.Today;
                // The end date is parsed first so that one day can be added. An end day D becomes
                // the start of D+1 in yyyy-MM-dd form, so records from any time on day D pass the
                // <= test, as does one stamped exactly at midnight of D+1. An end date that does
                // not parse adds nothing.
                if (TORRETODataConvert.StringToDateTime(sValues[3].ToString(), ref tmpDateTime))
                {
                    tmpDateTime = tmpDateTime.AddDays(1);
                    sTmp = tmpDateTime.ToString("yyyy-MM-dd");
                    sTmp = SqlConvert.ToSqlDateTime(sTmp);
                    if ("null" != sTmp)
                    {
                        sQueryFilter = sQueryFilter + " and tblGoods.dtRecordTime <= " + sTmp;
                    }
                }
            }

            //录入人【多人】
            if (nCount > 4)
            {
                // The owner field is first quoted as one string and then handed to ToInSqlString,
                // whose result is the operand of in, so several owners travel in this single
                // field.
                sTmp = SqlConvert.ToSqlString(sValues[4]);
                if ("null" != sTmp && "''" != sTmp)
                {
                    sTmp = SqlConvert.ToInSqlString(sTmp);
                    sQueryFilter = sQueryFilter + " and tblGoods.szOwnerID in " + sTmp;
                }
            }

            // An input that splits into fields but has no usable values returns "1 = 1" rather
            // than an empty string. Only null or empty input returns empty.
            return sQueryFilter;
        }

    }

}
