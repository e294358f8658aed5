/*
 * Supplies the business operations of the application on top of a database object, Sqlca, and a
 * value converter, SqlConvert. Both are created only by the three-argument constructor, so every
 * method that queries requires that constructor. Each method builds SQL text by concatenation,
 * with values quoted through SqlConvert.ToSqlString, and runs it through Sqlca. Failures are
 * reported by returning false and copying Sqlca.LastError into LastError. Record locking goes
 * through tblCollisionControl: CheckOut writes a row naming the current login for a table and ID,
 * and CheckIn removes it. DeleteRecord wraps its deletes between the two, inside a transaction.
 * Other groups generate zero-padded IDs, fill list controls from lookup tables, and walk
 * unit-of-measure links to decide whether units can be converted.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Data.DB;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.IxveTia
{
	/// <summary>
	/// 业务逻辑类,所有和业务有关的操作都应放在这个类中完成
	/// </summary>
	public class TORRETOBiz : TORRETO
	{
		#region 常量
		/// <summary>
		/// 一个数据库连接的重试次数
		/// </summary>
		protected const int REPEAT_COUNT = 5;
		#endregion

		#region 常量
		/// <summary>
		/// 操作员表名称
		/// </summary>
		protected const string EmployeeTableName = "tblEmployee";
		#endregion

		#region 属性定义
		/// <summary>
		/// 数据操作对象
		/// </summary>
		protected TORRETODatabase Sqlca;

		/// <summary>
		/// 数据操作对象
		/// </summary>
		protected WTCDBConvert SqlConvert;
		#endregion
	
		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="sConnectString">数据库连接字符串</param>
		/// <param name="DbmsType">数据库类型</param>
		public TORRETOBiz(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
		{
			// 创建数据库连接对象
			this.Sqlca = new TORRETODatabase(sConnectString, ConnectType);
			// 建立数据类型转换对象
			this.SqlConvert = new WTCDBConvert(DbmsType);
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		public TORRETOBiz()
		{
		}
		#endregion
	
		#region 方法定义
		/// <summary>
		/// 获得一个比指定表的主键最大值还大一定的数值(格式化为指定的位数)
		/// </summary>
		/// <param name="sTableName">表名</param>
		/// <param name="nDigit">返回的数字的位数,生成的时候会高位补零</param>
		/// <param name="sID">输出参数,生成的数字</param>
		/// <returns>成功返回true， 否则返回false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool GenerateID(string sTableName, int nDigit, ref string sID)
		{
			// Uses the field szID with no key filter, so the maximum is taken over every row of
			// the table whose szID matches the digit pattern.
			return this.GenerateID(sTableName, "szID", string.Empty, string.Empty, nDigit, ref sID);
		}
		/// <summary>
		/// 获得一个比指定表和字段的最大值还大一定的数值(格式化为指定的位数)
		/// </summary>
		/// <param name="sTableName">表名</param>
		/// <param name="sFieldName">字段</param>
		/// <param name="sKeyFieldName">主键字段</param>
		/// <param name="sKeyFieldValue">主键值</param>
		/// <param name="nDigit">返回的数字的位数,生成的时候会高位补零,为零表示不进行格式化</param>
		/// <param name="sID">输出参数,生成的数字</param>
		/// <returns>成功返回true， 否则返回false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool GenerateID(string sTableName, string sFieldName, string sKeyFieldName, string sKeyFieldValue, int nDigit, ref string sID)
		{
			int i = 0;
			// Held as a double so that the parsed maximum can be incremented and turned back into
			// text; its width is checked against nDigit afterwards.
			double nID = 0;
			string sSql = string.Empty;
			string sTempID = string.Empty;
			string szValue = string.Empty;
			string sTempMaxID = string.Empty; //从数据库中获取的最大编号
			bool bReturn = false;
		
			//添加格式化串
			for( i=0; i<nDigit; i++ )
			{
				// Adds one "[0-9]" class per digit, so nDigit 4 gives '[0-9][0-9][0-9][0-9]'.
				// Values of any other length, or with non-digits, are left out of the maximum.
				sTempID +="[0-9]";
			}
			sTempID ="'"+ sTempID +"'";
		
			// The key filter is applied only when both the key field name and its value are
			// non-empty; otherwise the whole table is searched.
			if ( sKeyFieldName != null  &&  sKeyFieldName != string.Empty  &&  sKeyFieldValue != null  &&  sKeyFieldValue != string.Empty)
			{
				// Only the key value is quoted through ToSqlString; the table and field names are
				// inserted as given.
				sSql = "select max(" + sFieldName + ") from " + sTableName 
					+ " where " + sKeyFieldName + " = " 
					+ this.SqlConvert.ToSqlString(sKeyFieldValue) 
					+ " and " + sFieldName + " like " + sTempID;
			}
			else
			{
				sSql = "select max(" + sFieldName + ") from " + sTableName 
			 		+ " where " 
					+ sFieldName + " like " + sTempID;
			}
			// GetString returns the single value of the query; an empty result is handled below as
			// "no matching value yet".
			if (this.Sqlca.GetString(sSql, ref sTempMaxID) == true)
			{
				// 表中没有记录
				if (sTempMaxID == null || sTempMaxID == string.Empty  )
				{
					// With no existing value the start is nDigit zeros, e.g. "0000", so the first
					// generated ID is "0001".
					szValue = szValue.PadLeft(nDigit, '0' );
				}
				else
				{
					szValue = sTempMaxID;
				}
				// 将取到的数值转成数字
				try
				{
					nID = double.Parse( szValue );
				}
				catch
				{
					// When the maximum cannot be parsed, nDigit nines are used instead, so the
					// increment below exceeds the width and the method reports the limit instead
					// of producing a duplicate.
					sTempMaxID = string.Empty;
					sTempMaxID = sTempMaxID.PadLeft(nDigit, '9' );
					nID = double.Parse( sTempMaxID );
				}
				// Worked example with nDigit 4: maximum "0041" parses to 41, becomes 42, then
				// "42", and is padded to "0042".
				nID++;
				szValue = nID.ToString();
				// Overflow check: maximum "9999" becomes 10000, whose text has 5 characters
				// against 4 digits, so the method fails and leaves sID unchanged.
				if( nDigit < szValue.Length )
				{
					this.LastError = "流水号已达到系统可以支持的最大值";
					bReturn = false;
				}
				else
				{
					szValue = szValue.PadLeft(nDigit, '0' );
					// sID is written only on success; every failure path leaves the caller's value
					// as it was.
					sID = szValue;
					bReturn = true;
				}
			}
			else
			{
				// A query failure is reported with the database's own error text.
				this.LastError = this.Sqlca.LastError;
				bReturn = false;
			}
			return bReturn;
		}
		/// <summary>
		/// 获取数据集
		/// </summary>
		/// <param name="sTable">表名</param>
		/// <param name="sOrderBy">排序串</param>
		/// <param name="sWhere">查询条件串</param>
		/// <param name="dtRecordSet">输出参数，查询到的数据集</param>
		/// <returns>成功返回 true， 失败返回 false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool GetRecordSet(string sTable, string sOrderBy, string sWhere, ref DataTable dtRecordSet)
		{
			// An empty field list makes the core overload select every column, and an empty
			// group-by adds no clause.
			return this.GetRecordSet(sTable, "", sOrderBy, sWhere, "", ref dtRecordSet);
		}
		/// <summary>
		/// 获取数据集
		/// </summary>
		/// <param name="sTable">表名</param>
		/// <param name="sField">查询的字段串</param>
		/// <param name="sOrderBy">排序串</param>
		/// <param name="sWhere">查询条件串</param>
		/// <param name="dtRecordSet">输出参数，查询到的数据集</param>
		/// <returns>成功返回 true， 失败返回 false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool GetRecordSet(string sTable, string sField, string sOrderBy, string sWhere, ref DataTable dtRecordSet)
		{
			// Same as the full overload, without grouping.
			return this.GetRecordSet(sTable, sField, sOrderBy, sWhere, "", ref dtRecordSet);
		}
		/// <summary>
		/// 获取数据集
		/// </summary>
		/// <param name="sTable">表名</param>
		/// <param name="sField">查询的字段串</param>
		/// <param name="sOrderBy">排序串</param>
		/// <param name="sWhere">查询条件串</param>
		/// <param name="sGroupBy">分组查询串</param>
		/// <param name="dtRecordSet">输出参数，查询到的数据集</param>
		/// <returns>成功返回 true， 失败返回 false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool GetRecordSet(string sTable, string sField, string sOrderBy, string sWhere, string sGroupBy, ref DataTable dtRecordSet)
		{
			string sSql = string.Empty;
			string szSelect = string.Empty;
			string szFrom = string.Empty;
			string szWhere = string.Empty;
			string szOrderBy = string.Empty;
			string szGroupBy = string.Empty;
			bool bReturn = false;
			DataTable dt = null;
			
			// A field list that is null or only whitespace falls back to "select *".
			if (sField != null && sField.Trim().Length > 0)
			{
				szSelect = "select " + sField + " from " + sTable;
			}
			else
			{
				szSelect = "select * from " + sTable;
			}
			// The constant " where 1=1" lets the optional condition always be joined with " and "
			// without checking whether a WHERE clause already exists.
			szWhere = " where 1=1";
			if (sWhere != null && sWhere != string.Empty)
			{
				szWhere += " and " + sWhere;
			}
			if (sOrderBy != null && sOrderBy != string.Empty)
			{
				szOrderBy = " order by " + sOrderBy;
			}
			if (sGroupBy != null && sGroupBy != string.Empty)
			{
				szGroupBy = " group by " + sGroupBy;
			}
			// Clauses are joined in where, group by, order by order. E.g. table "T", sWhere "a=1",
			// sOrderBy "b" gives "select * from T where 1=1 and a=1 order by b".
			sSql = szSelect + szWhere + szGroupBy + szOrderBy;
			if (this.Sqlca.GetDataTable(sSql, ref dt) == true)
			{
				// The output table is assigned only on success; on failure the caller's reference
				// is untouched.
				dtRecordSet = dt;
				bReturn = true;
			}
			else
			{
				this.LastError = this.Sqlca.LastError;
				bReturn = false;
			}
			return bReturn;
		}
		#endregion
		
		#region 方法定义
		/// <summary>
		/// 获得一个员工的名称
		/// </summary>
		/// <param name="sEmployeeID">输入参数，员工的ID</param>
		/// <param name="sEmployeeName">输出参数，员工的名称</param>
		/// <returns>成功返回true， 否则返回false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool GetEmployeeNameByID(string sEmployeeID, ref string sEmployeeName)
		{
			string szSql = string.Empty;
			string szEmployeeName = string.Empty;
			bool  bReturn = false;

			// The employee ID is quoted through SqlConvert before being compared with szID in the
			// employee table.
			szSql = "select szName from " + EmployeeTableName + " where szID = " + this.SqlConvert.ToSqlString(sEmployeeID);
			if ( Sqlca.GetString( szSql, ref szEmployeeName ) == true )
			{
				// The value read is passed through ToHtmlDecodeString before it is handed back.
				sEmployeeName = this.SqlConvert.ToHtmlDecodeString(szEmployeeName);
				bReturn = true;
			}
			else
			{
				this.LastError = this.Sqlca.LastError;
				bReturn = false;
			}
			return bReturn;
		}
		#endregion

		#region 串行化操作
		/// <summary>
		/// CheckOut
		/// </summary>
		/// <param name="sTable">输入参数，表名</param>
		/// <param name="sID">输入参数，记录的ID</param>
		/// <returns>成功返回true， 否则返回false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool CheckOut(string sTable, string sID)
		{
			int iRecordNumber = 0;
    			string sSql       = string.Empty;
			string szRecordNumber = string.Empty;
			string szDateTime = string.Empty;
			string szTable = string.Empty;
			string szID = string.Empty;
			string szWhere = string.Empty;
			string szLoginID = string.Empty;
			string szSqlLoginID = string.Empty;
			string szEmployeeName = string.Empty;
			string szSqlEmployeeName = string.Empty;
			string sSqlTable = string.Empty;
			string sSqlID = string.Empty;
			string sSqlDateTime = string.Empty;
			bool bret = false;
			DataTable dt = null;

			
			// The current login and employee name identify the lock owner written into
			// tblCollisionControl.
			szSqlLoginID = TORRETOAppInfo.LoginID;
			szSqlEmployeeName = TORRETOAppInfo.EmployeeName;

			// All four values are converted to SQL literals once here. SetCheckOutInfo and
			// ResetCheckOutInfo expect already-converted strings and embed them directly.
			sSqlTable = this.SqlConvert.ToSqlString(sTable);
			sSqlID = this.SqlConvert.ToSqlString(sID);
			szSqlLoginID = this.SqlConvert.ToSqlString(szSqlLoginID);
			szSqlEmployeeName = this.SqlConvert.ToSqlString(szSqlEmployeeName);

			sSql =  "select * from tblCollisionControl"; 
			// Only rows held by a different login are selected. A lock already held by the current
			// login is therefore not seen here; it falls into case "0", which refreshes its time.
			szWhere = " where szTable = " + sSqlTable 
					+ " and szID = " + sSqlID 
					+ " and szLoginID <> " + szSqlLoginID;
			sSql = sSql + szWhere;
			// This overload also reports the number of rows found through iRecordNumber, which
			// drives the switch below.
			bret = this.Sqlca.GetDataTable(sSql, ref iRecordNumber, ref dt);
			if( bret==false )
			{
				// 数据库出错
				this.LastError = this.Sqlca.LastError;
				return false;
			}
			// The count is switched on as text: "0" takes the lock, "1" checks the age of the
			// other holder's lock, and any other count clears the record's lock rows and takes it
			// anew.
			szRecordNumber = iRecordNumber.ToString();
			switch( szRecordNumber )
			{
				case "0":
					// 表中没有记录 --- 申请允许
					// 写入被检出的标志
					bret = this.SetCheckOutInfo( sSqlTable, sSqlID, szSqlLoginID, szSqlEmployeeName );
					// SetCheckOutInfo sets LastError itself, so no copy is needed here.
					if( bret==false )
					{
						// 数据库出错
						return false;
					}
					return true;
				case "1":
					// 有其他记录 -- 以下代码执行一至以上的判断
					szDateTime = dt.Rows[0]["dtDateTime"].ToString();
		
					// InspectCheckOutInfo returns true when the other lock is older than 15
					// minutes or its time cannot be parsed. Only then may it be taken over.
					bret = this.InspectCheckOutInfo( szDateTime );
					if( bret==false )
					{
						// 操作时间未到 --- 不能申请允许
						szEmployeeName = dt.Rows[0]["szEmployeeName"].ToString();
						// The refusal message names the employee who holds the lock, read from the
						// same row.
						this.LastError = "该记录正在被["+szEmployeeName+"]修改";
						return false;
					}
					else
					{
						// 操作时间已到 --- 改写CollisionInfo的内容，并返回 true
						bret = this.SetCheckOutInfo( sSqlTable, sSqlID, szSqlLoginID, szSqlEmployeeName );
						// A stale lock is overwritten in place with the current login, name and a
						// fresh time, which is what CheckIn later detects as a takeover.
						if( bret==false )
						{
							// 数据库出错
							return false;
						}
						return true;
					}
				default:
					// CollisionID出错
					bret = this.ResetCheckOutInfo( sSqlTable, sSqlID );
					// With several rows for one record, all of them are deleted first. The count
					// in SetCheckOutInfo then finds zero and inserts a single fresh row.
					if( bret==false )
					{
						// 数据库出错
						return false;
					}
					bret = this.SetCheckOutInfo( sSqlTable, sSqlID, szSqlLoginID, szSqlEmployeeName );
					if( bret==false )
					{
						// 数据库出错
						return false;
					}
					return true;
			}
		}
		/// <summary>
		/// CheckIn
		/// </summary>
		/// <param name="sTable">输入参数，表名</param>
		/// <param name="sID">输入参数，记录的ID</param>
		/// <returns>成功返回true， 否则返回false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool CheckIn(string sTable, string sID)
		{
			int iRecordNumber = 0;
			string sSql = string.Empty;
			string sSqlTable = string.Empty;
			string sSqlID = string.Empty;
			string szLoginID = string.Empty;
			string szOldLoginID = string.Empty;
			string szOldEmployeeName = string.Empty;
			bool bret = false;
			DataTable dt = null;

			// The current login is compared with the lock holder to decide whether this caller may
			// release the lock.
			szLoginID = TORRETOAppInfo.LoginID;

			sSqlTable = this.SqlConvert.ToSqlString(sTable);
			sSqlID = this.SqlConvert.ToSqlString(sID);

			// Unlike CheckOut, this selects the lock row whatever login holds it.
			sSql =  "select * from tblCollisionControl where szTable = " 
				+ sSqlTable + " and szID = " + sSqlID; 
			bret = this.Sqlca.GetDataTable(sSql, ref dt);
			if( bret==false )
			{
				this.LastError = this.Sqlca.LastError;
				// 数据库出错
				return false;
			}
			iRecordNumber = dt.Rows.Count;
			// No lock row means there is nothing to release, so the call succeeds.
			if( 0>=iRecordNumber )
			{
				// 不存在表中记录 --- 申请允许
				return true;
			}
			else
			{
				// 存在表中记录 --- 以下代码执行一至以上的判断
				szOldLoginID = dt.Rows[0]["szLoginID"].ToString();
		
				// Only the first row is inspected. A different login there means CheckOut in
				// another session took the lock after the 15-minute expiry, so release is refused.
				if( szLoginID!=szOldLoginID )
				{
					// 已经被接管 --- 不能申请允许
					szOldEmployeeName = dt.Rows[0]["szEmployeeName"].ToString();
					// The message names the employee who now holds the record.
					this.LastError = "由于您长时间没有操作，该记录已被["+szOldEmployeeName+"]接管";
					return false;
				}
				else
				{
					// 没有被接管 --- 清除CollisionControl的内容，并返回 true
					sSql = "delete from tblCollisionControl where szTable = " 
						+ sSqlTable + " and szID = " + sSqlID; 
					// The delete removes every lock row for the table and ID, not just the first
					// one checked.
					bret = this.Sqlca.ExecuteNonQuery( sSql );
					if( bret==false )
					{
						this.LastError = this.Sqlca.LastError;
						// 数据库出错
						return false;
					}
					return true;
				}
			}
		}
		/// <summary>
		/// SetCheckOutInfo
		/// </summary>
		/// <param name="sSqlTable">输入参数，已转换为Sql串的表名</param>
		/// <param name="sSqlID">输入参数，已转换为Sql串的记录ID</param>
		/// <param name="sSqlLoginID">输入参数，已转换为Sql串的登录ID</param>
		/// <param name="sSqlEmployeeName">输入参数，已转换为Sql串的员工名称</param>
		/// <returns>成功返回true， 否则返回false，出错时可从this.LastError属性中获取出错信息</returns>
		private bool SetCheckOutInfo( string sSqlTable, 
					string sSqlID, 
					string sSqlLoginID, 
					string sSqlEmployeeName )
		{
			int iRetry = 1;
 			string sSql         = string.Empty;
			string sWhere = string.Empty;
 			string szIDNumber   = string.Empty;
			string sSqlDateTime = string.Empty;
			bool bret         = false;

			// The existing row count decides below between inserting a new lock row and updating
			// the existing one.
			sSql = "select count(*) from tblCollisionControl";
			sWhere = " where szTable = " + sSqlTable 
				+ " and szID = " + sSqlID;
			sSql = sSql + sWhere;
			bret = this.Sqlca.GetString(sSql, ref szIDNumber);
			if (bret == false)
			{
				this.LastError = this.Sqlca.LastError;
				return false;
			}

			// The current time is formatted by SqlConvert; this stored value is what
			// InspectCheckOutInfo later parses to judge expiry.
			sSqlDateTime = this.SqlConvert.ToSqlDateTime(DateTime.Now);
			// Only the exact text "0" leads to an insert; any other count text leads to an update
			// of the matching rows.
			if( "0"==szIDNumber )
			{
    				// The insert gives no column list, so the values must follow the table's
    				// column order: table, ID, login, employee name, time.
    				sSql =  "insert into tblCollisionControl values(" 
    					+sSqlTable + ","
    					+sSqlID + ","
    					+sSqlLoginID + ","
    					+sSqlEmployeeName + ","
					+sSqlDateTime
    					+")";
			}
			else
			{
				// The update reuses the same where clause as the count, so every lock row for this
				// table and ID gets the new owner and time.
				sSql =  "update tblCollisionControl set szLoginID = " 
					+ sSqlLoginID 
					+ ", szEmployeeName = "
					+ sSqlEmployeeName
					+ ", dtDateTime = "
					+ sSqlDateTime
					+ sWhere;
			}
			bret = Sqlca.ExecuteNonQuery( sSql );
			// Retries until success, for at most REPEAT_COUNT runs in total. With 5, that is the
			// first attempt plus four retries while iRetry goes from 1 to 5.
			while( bret==false && REPEAT_COUNT>iRetry )
			{
				// 重试
    				bret = Sqlca.ExecuteNonQuery( sSql );
				iRetry++;
  			}
			if( bret==false )
			{
				// Only the error of the last attempt is kept.
				LastError = Sqlca.LastError;
				//数据库出错
  				return false;
			}

			return true;
		}
		/// <summary>
		/// InspectCheckOutInfo
		/// </summary>
		/// <param name="sOldDateTime">输入参数，原检出时间</param>
		/// <returns>检出已超过15分钟或时间无法解析时返回true，否则返回false</returns>
		private bool InspectCheckOutInfo( string sOldDateTime )
		{
			DateTime dtOld;

			try
			{
				// A time that DateTime.Parse cannot read counts as expired, so an unreadable entry
				// does not keep the record locked.
				dtOld = DateTime.Parse( sOldDateTime );
			}
			catch
			{
				return true;
			}
			// E.g. a lock taken at 10:00 expires at 10:15. At 10:14 the method returns false, at
			// 10:16 true, and at exactly 10:15 false, because the comparison is strict.
			DateTime dtTemp = dtOld.AddMinutes( 15 );
			DateTime dtNew = DateTime.Now;
			if( dtTemp<dtNew )
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// ResetCheckOutInfo(从表中去掉该记录的串行化信息)
		/// </summary>
		/// <param name="sSqlTable">输入参数，已转换为Sql串的表名</param>
		/// <param name="sSqlID">输入参数，已转换为Sql串的记录ID</param>
		/// <returns>成功返回true， 否则返回false，出错时可从this.LastError属性中获取出错信息</returns>
		private bool ResetCheckOutInfo(string sSqlTable, string sSqlID)
		{
			string sSql   = string.Empty;
			bool bret   = false;

    			// Removes every lock row for the table and ID, whoever holds it.
    			sSql =  "delete from tblCollisionControl where szTable = " 
    				+ sSqlTable + " and szID = " 
    				+ sSqlID; 
			bret = this.Sqlca.ExecuteNonQuery( sSql );
			if( bret==false )
			{
				this.LastError = this.Sqlca.LastError;
  				// 数据库出错
  				return false;
			}
			return true;
		}
		#endregion
		
		#region 删除操作
		/// <summary>
		/// 删除指定表中ID为指定值的记录
		/// </summary>
		/// <param name="sTable">输入参数，要删除的表名</param>
		/// <param name="sIDValue">输入参数，要删除的行的ID值</param>
		/// <returns>成功返回true， 否则返回false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool DeleteRecord(string sTable, string sIDValue)
		{
			// The ID column defaults to szID.
			return this.DeleteRecord(sTable, "szID", sIDValue);
		}
		/// <summary>
		/// 删除指定表中ID字段为指定值的记录
		/// </summary>
		/// <param name="sTable">输入参数，要删除的表名</param>
		/// <param name="sIDField">输入参数，要删除的行的ID名</param>
		/// <param name="sIDValue">输入参数，要删除的行的ID值</param>
		/// <returns>成功返回true， 否则返回false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool DeleteRecord( string sTable, string sIDField, string sIDValue)
		{
			// No extra delete condition is added.
			return this.DeleteRecord(sTable, sIDField, sIDValue, "");
		}
		/// <summary>
		/// 删除指定表中ID字段为指定值并满足附加条件的记录
		/// </summary>
		/// <param name="sTable">输入参数，要删除的表名</param>
		/// <param name="sIDField">输入参数，要删除的行的ID名</param>
		/// <param name="sIDValue">输入参数，要删除的行的ID值</param>
		/// <param name="sQueryStr">输入参数，附加删除条件</param>
		/// <returns>成功返回true， 否则返回false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool DeleteRecord(string sTable, string sIDField, string sIDValue, string sQueryStr)
		{
			string sSql    = string.Empty;
			string szIDValue = string.Empty;
			string szType = string.Empty;
			bool bReturn = false;

			// The reference rules are checked before any lock is taken. A false here may mean the
			// row is referenced, the rule data is missing, or the rule lookup failed.
			bReturn = IsCanDelect(sTable, sIDField, sIDValue);
			if( false == bReturn )
			{
				return false;
			}
			// Only the ID value is quoted; the table and field names and the extra condition are
			// inserted as given.
			szIDValue = this.SqlConvert.ToSqlString( sIDValue );
    			sSql =  "delete from " + sTable 
    				+ " where  " 
    				+ sIDField + " = " + szIDValue; 
				// The optional condition narrows the delete with " and ", e.g. "... where szID =
				// 'x' and state = 1".
				if (sQueryStr != null && sQueryStr != string.Empty)
				{
					sSql += " and " + sQueryStr;
				}

			// 检测串行化信息
			bReturn = this.CheckOut(sTable, sIDValue);
			// CheckOut fails when another login has held this record for less than 15 minutes.
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				return false;
			}

			// 执行删除过程
			bReturn = this.Sqlca.Open();
			// The connection is opened explicitly so the transaction and the delete run on it;
			// every later failure path closes it again.
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				return false;
			}

			// If the transaction cannot start, the connection opened above is closed before
			// returning.
			bReturn = this.Sqlca.BeginTransaction();
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				this.Sqlca.Close();
				return false;
			}

    			// The delete runs inside the transaction, so a later failure can roll it back.
    			bReturn = this.Sqlca.ExecuteNonQuery( sSql );
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				this.Sqlca.RollbackTransaction();
				this.Sqlca.Close();
		  		return false;
			}

			// 去掉串行化信息
			bReturn = this.CheckIn(sTable, sIDValue);
			// CheckIn removes the lock row; if it fails, the delete is rolled back so the record
			// remains.
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				this.Sqlca.RollbackTransaction();
				this.Sqlca.Close();
		  		return false;
			}

			// Commit is the last step; only after it does the connection close with the delete
			// kept.
			bReturn = this.Sqlca.CommitTransaction();
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				this.Sqlca.RollbackTransaction();
				this.Sqlca.Close();
		  		return false;
			}
			this.Sqlca.Close();

			return true;
		}
		/// <summary>
		/// 删除指定表中的记录及其从属表中的相关记录
		/// </summary>
		/// <param name="sTable">输入参数，要删除的表名</param>
		/// <param name="sIDField">输入参数，要删除的行的ID名</param>
		/// <param name="sIDValue">输入参数，要删除的行的ID值</param>
		/// <param name="sDependTable">输入参数，从属表名</param>
		/// <param name="sDependIDField">输入参数，从属表中要删除的行的ID名</param>
		/// <param name="sDependIDValue">输入参数，从属表中要删除的行的ID值</param>
		/// <returns>成功返回true， 否则返回false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool DeleteRecord( string sTable, 
					string sIDField, 
					string sIDValue,
					string sDependTable, 
					string sDependIDField, 
					string sDependIDValue)
		{
			string sSql = string.Empty;
			string szIDValue = string.Empty;
			string szDependIDValue = string.Empty;
			bool bReturn = false;

			// Both ID values are quoted up front. Unlike the four-argument overload, no reference
			// check is made before the lock is taken.
			szIDValue = this.SqlConvert.ToSqlString( sIDValue );
			szDependIDValue = this.SqlConvert.ToSqlString( sDependIDValue );

			// 检测串行化信息
			bReturn = this.CheckOut(sTable, sIDValue);
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				return false;
			}

			// 执行删除过程
			bReturn = this.Sqlca.Open();
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				return false;
			}

			bReturn = this.Sqlca.BeginTransaction();
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				this.Sqlca.Close();
				return false;
			}

    			// The main row is deleted first, then the dependent rows, both within one
    			// transaction, so a failure on the second undoes the first.
    			sSql =  "delete from " + sTable 
    				+ " where " 
    				+ sIDField + " = " + szIDValue; 
    			bReturn = this.Sqlca.ExecuteNonQuery( sSql );
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				this.Sqlca.RollbackTransaction();
				this.Sqlca.Close();
		  		return false;
			}

    			// Dependent rows are matched on their own field and value, which may differ from
    			// the main table's.
    			sSql =  "delete from " + sDependTable 
    				+ " where " 
    				+ sDependIDField + " = " + szDependIDValue; 
    			bReturn = this.Sqlca.ExecuteNonQuery( sSql );
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				this.Sqlca.RollbackTransaction();
				this.Sqlca.Close();
		  		return false;
			}

			// 去掉串行化信息
			bReturn = this.CheckIn(sTable, sIDValue);
			// Releasing the lock is part of the same sequence; if it fails, both deletes are
			// rolled back.
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				this.Sqlca.RollbackTransaction();
				this.Sqlca.Close();
		  		return false;
			}

			// On a failed commit this overload closes the connection without calling
			// RollbackTransaction.
			bReturn = this.Sqlca.CommitTransaction();
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				this.Sqlca.Close();
		  		return false;
			}
			this.Sqlca.Close();
			return true;
		}
		/// <summary>
		/// IsCanDelect
		/// </summary>
		/// <param name="sTableName">输入参数，要删除的表名</param>
		/// <param name="sIDField">输入参数，要删除的行的ID名</param>
		/// <param name="sIDValue">输入参数，要删除的行的ID值</param>
		/// <returns>可以删除返回true， 否则返回false，出错时可从this.LastError属性中获取出错信息</returns>
		private bool IsCanDelect(string sTableName, string sIDField, string sIDValue)
		{
			int i=0;
			string szCheckColumn = string.Empty;
			string szValue = string.Empty;
			string szSql = string.Empty;
			string szRefTable = string.Empty;
			string szRefColumn = string.Empty;
			string szRefWhere = string.Empty;
			string szCheckWhere = string.Empty;
			string szLastIDValue = string.Empty;
			string szIsLike = string.Empty;
			bool bReturn = false;
			DataView dv = null;
			DataTable dt = null;


			try
			{
				// 取得数据表对应的检查记录数据
				dt = TORRETOAppInfo.DeleteCheckXmlData;
				// The rule table comes from application data. When it is absent, deletion is
				// refused with a message saying the deletion check file is missing.
				if( null == dt )
				{
					LastError = "数据删除判断文件不存在!";
					return	false;
				}
				dv = new DataView(dt);
				// Selects the rules whose checktable equals this table, sorted by checkrow so they
				// are evaluated in a fixed order.
				dv.RowFilter = "checktable = '"+sTableName+"'";
				dv.Sort = "checkrow";
			}
			catch
			{
				// Any exception while building the view refuses the delete without setting
				// LastError.
				return false;
			}

			// A table with no rules may always be deleted.
			if( dv.Count <= 0 )
			{
				return	true;
			}


			// The original ID is kept because sIDValue may be replaced per rule. It is restored at
			// the top of each pass so one rule's value does not leak into the next.
			szLastIDValue = sIDValue;
			// 用并集方式来处理数据
			for( i=0; i<dv.Count; i++ )
			{
				sIDValue = szLastIDValue;
				szRefTable = dv[i]["reftable"].ToString();	
				szRefColumn = dv[i]["refcolumn"].ToString();
				szRefWhere = dv[i]["refwhere"].ToString();
				szCheckColumn = dv[i]["checkcolumn"].ToString();
				szCheckWhere = dv[i]["checkwhere"].ToString();
				szIsLike = dv[i]["islike"].ToString();

				// With no check column, the rule compares the deleted ID itself against the
				// referencing table.
				if( null==szCheckColumn
				    || string.Empty==szCheckColumn )
				{
					;// 直接拿被删除的值去比较。
				}
				else
				{
					if( null!=szCheckWhere
					    &&string.Empty!=szCheckWhere)
					{
						// Otherwise the check column is read from the row being deleted,
						// optionally narrowed by checkwhere, and that value is what gets looked
						// up.
						szSql = "select " + szCheckColumn + " from " + sTableName + " where " + sIDField + " = " + this.SqlConvert.ToSqlString(szLastIDValue) + " and " + szCheckWhere;
					}
					else
					{
						szSql = "select " + szCheckColumn + " from " + sTableName + " where " + sIDField + " = " + this.SqlConvert.ToSqlString(szLastIDValue);
					}
					// If this read fails, sIDValue stays the original ID and the rule still runs
					// with it.
					bReturn = Sqlca.GetString( szSql, ref szValue );
					if( true==bReturn )
					{
  						// An empty value skips this rule, since there is nothing that could be
  						// referenced.
  						if( null==szValue
  				    				|| string.Empty==szValue )
						{
							continue;
						}
						sIDValue = szValue;
					}
				}

				// 构建SQL串
				if( "true"==szIsLike )
				{
					// Only the exact text "true" in islike selects a substring match: the
					// reference column must contain the value anywhere.
					bReturn = IsExist( szRefTable, szRefColumn, sIDValue, szRefWhere, true );
				}
				else
				{
					// For a rule with reftable R and refcolumn c, deleting ID "U1" counts rows of
					// R where c = 'U1', plus refwhere when given.
					bReturn = IsExist( szRefTable, szRefColumn, sIDValue, szRefWhere );
				}
				// IsExist also returns true when its query fails, so a failing rule blocks the
				// delete just as a found reference does.
				if( true==bReturn )
				{
					// 数据已经被引用
					LastError = "数据已经被引用,不允许删除!";
					return	false;
				}
			}
			// Reached only when no rule found a reference.
			return	true;
		}
		#endregion

		#region 简单数据类型操作
		/// <summary>
		/// 获得一个简单数据类型的简单数据值集合。
		/// </summary>
		/// <param name="sSimpleTypeID">输入参数，简单数据类型的ID</param>
		/// <param name="dtSimpleData">输出参数，简单数据值的集合。</param>
		/// <returns>成功返回 true， 失败返回 false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool GetSimpleDataSet(string sSimpleTypeID, ref DataTable dtSimpleData)
		{
			bool bReturn=false;
			string sSql = string.Empty;
			DataTable dt = null;

			// Returns the data ID and name of every entry of the given type, ordered by szDataID.
			sSql = "select szDataID, szName from tblSimpleData where szTypeID = " + this.SqlConvert.ToSqlString(sSimpleTypeID) + " order by szDataID";
			bReturn = this.Sqlca.GetDataTable(sSql, ref dt);
			if (bReturn == true)
			{
				// The output is assigned only on success.
				dtSimpleData = dt;
				return true;
			}
			else
			{
				this.LastError = Sqlca.LastError;
				return		false;
			}
		}
		/// <summary>
		/// 获得简单数据类型数据ID对应的数据名称。
		/// </summary>
		/// <param name="sSimpleTypeID">输入参数，简单数据类型的ID</param>
		/// <param name="sSimpleDataID">输入参数，简单数据的ID</param>
		/// <param name="sSimpleDataName">输出参数，简单数据的名称</param>
		/// <returns>成功返回 true， 失败返回 false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool GetSimpleDataNameByID(string sSimpleTypeID, string sSimpleDataID, ref string sSimpleDataName)
		{
			bool bReturn = false;
			string sSql = string.Empty;
			string szSimpleDataName = string.Empty;

			sSql = "select szName " 
				+ "from tblSimpleData "
				+ "where szTypeID = " 
				+ SqlConvert.ToSqlString(sSimpleTypeID)
				+ " and szDataID = "
				+ SqlConvert.ToSqlString(sSimpleDataID);
			bReturn = this.Sqlca.GetString(sSql, ref szSimpleDataName);
			if (bReturn == true)
			{
				sSimpleDataName = szSimpleDataName;
				return		true;
			}
			else
			{
				// On failure the output name is cleared, unlike the other lookups, which leave it
				// unchanged.
				sSimpleDataName = string.Empty;
				this.LastError = Sqlca.LastError;
				return		false;
			}
		}
		/// <summary>
		/// 设置WTCComboBox控件的数据值。
		/// </summary>
		/// <param name="sSimpleTypeID">输入参数，简单数据类型的ID</param>
		/// <param name="cComboBox">输出参数，需要设置数据的WTCComboBox控件</param>
		public void SetSimpleDataToComboBox(string sSimpleTypeID, TORRETOComboBox cComboBox)
		{
			bool bReturn = false;
			DataTable dt = null;

			bReturn = GetSimpleDataSet(sSimpleTypeID, ref dt);
			if( bReturn == true )
			{
				cComboBox.DataSource = dt;
				cComboBox.DataValueField = "szDataID";
				cComboBox.DataTextField = "szName";
				// Binds szDataID as the value and szName as the shown text.
				cComboBox.DataBind();
			}
			// A blank first item is inserted whether or not the query succeeded. On failure
			// nothing is bound, and the blank item is added to whatever the list already held.
			cComboBox.Items.Insert(0, "");
		}
		/// <summary>
		/// 设置WTCCheckBoxList控件的数据值。
		/// </summary>
		/// <param name="sSimpleTypeID">输入参数，简单数据类型的ID</param>
		/// <param name="cCheckBoxList">输出参数，需要设置数据的WTCCheckBoxList控件</param>
		public void SetSimpleDataToCheckBoxList(string sSimpleTypeID, TORRETOCheckBoxList cCheckBoxList)
		{
			bool bReturn = false;
			DataTable dt = null;

			bReturn = GetSimpleDataSet(sSimpleTypeID, ref dt);
			// On failure the list is left as it was and no error is surfaced, since the method
			// returns nothing.
			if( bReturn == true )
			{
				cCheckBoxList.DataSource = dt;
				cCheckBoxList.DataValueField = "szDataID";
				cCheckBoxList.DataTextField = "szName";
				cCheckBoxList.DataBind();
			}
		}
		/// <summary>
		/// 设置WTCCheckBoxList控件的状态。
		/// </summary>
		/// <param name="cCheckBoxList">输入参数，需要设置状态的WTCCheckBoxList控件</param>
		/// <param name="sValue">输入参数，数据的值，多个值之间用逗号隔开</param>
		public void SetCheckBoxListState(TORRETOCheckBoxList cCheckBoxList, string sValue)
		{
			int i;
			int iCount = 0;
			string sTempValue = String.Empty;

			iCount = cCheckBoxList.Items.Count;
			for( i=0; i<iCount; i++)
			{
				sTempValue = cCheckBoxList.Items[i].Value;
				// The test is a substring search, not a split on commas. E.g. sValue "12,3"
				// selects items "1", "2", "12" and "3".
				if( sValue.IndexOf(sTempValue) >= 0 )
				{
					cCheckBoxList.Items[i].Selected = true;
				}
				else
				{
					// Items not found are unselected, so the call replaces the previous selection
					// rather than adding to it.
					cCheckBoxList.Items[i].Selected = false;
				}
			}
		}
		/// <summary>
		/// 得到WTCCheckBoxList控件的值。
		/// </summary>
		/// <param name="cCheckBoxList">输入参数，需要得到值的WTCCheckBoxList控件</param>
		/// <returns>返回数据的值，多个值之间用逗号隔开</returns>
		public string GetCheckBoxListSelectedValue(TORRETOCheckBoxList cCheckBoxList)
		{
			int i;
			int iNotFirst = 0;
			int iCount = 0;
			string sValue = String.Empty;

			iCount = cCheckBoxList.Items.Count;
			for(i=0; i<iCount; i++)
			{
				if( cCheckBoxList.Items[i].Selected )
				{
					// The comma is written only before the second and later values, so selecting A
					// and C gives "A,C" and selecting none gives "".
					if(iNotFirst!=0)
					{
						sValue += ",";
					}
					sValue += cCheckBoxList.Items[i].Value;
					iNotFirst++;
				}
			}
			return sValue;
		}
		#endregion
		
		#region 表操作
		/// <summary>
		/// 设置WTCComboBox控件的数据值。
		/// </summary>
		/// <param name="sTableName">输入参数，表的名称</param>
		/// <param name="sValueField">输入参数，数据值名称</param>
		/// <param name="sTextField">输入参数，数据名称</param>
		/// <param name="sWhere">输入参数，查询的条件</param>
		/// <param name="sSqlString">输入参数，查询Sql语句</param>
		/// <param name="cComboBox">输出参数，需要设置数据的WTCComboBox控件</param>
		public void SetTableDataToComboBox(string sTableName, string sValueField, string sTextField, string sWhere, string sSqlString, TORRETOComboBox cComboBox)
		{
			bool bReturn = false;
			string	szSql = string.Empty;
			DataTable dt = null;

			// A full SQL statement overrides the table and condition. Its result must still
			// contain columns named sValueField and sTextField, because binding below uses those
			// names.
			if (sSqlString != null && sSqlString != "")
			{
				szSql = sSqlString;
			}
			else
			{
				if (sWhere != null && sWhere != "")
				{
					szSql = "select " + sValueField + "," 
							+ sTextField + " from " + sTableName + " where " + sWhere;
				}
				else
				{
					// Without a condition, " where 1 = 1" selects every row.
					szSql = "select " + sValueField + "," 
							+ sTextField + " from " + sTableName + " where 1 = 1";
				}
			}
			bReturn = Sqlca.GetDataTable(szSql, ref dt);
			if( bReturn == true )
			{
				cComboBox.DataSource = dt;
				cComboBox.DataValueField = sValueField;
				cComboBox.DataTextField = sTextField;
				cComboBox.DataBind();
			}
			// The blank first item is added whatever the outcome of the query.
			cComboBox.Items.Insert(0, "");
		}
		/// <summary>
		/// 根据表中ID字段的值，读取相对应记录中NAME字段的值。
		/// </summary>
		/// <param name="sTableName">输入参数，表的名称</param>
		/// <param name="sIDField">输入参数，ID字段的名称</param>
		/// <param name="sIDValue">输入参数，ID字段的值</param>
		/// <param name="sNameField">输入参数，Name字段的名称</param>
		/// <param name="sName">输出参数，相对应记录中NAME字段的值</param>
		/// <returns>成功返回 true， 失败返回 false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool GetTableDataNameByID(string sTableName, string sIDField, string sIDValue, string sNameField, ref string sName)
		{
			bool bReturn = false;
			string sSql = string.Empty;
			string szName = string.Empty;

			// Only the ID value is quoted; the table and both field names are inserted as given.
			sSql = "select " + sNameField + " from " + sTableName + " where " + sIDField 
				+ " = " + SqlConvert.ToSqlString(sIDValue);
			bReturn = this.Sqlca.GetString(sSql, ref szName);
			if (bReturn == true)
			{
				// The output is assigned only when the query succeeds.
				sName = szName;
				return		true;
			}
			else
			{
				this.LastError = Sqlca.LastError;
				return		false;
			}
		}
		/// <summary>
		/// 判断表中某个字段在某种约束条件下,值是否存在了
		/// </summary>
		/// <param name="sTableName">输入参数，表名</param>
		/// <param name="sFieldName">输入参数，字段名</param>
		/// <param name="sFieldValue">输入参数，字段值(等号约束)</param>
		/// <param name="sWhere">输入参数，其他约束条件</param>
		/// <returns>不存在返回false，存在或出错返回true</returns>
		public bool IsExist(string sTableName, string sFieldName, string sFieldValue, string sWhere)
		{
			// The plain overload matches the value exactly.
			return this.IsExist(sTableName, sFieldName, sFieldValue, sWhere, false);
		}
		/// <summary>
		/// 判断表中某个字段在某种约束条件下,值是否存在了
		/// </summary>
		/// <param name="sTableName">输入参数，表名</param>
		/// <param name="sFieldName">输入参数，字段名</param>
		/// <param name="sFieldValue">输入参数，字段值(等号或like约束)</param>
		/// <param name="sWhere">输入参数，其他约束条件</param>
		/// <returns>不存在返回false，存在或出错返回true</returns>
		public bool IsExist(string sTableName, string sFieldName, string sFieldValue, string sWhere, bool bIsLike)
		{
			bool bReturn = false;
			string sSql = string.Empty;
			string szCount = string.Empty;

			// Only empty strings are tested here. An empty field name or value makes the query
			// count every row, subject to sWhere.
			if (sFieldName != string.Empty && sFieldValue != string.Empty)
			{
				if (bIsLike)
				{
					// The value is wrapped in % on both sides, so any row containing it as a
					// substring counts.
					sSql = "select count(*) from " + sTableName
							+ " where " + sFieldName + " like " + SqlConvert.ToSqlString("%" + sFieldValue + "%");
				}
				else
				{
					sSql = "select count(*) from " + sTableName
							+ " where " + sFieldName + " = " + SqlConvert.ToSqlString(sFieldValue);
				}
			}
			else
			{
				sSql = "select count(*) from " + sTableName
						+ " where 1 = 1";
			}
			// The extra condition is joined with " and " after either form of the where clause.
			if (sWhere != string.Empty)
			{
				sSql = sSql + " and " + sWhere;
			}

			bReturn = this.Sqlca.GetString(sSql, ref szCount);
			// The method answers "not present" only when the query succeeded and returned exactly
			// "0". A failed query reports "present", so callers treat errors as a blocking answer.
			if (bReturn == true && szCount=="0")
			{
				return false;
			}
			else
			{
				return true;
			}

		}
		#endregion
		
		#region 计量单位操作
		/// <summary>
		/// 根据计量单位ID得到计量单位名称
		/// </summary>
		/// <param name="sID">输入参数，计量单位ID</param>
		/// <param name="sName">输出参数，名称</param>
		/// <returns>成功返回true，失败返回false</returns>
		public bool GetUnitNameByID(string sID, ref string sName)
		{
			bool bReturn = false;
			string sSql = string.Empty;
			string sSqlID = string.Empty;

			sSql = "select szName from tblUnit where szID = " + SqlConvert.ToSqlString(sID);
			// The name is written straight into the output; on failure LastError is not updated.
			bReturn = this.Sqlca.GetString(sSql, ref sName);
			if (bReturn == false)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// 根据计量单位ID得到与之相关的计量单位
		/// </summary>
		/// <param name="sID">输入参数，计量单位ID</param>
		/// <param name="dtRelationUnit">输出参数，与之相关的计量单位</param>
		/// <returns>成功返回true，失败返回false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool GetUnitRelationByID(string sID, ref DataTable dtRelationUnit)
		{
			int i;
			int iRowCount;
			bool bReturn = false;
			string sSql = string.Empty;
			string szTempId = string.Empty;
			string sSqlID = string.Empty;
			DataTable dtUnit = null;

			DataTable dtRelUnit = null;
			DataColumn IDColumn = null;
			DataRow drowFind = null;
			DataRow drowNew = null;

			// An empty unit ID gives a null table with success. IsUnitHaveRelation returns false
			// for such a null table.
			if( null==sID 
			    || string.Empty==sID )
			{
				// 指定的计量单位为空,返回空表
				dtRelationUnit = null;
				return true;
			}

			// A single string column that is the primary key lets Rows.Find detect duplicates, and
			// lets IsUnitHaveRelation search this table by ID.
			dtRelUnit = new DataTable("RelationUnit");
			IDColumn = new DataColumn();
			IDColumn.DataType = System.Type.GetType("System.String");
			IDColumn.ColumnName = "RelationUnitID";
			dtRelUnit.Columns.Add(IDColumn);
			dtRelUnit.Columns["RelationUnitID"].Unique = true;
			dtRelUnit.PrimaryKey = new DataColumn[] {IDColumn};

			// 装入指定的计量单位
			drowNew = dtRelUnit.NewRow();
			// The requested unit is always part of its own related set.
			drowNew["RelationUnitID"] = sID;
			dtRelUnit.Rows.Add(drowNew);

			// 装入基本计量单位和换算计量单位
			sSqlID = SqlConvert.ToSqlString(sID);
			sSql =  "select szBaseUnit, szSplitUnit1, szSplitUnit2 " 
					+ "from tblUnit " 
					+ "where szID = " + sSqlID;
			// The requested unit must exist; units reached later are allowed to be missing.
			bReturn = this.Sqlca.GetDataTable(sSql, ref dtUnit);
			if( bReturn == false )
			{
				this.LastError = this.Sqlca.LastError;
				return false;
			}
			if( dtUnit.Rows.Count<=0 )
			{
				this.LastError = "不存在指定的计量单位编码";
				return false;
			}
			// The base unit and both split units of the requested unit are added when non-empty
			// and not yet present.
			szTempId = SqlConvert.ToHtmlDecodeString( dtUnit.Rows[0]["szBaseUnit"].ToString() );
			if( szTempId!=null && szTempId!="" )
			{
				drowFind = dtRelUnit.Rows.Find(szTempId);
				if( drowFind == null )
				{
					drowNew = dtRelUnit.NewRow();
					drowNew["RelationUnitID"] = szTempId;
					dtRelUnit.Rows.Add(drowNew);
				}
			}
			szTempId = SqlConvert.ToHtmlDecodeString( dtUnit.Rows[0]["szSplitUnit1"].ToString() );
			if( szTempId!=null && szTempId!="" )
			{
				drowFind = dtRelUnit.Rows.Find(szTempId);
				if( drowFind == null )
				{
					drowNew = dtRelUnit.NewRow();
					drowNew["RelationUnitID"] = szTempId;
					dtRelUnit.Rows.Add(drowNew);
				}
			}
			szTempId = SqlConvert.ToHtmlDecodeString( dtUnit.Rows[0]["szSplitUnit2"].ToString() );
			if( szTempId!=null && szTempId!="" )
			{
				drowFind = dtRelUnit.Rows.Find(szTempId);
				if( drowFind == null )
				{
					drowNew = dtRelUnit.NewRow();
					drowNew["RelationUnitID"] = szTempId;
					dtRelUnit.Rows.Add(drowNew);
				}
			}

			// 装入与指定计量单位相关的所有计量单位
			iRowCount = dtRelUnit.Rows.Count;
			// Every unit in the set has its own links visited, including units added during the
			// loop. This works because iRowCount is refreshed at the end of each pass.
			for(i = 0; i < iRowCount; i++)
			{
				sSqlID = SqlConvert.ToSqlString( dtRelUnit.Rows[i]["RelationUnitID"].ToString() );
				sSql =  "select szBaseUnit, szSplitUnit1, szSplitUnit2 "
					+ "from tblUnit "
					+ "where szID = " + sSqlID;
				bReturn = this.Sqlca.GetDataTable(sSql, ref dtUnit);
				if( bReturn == false )
				{
					this.LastError = this.Sqlca.LastError;
					return false;
				}
				// A linked unit with no row of its own is skipped instead of failing the whole
				// search.
				if( dtUnit.Rows.Count<=0 )
				{
					continue;
				}
				szTempId = SqlConvert.ToHtmlDecodeString( dtUnit.Rows[0]["szBaseUnit"].ToString() );
				if( szTempId!=null && szTempId!="" )
				{
					drowFind = dtRelUnit.Rows.Find(szTempId);
					if( drowFind == null )
					{
						drowNew = dtRelUnit.NewRow();
						drowNew["RelationUnitID"] = szTempId;
						dtRelUnit.Rows.Add(drowNew);
					}
				}
				szTempId = SqlConvert.ToHtmlDecodeString( dtUnit.Rows[0]["szSplitUnit1"].ToString() );
				if( szTempId!=null && szTempId!="" )
				{
					drowFind = dtRelUnit.Rows.Find(szTempId);
					if( drowFind == null )
					{
						drowNew = dtRelUnit.NewRow();
						drowNew["RelationUnitID"] = szTempId;
						dtRelUnit.Rows.Add(drowNew);
					}
				}
				szTempId = SqlConvert.ToHtmlDecodeString( dtUnit.Rows[0]["szSplitUnit2"].ToString() );
				if( szTempId!=null && szTempId!="" )
				{
					drowFind = dtRelUnit.Rows.Find(szTempId);
					if( drowFind == null )
					{
						drowNew = dtRelUnit.NewRow();
						drowNew["RelationUnitID"] = szTempId;
						dtRelUnit.Rows.Add(drowNew);
					}
				}
				// Example: A has base B, and B has split unit C. The start gives A and B; pass 0
				// (A) adds nothing new, pass 1 (B) adds C, and pass 2 (C) ends the loop. The
				// result is A, B, C. Find prevents duplicates, so cycles end.
				iRowCount = dtRelUnit.Rows.Count;
			}
			// A copy is handed out, so the caller's table is separate from the working table.
			dtRelationUnit = dtRelUnit.Copy();
			return true;
		}
		/// <summary>
		/// 判断两种或多种计量单位是否可以进行换算
		/// </summary>
		/// <param name="dtUnit1">输入参数，被判断的计量单位,不可为空</param>
		/// <param name="dtUnit2">输入参数，判断条件,不可为空</param>
		/// <param name="dtUnit3">输入参数，判断条件,可以为空</param>
		/// <returns>成功返回true，失败返回false</returns>
		public bool IsUnitHaveRelation(DataTable dtUnit1, DataTable dtUnit2, DataTable dtUnit3)
		{
			int i;
			int iRowCount;
			bool b2 = false;
			bool b3 = false;
			bool b32 = false;
			string sID = string.Empty;
			DataRow drowFind = null;
			
			// Both the unit and the first condition set are required; a null in either means no
			// relation.
			if( (null==dtUnit1) || (null==dtUnit2) )
			{
				return false;
			}

			iRowCount = dtUnit1.Rows.Count;
			// With two sets, any shared unit ID is enough. Rows.Find needs dtUnit2 to have a
			// primary key, as tables built by GetUnitRelationByID do.
			if( null==dtUnit3 )
			{
				for(i=0; i<iRowCount; i++)
				{
					sID = dtUnit1.Rows[i]["RelationUnitID"].ToString();
					drowFind = dtUnit2.Rows.Find(sID);
					if( drowFind != null )
					{
						return true;
					}
				}
			}
			else{
				// With three sets, b2 and b3 accumulate over the rows and are never reset. They
				// may therefore come from different units of dtUnit1.
				for(i=0; i<iRowCount; i++)
				{
					sID = dtUnit1.Rows[i]["RelationUnitID"].ToString();

					drowFind = dtUnit2.Rows.Find(sID);
					if( drowFind != null )
					{
						b2 = true;
					}

					drowFind = dtUnit3.Rows.Find(sID);
					if( drowFind != null )
					{
						b3 = true;
					}

					// Both flags set means dtUnit1 meets both condition sets, which is enough at
					// once.
					if( true==b2 )
					{
						if( true==b3 )
						{
							return true;
						}
					}
				}
				// If dtUnit1 meets neither set, no chain through the second and third sets can
				// help.
				if( (false==b2)
				    && (false==b3) )
				{
					return false;
				}
				// 计算拿第二组和第三组计量单位进行判断
				iRowCount = dtUnit2.Rows.Count;
				// b32 records whether the second and third sets share any unit.
				for(i=0; i<iRowCount; i++)
				{
					sID = dtUnit2.Rows[i]["RelationUnitID"].ToString();
					drowFind = dtUnit3.Rows.Find(sID);
					if( drowFind != null )
					{
						b32 = true;
					}
				}
				// Reached with exactly one of b2 and b3 set. Example: dtUnit1 {A}, dtUnit2 {A, B},
				// dtUnit3 {B} gives b2 true, b3 false and b32 true through B, so the result is
				// true.
				if( ((true==b2) && (true==b32))
				    || ((true==b3) && (true==b32)) )
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// 根据计量单位ID得到计量单位的相关转换参数
		/// </summary>
		/// <param name="sID">输入参数，计量单位ID</param>
		/// <param name="sBaseUnit">输出参数，基本计量单位</param>
		/// <param name="dConversionNum">输出参数，换算系数,如果此ID是基本单位,则等于1</param>
		/// <returns>成功返回true，失败返回false，出错时可从this.LastError属性中获取出错信息</returns>
		public bool GetUnitConversionByID(string sID, ref string sBaseUnit, ref double dConversionNum)
		{
			string sSqlID = string.Empty;
			string sSql = string.Empty;
			string sConversionNum = string.Empty;
			DataTable dtConversion = null;
			DataRow drow = null;

			sSqlID = SqlConvert.ToSqlString(sID);
			sSql =  "select szBaseUnit, fConversionNum "
					+ "from tblUnit " 
					+ "where szID = " + sSqlID;
			// The unit must exist; a missing row sets LastError and fails.
			if( Sqlca.GetDataTable( sSql, ref dtConversion )==false )
			{
				this.LastError = Sqlca.LastError;
				return false;
			}
			if( dtConversion.Rows.Count<=0 )
			{
				this.LastError = "不存在指定的计量单位";
				return false;
			}
			drow = dtConversion.Rows[0];
			sBaseUnit = SqlConvert.ToHtmlDecodeString( drow["szBaseUnit"].ToString() );
			sConversionNum = SqlConvert.ToHtmlDecodeString( drow["fConversionNum"].ToString() );
			// A unit with no base unit is its own base.
			if( null==sBaseUnit || string.Empty==sBaseUnit )
			{
				sBaseUnit = sID;
			}
			// An empty conversion factor counts as 1, the factor of a base unit.
			if( null==sConversionNum || string.Empty==sConversionNum )
			{
				dConversionNum = 1;
			}
			else
			{
				// A factor that StringToDouble cannot read also falls back to 1 instead of
				// failing.
				if( false==TORRETODataConvert.StringToDouble( sConversionNum, ref dConversionNum) )
				{
					dConversionNum = 1;
				}
			}
			return true;
		}
		/// <summary>
		/// 取得计量单位的类型
		/// </summary>
		/// <param name="sID">输入参数，计量单位编码</param>
		/// <param name="sType">输出参数，计量单位的类型</param>
		/// <returns>成功返回true，失败返回false</returns>
		public bool GetUnitType(string sID, ref string sType)
		{
			string sSqlID = string.Empty;
			string szType = string.Empty;
			string sSql = string.Empty;

			sSqlID = SqlConvert.ToSqlString(sID);
			sSql =  "select szUnitType from tblUnit where szID = " + sSqlID;
			// The type is copied out only when the query succeeds.
			if( Sqlca.GetString( sSql, ref szType )==false )
			{
				this.LastError = Sqlca.LastError;
				return false;
			}
			sType = szType;
			return true;
		}
		/// <summary>
		/// 取得可拆分计量单位的拆分结果
		/// </summary>
		/// <param name="sID">输入参数，计量单位编码</param>
		/// <param name="sSplitUnit1">输出参数，拆分计量单位1</param>
		/// <param name="sSplitOperator">输出参数，拆分运算符</param>
		/// <param name="sSplitUnit2">输出参数，拆分计量单位2</param>
		/// <returns>成功返回true，失败返回false</returns>
		public bool GetUnitSplit(string sID, ref string sSplitUnit1, ref string sSplitOperator, ref string sSplitUnit2)
		{
			string sSqlID = string.Empty;
			string sSql = string.Empty;
			DataTable dtSplit = null;
			DataRow drow = null;

			sSqlID = SqlConvert.ToSqlString( sID );
			sSql =  "select szSplitUnit1, szSplitOperator, szSplitUnit2 "
					+ "from tblUnit "
					+ "where szID = " + sSqlID;
			if( Sqlca.GetDataTable( sSql, ref dtSplit )==false )
			{
				LastError = Sqlca.LastError;
				return false;
			}
			if( dtSplit.Rows.Count<=0 )
			{
				LastError = "不存在指定的计量单位";
				return false;
			}
			// Only the first matching row is used; the three values are HTML-decoded and empty
			// columns give empty strings.
			drow = dtSplit.Rows[0];
			sSplitUnit1 = SqlConvert.ToHtmlDecodeString( drow["szSplitUnit1"].ToString() );
			sSplitOperator = SqlConvert.ToHtmlDecodeString( drow["szSplitOperator"].ToString() );
			sSplitUnit2 = SqlConvert.ToHtmlDecodeString( drow["szSplitUnit2"].ToString() );
			return true;
		}
		#endregion

	}
}
