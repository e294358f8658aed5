// 替身 (stand-in): 本机上的一台 "SQL Server", 供 SQLOLEDB 替身 (OleDb.cs) 使用; 数据放在 SQLite 文件里, 并不是真正的 SQL Server。
// Stand-in for one SQL Server on this machine over SQLite (Mono.Data.Sqlite); not the real thing.
// 环境变量: MMS_SQL_USER (默认 sa), MMS_SQL_PASSWORD (默认空), MMS_SQL_DIR (默认 <temp>/mms-sqlserver, 放 master.db)。
// 只翻译本程序自己的 SQL 用到而 SQLite 没有的 T-SQL: master..sysdatabases, CREATE DATABASE, LIKE 的 [..] 字符集,
// 文本比较不分大小写 (CREATE TABLE 时给文本列加 COLLATE NOCASE), 日期时间常量统一为 'yyyy-MM-dd HH:mm:ss'。
using System;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal static class SqlServerStandIn
	{
		private const RegexOptions RX = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
		private static readonly Regex rxProvider = new Regex(@"^\s*SQLOLEDB(\.\d+)?\s*$", RX);
		private static readonly Regex rxCreateDatabase = new Regex(@"^\s*create\s+database\s+(?:\[((?:[^\]]|\]\])+)\]|([\w@#$]+))", RX);
		private static readonly Regex rxFileName = new Regex(@"\bfilename\s*=\s*'((?:[^']|'')*)'", RX);
		private static readonly Regex rxRowCount = new Regex(@"^\s*(insert|update|delete)\b", RX);
		private static readonly Regex rxCreateTable = new Regex(@"^\s*create\s+table\b", RX);
		private static readonly Regex rxTextColumn = new Regex(@"[(,]\s*(?:\[[^\]]+\]|\w+)\s+\[?(?:n?varchar|n?char|n?text)\b\]?(?:\s*\(\s*(?:\d+|max)\s*\))?", RX);
		private static readonly Regex rxSysDatabases = new Regex(@"\bmaster\s*\.\s*(?:dbo\s*)?\.\s*sysdatabases\b", RX);
		private static readonly Regex rxIsoDate = new Regex(@"^\s*\d{4}[-/.]\d{1,2}[-/.]\d{1,2}(?:[ T]+\d{1,2}:\d{1,2}(?::\d{1,2}(?:\.\d{1,7})?)?)?\s*$");
		private static readonly Regex rxLocalDate = new Regex(@"^\s*\d{1,2}[-/.]\d{1,2}[-/.]\d{4}(?:\s+\d{1,2}:\d{2}(?::\d{2})?(?:\s*[AaPp][Mm])?)?\s*$");

		#region 服务器: 连接, master, CREATE DATABASE

		private static string Env(string sName, string sDefault)
		{
			string sValue = Environment.GetEnvironmentVariable(sName);

			return string.IsNullOrEmpty(sValue) ? sDefault : sValue;
		}

		private static string ServerDir
		{
			get { return Env("MMS_SQL_DIR", Path.Combine(Path.GetTempPath(), "mms-sqlserver")); }
		}

		private static bool IsThisMachine(string sServer)
		{
			string sHostName = string.Empty;

			try
			{
				sHostName = Dns.GetHostName();
			}
			catch
			{
			}
			foreach (string sName in new string[] { string.Empty, ".", "(local)", "localhost", "127.0.0.1", Environment.MachineName, sHostName })
			{
				if (string.Equals(sServer.Trim(), sName, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		private static string Value(DbConnectionStringBuilder csb, string sKey)
		{
			object objValue = null;

			return csb.TryGetValue(sKey, out objValue) && null != objValue ? objValue.ToString() : string.Empty;
		}

		/// <summary>
		/// 按 OLE DB 连接字符串连接: 只有 SQLOLEDB, 只有本机, 只有一个登录; 返回已打开的 SQLite 连接
		/// </summary>
		internal static SqliteConnection Connect(string sConnectString, ref string sDataSource, ref string sDatabase)
		{
			DbConnectionStringBuilder csb = new DbConnectionStringBuilder();
			string sProvider = string.Empty;
			string sUser = string.Empty;
			string sFile = null;

			csb.ConnectionString = sConnectString;
			sProvider = Value(csb, "Provider");
			if (string.Empty == sProvider)
			{
				throw new InvalidOperationException("ConnectionString 中未指定 OLE DB 提供程序。例如“Provider=SQLOLEDB;”。");
			}
			if (!rxProvider.IsMatch(sProvider))
			{
				throw new InvalidOperationException("未在本地计算机上注册“" + sProvider + "”提供程序。(本机的 OLE DB 替身只提供 SQL Server 的 SQLOLEDB)");
			}
			sDataSource = Value(csb, "Data Source");
			if (!IsThisMachine(sDataSource))
			{
				throw new InvalidOperationException("[DBNETLIB][ConnectionOpen (Connect()).]SQL Server 不存在或拒绝访问。");
			}
			sUser = Value(csb, "User Id");
			// Only one login exists, taken from the environment: the user name is compared without
			// case and the password exactly. SQL Server checks against its own list of logins.
			if (!string.Equals(sUser, Env("MMS_SQL_USER", "sa"), StringComparison.OrdinalIgnoreCase)
				|| Value(csb, "Password") != Env("MMS_SQL_PASSWORD", string.Empty))
			{
				throw new InvalidOperationException("用户 '" + sUser + "' 登录失败。");
			}
			sDatabase = Value(csb, "Initial Catalog");
			if (string.Empty == sDatabase)
			{
				sDatabase = "master";
			}
			if (string.Equals(sDatabase, "master", StringComparison.OrdinalIgnoreCase))
			{
				return OpenMaster();
			}
			using (SqliteConnection master = OpenMaster())
			{
				sFile = FindDatabase(master, sDatabase);
			}
			if (null == sFile || !File.Exists(sFile))
			{
				throw new InvalidOperationException("无法打开登录所请求的数据库 '" + sDatabase + "'。登录失败。");
			}
			return OpenFile(sFile, false);
		}

		private static SqliteConnection OpenFile(string sFile, bool bCreate)
		{
			SqliteConnectionStringBuilder csb = new SqliteConnectionStringBuilder();
			SqliteConnection conn = null;

			csb.DataSource = sFile;
			csb.FailIfMissing = !bCreate;
			conn = new SqliteConnection(csb.ConnectionString);
			conn.Open();
			Execute(conn, "PRAGMA foreign_keys = ON", null, null);		//SQL Server 检查外键约束
			return conn;
		}

		/// <summary>
		/// 打开 master (没有就建), 其中有真正的表 sysdatabases(name, filename)
		/// </summary>
		private static SqliteConnection OpenMaster()
		{
			string sFile = string.Empty;
			SqliteConnection conn = null;

			Directory.CreateDirectory(ServerDir);
			sFile = Path.GetFullPath(Path.Combine(ServerDir, "master.db"));
			conn = OpenFile(sFile, true);
			using (SqliteCommand cmd = new SqliteCommand("select count(*) from sqlite_master where type = 'table' and name = 'sysdatabases'", conn))
			{
				if (0 == Convert.ToInt32(cmd.ExecuteScalar()))
				{
					Execute(conn, "create table sysdatabases (name varchar(128) collate nocase not null primary key, filename varchar(260) not null)", null, null);
					Execute(conn, "insert into sysdatabases (name, filename) values (@name, @filename)", "master", sFile);
				}
			}
			return conn;
		}

		private static void Execute(SqliteConnection conn, string sSql, string sName, string sFileName)
		{
			using (SqliteCommand cmd = new SqliteCommand(sSql, conn))
			{
				if (null != sName)
				{
					cmd.Parameters.Add(new SqliteParameter("@name", sName));
					cmd.Parameters.Add(new SqliteParameter("@filename", sFileName));
				}
				cmd.ExecuteNonQuery();
			}
		}

		private static string FindDatabase(SqliteConnection master, string sName)
		{
			using (SqliteCommand cmd = new SqliteCommand("select filename from sysdatabases where name = @name", master))
			{
				cmd.Parameters.Add(new SqliteParameter("@name", sName));
				object objFile = cmd.ExecuteScalar();
				return (null == objFile || objFile is DBNull) ? null : objFile.ToString();
			}
		}

		internal static bool IsCreateDatabase(string sSql)
		{
			return null != sSql && rxCreateDatabase.IsMatch(sSql);
		}

		/// <summary>
		/// CREATE DATABASE [x] ON (NAME=…, FILENAME='….mdf', …) LOG ON (…): 在数据文件处建 SQLite 文件 ('\' 换成 '/'), 记入 master 的 sysdatabases
		/// </summary>
		internal static void CreateDatabase(string sSql)
		{
			Match mName = rxCreateDatabase.Match(sSql);
			Match mFile = rxFileName.Match(sSql);
			string sName = mName.Groups[1].Success ? mName.Groups[1].Value.Replace("]]", "]") : mName.Groups[2].Value;
			// Only the first FILENAME is used, so no log file is made for LOG ON; SQL Server
			// creates both the data file and the log file. The data file is an empty SQLite file,
			// not an .mdf.
			string sFile = mFile.Success ? mFile.Groups[1].Value.Replace("''", "'") : Path.Combine(ServerDir, sName + ".mdf");

			sFile = Path.GetFullPath(sFile.Replace('\\', '/'));
			using (SqliteConnection master = OpenMaster())
			{
				if (null != FindDatabase(master, sName))
				{
					throw new InvalidOperationException("数据库 '" + sName + "' 已存在。");
				}
				if (File.Exists(sFile))
				{
					throw new InvalidOperationException("无法创建文件 '" + sFile + "'，因为它已经存在。CREATE DATABASE 失败。");
				}
				Directory.CreateDirectory(Path.GetDirectoryName(sFile));
				SqliteConnection.CreateFile(sFile);
				Execute(master, "insert into sysdatabases (name, filename) values (@name, @filename)", sName, sFile);
			}
		}

		#endregion

		#region T-SQL → SQLite

		internal static bool IsRowCountStatement(string sSql)
		{
			return rxRowCount.IsMatch(sSql);
		}

		/// <summary>
		/// 字符串常量之外: master..sysdatabases / master.dbo.sysdatabases → sysdatabases;
		/// 字符串常量之内: 日期时间统一为 'yyyy-MM-dd HH:mm:ss' (SQLite 按文本比较, Mono.Data.Sqlite 按此读回 DateTime);
		/// CREATE TABLE 的 char/varchar/nchar/nvarchar/text/ntext 列加 COLLATE NOCASE (SQL Server 默认排序规则不分大小写)
		/// </summary>
		internal static string Translate(string sSql)
		{
			StringBuilder sb = new StringBuilder();
			int i = 0;
			int j = 0;

			if (null == sSql)
			{
				return string.Empty;
			}
			while (i < sSql.Length)
			{
				j = sSql.IndexOf('\'', i);
				if (-1 == j)
				{
					sb.Append(rxSysDatabases.Replace(sSql.Substring(i), "sysdatabases"));
					break;
				}
				// The rewrite drops the master prefix, so the query runs against the current
				// connection's file. sysdatabases exists only in master.db, so the query fails
				// unless the connection is to master, whereas SQL Server resolves
				// master..sysdatabases from any database. The table also has only name and
				// filename columns.
				sb.Append(rxSysDatabases.Replace(sSql.Substring(i, j - i), "sysdatabases"));
				i = j + 1;
				while (true)
				{
					j = sSql.IndexOf('\'', j + 1);
					if (-1 == j || j + 1 >= sSql.Length || '\'' != sSql[j + 1])
					{
						break;
					}
					j++;
				}
				if (-1 == j)
				{
					sb.Append(sSql.Substring(i - 1));		//没有结束的引号: 原样交给 SQLite 报错
					break;
				}
				sb.Append('\'').Append(CanonicalDateTime(sSql.Substring(i, j - i))).Append('\'');
				i = j + 1;
			}
			if (rxCreateTable.IsMatch(sSql))
			{
				// COLLATE NOCASE in SQLite folds only ASCII letters, so non-ASCII text still
				// compares by case. SQL Server's case-insensitive default collation folds those
				// letters as well.
				return rxTextColumn.Replace(sb.ToString(), "$0 COLLATE NOCASE");
			}
			return sb.ToString();
		}

		private static string CanonicalDateTime(string sLiteral)
		{
			DateTime dtValue;

			// Every quoted literal that matches a date shape is rewritten, whatever the column it
			// meets. A date-shaped text inserted into a text column is therefore stored in the
			// rewritten form, while SQL Server keeps the literal as written.
			if (!(rxIsoDate.IsMatch(sLiteral) && DateTime.TryParse(sLiteral, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue))
				&& !(rxLocalDate.IsMatch(sLiteral) && DateTime.TryParse(sLiteral, CultureInfo.CurrentCulture, DateTimeStyles.None, out dtValue)))
			{
				return sLiteral;
			}
			return dtValue.ToString(0 == dtValue.Millisecond ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
		}

		#endregion
	}

	/// <summary>
	/// T-SQL 的 LIKE: %, _, [0-9], [abc], [^…], 不分大小写 (SQLite 把 x LIKE y 调为 like(y, x))
	/// </summary>
	[SqliteFunction(Name = "like", Arguments = 2, FuncType = FunctionType.Scalar)]
	internal sealed class TSqlLike : SqliteFunction
	{
		private string _sPattern = null;
		private Regex _rxPattern = null;

		public override object Invoke(object[] args)
		{
			string sPattern = null;

			if (null == args[0] || args[0] is DBNull || null == args[1] || args[1] is DBNull)
			{
				return DBNull.Value;
			}
			sPattern = Convert.ToString(args[0], CultureInfo.InvariantCulture);
			if (sPattern != _sPattern)
			{
				_rxPattern = ToRegex(sPattern);
				_sPattern = sPattern;
			}
			return _rxPattern.IsMatch(Convert.ToString(args[1], CultureInfo.InvariantCulture)) ? 1 : 0;
		}

		private static Regex ToRegex(string sPattern)
		{
			StringBuilder sb = new StringBuilder("^");
			int i = 0;
			int j = 0;
			string sSet = string.Empty;

			for (i = 0; i < sPattern.Length; i++)
			{
				char c = sPattern[i];

				j = ('[' == c) ? sPattern.IndexOf(']', i + 1) : -1;
				if ('%' == c)
				{
					sb.Append(".*");
				}
				else if ('_' == c)
				{
					sb.Append('.');
				}
				else if (j > i + 1)
				{
					sSet = sPattern.Substring(i + 1, j - i - 1);
					sb.Append('[');
					if ('^' == sSet[0])
					{
						sb.Append('^');
						sSet = sSet.Substring(1);
					}
					sb.Append(sSet.Replace("\\", "\\\\").Replace("[", "\\[").Replace("^", "\\^")).Append(']');
					i = j;
				}
				else
				{
					sb.Append(Regex.Escape(c.ToString()));
				}
			}
			sb.Append('$');
			return new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
		}
	}
}
