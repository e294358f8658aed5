/*
 * Reads and writes machining fee records in the tblMachining table, using the MMSBiz base class
 * for the SQL helper Sqlca, LastError and its generic table routines. Reads fill st_MachiningInfo
 * values with text decoded from the stored columns. SaveMachiningInfo quotes each field with
 * SqlConvert and builds its update or insert statement as a string. An edit runs in a transaction
 * that also checks the record back in, so the record is expected to have been checked out with
 * CheckOutMachining first. A new save replaces a code that is already taken with one from
 * GetMaxID.
 */
using System.Data ;
using torreto.IxveTia.Data;
using torreto.MMSBase;

namespace torreto.Goods
{
	/// <summary>
	/// 加工费用操作
	/// </summary>
	public class CMachiningOperate: torreto.MMSBase.MMSBiz
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="sConnectString">数据库连接字符串</param>
		/// <param name="ConnectType">数据库连接方式</param>
		/// <param name="DbmsType">数据库类型</param>
		public CMachiningOperate (string sConnectString,enumConnectType ConnectType,enumDbmsType DbmsType)
			:base(sConnectString,ConnectType,DbmsType)
		{
		}

		/// <summary>
		/// 获取加工费用列表
		/// </summary>
		/// <param name="sFilter">加工费用过滤器</param>
		/// <param name="dtList">加工费用表</param>
		/// <returns>成功：true；失败：false</returns>
		public bool GetMachiningRecordSet (string sFilter,ref DataTable dtList)
		{
			return GetRecordSet("tblMachining","szTypeID,szID",sFilter,ref dtList ) ;
		}
		/// <summary>
		/// 通过ID获取加工费用信息
		/// </summary>
		/// <param name="sID">加工费用编码</param>
		/// <param name="stInfo">加工费用信息</param>
		/// <returns>成功：true；失败：false</returns>
		public bool GetMachiningInfoByID (string sID,ref st_MachiningInfo stInfo)
		{
			int iR=0;
			string sSql=string.Empty ;
			string sCondition=string.Empty ;
			bool bIsSucceed=false;
			DataTable dtUpgradeInfo=null;
			DataRow drUpgradeInfo=null;

			// sID is quoted by SqlConvert.ToSqlString before it is joined into the query, the same
			// way SaveMachiningInfo writes codes.
			sCondition="select * from tblMachining where szID = "+SqlConvert.ToSqlString(sID) ;
			sSql=sCondition;
			if(Sqlca.GetDataTable ( sSql, ref iR, ref dtUpgradeInfo ))
			{
				// iR holds the row count reported by GetDataTable; when several rows match, only
				// the first is read.
				if(iR>0)
				{
					drUpgradeInfo =dtUpgradeInfo.Rows[0] ;
					// Text columns are HTML-decoded on the way out, while the record time is
					// passed through as its plain string form.
					stInfo.sID = SqlConvert.ToHtmlDecodeString(drUpgradeInfo["szID"].ToString()) ;
					stInfo.sName = SqlConvert.ToHtmlDecodeString(drUpgradeInfo["szName"].ToString()) ;
					stInfo.sTypeID = SqlConvert.ToHtmlDecodeString(drUpgradeInfo["szTypeID"].ToString()) ;
					stInfo.sMemo = SqlConvert.ToHtmlDecodeString(drUpgradeInfo["szMemo"].ToString()) ;
					stInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(drUpgradeInfo["szOwnerID"].ToString()) ;
					stInfo.sRecordTime =drUpgradeInfo["dtRecordTime"].ToString() ;
					bIsSucceed=true;
				}
				else
				{
					this.LastError="不存在指定的加工费用信息";
					bIsSucceed=false;
				}
			}
			else
			{
				// When the query fails, the helper's own error text is copied so that callers only
				// need to read this object's LastError.
				this.LastError=base.Sqlca.LastError;
				bIsSucceed=false;
			}
			return bIsSucceed;
		}
		/// <summary>
		/// 检出指定编码的加工费用信息
		/// </summary>
		/// <param name="sID">加工费用编码</param>
		/// <returns></returns>
		public bool CheckOutMachining(string sID)
		{
			return CheckOut("tblMachining",sID);
		}
		/// <summary>
		/// 检入指定编码的加工费用信息
		/// </summary>
		/// <param name="sID">加工费用编码</param>
		/// <returns></returns>
		public bool CheckInMachining(string sID)
		{
			return CheckIn("tblMachining",sID);
		}
		/// <summary>
		/// 保存加工费用信息
		/// </summary>
		/// <param name="stInfo">加工费用基础信息</param>
		/// <param name="sMode">保存模式：new-新建；edit-编辑</param>
		/// <returns>成功：true；失败：false</returns>
		public bool SaveMachiningInfo(st_MachiningInfo stInfo,string sMode)
		{
			int iCount=1 ;
			string sNewCode=string.Empty ;
			string sSql=string.Empty ;
			string sOldCode=string.Empty ;
			bool bSucceed=false ;
			// The unquoted code is kept because CheckIn, IsExist and the final comparison need the
			// raw value; stInfo is a struct copy, so the quoted fields below never reach the
			// caller.
			sOldCode=stInfo.sID;
			stInfo.sID = SqlConvert.ToSqlString( stInfo.sID ) ;
			stInfo.sName = SqlConvert.ToSqlString( stInfo.sName ) ;
			stInfo.sTypeID = SqlConvert.ToSqlString( stInfo.sTypeID ) ;
			stInfo.sMemo = SqlConvert.ToSqlString( stInfo.sMemo ) ;
			stInfo.sOwnerID = SqlConvert.ToSqlString( stInfo.sOwnerID ) ;
			stInfo.sRecordTime = SqlConvert.ToSqlDateTime( stInfo.sRecordTime ) ;

			if("edit"==sMode)
			{
				sSql="update tblMachining set ";
				sSql=sSql+"szName = "+stInfo.sName+",";
				sSql=sSql+"szTypeID = "+stInfo.sTypeID+",";
				// Only name, type and memo change on edit; owner and record time keep their stored
				// values.
				sSql=sSql+"szMemo = "+stInfo.sMemo;
				sSql=sSql+" where szID = "+stInfo.sID;
				bSucceed=Sqlca.Open ();
				if(!bSucceed)
				{
					this.LastError=base.Sqlca.LastError;
					return false;
				}
				bSucceed=Sqlca.BeginTransaction();
				if(!bSucceed)
				{
					this.LastError=base.Sqlca.LastError;
					Sqlca.Close();
					return false;
				}
				bSucceed=Sqlca.ExecuteNonQuery(sSql);
				if(!bSucceed)
				{
					this.LastError=base.Sqlca.LastError;
					Sqlca.RollbackTransaction();
					Sqlca.Close();
					return false;
				}
				// The check-in runs inside the same transaction, so a failed check-in rolls back
				// the update as well.
				bSucceed=CheckIn("tblMachining",sOldCode);
				if(!bSucceed)
				{
					this.LastError=base.Sqlca.LastError;
					Sqlca.RollbackTransaction();
					Sqlca.Close();
					return false;
				}

				bSucceed=Sqlca.CommitTransaction();
				if(!bSucceed)
				{
					this.LastError=base.Sqlca.LastError;
					Sqlca.Close();
					return false;
				}
				Sqlca.Close();
				return true;
			}
			
			//检查编码是否已经存在
			bSucceed=base.IsExist("tblMachining","szID",sOldCode,"");
			if(bSucceed)
			{	
				if(GetMaxID(ref sNewCode))
				{
					stInfo.sID = SqlConvert.ToSqlString( sNewCode ) ;
				}
				else
				{
					this.LastError=base.Sqlca.LastError;
					return false;
				}
			}

			sSql="insert into tblMachining";
			sSql+="(szID, szName, szTypeID, szMemo, szOwnerID, dtRecordTime) " ;
			sSql+="values(";
			sSql+=stInfo.sID+","+stInfo.sName+",";
			sSql+=stInfo.sTypeID+","+stInfo.sMemo+",";
			sSql+=stInfo.sOwnerID+","+stInfo.sRecordTime+")";
			bSucceed=Sqlca.ExecuteNonQuery(sSql);
			// With iCount starting at 1, the loop retries at most four times, giving five inserts
			// in all, each with a freshly generated code; if GetMaxID fails, the previous code is
			// used again.
			while(!bSucceed && iCount<5) 
			{
				if(GetMaxID(ref sNewCode))
				{
					stInfo.sID = SqlConvert.ToSqlString( sNewCode ) ;
				}
				sSql="insert into tblMachining";
				sSql+="(szID, szName, szTypeID, szMemo, szOwnerID, dtRecordTime) " ;
				sSql+="values(";
				sSql+=stInfo.sID+","+stInfo.sName+",";
				sSql+=stInfo.sTypeID+","+stInfo.sMemo+",";
				sSql+=stInfo.sOwnerID+","+stInfo.sRecordTime+")";
				bSucceed=Sqlca.ExecuteNonQuery(sSql);
				++iCount ;
			}
			if(!bSucceed)
			{
				this.LastError=base.Sqlca.LastError;
				return false;
			}
			// sNewCode is reused to hold the quoted original code so it can be compared with the
			// already quoted stInfo.sID.
			sNewCode=SqlConvert.ToSqlString( sOldCode ) ;
			if(sNewCode!=stInfo.sID)
			{
				// A changed code makes the method return false even though the row was inserted;
				// LastError then reports both the old code and the new one.
				this.LastError="保存成功，编码已由"+sNewCode+"调整为"+stInfo.sID;
				return false;
			}
			return true;
		}
		/// <summary>
		/// 删除加工费用
		/// </summary>
		/// <param name="sID">加工费用编码</param>
		/// <returns>成功：true；失败：false</returns>
		public bool DeleteMachining(string sID)
		{
			return base.DeleteRecord ("tblMachining","szID",sID) ;
		}
		/// <summary>
		/// 取加工费用编码最大值
		/// </summary>
		/// <param name="sMaxID">加工费用编码最大值</param>
		/// <returns></returns>
		public bool GetMaxID(ref string sMaxID)
		{
			bool bSucceed=false;
			bSucceed=GenerateID("tblMachining",8,ref sMaxID);
			return bSucceed;
		}


	}
}
