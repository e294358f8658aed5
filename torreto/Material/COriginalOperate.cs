/*
 * Reads, saves, deletes and filters raw-material rows in tblOriginal through the MMSBiz base
 * class, reporting failure as a false return plus a LastError message. A save may first store an
 * uploaded picture. Then it either updates the row, in one explicit transaction that also calls
 * CheckIn, or inserts a new row whose ID carries a "C" prefix. Field values travel in the
 * st_OriginalInfo struct as strings. GetQueryFilterString turns tab-separated client input into a
 * condition string that can be handed to GetOriginalRecordSet as sFilter.
 */
using System.Web;
using System.Web.UI.HtmlControls;
using System.Data;
using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web;
using torreto.IxveTia.Web.UI;
using torreto.MMSBase;  

namespace torreto.Material
{
    /// <summary>
    /// 原料操作类
    /// </summary>
    public class COriginalOperate : torreto.MMSBase.MMSBiz
    {
        // 构造函数
        public COriginalOperate(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
            : base(sConnectString, ConnectType, DbmsType)
        {
        }

        #region *** 获取原料记录集 ***
        /// <summary>
        /// Delegates to the base GetRecordSet with the table name and the szID key column, passing
        /// sFilter through unchanged.
        /// </summary>
        public bool GetOriginalRecordSet(string sFilter, ref DataTable dtOriginal)
        {
            return GetRecordSet("tblOriginal", "szID", sFilter, ref dtOriginal);
        }
        #endregion

        #region *** 获取指定的原料信息 ***
        /// <summary>
        /// Selects by szID and copies only the first returned row into the caller's struct. It
        /// returns false with LastError set both when the query fails and when no row matches, and
        /// in those cases the struct is left untouched.
        /// </summary>
        public bool GetOriginalInfoByID(string sOriginalID, ref st_OriginalInfo stOriginalInfo)
        {
            int nRows = 0;
            string sSql = string.Empty;
            string sFilter = string.Empty;
            bool bRet = false;
            DataTable dt = null;
            DataRow dr = null;

            // The ID goes through SqlConvert.ToSqlString before concatenation, the same conversion
            // SaveOriginalInfo applies to the text values it writes.
            sSql = "select * from tblOriginal where szID = " + SqlConvert.ToSqlString(sOriginalID);
            bRet = Sqlca.GetDataTable(sSql, ref nRows, ref dt);
            if (bRet)
            {
                if (0 < nRows)
                {
                    // Most columns pass through ToHtmlDecodeString, but sIsCollectStat and
                    // sRecordTime take plain ToString. Numeric columns such as fSpec and fPrice
                    // also end up as strings.
                    dr = dt.Rows[0];
                    // 编号
                    stOriginalInfo.sID = SqlConvert.ToHtmlDecodeString(dr["szID"].ToString());
                    // 名称
                    stOriginalInfo.sName = SqlConvert.ToHtmlDecodeString(dr["szName"].ToString());
                    // 规格尺寸            
                    stOriginalInfo.sSpec = SqlConvert.ToHtmlDecodeString(dr["fSpec"].ToString());
                    // 规格单位         
                    stOriginalInfo.sSpecUnit = SqlConvert.ToHtmlDecodeString(dr["szSpecUnit"].ToString());
                    // 价格              
                    stOriginalInfo.sPrice = SqlConvert.ToHtmlDecodeString(dr["fPrice"].ToString());
                    // 价格单位              
                    stOriginalInfo.sPriceUnit = SqlConvert.ToHtmlDecodeString(dr["szPriceUnit"].ToString());
                    // 计量单位          
                    stOriginalInfo.sStandardUnit = SqlConvert.ToHtmlDecodeString(dr["szStandardUnit"].ToString());
                    // 领用单位             
                    stOriginalInfo.sFetchUnit = SqlConvert.ToHtmlDecodeString(dr["szFetchUnit"].ToString());
                    // 是否统计             
                    stOriginalInfo.sIsCollectStat = dr["szIsCollectStat"].ToString();
                    // 图片URL            
                    stOriginalInfo.sPictureUrl = SqlConvert.ToHtmlDecodeString(dr["szPictureUrl"].ToString());
                    // 备注               
                    stOriginalInfo.sMemo = SqlConvert.ToHtmlDecodeString(dr["szMemo"].ToString());
                    // 负责人                
                    stOriginalInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(dr["szOwnerID"].ToString());
                    // 录入时间              
                    stOriginalInfo.sRecordTime = dr["dtRecordTime"].ToString();

                    bRet = true;
                }
                else
                {
                    // A missing row gets its own message, separate from the database error copied
                    // from Sqlca.LastError in the else branch.
                    this.LastError = "不存在指定的原料信息";
                    bRet = false;
                }
            }
            else
            {
                this.LastError = Sqlca.LastError;
                bRet = false;
            }

            return bRet;
        }
        #endregion

        #region *** 签出编辑原料 ***
        /// <summary>
        /// Wrapper over the base CheckOut for tblOriginal. An edit-mode SaveOriginalInfo calls the
        /// matching CheckIn itself, so a successful edit save needs no separate CheckInOriginal
        /// call.
        /// </summary>
        public bool CheckOutOriginal(string sID)
        {
            return CheckOut("tblOriginal", sID);
        }
        #endregion

        #region *** 签入编辑原料信息 ***
        /// <summary>
        /// Standalone check-in. SaveOriginalInfo in edit mode instead calls CheckIn inside its own
        /// update transaction.
        /// </summary>
        public bool CheckInOriginal(string sID)
        {
            return CheckIn("tblOriginal", sID);
        }
        #endregion

        #region *** 保存原料信息 ***
        /// <summary>
        /// sMode "edit" updates the existing row, and any other value falls through to the insert
        /// path, though the early duplicate check before an upload runs only for "add".
        /// stOriginalInfo is a struct passed by value, so the SQL conversions below change only
        /// this local copy and the caller's fields stay as they were.
        /// </summary>
        public bool SaveOriginalInfo(TORRETOEditPage page, HtmlInputFile InputFile, st_OriginalInfo stOriginalInfo, string sMode)
        {
            int nIndex = 0;
            bool bRet = false;
            string sFilter = string.Empty;
            string sSql = string.Empty;
            string sNewID = string.Empty;
            string sPictureUrl = string.Empty;
            string sPath = string.Empty;
            string sFileName = string.Empty;
            bool bEncrypt = false;
            FileTransfer NewFile = null;

            // 加编码前缀
            sNewID = stOriginalInfo.sID;
            // Only non-edit saves get the prefix: an ID of 1001 becomes C1001, while edit mode
            // keeps the ID as given because the update and check-in target the row by that ID.
            sNewID = ("edit" == sMode) ? sNewID : "C" + sNewID;

            // 文件上传 
            sPictureUrl = stOriginalInfo.sPictureUrl;
            // An empty sPictureUrl means no file was chosen. The original value stays in the local
            // sPictureUrl so the edit branch can later pick the UPDATE that leaves szPictureUrl
            // alone.
            if (string.Empty != sPictureUrl)    // 如果选择了文件
            {
                if ("add" == sMode)                                   // 如果是增加模式
                {
                    // Checked before uploading, so a duplicate ID returns before any file is
                    // stored. The insert path repeats the check later.
                    bRet = IsExist("tblOriginal", "szID", sNewID, "");
                    if (bRet)
                    {
                        this.LastError = "已经存在该编码的原料";
                        return false;
                    }
                }
                NewFile = new FileTransfer();
                // The file is named after the possibly prefixed ID. UpLoadFile takes the name by
                // ref together with nIndex and bEncrypt, and the name it hands back is the one
                // written into the URL.
                sFileName = sNewID;
                sPath = page.MapPath("~/Data/Picture/Original/");
                bEncrypt = true;
                bRet = NewFile.UpLoadFile(InputFile, sPath, ref sFileName, ref nIndex, bEncrypt);
                if (!bRet)
                {
                    this.LastError = NewFile.LastError;
                    return false;
                }
                // Stored as an application-relative path into the same folder that was mapped to
                // disk above.
                stOriginalInfo.sPictureUrl = @"~/Data/Picture/Original/" + sFileName;
            }

            // Every field is converted before either statement is built: text with ToSqlString,
            // spec and price with ToSqlNumber, record time with ToSqlDateTime. The results are
            // concatenated into the SQL as they are, so the statements below rely on this block
            // having run first.
            stOriginalInfo.sID = SqlConvert.ToSqlString(stOriginalInfo.sID);                     // 编号
            stOriginalInfo.sName = SqlConvert.ToSqlString(stOriginalInfo.sName);                 // 名称
            stOriginalInfo.sSpec = SqlConvert.ToSqlNumber(stOriginalInfo.sSpec);                 // 规格尺寸            
            stOriginalInfo.sSpecUnit = SqlConvert.ToSqlString(stOriginalInfo.sSpecUnit);         // 规格单位         
            stOriginalInfo.sPrice = SqlConvert.ToSqlNumber(stOriginalInfo.sPrice);               // 价格              
            stOriginalInfo.sPriceUnit = SqlConvert.ToSqlString(stOriginalInfo.sPriceUnit);       // 价格单位              
            stOriginalInfo.sStandardUnit = SqlConvert.ToSqlString(stOriginalInfo.sStandardUnit);   // 计量单位          
            stOriginalInfo.sFetchUnit = SqlConvert.ToSqlString(stOriginalInfo.sFetchUnit);       // 领用单位             
            stOriginalInfo.sIsCollectStat = SqlConvert.ToSqlString(stOriginalInfo.sIsCollectStat); // 是否统计             
            stOriginalInfo.sPictureUrl = SqlConvert.ToSqlString(stOriginalInfo.sPictureUrl);     // 图片URL            
            stOriginalInfo.sMemo = SqlConvert.ToSqlString(stOriginalInfo.sMemo);                 // 备注               
            stOriginalInfo.sOwnerID = SqlConvert.ToSqlString(stOriginalInfo.sOwnerID);           // 负责人                
            stOriginalInfo.sRecordTime = SqlConvert.ToSqlDateTime(stOriginalInfo.sRecordTime);   // 录入时间              

            // 在编辑模式下操作            
            if ("edit" == sMode)
            {
                // Without a new upload, the UPDATE leaves out szPictureUrl, so the stored picture
                // path is kept. Neither UPDATE variant changes szOwnerID or dtRecordTime.
                if (string.Empty == sPictureUrl)     // 未选择上传文件
                {
                    sSql = "update tblOriginal set ";
                    sSql = sSql + "szName = " + stOriginalInfo.sName + ",";
                    sSql = sSql + "fSpec = " + stOriginalInfo.sSpec + ",";
                    sSql = sSql + "szSpecUnit = " + stOriginalInfo.sSpecUnit + ",";
                    sSql = sSql + "fPrice = " + stOriginalInfo.sPrice + ",";
                    sSql = sSql + "szPriceUnit = " + stOriginalInfo.sPriceUnit + ",";
                    sSql = sSql + "szStandardUnit = " + stOriginalInfo.sStandardUnit + ",";
                    sSql = sSql + "szFetchUnit = " + stOriginalInfo.sFetchUnit + ",";
                    sSql = sSql + "szIsCollectStat = " + stOriginalInfo.sIsCollectStat + ",";
                    sSql = sSql + "szMemo = " + stOriginalInfo.sMemo;
                    sSql = sSql + " where szID = " + stOriginalInfo.sID;

                }
                else
                {
                    sSql = "update tblOriginal set ";
                    sSql = sSql + "szName = " + stOriginalInfo.sName + ",";
                    sSql = sSql + "fSpec = " + stOriginalInfo.sSpec + ",";
                    sSql = sSql + "szSpecUnit = " + stOriginalInfo.sSpecUnit + ",";
                    sSql = sSql + "fPrice = " + stOriginalInfo.sPrice + ",";
                    sSql = sSql + "szPriceUnit = " + stOriginalInfo.sPriceUnit + ",";
                    sSql = sSql + "szStandardUnit = " + stOriginalInfo.sStandardUnit + ",";
                    sSql = sSql + "szFetchUnit = " + stOriginalInfo.sFetchUnit + ",";
                    sSql = sSql + "szIsCollectStat = " + stOriginalInfo.sIsCollectStat + ",";
                    sSql = sSql + "szPictureUrl = " + stOriginalInfo.sPictureUrl + ",";
                    sSql = sSql + "szMemo = " + stOriginalInfo.sMemo;
                    sSql = sSql + " where szID = " + stOriginalInfo.sID;

                }

                // The update and the check-in run on one explicitly opened connection and
                // transaction. Each failure closes the connection, and failures after
                // BeginTransaction also roll back, except a failed commit.
                bRet = Sqlca.Open();
                if (!bRet)
                {
                    this.LastError = Sqlca.LastError;
                    return false;
                }

                bRet = Sqlca.BeginTransaction();
                if (!bRet)
                {
                    this.LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return false;
                }

                bRet = Sqlca.ExecuteNonQuery(sSql);
                if (!bRet)
                {
                    this.LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                // Check-in uses sNewID, which in edit mode is the unconverted ID. If it fails, the
                // update already executed is rolled back with it.
                bRet = CheckIn("tblOriginal", sNewID);
                if (!bRet)
                {
                    this.LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                // A failed commit only closes the connection; no rollback is attempted here.
                bRet = Sqlca.CommitTransaction();
                if (!bRet)
                {
                    this.LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return false;
                }

                Sqlca.Close();
                return true;
            }

            // 增加模式
            bRet = IsExist("tblOriginal", "szID", sNewID, "");
            // For add-mode saves with a picture this repeats the earlier check. For saves without
            // a picture it is the only duplicate check.
            if (bRet)
            {
                this.LastError = "已经存在该编码的原料";
                return false;
            }

            // The insert path runs without the explicit Open and transaction used for updates, and
            // no CheckIn follows it. The szID value is sNewID converted here, so the "C" prefix is
            // what gets stored, while the other values are the struct fields converted above.
            sSql = "insert into tblOriginal";
            sSql += "(szID, szName, fSpec, szSpecUnit, fPrice, szPriceUnit, szStandardUnit, szFetchUnit, ";
            sSql += "szIsCollectStat, szPictureUrl, szMemo, szOwnerID, dtRecordTime) ";
            sSql += "values(";
            sSql += SqlConvert.ToSqlString(sNewID) + ",";
            sSql += stOriginalInfo.sName + ",";
            sSql += stOriginalInfo.sSpec + ",";
            sSql += stOriginalInfo.sSpecUnit + ",";
            sSql += stOriginalInfo.sPrice + ",";
            sSql += stOriginalInfo.sPriceUnit + ",";
            sSql += stOriginalInfo.sStandardUnit + ",";
            sSql += stOriginalInfo.sFetchUnit + ",";
            sSql += stOriginalInfo.sIsCollectStat + ",";
            sSql += stOriginalInfo.sPictureUrl + ",";
            sSql += stOriginalInfo.sMemo + ",";
            sSql += stOriginalInfo.sOwnerID + ",";
            sSql += stOriginalInfo.sRecordTime + ")";

            bRet = Sqlca.ExecuteNonQuery(sSql);
            if (!bRet)
            {
                this.LastError = Sqlca.LastError;
                return false;
            }

            return true;

        }
        #endregion

        #region *** 删除原料信息 ***
        /// <summary>
        /// Deletes by szID through the base DeleteRecord, using the ID exactly as stored, including
        /// any C prefix.
        /// </summary>
        public bool DeleteOriginal(string sID)
        {
            return DeleteRecord("tblOriginal", "szID", sID);
        }
        #endregion

        #region *** 获取查询过滤条件 ***
        /// <summary>
        /// Builds a condition from up to four tab-separated fields, in order: ID pattern, name
        /// pattern, collect-stat value, owner list. Fields after the fourth are ignored, and null
        /// or empty input yields an empty string.
        /// </summary>
        public string GetQueryFilterString(string sQueryFilterValue)
        {
            int nCount = 0;
            string sValue = string.Empty;
            string sTemp = string.Empty;
            string[] sFilter = null;

            if (null == sQueryFilterValue || string.Empty == sQueryFilterValue)
            {
                return string.Empty;
            }
            sFilter = sQueryFilterValue.Split('\t');   // 注意：这个必须跟前台客户端的分拆标识一致  

            nCount = sFilter.Length;
            // Split on a non-empty string always returns at least one element, so this branch
            // always runs. When the converted first field is the literal null or '' text, the
            // condition starts as 1 = 1 so the and-clauses below still have a left side.
            if (nCount > 0)
            {
                sValue = SqlConvert.ToSqlString(sFilter[0]);
                sTemp = ("null" != sValue && "''" != sValue) ? "szID like " + sValue : "1 = 1";
            }
            if (nCount > 1)
            {
                // Example: for input "\tCu%", if the empty first field converts to '' the result
                // is 1 = 1, then and szName like, then the converted Cu%. The code adds no
                // wildcards, so patterns must arrive with them.
                sValue = SqlConvert.ToSqlString(sFilter[1]);
                if ("null" != sValue && "''" != sValue)
                {
                    sTemp = sTemp + " and szName like " + sValue;
                }
            }
            if (nCount > 2)
            {
                sValue = SqlConvert.ToSqlString(sFilter[2]);
                if ("null" != sValue && "''" != sValue)
                {
                    sTemp = sTemp + " and szIsCollectStat = " + sValue;
                }
            }

            if (nCount > 3)
            {
                // The owner field is converted twice: first with ToSqlString, so the null/'' test
                // matches the other fields, then with ToInSqlString to form the operand for in.
                sValue = SqlConvert.ToSqlString(sFilter[3]);
                if ("null" != sValue && "''" != sValue)
                {
                    sValue = SqlConvert.ToInSqlString(sValue);
                    sTemp = sTemp + " and szOwnerID in " + sValue;
                }
            }

            // No where keyword is added; the result is only the condition text.
            return sTemp;

        }
        #endregion

    }

    #region *** 原料信息结构定义 ***
    // 原料信息            
    public struct st_OriginalInfo
    {
        public string sID;                     // 编号
        public string sName;                   // 名称
        /// <summary>
        /// Spec, price and record time are kept as strings. SaveOriginalInfo turns sSpec and sPrice
        /// into SQL with ToSqlNumber and sRecordTime with ToSqlDateTime, while GetOriginalInfoByID
        /// fills them with ToString of the column values.
        /// </summary>
        public string sSpec;                // 规格尺寸            
        public string sSpecUnit;            // 规格单位         
        public string sPrice;               // 价格              
        public string sPriceUnit;           // 价格单位              
        public string sStandardUnit;     // 计量单位          
        public string sFetchUnit;           // 领用单位             
        public string sIsCollectStat;    // 是否统计             
        public string sPictureUrl;       // 图片URL            
        public string sMemo;             // 备注               
        public string sOwnerID;             // 负责人                
        public string sRecordTime;       // 录入时间              
    }
    #endregion

}
