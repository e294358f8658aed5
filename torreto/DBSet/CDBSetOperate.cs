/*
 * Sets up a SQL Server database over OLE DB and keeps its connection settings in an XML file. It
 * checks a setup login, creates the database, runs script files line by line to build tables and
 * load data, and tests a connection. It also writes and reads the settings as a Base64 string.
 * Every database method uses one shared connection object, opening it at the start of the call.
 * Failure is reported by returning false with text in LastError. CreateDB must succeed before the
 * script methods can connect to the new catalog.
 */
using System;
using System.IO;
using System.Data;
using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Data.DB;

namespace torreto.DBSet
{
	public class CDBSetOperate : TORRETOBiz
	{
		/// <summary>
		/// Shared by all methods; each opens it with its own connection string and closes it before
		/// returning on its handled paths.
		/// </summary>
		private TORRETODatabase DBSql;
		/// <summary>
		/// Set up for SQL Server and used only to get the OLE DB provider name that is put in front
		/// of each connection string.
		/// </summary>
		private WTCDBConvert DBSqlConvert;

		public CDBSetOperate()
		{
			DBSql = new TORRETODatabase();
			DBSqlConvert = new WTCDBConvert(enumDbmsType.SQLServer);
		}

		/// <summary>
		/// Both values must equal the two application settings exactly, using case-sensitive
		/// ordinal comparison; a mismatch in either gives false.
		/// </summary>
		public bool CheckDBSetLoginID(string sLoginID, string sPWD)
		{
			//第一步，校验登陆名。
			if (sLoginID != TORRETOAppInfo.SDKey7)
			{
			    return false;
			}

			if (sPWD != TORRETOAppInfo.SDKey8)
			{
			    return false;
			}

			return true;
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. O'Brien
		/// becomes O''Brien; null passes through unchanged.
		/// </summary>
		private static string EscapeSqlLiteral(string sValue)
		{
			if (sValue == null)
			{
				return null;
			}
			return sValue.Replace("'", "''");
		}

		/// <summary>
		/// Brackets a name for use as a SQL identifier, doubling any closing bracket, e.g. a]b
		/// becomes [a]]b]; null gives the empty identifier [].
		/// </summary>
		private static string QuoteSqlIdentifier(string sValue)
		{
			if (sValue == null)
			{
				return "[]";
			}
			return "[" + sValue.Replace("]", "]]") + "]";
		}

		public bool CreateDB(string sServerName, string sMasterLoginID, string sMasterPwd,    
			string sDatabaseName, string sDataPath)
		{
			//创建数据库
			bool result = false;
			string sDataFile = string.Empty;
			string sLogFile = string.Empty;
			string sConnectString = string.Empty;
			string sSQL = string.Empty;
			string sDatabaseFlag = string.Empty;
			string sDbmsProvider = string.Empty;

			// The check for an existing database needs a server-level catalog, so this connection
			// targets master rather than the new database.
			sDbmsProvider = DBSqlConvert.ToProvider(enumDbmsType.SQLServer);

			//首先连接到远端的数据库服务器以判断数据库是否存在。
			sConnectString = "Data Source="+sServerName+";Initial Catalog=master;User Id="+sMasterLoginID+";Password="+sMasterPwd+";";
			sConnectString = "Provider="+sDbmsProvider+";"+sConnectString;

			result = DBSql.Open(enumConnectType.OLEDB,sConnectString);//通过OLEDB字符串连接SQLServer
			if(result == false)
			{
				LastError = DBSql.LastError+sConnectString;
				return false;
			}

			//判断数据库是不是已经存在
			sSQL = "select count(*) from sysdatabases where name = '"+EscapeSqlLiteral(sDatabaseName)+"'";			

			// A count of 0 means the name is free; any other count stops the method before CREATE
			// runs.
			result = DBSql.GetString(sSQL,ref sDatabaseFlag);
			if(result == false)
			{
				LastError = DBSql.LastError;
				DBSql.Close();
				return false;
			}
			else
			{
				if(sDatabaseFlag != "0")
				{
					LastError = "指定的数据库名已经存在";
					DBSql.Close();
					return false;
				}				
			}			
		
			//如果不存在，创建新的数据库。
			sDataFile = sDatabaseName+"_Data";                   
			// sDataPath is joined to the file name without a separator, so it must end in one.
			// Example: path D:\Data\ and name Shop give D:\Data\Shop_Data.mdf and
			// D:\Data\Shop_Log.ldf.
			sLogFile = sDatabaseName+"_Log";                    

			// The data file starts at 10 MB and grows by 5 MB up to 50 MB; the log file starts at
			// 5 MB and grows by 5 MB up to 25 MB.
			sSQL = "CREATE DATABASE " + QuoteSqlIdentifier(sDatabaseName) + 
				" ON " + 
				"(NAME = " + QuoteSqlIdentifier(sDataFile) +"," + 
				"FILENAME = '" + EscapeSqlLiteral(sDataPath + sDataFile) + ".mdf'," + 
				"SIZE = 10MB," + 
				"MAXSIZE = 50MB," + 
				"FILEGROWTH = 5MB ) " + 
				"LOG ON " + 
				"(NAME = '" + EscapeSqlLiteral(sLogFile) + "'," + 
				"FILENAME = '" + EscapeSqlLiteral(sDataPath + sLogFile) + ".ldf'," + 
				"SIZE = 5MB," + 
				"MAXSIZE = 25MB," + 
				"FILEGROWTH = 5MB )";
		
			result = DBSql.ExecuteNonQuery(sSQL);
			DBSql.Close();

			//再次连接到数据库服务器上以测试数据库是否已经被创建成功了
			sConnectString = "Data Source="+sServerName+";Initial Catalog="+sDatabaseName+";User Id="+sMasterLoginID+";Password="+sMasterPwd+";";
			sConnectString = "Provider="+sDbmsProvider+";"+sConnectString;

			result = DBSql.Open(enumConnectType.OLEDB,sConnectString);//通过OLEDB字符串连接SQLServer
			if(result == false)
			{
				LastError = DBSql.LastError;
				return false;
			}
		
			DBSql.Close();
			return true;
		
		}

		public bool CreateDBTable(string sServerName, string sDatabaseName, string sLoginID, string sPwd, string sScriptFileName)
		{//创建表及索引
			bool result = false;			
			string sConnectString = string.Empty;
			string sSQL = string.Empty;			
			string sDbmsProvider = string.Empty;

			string sRow = null;
			StreamReader SR =null;

			sDbmsProvider = DBSqlConvert.ToProvider(enumDbmsType.SQLServer);
			sConnectString = "Data Source="+sServerName+";Initial Catalog="+sDatabaseName+";User Id="+sLoginID+";Password="+sPwd+";";
			sConnectString = "Provider="+sDbmsProvider+";"+sConnectString;

			result = DBSql.Open(enumConnectType.OLEDB,sConnectString);//通过OLEDB字符串连接SQLServer
			if(result == false)
			{
				LastError = DBSql.LastError;
				return false;
			}

			SR = new StreamReader(sScriptFileName);
			
			if (SR != null)
			{
				// Each line is sent as one statement, so every statement in the script must fit on
				// a single line. There is no transaction, so lines run before a failing line stay
				// applied.
				while((sRow = SR.ReadLine())!= null)
				{						
					sSQL = sRow;					
					result = DBSql.ExecuteNonQuery(sSQL); 
					if( result == false )
					{
						LastError = DBSql.LastError;
						DBSql.Close();
						return false;
					}
				}
			}
			else
			{
				LastError = "读取建表数据失败";
				DBSql.Close();
				return false;
			}	
		
			DBSql.Close();
			return true;
		}

		public bool InsertDataToTable(string sServerName, string sDatabaseName, string sLoginID, string sPwd, string sScriptFileName)
		{//向表中插入数据
			bool result = false;			
			string sConnectString = string.Empty;
			string sSQL = string.Empty;			
			string sDbmsProvider = string.Empty;

			string sRow = null;
			StreamReader SR =null;

			sDbmsProvider = DBSqlConvert.ToProvider(enumDbmsType.SQLServer);
			sConnectString = "Data Source="+sServerName+";Initial Catalog="+sDatabaseName+";User Id="+sLoginID+";Password="+sPwd+";";
			sConnectString = "Provider="+sDbmsProvider+";"+sConnectString;

			result = DBSql.Open(enumConnectType.OLEDB,sConnectString);//通过OLEDB字符串连接SQLServer
			if(result == false)
			{
				LastError = DBSql.LastError;
				return false;
			}

			SR = new StreamReader(sScriptFileName);
			
			if (SR != null)
			{
				// All script lines run in one transaction, so a failure on any line rolls back
				// every earlier insert from the file.
				result = DBSql.BeginTransaction();
				if(result ==false)
				{
					LastError = DBSql.LastError;
					DBSql.Close();
					return false;
				}

				while((sRow = SR.ReadLine())!= null)
				{						
					sSQL = sRow;					
					result = DBSql.ExecuteNonQuery(sSQL); 
					if( result == false )
					{
						LastError = DBSql.LastError;
						DBSql.RollbackTransaction();
						DBSql.Close();
						return false;
					}
				}
				DBSql.CommitTransaction();
			}
			else
			{
				LastError = "读取建表数据失败";
				DBSql.Close();
				return false;
			}	
		
			DBSql.Close();
			return true;
		}

		/// <summary>
		/// Opens and closes a connection only to confirm the server, catalog and credentials are
		/// accepted; no query is run.
		/// </summary>
		public bool ConnectTest(string sServerName, string sDatabaseName, string sLoginID, string sPwd)
		{//连接测试
			bool result = false;
			string sConnectString = string.Empty;
			string sDbmsProvider = string.Empty;

			sDbmsProvider = DBSqlConvert.ToProvider(enumDbmsType.SQLServer);
			sConnectString = "Data Source="+sServerName+";Initial Catalog="+sDatabaseName+";User Id="+sLoginID+";Password="+sPwd+";";
			sConnectString = "Provider="+sDbmsProvider+";"+sConnectString;

			result = DBSql.Open(enumConnectType.OLEDB,sConnectString);//通过OLEDB字符串连接SQLServer
			if(result == false)
			{
				LastError = DBSql.LastError;
				return false;
			}
			
			DBSql.Close();
			return true;

		}
		public bool SaveConnStr(string sServerName, string sDatabaseName, string sLoginID, string sPwd, string sConnStrFileName)
		{//保存连接配置文件			
			string sConnectString = string.Empty;
			string sCryptConnStr = string.Empty;
			string sConnStrFile = string.Empty;			
			DataSet dsConnStr = null;

			sConnStrFile = sConnStrFileName;			
						
			// The stored string has no Provider part, unlike the strings used to open connections
			// here.
			sConnectString = "Data Source="+sServerName+";Initial Catalog="+sDatabaseName+";User Id="+sLoginID+";Password="+sPwd+";";
			sCryptConnStr = TORRETOCodeConvert.Base64Encode(sConnectString);	

			dsConnStr = new DataSet("dsConnStr");

			//读取连接配置文件
			if(File.Exists(sConnStrFile))
			{
				// The file must already contain a DataBaseConnect table with at least one row;
				// only row 0 is overwritten.
				dsConnStr.ReadXml(sConnStrFile);

				// Type codes are written as strings; the trailing comments name them as SQL Server
				// and OLE DB.
				dsConnStr.Tables["DataBaseConnect"].Rows[0]["DbmsType"] = "2"; //SQLServer
				dsConnStr.Tables["DataBaseConnect"].Rows[0]["ConnectType"] = "1"; //OLEDB方式
				dsConnStr.Tables["DataBaseConnect"].Rows[0]["ConnectString"] = sCryptConnStr;
			
				//向连接配置文件写入新的连接字符串
				dsConnStr.WriteXml(sConnStrFile);
			}
			else
			{
				LastError = "指定的文件不存在";
				return false;
			}					
		
			return true;
		}

		public bool GetConnStr(ref string sServerName, ref string sDatabaseName, ref string sLoginID, ref string sPwd, string sConnStrFileName)
		{//获取连接配置文件中的配置信息
			bool	result = false;
			string sErrText = string.Empty;
			string sConnectString = string.Empty;
			string sCryptConnStr = string.Empty;
			string sConnStrFile = string.Empty;
			string[] ConnArray = null;
			DataSet dsConnStr = null;

			sConnStrFile = sConnStrFileName;

			dsConnStr = new DataSet("dsConnStr");

			//读取连接配置文件
			if(File.Exists(sConnStrFile))
			{
				dsConnStr.ReadXml(sConnStrFile);
				
				//获取连接配置文件的连接字符串内容
				sCryptConnStr = dsConnStr.Tables["DataBaseConnect"].Rows[0]["ConnectString"].ToString();

				//解密该连接字符串			
				result = TORRETOCodeConvert.Base64Decode(sCryptConnStr, ref sConnectString, ref sErrText);
				if(result == false)
				{
					LastError = sErrText;
					return false;
				}
			}
			else
			{
				LastError = "指定的文件不存在";
				return false;
			}					
		
			//连接字符串：Data Source ='; Initial Catalog='; User Id ='; Password ='; 
			if(string.Empty == sConnectString)
			{
				sServerName = "";
				sDatabaseName = "";
				sLoginID = "";
				sPwd = "";
			}
			else
			{
				// Dropping the key names leaves the values separated by semicolons. For example,
				// Data Source=srv;Initial Catalog=db;User Id=sa;Password=pw; becomes
				// srv;db;sa;pw;, and its split yields five items with an empty last one.
				sConnectString = sConnectString.Replace("Data Source=","");
				sConnectString = sConnectString.Replace("Initial Catalog=","");
				sConnectString = sConnectString.Replace("User Id=","");
				sConnectString = sConnectString.Replace("Password=","");

				ConnArray = sConnectString.Split(';');

				// With fewer than four parts, the ref arguments keep their incoming values, yet
				// the method still returns true.
				if(ConnArray.Length >= 4)
				{
					sServerName = ConnArray[0];
					sDatabaseName = ConnArray[1];
					sLoginID = ConnArray[2];
					sPwd = ConnArray[3];
				}
			}

			return true;
		}
	}
}
