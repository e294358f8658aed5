/*
 * Manages rows of tblMaterialType through the MMSBiz base: listing with a caller's filter, reading
 * one by ID, checking records out and in, deleting by ID, and saving. Saving converts every field
 * to a SQL literal first. An edit updates inside a transaction that also calls CheckIn, while an
 * add requires a unique nSequence and asks GetMaxID for a generated ID when the requested one is
 * taken or the insert fails. A save that had to change the ID still stores the row but returns
 * false with a message naming both codes, so callers must read LastError to tell it from a
 * failure.
 */
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;


using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web.UI;
using torreto.MMSBase;

namespace torreto.Material
{
    public class CMaterialTypeOperate : MMSBiz 
    {
        /// <summary>
        /// 构造函数，需要数据库连接串
        /// </summary>
        public CMaterialTypeOperate(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType) : 
            base(sConnectString, ConnectType, DbmsType)
        {
        }

        /// <summary>
        /// 获取材料类型信息记录集合
        /// </summary>
        public bool GetMaterialTypeRecordSet(string sFilter, ref DataTable dtList)
        {
            // The caller's filter is passed straight to the base GetRecordSet together with
            // nSequence, and its bool result is returned unchanged.
            if (GetRecordSet("tblMaterialType", "nSequence", sFilter, ref dtList))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 根据材料类型编码获取材料类型信息
        /// </summary>
        public bool GetMaterialTypeInfoByID(string sID, ref st_MaterialTypeInfo stInfo)
        {
            int iResult = 0;
            DataTable dtTemp = null;
            DataRow drTemp;
            bool bResult;
            string sSql = "";

            bResult = false;

            // Only the first matching row is read; on no match or a query error stInfo is left as
            // passed and LastError is set.
            sSql = "select * from tblMaterialType where szID = " + SqlConvert.ToSqlString(sID);
            if (Sqlca.GetDataTable(sSql, ref iResult, ref dtTemp))
            {
                if (iResult > 0)
                {
                    //材料信息已存在
                    drTemp = dtTemp.Rows[0];
                    stInfo.sID = SqlConvert.ToHtmlDecodeString(drTemp["szID"].ToString());
                    stInfo.sName = SqlConvert.ToHtmlDecodeString(drTemp["szName"].ToString());
                    // nSequence and dtRecordTime are taken with ToString only, while the other
                    // columns also go through ToHtmlDecodeString.
                    stInfo.sSequence = drTemp["nSequence"].ToString();
                    stInfo.sIsMetal = SqlConvert.ToHtmlDecodeString(drTemp["szIsMetal"].ToString());
                    stInfo.sMemo = SqlConvert.ToHtmlDecodeString(drTemp["szMemo"].ToString());
                    stInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(drTemp["szOwnerID"].ToString());
                    stInfo.sRecordTime = drTemp["dtRecordTime"].ToString();

                    bResult = true;
                }
                else
                {
                    LastError = "不存在指定的材料类型信息";
                    bResult = false;
                }
            }
            else
            {
                LastError = Sqlca.LastError;
                bResult = false;
            }

            return bResult;
        }
        /// <summary>
        /// 确保数据是原子的原子操作
        /// <param name="sID">材料类型编码</param>
        /// 返回：成功返回true，失败返回false
        /// </summary>
        public bool CheckOutMaterialType(string sID)
        {
            return this.CheckOut("tblMaterialType", sID);
        }

        /// <summary>
        /// 解除确保数据是原子的原子操作
        /// <param name="sID">材料类型编码</param>
        /// 返回：成功返回true，失败返回false
        /// </summary>
        public bool CheckInMaterialType(string sID)
        {
            return this.CheckIn("tblMaterialType", sID);
        }

        /// <summary>
        /// 保存材料信息
        /// <param name="sMode">add(新增)/edit(修改)</param>
        /// 返回：成功返回true，失败返回false
        /// </summary>
        public bool SaveMaterialTypeInfo(st_MaterialTypeInfo stInfo, string sMode)
        {
            int i = 1;
            string sSql;
            string sMaxID;
            string sID;
            string sSequence;

            bool bResult;

            sSql = "";
            sMaxID = "";
            bResult = false;

            // The raw ID and sequence are saved before conversion, because CheckIn, the nSequence
            // check and the final ID comparison work from the unconverted values.
            sID = stInfo.sID;
            sSequence = stInfo.sSequence;

            stInfo.sID = SqlConvert.ToSqlString(stInfo.sID);
            stInfo.sName = SqlConvert.ToSqlString(stInfo.sName);
            stInfo.sSequence = SqlConvert.ToSqlNumber(stInfo.sSequence);
            stInfo.sIsMetal = SqlConvert.ToSqlString(stInfo.sIsMetal);
            stInfo.sMemo = SqlConvert.ToSqlString(stInfo.sMemo);
            stInfo.sOwnerID = SqlConvert.ToSqlString(stInfo.sOwnerID);
            stInfo.sRecordTime = SqlConvert.ToSqlDateTime(stInfo.sRecordTime);

            if ("edit" == sMode)
            {
                // Only szName, nSequence, szIsMetal and szMemo are updated; szID, szOwnerID and
                // dtRecordTime keep their stored values.
                sSql = "update tblMaterialType set ";
                sSql = sSql + "szName = " + stInfo.sName + ",";
                sSql = sSql + "nSequence = " + stInfo.sSequence + ",";
                sSql = sSql + "szIsMetal = " + stInfo.sIsMetal + ",";
                sSql = sSql + "szMemo = " + stInfo.sMemo;
                sSql = sSql + " where szID = " + stInfo.sID;

                // This follows the same Open, transaction, update, CheckIn and commit order as
                // SaveMaterialInfo. Each failure closes the connection, with a rollback once the
                // transaction has begun.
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
                bResult = this.CheckIn("tblMaterialType", sID);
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
                //是否已经存在显示顺序了
                bResult = IsExist("tblMaterialType", "", "",
                    "nSequence = " + SqlConvert.ToSqlNumber(sSequence));
                // The display-order check runs before the ID check and passes a raw condition
                // instead of a key column, so a taken nSequence stops the add before any ID is
                // generated.
                if (bResult)
                {
                    LastError = "已经存在该显示顺序";
                    return false;
                }

                //是否已经存在材料类型编码了
                bResult = IsExist("tblMaterialType", "szID", sID, "");
                // A taken ID is not an error here: GetMaxID supplies a new one and the add
                // continues, and only a failed generation ends the save with the connection's
                // error.
                if (bResult)
                {
                    bResult = GetMaxID(ref sMaxID);
                    if (bResult)
                    {
                        stInfo.sID = SqlConvert.ToSqlString(sMaxID);
                    }
                    else
                    {
                        LastError = Sqlca.LastError;
                        return false;
                    }
                }

                sSql = "insert into tblMaterialType";
                sSql = sSql + "(szID, szName, nSequence, szIsMetal, szMemo, szOwnerID, dtRecordTime) ";
                sSql = sSql + "values(";
                sSql = sSql + stInfo.sID;
                sSql = sSql + "," + stInfo.sName;
                sSql = sSql + "," + stInfo.sSequence;
                sSql = sSql + "," + stInfo.sIsMetal;
                sSql = sSql + "," + stInfo.sMemo;
                sSql = sSql + "," + stInfo.sOwnerID;
                sSql = sSql + "," + stInfo.sRecordTime;
                sSql = sSql + ")";

                bResult = Sqlca.ExecuteNonQuery(sSql);
                // A failed insert of any kind is retried with i running from 1 to 4, so at most
                // five inserts are tried. Each retry asks GetMaxID for a new ID, and if that call
                // fails, the previous ID is used again.
                for (; !bResult && i < 5; i++)
                {
                    //编码冲突：尝试使用下一个值。
                    bResult = GetMaxID(ref sMaxID);
                    if (bResult)
                    {
                        stInfo.sID = SqlConvert.ToSqlString(sMaxID);
                    }

                    sSql = "insert into tblMaterialType";
                    sSql = sSql + "(szID, szName, nSequence, szIsMetal, szMemo, szOwnerID, dtRecordTime) ";
                    sSql = sSql + "values(";
                    sSql = sSql + stInfo.sID;
                    sSql = sSql + "," + stInfo.sName;
                    sSql = sSql + "," + stInfo.sSequence;
                    sSql = sSql + "," + stInfo.sIsMetal;
                    sSql = sSql + "," + stInfo.sMemo;
                    sSql = sSql + "," + stInfo.sOwnerID;
                    sSql = sSql + "," + stInfo.sRecordTime;
                    sSql = sSql + ")";

                    bResult = Sqlca.ExecuteNonQuery(sSql);
                }
                // When every attempt fails, the error from the last attempt is reported.
                if (!bResult)
                {
                    LastError = Sqlca.LastError;
                    return false;
                }

                //对于新增的要通知用户下一个材料类型编码
                sMaxID = SqlConvert.ToSqlString(sID);
                // sMaxID now holds the converted original ID. If requested ID A was taken and B
                // was generated, LastError reads as saved with the code changed from A to B (both
                // as SQL literals), and false is returned although the row was inserted.
                if (sMaxID != stInfo.sID)
                {
                    LastError = "保存成功，编码已由" + sMaxID + "调整为" + stInfo.sID;
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 删除一个材料类型
        /// <param name="sID">材料类型编码</param>
        /// 返回：成功返回true，失败返回false
        /// </summary>
        public bool DeleteMaterialType(string sID)
        {
            // Delegates to DeleteRecord with szID as the key column.
            return this.DeleteRecord("tblMaterialType", "szID", sID);
        }

        /// <summary>
        ///  获取材料类型表new ID
        /// </summary>
        public bool GetMaxID(ref string sMaxID)
        {
            bool bResult = false;
            // Passes the table name and 8 to the base GenerateID; the ID comes back as raw text,
            // which the callers above convert with ToSqlString.
            bResult = this.GenerateID("tblMaterialType", 8, ref sMaxID);
            return bResult;
        }
    }
}
