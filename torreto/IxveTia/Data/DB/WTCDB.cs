/*
 * Keeps connection settings for a database and runs SQL through a provider chosen by
 * enumConnectType, reporting failures as a false return plus a message in LastError rather than by
 * throwing. WTCDB only stores the connect string, connect type and DBMS type; TORRETODatabase adds
 * one shared connection and at most one live transaction. Each query helper checks whether the
 * connection is already open. If not, it opens one from the stored settings, runs the statement
 * and closes it again in finally; a caller who called Open first keeps the connection, and any
 * transaction, across calls until Close. GetDataTable and GetDataView both build on GetDataSet.
 */
using System;
using System.Data;
using System.Web.UI;
using torreto.IxveTia.Data.DB.DBFactory;

namespace torreto.IxveTia.Data.DB
{
    #region TORRETO Database Field Rule enumeration with Bitmap Support

    /// <summary>
    /// 表述字段检查规则
    /// </summary>
    public enum enumFieldRule
    {
        /// <summary>
        /// Members get the default values 0, 1 and 2.
        /// </summary>
        CanListRule,
        CanEditRule,
        CanNewRule
    }
    #endregion TORRETO Database DBMS Type enumeration with Bitmap Support

	/// <summary>
	/// TORRETO Database Basic class provide the general database interface.
	/// </summary>
    public class WTCDB : TORRETO
    {
        #region Property
        public string ConnectString
        {
            get { return this._sConnectString; }
            set { this._sConnectString = value; }
        }

        public enumConnectType ConnectType
        {
            get { return this._enumConnectType; }
            set { this._enumConnectType = value; }
        }

        public enumDbmsType DbmsType
        {
            get { return this._enumDbmsType; }
            set { this._enumDbmsType = value; }
        }
        #endregion

        #region Member Definition
        /// <summary>
        /// These defaults mark an unconfigured object: an empty connect string and Invalid types
        /// until the properties or the three-argument constructor set them.
        /// </summary>
        private string _sConnectString = string.Empty;
        private enumConnectType _enumConnectType = enumConnectType.Invalid;
        private enumDbmsType _enumDbmsType = enumDbmsType.Invalid;
        #endregion

        /// <summary>
        /// WTCDB 的构造函数
        /// </summary>
        public WTCDB()
        {
        }

        /// <summary>
        /// WTCDB 的构造函数
        /// </summary>
        public WTCDB(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
        {
            this.ConnectString = sConnectString;
            this.ConnectType = ConnectType;
            this.DbmsType = DbmsType;
        }
	}

    /// <summary>
    /// Database session built on WTCDB's settings; all calls on one instance share the same
    /// connection, transaction and flag fields.
    /// </summary>
    public class TORRETODatabase : WTCDB
    {
        /// <summary>
        /// Created by Open and reused by every query helper to make commands; it stays null until
        /// Open has been called.
        /// </summary>
        private WTCDBFactory _WTCDBFactory = null;		//数据工厂
        /// <summary>
        /// Tracks whether iDbTransaction is live; query helpers attach the transaction only while
        /// this is true, and Open resets it to false.
        /// </summary>
        private bool _bIsInTransaction = false;			//是否已经进入事务

        protected IDbConnection iDbConnection = null;	//连接		//增加Protected方法以便子类的Override
        protected IDbTransaction iDbTransaction= null;	//事务		//增加Protected方法以便子类的Override

        /// <summary>
        /// TORRETODatabase 的构造函数
        /// </summary>
		public TORRETODatabase()
		{
		}

        /// <summary>
        /// TORRETODatabase 的构造函数
        /// </summary>
        public TORRETODatabase(string sConnectString, enumConnectType ConnectType)
        {
            // DbmsType is not set here and keeps its Invalid default.
            this.ConnectType = ConnectType;
            this.ConnectString = sConnectString;
        }
		#region Database Relative Operations

		#region Property

		#region 检查当前是否已经连接数据库
		private bool m_IsConnected
		{
			get
            {
				// Only a missing connection or the Closed state counts as disconnected; every
				// other ConnectionState reports true.
				if(null == iDbConnection || (ConnectionState.Closed == iDbConnection.State))
				{
					return false;
				}
                else
                {
					return true;
				}
			}
        }
		#endregion 检查当前是否已经连接数据库

		#region 检查当前是否已经进入事务
		private bool m_IsInTransaction
		{
			get
            {
				return this._bIsInTransaction;
			}
		}

		#endregion 检查当前是否已经进入事务

		#endregion

		#region 连接数据库

		public bool Open()
		{
			// Uses the stored ConnectType and ConnectString, which is what the query helpers rely
			// on when they open a connection themselves.
			return Open(ConnectType, ConnectString);
		}

