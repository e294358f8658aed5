// 替身 (stand-in): SQL Server 的 OLE DB 提供程序 (SQLOLEDB) 的替身, 通过 Mono.Data.Sqlite 把语句交给 SQLite, 并不是真正的 OLE DB 或 SQL Server。
// Stand-in for SQL Server's OLE DB provider (SQLOLEDB) over SQLite; not the real thing.
// Only the System.Data.OleDb members that WTCDBFactory / WTCDB (torreto/IxveTia/Data/DB) reach are served; the server side is in SqlServerStandIn.cs.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbConnection : DbConnection
	{
		private string _sConnectString = string.Empty;
		private string _sDataSource = string.Empty;
		private string _sDatabase = string.Empty;
		internal SqliteConnection Inner = null;

		static OleDbConnection()
		{
			// T-SQL 的 LIKE; Mono.Data.Sqlite 扫描程序集时也可能再登记一次, 同名函数后者覆盖前者, 无害
			SqliteFunction.RegisterFunction(typeof(TSqlLike));
		}

		public OleDbConnection(string sConnectString)
		{
			_sConnectString = sConnectString;
		}

		public override string ConnectionString
		{
			get { return _sConnectString; }
			set { _sConnectString = value; }
		}

		public override string Database
		{
			get { return _sDatabase; }
		}

		public override string DataSource
		{
			get { return _sDataSource; }
		}

		public override string ServerVersion
		{
			// Throws here, where System.Data.OleDb returns the server's version string.
			get { throw new NotSupportedException(); }
		}

		public override ConnectionState State
		{
			get
			{
				return (null != Inner && ConnectionState.Open == Inner.State) ? ConnectionState.Open : ConnectionState.Closed;
			}
		}

		public override void Open()
		{
			if (ConnectionState.Open == State)
			{
				throw new InvalidOperationException("连接未关闭。连接的当前状态为打开。");
			}
			Inner = SqlServerStandIn.Connect(_sConnectString, ref _sDataSource, ref _sDatabase);
		}

		public override void Close()
		{
			if (null != Inner)
			{
				Inner.Dispose();		//未提交的事务随之回滚
				Inner = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Close();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 接受任何隔离级别 (代码总是用 Chaos); SQLite 只有一种: BEGIN IMMEDIATE
		/// </summary>
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			if (ConnectionState.Open != State)
			{
				throw new InvalidOperationException("BeginTransaction 要求打开且可用的连接。连接的当前状态为已关闭。");
			}
			return new OleDbTransaction(this, Inner.BeginTransaction(), isolationLevel);
		}

		/// <summary>
		/// Throws, while System.Data.OleDb switches the open connection to the named database.
		/// </summary>
		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		protected override DbCommand CreateDbCommand()
		{
			// CreateCommand therefore throws here, unlike System.Data.OleDb, which returns a new
			// OleDbCommand bound to this connection.
			throw new NotSupportedException();
		}
	}

	public sealed class OleDbTransaction : DbTransaction
	{
		private OleDbConnection _Connection;
		private IsolationLevel _IsolationLevel;
		internal SqliteTransaction Inner;

		internal OleDbTransaction(OleDbConnection Connection, SqliteTransaction Inner, IsolationLevel isolationLevel)
		{
			this._Connection = Connection;
			this.Inner = Inner;
			this._IsolationLevel = isolationLevel;
		}

		/// <summary>
		/// 事务仍在其连接上进行 (已提交/回滚或连接已关闭的事务, 同 OLE DB 一样当作没有事务)
		/// </summary>
		internal bool IsActiveOn(OleDbConnection Connection)
		{
			return Connection == _Connection && null != Connection.Inner && Connection.Inner == Inner.Connection;
		}

		protected override DbConnection DbConnection
		{
			get { return _Connection; }
		}

		public override IsolationLevel IsolationLevel
		{
			get { return _IsolationLevel; }
		}

		public override void Commit()
		{
			Inner.Commit();
		}

		public override void Rollback()
		{
			Inner.Rollback();
		}
	}

	public sealed class OleDbCommand : DbCommand
	{
		private string _sCommandText = string.Empty;
		private OleDbConnection _Connection = null;
		private OleDbTransaction _Transaction = null;
		private int _nCommandTimeout = 30;
		private UpdateRowSource _UpdatedRowSource = UpdateRowSource.None;
		private bool _bDesignTimeVisible = false;

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			_sCommandText = cmdText;
			_Connection = connection;
		}

		public override string CommandText
		{
			get { return _sCommandText; }
			set { _sCommandText = value; }
		}

		public override int CommandTimeout
		{
			get { return _nCommandTimeout; }
			set { _nCommandTimeout = value; }
		}

		public override CommandType CommandType
		{
			get { return CommandType.Text; }
			set
			{
				if (CommandType.Text != value)
				{
					throw new NotSupportedException();
				}
			}
		}

		public override bool DesignTimeVisible
		{
			get { return _bDesignTimeVisible; }
			set { _bDesignTimeVisible = value; }
		}

		public override UpdateRowSource UpdatedRowSource
		{
			get { return _UpdatedRowSource; }
			set { _UpdatedRowSource = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return _Connection; }
			set { _Connection = (OleDbConnection)value; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return _Transaction; }
			set { _Transaction = (OleDbTransaction)value; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			// Parameters throws here, unlike System.Data.OleDb, which gives an empty collection to
			// fill.
			get { throw new NotSupportedException(); }
		}

		protected override DbParameter CreateDbParameter()
		{
			throw new NotSupportedException();
		}

		public override void Cancel()
		{
		}

		public override void Prepare()
		{
		}

		/// <summary>
		/// DDL (CREATE/DROP/ALTER, CREATE DATABASE) 同 SQL Server 一样返回 -1, INSERT/UPDATE/DELETE 返回影响的行数
		/// </summary>
		public override int ExecuteNonQuery()
		{
			int nCount = 0;

			if (SqlServerStandIn.IsCreateDatabase(_sCommandText))
			{
				CheckOpen();
				SqlServerStandIn.CreateDatabase(_sCommandText);
				return -1;
			}
			using (SqliteCommand cmd = CreateInner())
			{
				nCount = cmd.ExecuteNonQuery();
				return SqlServerStandIn.IsRowCountStatement(cmd.CommandText) ? nCount : -1;
			}
		}

		public override object ExecuteScalar()
		{
			using (SqliteCommand cmd = CreateInner())
			{
				return cmd.ExecuteScalar();
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			// The reader is a SqliteDataReader, not the OleDbDataReader that System.Data.OleDb
			// returns.
			return CreateInner().ExecuteReader(behavior);
		}

		private void CheckOpen()
		{
			if (null == _Connection || ConnectionState.Open != _Connection.State)
			{
				throw new InvalidOperationException("命令要求打开且可用的连接。连接的当前状态为已关闭。");
			}
		}

		private SqliteCommand CreateInner()
		{
			SqliteCommand cmd = null;

			CheckOpen();
			cmd = new SqliteCommand(SqlServerStandIn.Translate(_sCommandText), _Connection.Inner);
			cmd.CommandTimeout = _nCommandTimeout;
			// A command with no transaction set still runs, inside any transaction open on the
			// connection. System.Data.OleDb throws InvalidOperationException when the connection
			// has a pending local transaction and the command has none.
			if (null != _Transaction && _Transaction.IsActiveOn(_Connection))
			{
				cmd.Transaction = _Transaction.Inner;
			}
			return cmd;
		}
	}

	public sealed class OleDbDataAdapter : DbDataAdapter
	{
		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
		{
			SelectCommand = new OleDbCommand(selectCommandText, new OleDbConnection(selectConnectionString));
		}
	}
}
