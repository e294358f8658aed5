/*
 * Reads, lists, filters, saves and deletes rows of tblMaterial on top of the MMSBiz base. The base
 * supplies the Sqlca connection, the LastError text and helpers such as GetRecordSet, IsExist,
 * CheckOut, CheckIn and DeleteRecord. The bool methods report success, and on the failures handled
 * here they leave a message in LastError. GetQueryFilterString turns a tab-separated search entry
 * into a where fragment that GetMaterialRecordSet can append to its join with tblMaterialType.
 * SaveMaterialInfo may store an uploaded picture first, then converts every field to a SQL literal
 * and either inserts a row or updates one inside a transaction that also calls CheckIn.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;


using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web;
using torreto.IxveTia.Web.UI;

using torreto.MMSBase;

namespace torreto.Material
{
    public class CMaterialOperate : MMSBiz 
    {
        /// <summary>
        /// 构造函数，需要数据库连接串
        /// </summary>
        public CMaterialOperate(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType) : 
            base(sConnectString, ConnectType, DbmsType)
        {
        }

        /// <summary>
        /// 获取材料信息记录集合
        /// </summary>
        public bool GetMaterialRecordSet(string sFilter, ref DataTable dtMaterial)
        {
            string sField = "";

            // The where clause always starts with the join condition, so a material appears only
            // when its szTypeID matches a tblMaterialType row; the nSequence used for sorting
            // below is a tblMaterialType column, as CMaterialTypeOperate shows.
            sField = "tblMaterialType.szID = tblMaterial.szTypeID";
            // A null, empty or whitespace-only filter adds nothing; otherwise it is joined with
            // and, e.g. filter X gives the join condition followed by " and X". The filter is
            // inserted as written, so it must already be a valid SQL condition, such as the
            // fragment GetQueryFilterString builds.
            if ((sFilter != null) && (sFilter.Trim().Length > 0))
            {
                sField = sField + " and " + sFilter;
            }

            // Only tblMaterial columns are returned, ordered first by the type's nSequence and
            // then by material ID; the bool from GetRecordSet is passed straight back.
            if (GetRecordSet("tblMaterialType, tblMaterial", "tblMaterial.*", "nSequence, tblMaterial.szID", sField, ref dtMaterial))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 根据材料编码获取材料信息
        /// </summary>
        public bool GetMaterialInfoByID(string sMaterialID, ref st_MaterialInfo stMaterialInfo)
        {
            int iResult = 0;
            DataTable dtTemp = null;
            DataRow drTemp;
            bool bResult;
            string sSql = "";

            bResult = false;

            // The ID is turned into a SQL literal by SqlConvert.ToSqlString before it is
            // concatenated into the query.
            sSql = "select * from tblMaterial where szID = " + SqlConvert.ToSqlString(sMaterialID);
            if (Sqlca.GetDataTable(sSql, ref iResult, ref dtTemp))
            {
                // iResult is the row count reported by GetDataTable and only the first row is
                // read; when nothing matches, stMaterialInfo is left as passed in and LastError
                // gets the not-found message.
                if (iResult > 0)
                {
                    //材料信息已存在
                    drTemp = dtTemp.Rows[0];
                    // Every text and numeric column goes through ToString and then
                    // ToHtmlDecodeString, so numbers such as fSpec, fPrice and fNeedNum also
                    // arrive as strings.
                    stMaterialInfo.sID = SqlConvert.ToHtmlDecodeString(drTemp["szID"].ToString());
                    stMaterialInfo.sName = SqlConvert.ToHtmlDecodeString(drTemp["szName"].ToString());
                    stMaterialInfo.sTypeID = SqlConvert.ToHtmlDecodeString(drTemp["szTypeID"].ToString());
                    stMaterialInfo.sSpec = SqlConvert.ToHtmlDecodeString(drTemp["fSpec"].ToString());
                    stMaterialInfo.sSpecUnit = SqlConvert.ToHtmlDecodeString(drTemp["szSpecUnit"].ToString());
                    stMaterialInfo.sPrice = SqlConvert.ToHtmlDecodeString(drTemp["fPrice"].ToString());
                    stMaterialInfo.sPriceUnit = SqlConvert.ToHtmlDecodeString(drTemp["szPriceUnit"].ToString());
                    stMaterialInfo.sStandardUnit = SqlConvert.ToHtmlDecodeString(drTemp["szStandardUnit"].ToString());
                    stMaterialInfo.sFetchUnit = SqlConvert.ToHtmlDecodeString(drTemp["szFetchUnit"].ToString());
                    stMaterialInfo.sPictureUrl = SqlConvert.ToHtmlDecodeString(drTemp["szPictureUrl"].ToString());
                    stMaterialInfo.sIsCanSplit = SqlConvert.ToHtmlDecodeString(drTemp["szIsCanSplit"].ToString());
                    stMaterialInfo.sParentMaterialID = SqlConvert.ToHtmlDecodeString(drTemp["szParentMaterialID"].ToString());
                    stMaterialInfo.sNeedNum = SqlConvert.ToHtmlDecodeString(drTemp["fNeedNum"].ToString());
                    stMaterialInfo.sMemo = SqlConvert.ToHtmlDecodeString(drTemp["szMemo"].ToString());
                    stMaterialInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(drTemp["szOwnerID"].ToString());
                    // dtRecordTime is the only column not decoded; its text is whatever the stored
                    // value's ToString gives, which for a date depends on the current culture.
                    stMaterialInfo.sRecordTime = drTemp["dtRecordTime"].ToString();

                    bResult = true;
                }
                else
                {
                    LastError = "不存在指定的材料信息";
                    bResult = false;
                }
            }
            else
            {
                // On a query failure the connection's own error text is passed on unchanged.
                LastError = Sqlca.LastError;
                bResult = false;
            }

            return bResult;
        }
        /// <summary>
        /// 确保数据是原子的原子操作
        /// <param name="sID">材料编码</param>
        /// 返回：成功返回true，失败返回false
        /// </summary>
        public bool CheckOutMaterial(string sID)
        {
            // Delegates to the base CheckOut with the table name; the edit branch of
            // SaveMaterialInfo makes the matching CheckIn call itself, inside its transaction.
            return this.CheckOut("tblMaterial", sID);
        }

        /// <summary>
        /// 解除确保数据是原子的原子操作
        /// <param name="sID">材料编码</param>
        /// 返回：成功返回true，失败返回false
        /// </summary>
        public bool CheckInMaterial(string sID)
        {
            // Makes the same base CheckIn call that a successful edit in SaveMaterialInfo already
            // makes.
            return this.CheckIn("tblMaterial", sID);
        }

        /// <summary>
        /// 保存材料信息
        /// <param name="sMode">add(新增)/edit(修改)</param>
        /// 返回：成功返回true，失败返回false
        /// </summary>
        public bool SaveMaterialInfo(TORRETOEditPage page, HtmlInputFile InputFile, st_MaterialInfo stMaterialInfo, string sMode)
        {
            int iResult = 0;
            string sSql;
            string sPictureUrl;
            string sID;
            string sPath;
            string sFilename;

            bool bResult;
            bool bNextItem;

            FileTransfer ft;

            sSql = "";

            bResult = false;
            bNextItem = false;

            sID = stMaterialInfo.sID;
            // In add mode the key gets an M prefix, e.g. 001 becomes M001. That prefixed value is
            // the one checked with IsExist, used as the picture file name and inserted as szID,
            // while stMaterialInfo.sID keeps 001. In edit mode the ID is used as given.
            sID = ("edit" == sMode) ? sID : "M" + sID;
            //文件名字特殊处理
            sPictureUrl = stMaterialInfo.sPictureUrl;
            // Only a non-empty picture URL triggers an upload. The value from before the upload is
            // kept in sPictureUrl because the edit branch later uses it to decide whether
            // szPictureUrl is overwritten.
            if (String.Empty != sPictureUrl)
            {
                // In add mode the duplicate check runs before the upload, so no picture is stored
                // for a code that already exists; the same check runs again below and covers adds
                // without a picture.
                if ("add" == sMode)
                {
                    bNextItem = IsExist("tblMaterial", "szID", sID, "");
                    if (bNextItem)
                    {
                        LastError = "已经存在该编码的材料";
                        return false;
                    }
                }

                ft = new FileTransfer();
                sPath = page.MapPath("~/Data/Picture/Material/");
                // The file is named after the key (M001 in the add example); UpLoadFile takes
                // sFilename by ref, and the stored URL uses whatever name it hands back.
                sFilename = sID;
                bNextItem = true;
                bResult = ft.UpLoadFile(InputFile, sPath, ref sFilename, ref iResult, bNextItem);
                if (!bResult)
                {
                    LastError = ft.LastError;
                    return false;
                }
                // The URL is stored relative to the application root with ~, pointing at the same
                // folder that MapPath resolved above.
                stMaterialInfo.sPictureUrl = "~/Data/Picture/Material/" + sFilename;
            }

            // From here every field holds a ready SQL literal: strings via ToSqlString, numbers
            // via ToSqlNumber and the time via ToSqlDateTime. The statements below therefore
            // concatenate them without adding quotes. This step must follow the upload, because
            // the picture URL set there is converted too.
            stMaterialInfo.sID = SqlConvert.ToSqlString(stMaterialInfo.sID);
            stMaterialInfo.sName = SqlConvert.ToSqlString(stMaterialInfo.sName);
            stMaterialInfo.sTypeID = SqlConvert.ToSqlString(stMaterialInfo.sTypeID);
            stMaterialInfo.sSpec = SqlConvert.ToSqlNumber(stMaterialInfo.sSpec);
            stMaterialInfo.sSpecUnit = SqlConvert.ToSqlString(stMaterialInfo.sSpecUnit);
            stMaterialInfo.sPrice = SqlConvert.ToSqlNumber(stMaterialInfo.sPrice);
            stMaterialInfo.sPriceUnit = SqlConvert.ToSqlString(stMaterialInfo.sPriceUnit);
            stMaterialInfo.sStandardUnit = SqlConvert.ToSqlString(stMaterialInfo.sStandardUnit);
            stMaterialInfo.sFetchUnit = SqlConvert.ToSqlString(stMaterialInfo.sFetchUnit);
            stMaterialInfo.sPictureUrl = SqlConvert.ToSqlString(stMaterialInfo.sPictureUrl);
            stMaterialInfo.sIsCanSplit = SqlConvert.ToSqlString(stMaterialInfo.sIsCanSplit);
            stMaterialInfo.sParentMaterialID =SqlConvert.ToSqlString(stMaterialInfo.sParentMaterialID);
            stMaterialInfo.sNeedNum = SqlConvert.ToSqlNumber(stMaterialInfo.sNeedNum);
            stMaterialInfo.sMemo = SqlConvert.ToSqlString(stMaterialInfo.sMemo);
            stMaterialInfo.sOwnerID = SqlConvert.ToSqlString(stMaterialInfo.sOwnerID);
            stMaterialInfo.sRecordTime = SqlConvert.ToSqlDateTime(stMaterialInfo.sRecordTime);

            if ("edit" == sMode)
            {
                // With no new picture, szPictureUrl is left out of the update so the stored URL
                // stays; otherwise the new URL replaces it. Neither update touches szOwnerID or
                // dtRecordTime, whose converted values are used only by the insert.
                if (String.Empty == sPictureUrl)
                {
                    sSql = "update tblMaterial set ";
                    sSql = sSql + "szName = " + stMaterialInfo.sName + ",";
                    sSql = sSql + "szTypeID = " + stMaterialInfo.sTypeID + ",";
                    sSql = sSql + "fSpec = " + stMaterialInfo.sSpec + ",";
                    sSql = sSql + "szSpecUnit = " + stMaterialInfo.sSpecUnit + ",";
                    sSql = sSql + "fPrice = " + stMaterialInfo.sPrice + ",";
                    sSql = sSql + "szPriceUnit = " + stMaterialInfo.sPriceUnit + ",";
                    sSql = sSql + "szStandardUnit = " + stMaterialInfo.sStandardUnit + ",";
                    sSql = sSql + "szFetchUnit = " + stMaterialInfo.sFetchUnit + ",";
                    sSql = sSql + "szIsCanSplit = " + stMaterialInfo.sIsCanSplit + ",";
                    sSql = sSql + "szParentMaterialID = " + stMaterialInfo.sParentMaterialID + ",";
                    sSql = sSql + "fNeedNum = " + stMaterialInfo.sNeedNum + ",";
                    sSql = sSql + "szMemo = " + stMaterialInfo.sMemo;
                    // The row is matched on the converted stMaterialInfo.sID; in edit mode this is
                    // the same ID that is passed unconverted to CheckIn below.
                    sSql = sSql + " where szID = " + stMaterialInfo.sID;
                }
                else
                {
                    sSql = "update tblMaterial set ";
                    sSql = sSql + "szName = " + stMaterialInfo.sName + ",";
                    sSql = sSql + "szTypeID = " + stMaterialInfo.sTypeID + ",";
                    sSql = sSql + "fSpec = " + stMaterialInfo.sSpec + ",";
                    sSql = sSql + "szSpecUnit = " + stMaterialInfo.sSpecUnit + ",";
                    sSql = sSql + "fPrice = " + stMaterialInfo.sPrice + ",";
                    sSql = sSql + "szPriceUnit = " + stMaterialInfo.sPriceUnit + ",";
                    sSql = sSql + "szStandardUnit = " + stMaterialInfo.sStandardUnit + ",";
                    sSql = sSql + "szFetchUnit = " + stMaterialInfo.sFetchUnit + ",";
                    sSql = sSql + "szPictureUrl = " + stMaterialInfo.sPictureUrl + ",";
                    sSql = sSql + "szIsCanSplit = " + stMaterialInfo.sIsCanSplit + ",";
                    sSql = sSql + "szParentMaterialID = " + stMaterialInfo.sParentMaterialID + ",";
                    sSql = sSql + "fNeedNum = " + stMaterialInfo.sNeedNum + ",";
                    sSql = sSql + "szMemo = " + stMaterialInfo.sMemo;
                    sSql = sSql + " where szID = " + stMaterialInfo.sID;
                }

                // The edit runs on an explicitly opened connection within one transaction. Each
                // failure after Open closes the connection again, and once the transaction has
                // begun it is rolled back first.
                bResult = Sqlca.Open();
                if (!bResult)
                {
                    LastError = Sqlca.LastError;
                    return false;
                }
                bResult = Sqlca.BeginTransaction();
                if (!bResult)
                {
                    LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return false;
                }

                //修改数据
                bResult = Sqlca.ExecuteNonQuery(sSql);
                if (!bResult)
                {
                    LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                //解除锁定的数据表
                bResult = this.CheckIn("tblMaterial", sID);
                if (!bResult)
                {
                    LastError = Sqlca.LastError;
                    Sqlca.RollbackTransaction();
                    Sqlca.Close();
                    return false;
                }

                bResult = Sqlca.CommitTransaction();
                if (!bResult)
                {
                    LastError = Sqlca.LastError;
                    Sqlca.Close();
                    return false;
                }

                Sqlca.Close();

                return true;
            }
            else
            {
                //新增
                //是否已经存在材料编码了
                bResult = IsExist("tblMaterial", "szID", sID, "");
                if (bResult)
                {
                    LastError = "已经存在该编码的材料";
                    return false;
                }

                sSql = "insert into tblMaterial";
                sSql = sSql + "(szID, szName, szTypeID, fSpec, szSpecUnit, fPrice, ";
                sSql = sSql + "szPriceUnit, szStandardUnit, szFetchUnit, szPictureUrl, szIsCanSplit,";
                sSql = sSql + "szParentMaterialID, fNeedNum, szMemo, szOwnerID, dtRecordTime) ";
                sSql = sSql + "values(";
                // szID is filled from the prefixed local sID rather than from stMaterialInfo.sID,
                // and szOwnerID and dtRecordTime are written only on this path.
                sSql = sSql + SqlConvert.ToSqlString(sID);
                sSql = sSql + "," + stMaterialInfo.sName;
                sSql = sSql + "," + stMaterialInfo.sTypeID;
                sSql = sSql + "," + stMaterialInfo.sSpec;
                sSql = sSql + "," + stMaterialInfo.sSpecUnit;
                sSql = sSql + "," + stMaterialInfo.sPrice;
                sSql = sSql + "," + stMaterialInfo.sPriceUnit;
                sSql = sSql + "," + stMaterialInfo.sStandardUnit;
                sSql = sSql + "," + stMaterialInfo.sFetchUnit;
                sSql = sSql + "," + stMaterialInfo.sPictureUrl;
                sSql = sSql + "," + stMaterialInfo.sIsCanSplit;
                sSql = sSql + "," + stMaterialInfo.sParentMaterialID;
                sSql = sSql + "," + stMaterialInfo.sNeedNum;
                sSql = sSql + "," + stMaterialInfo.sMemo;
                sSql = sSql + "," + stMaterialInfo.sOwnerID;
                sSql = sSql + "," + stMaterialInfo.sRecordTime;
                sSql = sSql + ")";

                // The insert is a single statement on Sqlca, without the Open, transaction and
                // CheckIn steps of the edit branch.
                bResult = Sqlca.ExecuteNonQuery(sSql);
                if (!bResult)
                {
                    LastError = Sqlca.LastError;
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 删除一个材料
        /// <param name="sID">材料编码</param>
        /// 返回：成功返回true，失败返回false
        /// </summary>
        public bool DeleteMaterial(string sID)
        {
            // Delegates to DeleteRecord with szID as the key column; nothing here touches the
            // stored picture file.
            return this.DeleteRecord("tblMaterial", "szID", sID);
        }
        /// <summary>
        /// Builds a where fragment from up to four tab-separated fields in a fixed order: ID
        /// pattern, name pattern, type IDs and owner IDs. Fields beyond the fourth are ignored, and
        /// missing ones add nothing.
        /// </summary>
        public string GetQueryFilterString(string sQueryFilterValue)
        {
            int iCount = 0;

            string sTemp = "";
            string sSql = "";
            string[] ss = null;

            // Null or empty input yields an empty string, which GetMaterialRecordSet treats as no
            // filter.
            if (sQueryFilterValue == null || string.Empty == sQueryFilterValue) return "";

            ss = sQueryFilterValue.Split('\t');
            iCount = ss.Length;

            if (iCount > 0)
            {
                sTemp = SqlConvert.ToSqlString(ss[0]);
                // If the converted ID field is the literal null or '', the fragment starts with 1
                // = 1, which keeps the and-clauses below valid. For example, a tab followed by abc
                // gives 1 = 1 and then tblMaterial.szName like with the literal of abc.
                sSql = ("null" != sTemp && "''" != sTemp) ? "tblMaterial.szID like " + sTemp : "1 = 1";
            }
            if (iCount > 1)
            {
                sTemp = SqlConvert.ToSqlString(ss[1]);
                if ("null" != sTemp && "''" != sTemp)
                {
                    // like uses the literal exactly as given, so any wildcards must already be in
                    // the input.
                    sSql += " and tblMaterial.szName like " + sTemp;
                }
            }
            if (iCount > 2)
            {
                sTemp = SqlConvert.ToSqlString(ss[2]);
                if ("null" != sTemp && "''" != sTemp)
                {
                    // The type field is converted twice, first by ToSqlString and then by
                    // ToInSqlString, into the text placed after in.
                    sTemp = SqlConvert.ToInSqlString(sTemp);
                    sSql += " and tblMaterial.szTypeID in " + sTemp;
                }
            }
            if (iCount > 3)
            {
                sTemp = SqlConvert.ToSqlString(ss[3]);
                if ("null" != sTemp && "''" != sTemp)
                {
                    sTemp = SqlConvert.ToInSqlString(sTemp);
                    // The owner field follows the same rule as the type field: skipped when empty,
                    // otherwise converted twice and used with in.
                    sSql += " and tblMaterial.szOwnerID in " + sTemp;
                }
            }
            return sSql;
        }
    }
}