		/// <summary>
		/// 连接数据库
		/// </summary>
		/// <param name="sConnectString">连接字符串</param>
		/// <returns>成功/失败</returns>
		public bool Open(enumConnectType ConnectType, string sConnectString)
		{
            // An already open connection is kept as is: the arguments are ignored, and the
            // existing factory and any transaction survive.
            if(m_IsConnected)
            {
                return true;
            }
			try
			{
				_WTCDBFactory = new WTCDBFactory(ConnectType);
				iDbConnection= _WTCDBFactory.WTCDB.CreateConnection(sConnectString);
				iDbConnection.Open();

				// Clears a transaction flag that a failed rollback during Close may have left set,
				// so the fresh connection starts with no transaction.
				_bIsInTransaction = false;

				return true;
			}
			catch(Exception e)
			{
				// If creating or opening the connection throws, iDbConnection may hold an unopened
				// object; its Closed state keeps m_IsConnected false.
				LastError = e.Message.ToString();

				return false;
			}
		}

		#endregion 连接数据库

		#region 关闭数据库连接

		/// <summary>
		/// 关闭数据库连接
		/// </summary>
		public void Close()
		{
			try
			{
				#region 如果当前有事务存在，缺省回滚，并关闭数据库
				// Closing with a live transaction rolls it back first, so work not committed
				// before Close is discarded; a rollback failure is recorded by RollbackTransaction
				// and the close still goes ahead.
				if(this.m_IsInTransaction)
				{
					this.RollbackTransaction();
				}
				#endregion 如果当前有事务存在，缺省回滚，并关闭数据库

				// When Open was never called, iDbConnection is null; the resulting exception is
				// caught below and only recorded in LastError.
				iDbConnection.Close();
			}
			catch(Exception e)
			{
				LastError = e.Message.ToString();
			}
		}

		#endregion 关闭数据库连接

		#region 事务控制

		/// <summary>
		/// 启动事务，缺省隔离级别:Chaos
		/// </summary>
		/// <returns>成功/失败</returns>
		public bool BeginTransaction()
		{
			// The default isolation level is Chaos; a provider that rejects a level throws, and
			// the overload turns that into a false return.
			return BeginTransaction(System.Data.IsolationLevel.Chaos);
		}

        /// <summary>
        /// 以指定的隔离级别启动事务
        /// </summary>
        /// <returns>成功/失败</returns>
        public bool BeginTransaction(System.Data.IsolationLevel isolevel)
        {
            if (null == iDbConnection)
            {
                LastError = "连接还未初始化";
                return false;
            }
            
            #region 使用连接池之后判断连接是否打开
            // A pooled connection object can exist while closed, so the state is checked as well
            // as the reference.
            if(iDbConnection.State == System.Data.ConnectionState.Closed)
            {
                LastError = "还没连接到数据库或连接已被关闭";
                return false;
            }
            #endregion

            #region 消除重复的Transaction声明

            // Only one transaction is allowed per connection; a second begin fails instead of
            // nesting.
            if (_bIsInTransaction)
                {
                    LastError = "已经在一个事务中";
                    return false;
                }
            #endregion

            try
            {
                    iDbTransaction = iDbConnection.BeginTransaction(isolevel);
                // The flag is set only after BeginTransaction succeeds, so a failure leaves the
                // object with no transaction.
                _bIsInTransaction = true;

                return true;
            }
            catch (Exception e)
            {
                LastError = e.Message.ToString();

                return false;
            }
        }


		/// <summary>
		/// 提交事务
		/// </summary>
		/// <returns>成功/失败</returns>
		public bool CommitTransaction()
		{
			// iDbTransaction keeps its last value after a commit or rollback, so the flag below,
			// not this null check, decides whether there is anything to commit.
			if(null == iDbTransaction)
			{
				LastError = "数据库事务未创建";
				return false;
			}

			if(_bIsInTransaction)
			{
				try
				{
					#region 事务提交
					iDbTransaction.Commit();
					#endregion 事务提交

					#region 改变事务状态
					_bIsInTransaction = false;
					#endregion 改变事务状态

					return true;
				}
				catch(Exception e)
				{
					LastError = e.Message.ToString();
						
					return false;
				}
			}
			else
			{
				// Having no live transaction is not treated as a failure: the message is set but
				// the result is true.
				LastError = "数据库事务未开始";
				return true;
			}
		}

		/// <summary>
		/// 回滚事务
		/// </summary>
		/// <returns>成功/失败</returns>
		public bool RollbackTransaction()
		{
			// Unlike CommitTransaction, a transaction that was never created returns true here.
			if(null == iDbTransaction)
			{
				LastError = "数据库事务未创建";
				return true;
			}

			if(_bIsInTransaction)
			{
				try
				{
					#region 事务回滚

					iDbTransaction.Rollback();

					#endregion 事务回滚

					#region 改变事务状态

					_bIsInTransaction = false;

					#endregion 改变事务状态

					return true;
				}
				catch(Exception e)
				{
					// A failed rollback leaves the flag true; Close still closes the connection,
					// and the next Open clears the flag.
					LastError = e.Message.ToString();
						
					return false;
				}
			}
			else
			{
				LastError = "数据库事务未开始";
				return true;
			}
		}

