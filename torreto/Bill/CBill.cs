/*
 * Reads, writes and deletes orders in tblBill and their line items in tblBillItem through the
 * inherited Sqlca connection and base-class helpers, and turns a tab-separated filter string into
 * a where clause. Data travels as strings in the two structs: reads HTML-decode column text into
 * them, and saves pass each field through SqlConvert and join the results straight into SQL text.
 * Saving an order can first upload a card picture and store its relative path, and an edit runs
 * the update and then CheckIn between BeginTransaction and CommitTransaction. Each item save or
 * delete recomputes the order's fTotalMoney as the sum of quantity times price over its items, so
 * that column follows tblBillItem. Most failures return false with a message in LastError.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;

using torreto;
using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web;
using torreto.IxveTia.Web.UI;
using torreto.MMSBase;

namespace torreto.Bill
{
    //订单结构
    public struct st_BillInfo
    {
        /// <summary>
        /// Order code, matched against szID; it is the key for lookup, update, existence checks and
        /// delete.
        /// </summary>
        public string sID;
        public string sSales;
        public string sPickupType;
        public string sPayType;
        public string sPreShouGoodsDate;
        public string sPrePayDate;
        public string sPayCondition;
        public string sEarnest;
        public string sFaGoodsAddr;
        public string sState;
        /// <summary>
        /// Sum of nNum * fPrice over the order's items; SaveBillItemInfo and DeleteBillItem
        /// overwrite the column after every item change, so a value saved here does not survive the
        /// next item change.
        /// </summary>
        public string sTotalMoney;
        public string sCustom;
        public string sShouGoodsAddr;
        public string sShouGoodsMan;
        public string sShouGoodsManTel;
        /// <summary>
        /// On input to SaveBillInfo a non-empty value means a picture file was chosen and must be
        /// uploaded; it is then replaced by the relative path under ~/Data/Picture/BusCard/.
        /// </summary>
        public string sCardPictureUrl;
        public string sPackagingType;
        public string sFaGoodsDate;
        public string sShouGoodsDate;
        public string sPayDate;
        public string sQAID;
        public string sQADate;
        public string sMemo;
        public string sOwnerID;
        /// <summary>
        /// Read back without HTML decoding, unlike the other fields, and converted with
        /// ToSqlDateTime rather than ToSqlDate when saved.
        /// </summary>
        public string sRecordTime;       
    }
    /// <summary>
    /// One line item of an order; szBillID, szGoodsID and dtRecordTime together pick out a single
    /// row in every item query here, so one goods code can appear several times in an order under
    /// different record times.
    /// </summary>
    public struct st_BillItemInfo
    {
        /// <summary>
        /// Code of the owning order; the item queries match it against szBillID, and the total for
        /// that order is recomputed from it.
        /// </summary>
        public string sBillID;
        public string sGoodsID;
        /// <summary>
        /// Quantity and price are multiplied per row to give the order's fTotalMoney, e.g. 2 at
        /// 10.5 plus 3 at 4 gives 33.
        /// </summary>
        public string sNum;
        public string sPrice;
        public string sPackagingType;
        public string sMemo;
        public string sOwnerID;
        /// <summary>
        /// Part of the item key, so the exact text read back by GetBillItemInfoByID has to be
        /// passed unchanged to the edit and delete calls to match the same row.
        /// </summary>
        public string sRecordTime;  
    }
    /// <summary>
    /// 操作订单及订单子项的所有方法
    /// </summary>
    public class CBillOperate : MMSBiz
    {
        #region 简单调用重载父类

        /// <summary>
        /// All connection settings go straight to MMSBiz; this class adds no state of its own and
        /// works through the inherited Sqlca and LastError.
        /// </summary>
        public CBillOperate(
            string sConnectString,
            enumConnectType ConnectType,
            enumDbmsType DbmsType)
            : base(sConnectString, ConnectType, DbmsType)
        {
        }

        #endregion

        //获取订单
        public bool GetBillRecordSet(
            string sFilter,
            ref DataTable dtBill)
        {
            // Passes the caller's filter through unchanged, so it must already be valid SQL, for
            // example the string built by GetQueryFilterString.
            return base.GetRecordSet(
                "tblBill",
                "szID",
                sFilter,
                ref dtBill);
        }
        //获取订单
        public bool GetBillInfoByID(
            string sBillID,
            ref st_BillInfo stBillInfo)
        {
            int nCount = 0;
            string sSQL = string.Empty;
            string sFilter = string.Empty;
            bool bReturn = false;
            DataTable dtTemp = null;
            DataRow dr = null;

            //构造查询语句
            sFilter = "select * from tblBill where szID = " + SqlConvert.ToSqlString(sBillID);

            // nCount receives the row count and dtTemp the rows; a false return means the query
            // itself failed, which is kept apart from the not-found case below.
            bReturn = Sqlca.GetDataTable(sFilter, ref nCount, ref dtTemp);
            if (bReturn == true)
            {
                // Only the first matching row is read; szID is expected to be unique, since saves
                // refuse to insert a code that already exists.
                if (nCount > 0)
                {
                    dr = dtTemp.Rows[0];

                    // Text is HTML-decoded on the way out, so callers get the plain form of
                    // whatever was stored; dates and numbers come through DataRow.ToString and
                    // keep that formatting.
                    stBillInfo.sID = SqlConvert.ToHtmlDecodeString(dr["szID"].ToString());
                    stBillInfo.sSales = SqlConvert.ToHtmlDecodeString(dr["szSales"].ToString());
                    stBillInfo.sPickupType = SqlConvert.ToHtmlDecodeString(dr["szPickupType"].ToString());
                    stBillInfo.sPayType = SqlConvert.ToHtmlDecodeString(dr["szPayType"].ToString());
                    stBillInfo.sPreShouGoodsDate = SqlConvert.ToHtmlDecodeString(dr["dPreShouGoodsDate"].ToString());
                    stBillInfo.sPrePayDate = SqlConvert.ToHtmlDecodeString(dr["dPrePayDate"].ToString());
                    stBillInfo.sPayCondition = SqlConvert.ToHtmlDecodeString(dr["szPayCondition"].ToString());
                    stBillInfo.sEarnest = SqlConvert.ToHtmlDecodeString(dr["fEarnest"].ToString());
                    stBillInfo.sFaGoodsAddr = SqlConvert.ToHtmlDecodeString(dr["szFaGoodsAddr"].ToString());
                    stBillInfo.sState = SqlConvert.ToHtmlDecodeString(dr["szState"].ToString());
                    stBillInfo.sTotalMoney = SqlConvert.ToHtmlDecodeString(dr["fTotalMoney"].ToString());
                    stBillInfo.sCustom = SqlConvert.ToHtmlDecodeString(dr["szCustom"].ToString());
                    stBillInfo.sShouGoodsAddr = SqlConvert.ToHtmlDecodeString(dr["szShouGoodsAddr"].ToString());
                    stBillInfo.sShouGoodsMan = SqlConvert.ToHtmlDecodeString(dr["szShouGoodsMan"].ToString());
                    stBillInfo.sShouGoodsManTel = SqlConvert.ToHtmlDecodeString(dr["szShouGoodsManTel"].ToString());
                    stBillInfo.sCardPictureUrl = SqlConvert.ToHtmlDecodeString(dr["szCardPictureUrl"].ToString());
                    stBillInfo.sPackagingType = SqlConvert.ToHtmlDecodeString(dr["szPackagingType"].ToString());
                    stBillInfo.sFaGoodsDate = SqlConvert.ToHtmlDecodeString(dr["dFaGoodsDate"].ToString());
                    stBillInfo.sShouGoodsDate = SqlConvert.ToHtmlDecodeString(dr["dShouGoodsDate"].ToString());
                    stBillInfo.sPayDate = SqlConvert.ToHtmlDecodeString(dr["dPayDate"].ToString());
                    stBillInfo.sQAID = SqlConvert.ToHtmlDecodeString(dr["szQAID"].ToString());
                    stBillInfo.sQADate = SqlConvert.ToHtmlDecodeString(dr["dtQADate"].ToString());
                    stBillInfo.sMemo = SqlConvert.ToHtmlDecodeString(dr["szMemo"].ToString());
                    stBillInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(dr["szOwnerID"].ToString());
                    // Left undecoded and in the row's own string form.
                    stBillInfo.sRecordTime = dr["dtRecordTime"].ToString();

                    bReturn = true;
                }
                else
                {
                    // The struct passed by ref is left as the caller gave it whenever false is
                    // returned.
                    this.LastError = "不存在指定的订单信息";

                    bReturn = false;
                }
            }
            else
            {
                // The connection's own error text is copied up so callers only ever read this
                // object's LastError.
                this.LastError = Sqlca.LastError;

                bReturn = false;
            }

            return bReturn;
        }
        //检出操作
        public bool CheckOutBill(string sID)
        {
            // Pairs with CheckInBill; SaveBillInfo in edit mode calls the same base CheckIn itself
            // after a successful update.
            return base.CheckOut(
                "tblBill",
                sID);
        }
        //检入操作
        public bool CheckInBill(string sID)
        {
            return base.CheckIn(
                "tblBill",
                sID);
        }
        //操作订单
        public bool SaveBillInfo(
            TORRETOEditPage page,
            HtmlInputFile InputFile,
            st_BillInfo stBillInfo,
            string sMode)
        {
            int nCount = 0;
            string sSQL = string.Empty;
            string sID = string.Empty;
            string sPhotoPathAndName = string.Empty;
            string sPhotoSaveFolder = string.Empty;
            string sOldFileName = string.Empty;
            bool bReturn = false;
            bool bSaveNewFile = false;
            FileTransfer PhotoFileTransfer = null;

            // The ID is taken before the fields are converted, because the base IsExist and
            // CheckIn calls below take the raw code rather than the SQL literal.
            sID = stBillInfo.sID;
            sPhotoPathAndName = stBillInfo.sCardPictureUrl;

            // A picture is handled only when the picture field is non-empty; with no picture, add
            // mode inserts the empty value as converted and edit mode leaves szCardPictureUrl
            // untouched.
            if (string.Empty != sPhotoPathAndName)
            {
                //如果是添加订单
                if ("add" == sMode)
                {
                    //检测要操作的记录是否已经存在
                    bReturn = base.IsExist(
                        "tblBill",
                        "szID",
                        sID,
                        "");
                    // For an add the duplicate check runs before the upload so that no file is
                    // written for a code that will be rejected; the insert branch repeats the
                    // check afterwards.
                    if (true == bReturn)
                    {
                        this.LastError = "已经存在该编码的订单";

                        return false;
                    }
                }

                PhotoFileTransfer = new FileTransfer();

                // The file name is seeded with the order code and passed by ref, so the name
                // UpLoadFile hands back, not the seed, is what gets stored.
                sOldFileName = sID;
                // The physical folder for the upload; the database keeps only the app-relative
                // form built after a successful upload.
                sPhotoSaveFolder = page.MapPath("~/Data/Picture/BusCard/");
                bSaveNewFile = true;

                // On upload failure the method returns before any SQL runs, so the database is not
                // touched.
                bReturn = PhotoFileTransfer.UpLoadFile(InputFile, sPhotoSaveFolder, ref sOldFileName, ref nCount, bSaveNewFile);
                if (false == bReturn)
                {
                    this.LastError = PhotoFileTransfer.LastError;

                    return false;
                }
                //这里是相对地址
                stBillInfo.sCardPictureUrl = "~/Data/Picture/BusCard/" + sOldFileName;
            }


            //转换字符串
            stBillInfo.sID = SqlConvert.ToSqlString(stBillInfo.sID);
            // stBillInfo is a struct passed by value, so these conversions change only this
            // method's copy and the caller's struct keeps its raw values; from here on each field
            // holds SQL literal text and is joined into statements without added quotes.
            stBillInfo.sSales = SqlConvert.ToSqlString(stBillInfo.sSales);
            stBillInfo.sPickupType = SqlConvert.ToSqlString(stBillInfo.sPickupType);
            stBillInfo.sPayType = SqlConvert.ToSqlString(stBillInfo.sPayType);
            // Dates go through ToSqlDate while sQADate and sRecordTime use ToSqlDateTime, matching
            // the d and dt prefixes of their columns; numbers use ToSqlNumber.
            stBillInfo.sPreShouGoodsDate = SqlConvert.ToSqlDate(stBillInfo.sPreShouGoodsDate);
            stBillInfo.sPrePayDate = SqlConvert.ToSqlDate(stBillInfo.sPrePayDate);
            stBillInfo.sPayCondition = SqlConvert.ToSqlString(stBillInfo.sPayCondition);
            stBillInfo.sEarnest = SqlConvert.ToSqlNumber(stBillInfo.sEarnest);
            stBillInfo.sFaGoodsAddr = SqlConvert.ToSqlString(stBillInfo.sFaGoodsAddr);
            stBillInfo.sState = SqlConvert.ToSqlString(stBillInfo.sState);
            stBillInfo.sTotalMoney = SqlConvert.ToSqlNumber(stBillInfo.sTotalMoney);
            stBillInfo.sCustom = SqlConvert.ToSqlString(stBillInfo.sCustom);
            stBillInfo.sShouGoodsAddr = SqlConvert.ToSqlString(stBillInfo.sShouGoodsAddr);
            stBillInfo.sShouGoodsMan = SqlConvert.ToSqlString(stBillInfo.sShouGoodsMan);
            stBillInfo.sShouGoodsManTel = SqlConvert.ToSqlString(stBillInfo.sShouGoodsManTel);
            // Converted after the upload step, so the relative path just built is what goes into
            // the statement.
            stBillInfo.sCardPictureUrl = SqlConvert.ToSqlString(stBillInfo.sCardPictureUrl);
            stBillInfo.sPackagingType = SqlConvert.ToSqlString(stBillInfo.sPackagingType);
            stBillInfo.sFaGoodsDate = SqlConvert.ToSqlDate(stBillInfo.sFaGoodsDate);
            stBillInfo.sShouGoodsDate = SqlConvert.ToSqlDate(stBillInfo.sShouGoodsDate);
            stBillInfo.sPayDate = SqlConvert.ToSqlDate(stBillInfo.sPayDate);
            stBillInfo.sQAID = SqlConvert.ToSqlString(stBillInfo.sQAID);
            stBillInfo.sQADate = SqlConvert.ToSqlDateTime(stBillInfo.sQADate);
            stBillInfo.sMemo = SqlConvert.ToSqlString(stBillInfo.sMemo);
            stBillInfo.sOwnerID = SqlConvert.ToSqlString(stBillInfo.sOwnerID);
            stBillInfo.sRecordTime = SqlConvert.ToSqlDateTime(stBillInfo.sRecordTime);
        
            
            // Any mode other than "edit", including "add" or an unknown string, falls to the
            // insert branch.
            if ("edit" == sMode)
            {
                if (string.Empty == sPhotoPathAndName)//没有上传照片
                {
                    // Both update forms set the same columns apart from szCardPictureUrl; neither
                    // changes szID, szOwnerID or dtRecordTime, so the owner and creation time
                    // fixed at insert stay as they were.
                    sSQL = "update tblBill set ";
                    sSQL = sSQL + "szSales = " + stBillInfo.sSales + ",";
                    sSQL = sSQL + "szPickupType = " + stBillInfo.sPickupType + ",";
                    sSQL = sSQL + "szPayType = " + stBillInfo.sPayType + ",";
                    sSQL = sSQL + "dPreShouGoodsDate = " + stBillInfo.sPreShouGoodsDate + ",";
                    sSQL = sSQL + "dPrePayDate = " + stBillInfo.sPrePayDate + ",";
                    sSQL = sSQL + "szPayCondition = " + stBillInfo.sPayCondition + ",";
                    sSQL = sSQL + "fEarnest = " + stBillInfo.sEarnest + ",";
                    sSQL = sSQL + "szFaGoodsAddr = " + stBillInfo.sFaGoodsAddr + ",";
                    sSQL = sSQL + "szState = " + stBillInfo.sState + ",";
                    sSQL = sSQL + "fTotalMoney = " + stBillInfo.sTotalMoney + ",";
                    sSQL = sSQL + "szCustom = " + stBillInfo.sCustom + ",";
                    sSQL = sSQL + "szShouGoodsAddr = " + stBillInfo.sShouGoodsAddr + ",";
                    sSQL = sSQL + "szShouGoodsMan = " + stBillInfo.sShouGoodsMan + ",";
                    sSQL = sSQL + "szShouGoodsManTel = " + stBillInfo.sShouGoodsManTel + ",";
                    sSQL = sSQL + "szPackagingType = " + stBillInfo.sPackagingType + ",";
                    sSQL = sSQL + "dFaGoodsDate = " + stBillInfo.sFaGoodsDate + ",";
                    sSQL = sSQL + "dShouGoodsDate = " + stBillInfo.sShouGoodsDate + ",";
                    sSQL = sSQL + "dPayDate = " + stBillInfo.sPayDate + ",";
                    sSQL = sSQL + "szQAID = " + stBillInfo.sQAID + ",";
                    sSQL = sSQL + "dtQADate = " + stBillInfo.sQADate + ",";
                    sSQL = sSQL + "szMemo = " + stBillInfo.sMemo;
                    sSQL = sSQL + " where szID = " + stBillInfo.sID;
                }
                else//已经上传了照片
                {
                    // Same as the branch above plus szCardPictureUrl, written only when a new
                    // picture was uploaded.
                    sSQL = "update tblBill set ";
                    sSQL = sSQL + "szSales = " + stBillInfo.sSales + ",";
                    sSQL = sSQL + "szPickupType = " + stBillInfo.sPickupType + ",";
                    sSQL = sSQL + "szPayType = " + stBillInfo.sPayType + ",";
                    sSQL = sSQL + "dPreShouGoodsDate = " + stBillInfo.sPreShouGoodsDate + ",";
                    sSQL = sSQL + "dPrePayDate = " + stBillInfo.sPrePayDate + ",";
                    sSQL = sSQL + "szPayCondition = " + stBillInfo.sPayCondition + ",";
                    sSQL = sSQL + "fEarnest = " + stBillInfo.sEarnest + ",";
                    sSQL = sSQL + "szFaGoodsAddr = " + stBillInfo.sFaGoodsAddr + ",";
                    sSQL = sSQL + "szState = " + stBillInfo.sState + ",";
                    sSQL = sSQL + "fTotalMoney = " + stBillInfo.sTotalMoney + ",";
                    sSQL = sSQL + "szCustom = " + stBillInfo.sCustom + ",";
                    sSQL = sSQL + "szShouGoodsAddr = " + stBillInfo.sShouGoodsAddr + ",";
                    sSQL = sSQL + "szShouGoodsMan = " + stBillInfo.sShouGoodsMan + ",";
                    sSQL = sSQL + "szShouGoodsManTel = " + stBillInfo.sShouGoodsManTel + ",";
                    sSQL = sSQL + "szCardPictureUrl = " + stBillInfo.sCardPictureUrl + ",";
                    sSQL = sSQL + "szPackagingType = " + stBillInfo.sPackagingType + ",";
                    sSQL = sSQL + "dFaGoodsDate = " + stBillInfo.sFaGoodsDate + ",";
                    sSQL = sSQL + "dShouGoodsDate = " + stBillInfo.sShouGoodsDate + ",";
                    sSQL = sSQL + "dPayDate = " + stBillInfo.sPayDate + ",";
                    sSQL = sSQL + "szQAID = " + stBillInfo.sQAID + ",";
                    sSQL = sSQL + "dtQADate = " + stBillInfo.sQADate + ",";
                    sSQL = sSQL + "szMemo = " + stBillInfo.sMemo;
                    sSQL = sSQL + " where szID = " + stBillInfo.sID;
                }
                //打开数据库
                bReturn = Sqlca.Open();
                // The connection is opened before the transaction starts; if opening fails there
                // is nothing to close, so the method returns at once.
                if (false == bReturn)
                {
                    this.LastError = Sqlca.LastError;

                    return false;
                }
                //开启事务处理
                bReturn = Sqlca.BeginTransaction();
                // Once open, every failure path closes the connection before returning.
                if (false == bReturn)
                {
                    this.LastError = Sqlca.LastError;

                    Sqlca.Close();

                    return false;
                }
                //操作数据库
                bReturn = Sqlca.ExecuteNonQuery(sSQL);
                // A failed update is rolled back, so the row stays as it was.
                if (false == bReturn)
                {
                    this.LastError = Sqlca.LastError;
                    //回滚事务
                    Sqlca.RollbackTransaction();

                    Sqlca.Close();

                    return false;
                }
                //检入
                bReturn = base.CheckIn("tblBill", sID);
                // A failed CheckIn also rolls back the update already run, so the row is never
                // changed without being checked in too.
                if (false == bReturn)
                {
                    this.LastError = Sqlca.LastError;
                    //回滚事务
                    Sqlca.RollbackTransaction();

                    Sqlca.Close();

                    return false;
                }
                //提交事务
                bReturn = Sqlca.CommitTransaction();
                // No rollback is attempted after a failed commit; the connection is only closed.
                if (false == bReturn)
                {
                    this.LastError = Sqlca.LastError;

                    Sqlca.Close();

                    return false;
                }
                //关闭数据库
                Sqlca.Close();

                // Success needs all of open, begin, update, CheckIn and commit.
                return true;
            }
            else
            {
                //检测要操作的记录是否已经存在
                bReturn = base.IsExist(
                    "tblBill", 
                    "szID",
                    sID,
                    "");
                // The insert is refused when the code already exists, which keeps the single-row
                // reads by szID unambiguous.
                if (true == bReturn)
                {
                    this.LastError = "已经存在该编码的订单";

                    return false;
                }

                //构造添加语句

                sSQL = "insert into tblBill";
                // The column list and the values list below must stay in the same order, 25
                // entries each; adding a column means editing both.
                sSQL = sSQL
                    + "(szID, szSales, szPickupType, szPayType, dPreShouGoodsDate,";
                sSQL = sSQL
                    + "dPrePayDate, szPayCondition, fEarnest, szFaGoodsAddr, szState,";
                sSQL = sSQL
                    + "fTotalMoney, szCustom, szShouGoodsAddr, szShouGoodsMan, szShouGoodsManTel,";
                sSQL = sSQL
                    + "szCardPictureUrl, szPackagingType, dFaGoodsDate, dShouGoodsDate,";
                sSQL = sSQL
                    + "dPayDate, szQAID, dtQADate, szMemo, szOwnerID, dtRecordTime) ";
                // The values are the converted literals, so an empty date or number goes in as
                // whatever the converter produced for it.
                sSQL = sSQL
                    + "values("
                    + stBillInfo.sID + ","
                    + stBillInfo.sSales + ","
                    + stBillInfo.sPickupType + ","
                    + stBillInfo.sPayType + ","
                    + stBillInfo.sPreShouGoodsDate + ",";
                sSQL = sSQL
                    + stBillInfo.sPrePayDate + ","
                    + stBillInfo.sPayCondition + ","
                    + stBillInfo.sEarnest + ","
                    + stBillInfo.sFaGoodsAddr + ","
                    + stBillInfo.sState + ",";
                sSQL = sSQL
                    + stBillInfo.sTotalMoney + ","
                    + stBillInfo.sCustom + ","
                    + stBillInfo.sShouGoodsAddr + ","
                    + stBillInfo.sShouGoodsMan + ","
                    + stBillInfo.sShouGoodsManTel + ",";
                sSQL = sSQL
                    + stBillInfo.sCardPictureUrl + ","
                    + stBillInfo.sPackagingType + ","
                    + stBillInfo.sFaGoodsDate + ","
                    + stBillInfo.sShouGoodsDate + ",";
                sSQL = sSQL
                    + stBillInfo.sPayDate + ","
                    + stBillInfo.sQAID + ","
                    + stBillInfo.sQADate + ","
                    + stBillInfo.sMemo + ","
                    + stBillInfo.sOwnerID + ","
                    + stBillInfo.sRecordTime + ")";

                //操作数据库
                bReturn = Sqlca.ExecuteNonQuery(sSQL);
                // The insert is one statement run without Open or BeginTransaction, unlike the
                // edit path.
                if (false == bReturn)
                {
                    this.LastError = Sqlca.LastError;

                    return false;
                }

                return true;
            }
        }
        //删除订单
        public bool DeleteBill(
            string sID)
        {
            // Only the tblBill row is passed to the base delete; nothing here touches tblBillItem.
            return base.DeleteRecord(
                "tblBill",
                "szID",
                sID);
        }
        /// <summary>
        /// 获得过滤信息
        /// </summary>
        /// <param name="sQueryFilterValue"></param>
        /// <returns></returns>
        public string GetQueryFilterString(
            string sQueryFilterValue)
        {
            // Builds a where clause from up to 19 tab-separated fields, each in a fixed position;
            // an empty field adds no condition, and fields past the nineteenth are ignored.
            int nCount = 0;
            string sSQL = string.Empty;
            string sTemp = string.Empty;
            string[] sOutArray = null;

            // Null or empty input gives an empty string, which callers get in place of a clause.
            if (null == sQueryFilterValue
                || string.Empty == sQueryFilterValue)
            {
                return string.Empty;
            }

            // Split always returns at least one element, so the first block below always runs once
            // this point is reached.
            sOutArray = sQueryFilterValue.Split('\t');
            nCount = sOutArray.Length;
            //合成查询串
            if (nCount > 0)//1
            {
                sTemp = SqlConvert.ToSqlString(sOutArray[0]);
                // With no code given, "1 = 1" starts the clause so every later part can begin with
                // " and "; e.g. "\t\t100" gives "1 = 1 and fEarnest >= " followed by the converted
                // 100.
                sSQL = ("null" != sTemp && "''" != sTemp) ? "szID like " + sTemp : "1 = 1";
            }

            if (nCount > 1)//2
            {
                sTemp = SqlConvert.ToSqlString(sOutArray[1]);

                // A converted value of null or '' is taken to mean the field was left blank.
                if ("null" != sTemp
                    && "''" != sTemp)
                {
                    // The single literal goes through ToInSqlString to form the list for the in
                    // clause on szSales.
                    sTemp = SqlConvert.ToInSqlString(sTemp);

                    sSQL = sSQL + " and szSales in " + sTemp;
                }
            }

            if (nCount > 2)//3
            {
                // Fields 3 and 4 bound the deposit from below and above; either may be blank,
                // giving an open range.
                sTemp = SqlConvert.ToSqlNumber(sOutArray[2]);

                if ("null" != sTemp
                    && "''" != sTemp)
                {
                    sSQL = sSQL + " and fEarnest >= " + sTemp;
                }
            }

            if (nCount > 3)//4
            {
                sTemp = SqlConvert.ToSqlNumber(sOutArray[3]);

                if ("null" != sTemp
                    && "''" != sTemp)
                {
                    sSQL = sSQL + " and fEarnest <= " + sTemp;
                }
            }
            if (nCount > 4)//5
            {
                // Fields 5 and 6 bound fTotalMoney in the same way.
                sTemp = SqlConvert.ToSqlNumber(sOutArray[4]);

                if ("null" != sTemp
                    && "''" != sTemp)
                {
                    sSQL = sSQL + " and fTotalMoney >= " + sTemp;
                }
            }
            if (nCount > 5)//6
            {
                sTemp = SqlConvert.ToSqlNumber(sOutArray[5]);

                if ("null" != sTemp
                    && "''" != sTemp)
                {
                    sSQL = sSQL + " and fTotalMoney <= " + sTemp;
                }
            }

            if (nCount > 6)//7
            {
                // Field 7 is a list of states matched with in, built the same way as field 2.
                sTemp = SqlConvert.ToSqlString(sOutArray[6]);

                if ("null" != sTemp
                    && "''" != sTemp)
                {
                    sTemp = SqlConvert.ToInSqlString(sTemp);

                    sSQL = sSQL + " and szState in " + sTemp;
                }
            }

            if (nCount > 7)//8
            {
                // Field 8 uses like, so any pattern characters in the text reach the query as
                // written.
                sTemp = SqlConvert.ToSqlString(sOutArray[7]);

                if ("null" != sTemp
                    && "''" != sTemp)
                {
                    sSQL = sSQL + " and szShouGoodsMan like " + sTemp;
                }
            }

            if (nCount > 8)//9
            {
                // Date fields check only for "null", not "''"; fields 9 to 18 come in from/to
                // pairs for dPreShouGoodsDate, dPrePayDate, dFaGoodsDate, dShouGoodsDate and
                // dPayDate, in that order.
                sTemp = SqlConvert.ToSqlDate(sOutArray[8]);

                if ("null" != sTemp)
                {
                    sSQL = sSQL + " and dPreShouGoodsDate >= " + sTemp;
                }
            }

            if (nCount > 9)//10
            {
                sTemp = SqlConvert.ToSqlDate(sOutArray[9]);

                if ("null" != sTemp)
                {
                    sSQL = sSQL + " and dPreShouGoodsDate <= " + sTemp;
                }
            }

            if (nCount > 10)//11
            {
                sTemp = SqlConvert.ToSqlDate(sOutArray[10]);

                if ("null" != sTemp)
                {
                    sSQL = sSQL + " and dPrePayDate >= " + sTemp;
                }
            }

            if (nCount > 11)//12
            {
                sTemp = SqlConvert.ToSqlDate(sOutArray[11]);

                if ("null" != sTemp)
                {
                    sSQL = sSQL + " and dPrePayDate <= " + sTemp;
                }
            }

            if (nCount > 12)//13
            {
                sTemp = SqlConvert.ToSqlDate(sOutArray[12]);

                if ("null" != sTemp)
                {
                    sSQL = sSQL + " and dFaGoodsDate >= " + sTemp;
                }
            }

            if (nCount > 13)//14
            {
                sTemp = SqlConvert.ToSqlDate(sOutArray[13]);

                if ("null" != sTemp)
                {
                    sSQL = sSQL + " and dFaGoodsDate <= " + sTemp;
                }
            }

            if (nCount > 14)//15
            {
                sTemp = SqlConvert.ToSqlDate(sOutArray[14]);

                if ("null" != sTemp)
                {
                    sSQL = sSQL + " and dShouGoodsDate >= " + sTemp;
                }
            }

            if (nCount > 15)//16
            {
                sTemp = SqlConvert.ToSqlDate(sOutArray[15]);

                if ("null" != sTemp)
                {
                    sSQL = sSQL + " and dShouGoodsDate <= " + sTemp;
                }
            }

            if (nCount > 16)//17
            {
                sTemp = SqlConvert.ToSqlDate(sOutArray[16]);

                if ("null" != sTemp)
                {
                    sSQL = sSQL + " and dPayDate >= " + sTemp;
                }
            }

            if (nCount > 17)//18
            {
                sTemp = SqlConvert.ToSqlDate(sOutArray[17]);

                if ("null" != sTemp)
                {
                    sSQL = sSQL + " and dPayDate <= " + sTemp;
                }
            }
           
            // Field 19 restricts szOwnerID to a list, built like fields 2 and 7.
            if (nCount > 18)//19
            {
                sTemp = SqlConvert.ToSqlString(sOutArray[18]);

                if ("null" != sTemp
                    && "''" != sTemp)
                {
                    sTemp = SqlConvert.ToInSqlString(sTemp);

                    sSQL = sSQL + " and szOwnerID in " + sTemp;
                }
            }

            // The result has no leading "where"; e.g. "B1\tS1" gives "szID like " plus the
            // converted B1, then " and szSales in " plus the list built from S1.
            return sSQL;
        }

        //获取订单子项
        public bool GetBillItemRecordSet(
            string sBillID,
            ref DataTable dtBillItem)
        {
            string sFilter = string.Empty;

            // Only the order code is filtered on; the other string passed below lists dtRecordTime
            // and szGoodsID, the two columns that together with szBillID key each item.
            sFilter = "szBillID = " + SqlConvert.ToSqlString(sBillID);

            return base.GetRecordSet(
                "tblBillItem",
                "dtRecordTime, szGoodsID",
                sFilter,
                ref dtBillItem);
        }

        //通过编码获取订单子项信息
        public bool GetBillItemInfoByID(
            string sBillID,
            string sGoodsID,
            string sRecordTime,
            ref st_BillItemInfo stBillItemInfo)
        {
            // Looks up a single item by its three-part key; the record time goes through
            // ToSqlDateTime, so it must parse back to the stored value exactly or no row matches.
            int nCount = 0;
            string sFilter = string.Empty;
            bool bReturn = false;
            DataTable dtTemp = null;
            DataRow dr = null;

            //构造查询语句
            sFilter = "select * from tblBillItem where szBillID = "
                + SqlConvert.ToSqlString(sBillID) + " and szGoodsID = "
                + SqlConvert.ToSqlString(sGoodsID) + " and dtRecordTime = "
                + SqlConvert.ToSqlDateTime(sRecordTime);

            // As with orders, a query failure and an empty result are kept apart and give
            // different LastError text.
            bReturn = Sqlca.GetDataTable(sFilter, ref nCount, ref dtTemp);
            if (bReturn == true)
            {
                if (nCount > 0)
                {
                    dr = dtTemp.Rows[0];

                    stBillItemInfo.sBillID = SqlConvert.ToHtmlDecodeString(dr["szBillID"].ToString());
                    stBillItemInfo.sGoodsID = SqlConvert.ToHtmlDecodeString(dr["szGoodsID"].ToString());
                    stBillItemInfo.sNum = SqlConvert.ToHtmlDecodeString(dr["nNum"].ToString());
                    stBillItemInfo.sPrice = SqlConvert.ToHtmlDecodeString(dr["fPrice"].ToString());
                    stBillItemInfo.sPackagingType = SqlConvert.ToHtmlDecodeString(dr["szPackagingType"].ToString());
                    stBillItemInfo.sMemo = SqlConvert.ToHtmlDecodeString(dr["szMemo"].ToString());
                    stBillItemInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(dr["szOwnerID"].ToString());
                    // The record time is kept undecoded so it can be passed straight back as part
                    // of the key.
                    stBillItemInfo.sRecordTime = dr["dtRecordTime"].ToString();
                    bReturn = true;
                }
                else
                {
                    this.LastError = "不存在指定的订单款式信息";

                    bReturn = false;
                }
            }
            else
            {
                this.LastError = Sqlca.LastError;

                bReturn = false;
            }

            return bReturn;
        }
        //操作订单子项
        public bool SaveBillItemInfo(
             st_BillItemInfo stBillItemInfo,
            string sMode)
        {
            // Saves one item and then recomputes its order's total, all in a single transaction:
            // either the item change and the new total are both committed or both rolled back.
            string sTotalMoney = string.Empty;
            string sSQL = string.Empty;
            bool bReturn = false;

            //转换字符串
            stBillItemInfo.sBillID = SqlConvert.ToSqlString(stBillItemInfo.sBillID);
            // The struct is a copy, so these conversions do not reach the caller; each field
            // becomes literal text for the statements below.
            stBillItemInfo.sGoodsID = SqlConvert.ToSqlString(stBillItemInfo.sGoodsID);
            stBillItemInfo.sNum = SqlConvert.ToSqlNumber(stBillItemInfo.sNum);
            stBillItemInfo.sPrice = SqlConvert.ToSqlNumber(stBillItemInfo.sPrice);
            stBillItemInfo.sPackagingType = SqlConvert.ToSqlString(stBillItemInfo.sPackagingType);
            stBillItemInfo.sMemo = SqlConvert.ToSqlString(stBillItemInfo.sMemo);
            stBillItemInfo.sOwnerID = SqlConvert.ToSqlString(stBillItemInfo.sOwnerID);
            // The record time is both a stored value on insert and part of the key on edit, so on
            // edit it must equal the stored time.
            stBillItemInfo.sRecordTime = SqlConvert.ToSqlDateTime(stBillItemInfo.sRecordTime);//设置aspx中时间值

            //打开数据库
            bReturn = Sqlca.Open();
            // The connection is opened and the transaction begun before the mode is checked, so
            // both branches share one transaction.
            if (false == bReturn)
            {
                this.LastError = Sqlca.LastError;

                return false;
            }
            //开启事务处理
            bReturn = Sqlca.BeginTransaction();
            if (false == bReturn)
            {
                this.LastError = Sqlca.LastError;

                Sqlca.Close();

                return false;
            }
            //更改订单子项
            if ("edit" == sMode)
            {
                //构造操作语句
                sSQL = "update tblBillItem set ";
                // Only quantity, price, packaging and memo change; the key columns and the owner
                // are used only to find the row.
                sSQL = sSQL + "nNum = " + stBillItemInfo.sNum + ",";
                sSQL = sSQL + "fPrice = " + stBillItemInfo.sPrice + ",";
                sSQL = sSQL + "szPackagingType = " + stBillItemInfo.sPackagingType + ",";
                sSQL = sSQL + "szMemo = " + stBillItemInfo.sMemo;
                sSQL = sSQL + " where szBillID = " + stBillItemInfo.sBillID
                    + " and szGoodsID = " + stBillItemInfo.sGoodsID
                    + " and dtRecordTime = " + stBillItemInfo.sRecordTime;

                // If no row matches the key the statement may still succeed, and the method goes
                // on to recompute the total.
                bReturn = Sqlca.ExecuteNonQuery(sSQL);
                if (false == bReturn)
                {
                    this.LastError = Sqlca.LastError;
                    //回滚事务
                    Sqlca.RollbackTransaction();

                    Sqlca.Close();

                    return false;
                }
            }
            else
            {
                //构造添加语句

                sSQL = "insert into tblBillItem";
                // Any mode other than "edit" inserts; a duplicate key is not checked for here, so
                // whether it is refused depends on the table.
                sSQL = sSQL
                    + "(szBillID, szGoodsID, nNum, fPrice, szPackagingType, szMemo, szOwnerID, dtRecordTime) ";
                sSQL = sSQL
                    + "values("
                    + stBillItemInfo.sBillID + ","
                    + stBillItemInfo.sGoodsID + ",";
                sSQL = sSQL
                    + stBillItemInfo.sNum + ","
                    + stBillItemInfo.sPrice + ","
                    + stBillItemInfo.sPackagingType + ",";
                sSQL = sSQL
                    + stBillItemInfo.sMemo + ","
                    + stBillItemInfo.sOwnerID + ","
                    + stBillItemInfo.sRecordTime + ")";

                //操作数据库
                bReturn = Sqlca.ExecuteNonQuery(sSQL);
                if (false == bReturn)
                {
                    this.LastError = Sqlca.LastError;
                    //回滚事务
                    Sqlca.RollbackTransaction();

                    Sqlca.Close();

                    return false;
                }
            }

            //获取费用
            sSQL = "select sum(nNum * fPrice) from  tblBillItem where szBillID = " + stBillItemInfo.sBillID;

            // The total is summed over every item of the order inside the same transaction, so it
            // sees the change just made; e.g. items 2 at 10.5 and 3 at 4 give 33.
            bReturn = Sqlca.GetString(sSQL, ref sTotalMoney);
            if (false == bReturn)
            {
                this.LastError = Sqlca.LastError;
                //回滚事务
                Sqlca.RollbackTransaction();

                Sqlca.Close();

                return false;
            }
            //更改费用
            sSQL = "update tblBill set fTotalMoney = "
                + SqlConvert.ToSqlNumber(sTotalMoney) + " where szID = "
                + stBillItemInfo.sBillID;

            // The sum read back as text is converted again with ToSqlNumber before being written
            // to the order.
            bReturn = Sqlca.ExecuteNonQuery(sSQL);
            if (false == bReturn)
            {
                this.LastError = Sqlca.LastError;
                //回滚事务
                Sqlca.RollbackTransaction();

                Sqlca.Close();

                return false;
            }

            //提交事务
            bReturn = Sqlca.CommitTransaction();
            // As in SaveBillInfo, a failed commit only closes the connection.
            if (false == bReturn)
            {
                this.LastError = Sqlca.LastError;

                Sqlca.Close();

                return false;
            }
            //关闭数据库
            Sqlca.Close();

            return true;
        }
        //删除订单子项
        public bool DeleteBillItem(
            string sBillID,
            string sGoodsID,
            string sRecordTime
            )
        {
            // Deletes one item by its three-part key and then recomputes the order's total the
            // same way SaveBillItemInfo does.
            string sTotalMoney = string.Empty;
            string sSQL = string.Empty;
            string sSubKey = string.Empty;
            bool bReturn = false;

            // The base delete matches szBillID itself; the goods code and record time are passed
            // as an extra condition to narrow it to one item.
            sSubKey = "szGoodsID = " + SqlConvert.ToSqlString(sGoodsID) 
                + " and dtRecordTime = " + SqlConvert.ToSqlDateTime(sRecordTime);

            //删除订单子项
            bReturn = base.DeleteRecord(
                "tblBillItem",
                "szBillID",
                sBillID,
                sSubKey);

            // LastError is not set here on this path; whatever the base delete left there is what
            // callers see.
            if (false == bReturn)
            {                
                return false;
            }
            //获取费用
            sSQL = "select sum(nNum * fPrice) from  tblBillItem where szBillID = " 
                + SqlConvert.ToSqlString(sBillID);

            // These steps are not wrapped in a transaction, so a failure here returns false with
            // the item already deleted and the total not yet updated.
            bReturn = Sqlca.GetString(sSQL, ref sTotalMoney);
            if (false == bReturn)
            {                
                this.LastError = Sqlca.LastError;
                return false;
            }
            //更改费用
            sSQL = "update tblBill set fTotalMoney = "
                + SqlConvert.ToSqlNumber(sTotalMoney) + " where szID = "
                + SqlConvert.ToSqlString(sBillID);

            // After a successful delete the stored total again equals the sum over the remaining
            // items.
            bReturn = Sqlca.ExecuteNonQuery(sSQL);
            if (false == bReturn)
            {                
                this.LastError = Sqlca.LastError;
                return false;
            }
            
            return true;
        }

        //获取订单款式价格
        public bool GetGoodsCostByID(
            string sGoodsID,
            ref string sOutFactoryCost,
            ref string sMarketCost)
        {
            // Reads the factory and market prices of one goods code from tblGoodsCost with two
            // separate single-value queries.
            string sTemp = string.Empty;
            string sOutFactoryCostTemp = string.Empty;
            string sMarketCostTemp = string.Empty;
            bool bReturn = false;

            //构造查询语句
            sTemp = "select fOutFactoryCost from tblGoodsCost where szGoodsID = "
                + SqlConvert.ToSqlString(sGoodsID);
            
            // The first failure returns before the second query runs.
            bReturn = Sqlca.GetString(sTemp, ref sOutFactoryCostTemp);            
            if (false == bReturn)
            {
                this.LastError = Sqlca.LastError;

                return false;
            }

            sTemp = "select fMarketCost from tblGoodsCost where szGoodsID = "
                + SqlConvert.ToSqlString(sGoodsID);

            bReturn = Sqlca.GetString(sTemp, ref sMarketCostTemp);
            if (false == bReturn)
            {
                this.LastError = Sqlca.LastError;

                return false;
            }

            // The ref outputs are written only after both queries succeed, so on failure the
            // caller's variables keep their earlier values.
            sOutFactoryCost = sOutFactoryCostTemp;
            sMarketCost = sMarketCostTemp;

            return true;
        }
    }
}