		#endregion 事务控制

		/// <summary>
		/// 执行SQL.
		/// </summary>
		/// <returns>是否成功</returns>
		public bool ExecuteScalar(string sQuerySql, ref object objReturn)
		{
			bool	bIsConnectClosed  = false;
			bool	bRetStatus	      = false;
			IDbCommand iDbCommand		  = null;

			// The variable actually holds whether the connection was already open. When it is
			// false, this call opens the connection and the finally block closes it again, so an
			// auto-opened connection lives only for this one statement.
			bIsConnectClosed = m_IsConnected;

			try
			{
				if(false == bIsConnectClosed)
				{
					bRetStatus = Open();
					if(false == bRetStatus)
					{
						objReturn = null;
						return false;
					}
				}
				iDbCommand = _WTCDBFactory.WTCDB.CreateCommand(sQuerySql, iDbConnection);
                // The transaction is attached only while one is live; SqlClient refuses to run a
                // command without it when the connection has a pending local transaction.
                iDbCommand.Transaction = _bIsInTransaction ? iDbTransaction : null;
				// ExecuteScalar gives the first column of the first row: null when there are no
				// rows, and DBNull.Value when that cell is NULL.
				objReturn = iDbCommand.ExecuteScalar();
			}
			catch(Exception e)
			{
				LastError = e.Message.ToString();
				objReturn = null;

				return false;
			}
			finally
			{
				if(false == bIsConnectClosed)
				{
					// Close also rolls back a live transaction, but an auto-opened connection has
					// none, since BeginTransaction needs the connection open beforehand.
					Close();
				}
			}

			return true;
		}

		/// <summary>
		/// 执行SQL.
		/// </summary>
		/// <returns>是否成功</returns>
		public bool ExecuteNonQuery( string sSql)
		{
			int nAffectRowCount = 0;
			return ExecuteNonQuery(sSql, ref nAffectRowCount);
		}

		/// <summary>
		/// 执行SQL.
		/// </summary>
		/// <returns>是否成功</returns>
		public bool ExecuteNonQuery( string sSql, ref int nAffectRowCount)
		{
			int		nRetRecordCount    = 0;

			bool	bIsConnectClosed   = false;
			bool	bRetStatus         = false;
			
			IDbCommand iDbCommand		   = null;

			bIsConnectClosed = m_IsConnected;

			try
			{
				if(false == bIsConnectClosed)
				{
					bRetStatus = Open();

					if(false == bRetStatus)
					{
						return false;
					}
				}                
				iDbCommand = _WTCDBFactory.WTCDB.CreateCommand(sSql, iDbConnection);
                iDbCommand.Transaction = _bIsInTransaction ? iDbTransaction : null;

				// nAffectRowCount is written only on success; on failure it keeps the caller's
				// value. For statements such as SELECT, ADO.NET providers report -1.
				nRetRecordCount = iDbCommand.ExecuteNonQuery();
                nAffectRowCount = nRetRecordCount;
            }
			catch(Exception e)
			{
				LastError = e.Message.ToString();

				return false;
			}
			finally
			{
				if(false == bIsConnectClosed)
				{
					Close();
				}
			}

			return true;
		}


		/// <summary>
		/// 取得数据库中的某个数据并转化为字符串类型
		/// </summary>
		/// <param name="sSelectSql">查询取数据库某个值的语句</param>
		/// <param name="sResult">返回数据的字符串</param>
		public bool GetString(string sSelectSql, ref string sResult)
		{
			bool	bRetStatus = false;
                       
            string  sDataBaseResult = string.Empty;
			object	objDataBaseResult = null; 

			try
			{
                bRetStatus = this.ExecuteScalar(sSelectSql, ref objDataBaseResult);
                if (!bRetStatus)
                {
                    return false;
                }
                // A null scalar (no rows) becomes an empty string; a DBNull cell also ends up
                // empty, because DBNull.ToString returns an empty string.
                if (objDataBaseResult == null)
                {
                    sResult = string.Empty;
                    return true;
                }
                else
                {
                    sDataBaseResult = objDataBaseResult.ToString();
                }
                sResult = sDataBaseResult;
			}
			catch (Exception e)
			{
				LastError = e.Message.ToString();
				return false;
			}
						
			return true;
		}

		/// <summary>
		/// 获得查询语句的结果集
		/// </summary>
		/// <param name="sSelectSQL">查询数据的语句</param>
		/// <param name="dsResult">返回的数据集</param>
		/// <returns>成功/失败</returns>
		public bool GetDataSet(string sSelectSQL, ref DataSet dsResult)
		{
			int nRecordCount = 0;

			return GetDataSet(sSelectSQL, ref nRecordCount, ref dsResult);
		}

		/// <summary>
		/// 获得查询语句的结果集
		/// </summary>
		/// <param name="sSelectSQL">查询数据的语句</param>
        /// <param name="nRecordCount">返回的总数据行数</param>
        /// <param name="dsResult">返回的数据集</param>
		/// <returns>成功/失败</returns>
		public bool GetDataSet(string sSelectSQL, ref int nRecordCount, ref DataSet dsResult)
		{
			bool	 bIsConnectClosed = false;
			bool	 bRetStatus       = false;
			IDbCommand   iDbCommand       = null;
			DataSet	 dsReturnData     = null;
            IDbDataAdapter  iDbDataAdapter   = null;
			
			// Same open-if-needed, close-in-finally pattern as ExecuteScalar.
			bIsConnectClosed = m_IsConnected;

            try
			{
				if(false == bIsConnectClosed)
				{
					bRetStatus = Open();
					if(false == bRetStatus)
					{
						return false;
					}
				}

				iDbCommand = _WTCDBFactory.WTCDB.CreateCommand(sSelectSQL, iDbConnection);
                iDbCommand.Transaction = _bIsInTransaction ? iDbTransaction : null;

				// The adapter reuses the command, so Fill runs on the shared connection and inside
				// the current transaction when there is one.
				iDbDataAdapter = _WTCDBFactory.WTCDB.CreateDataAdapter(iDbCommand);

                dsReturnData = new System.Data.DataSet();

                // Fill adds one DataTable per result set; nRecordCount receives the row count Fill
                // reports, and dsResult is replaced only after Fill succeeds.
                nRecordCount = iDbDataAdapter.Fill(dsReturnData);

                dsResult = dsReturnData;
			}
			catch(Exception e)
			{
				LastError = e.Message.ToString();

				return false;
			}
			finally
			{
				if(false == bIsConnectClosed)
				{
					Close();
				}
			}

			return true;
		}

        /// <summary>
		/// 获得查询语句的结果集
		/// </summary>
		/// <param name="sSelectSQL">查询数据的语句</param>
		/// <param name="dtResult">返回的数据表</param>
		/// <returns>成功/失败</returns>
		public bool GetDataTable(string sSelectSQL, ref DataTable dtResult)
        {
            int nRecordCount = 0;

            return GetDataTable(sSelectSQL, ref nRecordCount, ref dtResult);
        }

        /// <summary>
        /// 获得查询语句的结果集
        /// </summary>
        /// <param name="sSelectSQL">查询数据的语句</param>
        /// <param name="nRecordCount">返回的总数据行数</param>
        /// <param name="dtResult">返回的数据表</param>
        /// <returns>成功/失败</returns>
        public bool GetDataTable(string sSelectSQL, ref int nRecordCount, ref DataTable dtResult)
        {
            int nReturnRecordCount = 0;
            DataTable dtReturnData = null;
            DataSet dsReturnData = null;

            if (this.GetDataSet(sSelectSQL, ref nReturnRecordCount, ref dsReturnData))
            {
                try
                {
                    // A statement that returns no result set leaves the DataSet with no tables, so
                    // Tables[0] throws and the method returns false. Copy detaches the first table
                    // from its DataSet so a caller can add it elsewhere; any further result tables
                    // are dropped.
                    dtReturnData = dsReturnData.Tables[0].Copy();
                    nRecordCount = nReturnRecordCount;
                    dtResult = dtReturnData;
                }
                catch (Exception e)
                {
                    LastError = e.Message.ToString();
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

		public bool GetDataView(string sSelectSQL, ref DataView dvResult)
		{
			int nRecordCount = 0;
			return GetDataView(sSelectSQL, ref nRecordCount, ref dvResult);
		}


		public bool GetDataView(string sSelectSQL, ref int nRecordCount, ref DataView dvResult)
		{			
			int nReturnRecordCount = 0;

			DataView dvReturnData = null;
			DataSet  dsReturnData = null;

			if(this.GetDataSet(sSelectSQL, ref nReturnRecordCount, ref dsReturnData))
			{
				try
				{					
					// Returns the DefaultView of the copied table with no sort or filter applied;
					// other result sets are ignored, as in GetDataTable.
					dvReturnData = dsReturnData.Tables[0].Copy().DefaultView;
					nRecordCount = nReturnRecordCount;
					dvResult = dvReturnData;						
				}
				catch(Exception e)
				{
					LastError = e.Message.ToString();
					return false;
				}
			}
			else
			{
				return false;
			}

			return true;
		}

		#endregion Database Relative Operations
    }//end of the class 
}
