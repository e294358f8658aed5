/*
 * Builds ADO.NET connection, command and data adapter objects for either SqlClient or OleDb behind
 * the System.Data interfaces, so calling code can run SQL without naming a provider. DBFactory
 * declares the four creation methods. SQLDBFactory and OLEDBFactory implement them with the
 * matching provider classes. WTCDBFactory picks one of the two from an enumConnectType value and
 * exposes it through its WTCDB field. Objects made by one factory should only be passed back into
 * that same factory, because each implementation casts its interface arguments to its own provider
 * types.
 */
namespace torreto.IxveTia.Data.DB.DBFactory
{
    /// <summary>
    /// Abstract provider factory: each creation method takes plain strings or objects the same
    /// factory made earlier, and returns the new object as a System.Data interface.
    /// </summary>
    public abstract class DBFactory
	{
        /// <summary>
        /// 创建连接(Connection)
        /// </summary>
        /// <param name="sConnectString">连接字符串</param>
        /// <returns>Connection Object</returns>
        public abstract System.Data.IDbConnection CreateConnection(string sConnectString);

        /// <summary>
        /// 创建命令(Command)
        /// </summary>
        /// <param name="cmdText">命令字符串</param>
        /// <param name="conn">连接(Connection) Object</param>
        /// <returns>Command Object</returns>
        public abstract System.Data.IDbCommand CreateCommand(string cmdText, System.Data.IDbConnection conn);

        /// <summary>
        /// 创建数据集命令(DataAdapter)
        /// </summary>
        /// <param name="cmd">命令对象</param>
        /// <returns>DataAdapter Object</returns>
        public abstract System.Data.IDbDataAdapter CreateDataAdapter(System.Data.IDbCommand cmd);

        /// <summary>
        /// 创建数据集命令(DataAdapter)
        /// </summary>
        /// <param name="cmdText">命令字符串</param>
        /// <param name="sConnectString">连接字符串</param>
        /// <returns>DataAdapter Object</returns>
        public abstract System.Data.IDbDataAdapter CreateDataAdapter(string cmdText, string sConnectString);
    }

    /// <summary>
    /// SqlClient implementation; every method returns a new object and keeps no state, so one
    /// instance can serve any number of connections.
    /// </summary>
    public class SQLDBFactory : DBFactory
    {
        /// <summary>
        /// SQLServerFactory 的构造函数
        /// </summary>
        public SQLDBFactory()
        {
        }

        /// <summary>
        /// 创建连接(Connection)
        /// </summary>
        /// <param name="sConnectString">连接字符串</param>
        /// <returns>Connection Object</returns>
        public override System.Data.IDbConnection CreateConnection(string sConnectString)
        {
            System.Data.SqlClient.SqlConnection Conn = new System.Data.SqlClient.SqlConnection(sConnectString);
            return Conn;
        }

        /// <summary>
        /// 创建命令(Command)
        /// </summary>
        /// <param name="cmdText">命令字符串</param>
        /// <param name="conn">连接(Connection) Object</param>
        /// <returns>Command Object</returns>
        public override System.Data.IDbCommand CreateCommand(string cmdText, System.Data.IDbConnection conn)
        {
            // The cast requires conn to be a SqlConnection, and an OleDbConnection here throws
            // InvalidCastException; the command is only bound to the connection, not opened or
            // executed.
            System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand(cmdText, (System.Data.SqlClient.SqlConnection)conn);
            return Cmd;
        }

        /// <summary>
        /// 创建数据集命令(DataAdapter)
        /// </summary>
        /// <param name="cmd">命令对象</param>
        /// <returns>DataAdapter Object</returns>
        public override System.Data.IDbDataAdapter CreateDataAdapter(System.Data.IDbCommand cmd)
        {
            System.Data.SqlClient.SqlDataAdapter Da = new System.Data.SqlClient.SqlDataAdapter((System.Data.SqlClient.SqlCommand)cmd);
            return Da;
        }

        /// <summary>
        /// 创建数据集命令(DataAdapter)
        /// </summary>
        /// <param name="cmdText">命令字符串</param>
        /// <param name="sConnectString">连接字符串</param>
        /// <returns>DataAdapter Object</returns>
        public override System.Data.IDbDataAdapter CreateDataAdapter(string cmdText, string sConnectString)
        {
            // This overload takes a connection string rather than a connection, so the adapter
            // gets its own new SqlConnection instead of sharing one made by CreateConnection.
            System.Data.SqlClient.SqlDataAdapter Da = new System.Data.SqlClient.SqlDataAdapter(cmdText, sConnectString);
            return Da;
        }
    }

    /// <summary>
    /// OleDb implementation with the same shape as SQLDBFactory; it is also what WTCDBFactory
    /// chooses for any connect type other than SQLServer.
    /// </summary>
    public class OLEDBFactory : DBFactory
    {
        /// <summary>
        /// OLEDBFactory 的构造函数
        /// </summary>
        public OLEDBFactory()
        {
        }

        /// <summary>
        /// 创建连接(Connection)
        /// </summary>
        /// <param name="sConnectString">连接字符串</param>
        /// <returns>Connection Object</returns>
        public override System.Data.IDbConnection CreateConnection(string sConnectString)
        {
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(sConnectString);
            return Conn;
        }

        /// <summary>
        /// 创建命令(Command)
        /// </summary>
        /// <param name="cmdText">命令字符串</param>
        /// <param name="conn">连接(Connection) Object</param>
        /// <returns>Command Object</returns>
        public override System.Data.IDbCommand CreateCommand(string cmdText, System.Data.IDbConnection conn)
        {
            // Same cast rule as the SQL version: conn must be an OleDbConnection, otherwise
            // InvalidCastException is thrown.
            System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand(cmdText, (System.Data.OleDb.OleDbConnection)conn);
            return Cmd;
        }

        /// <summary>
        /// 创建数据集命令(DataAdapter)
        /// </summary>
        /// <param name="cmd">命令对象</param>
        /// <returns>DataAdapter Object</returns>
        public override System.Data.IDbDataAdapter CreateDataAdapter(System.Data.IDbCommand cmd)
        {
            // cmd must be an OleDbCommand; the adapter uses it as its select command, so Fill runs
            // on that command's connection and transaction.
            System.Data.OleDb.OleDbDataAdapter Da = new System.Data.OleDb.OleDbDataAdapter((System.Data.OleDb.OleDbCommand)cmd);
            return Da;
        }

        /// <summary>
        /// 创建数据集命令(DataAdapter)
        /// </summary>
        /// <param name="cmdText">命令字符串</param>
        /// <param name="sConnectString">连接字符串</param>
        /// <returns>DataAdapter Object</returns>
        public override System.Data.IDbDataAdapter CreateDataAdapter(string cmdText, string sConnectString)
        {
            System.Data.OleDb.OleDbDataAdapter Da = new System.Data.OleDb.OleDbDataAdapter(cmdText, sConnectString);
            return Da;
        }
    }

    public class WTCDBFactory
    {
        /// <summary>
        /// Chosen provider factory, set once by the constructor; every branch of the switch assigns
        /// it, so it is not null after construction.
        /// </summary>
        public DBFactory WTCDB;

        public WTCDBFactory(enumConnectType ConnectType)
        {
            // Only SQLServer maps to SqlClient; OLEDB and every other value, Invalid included,
            // fall through to the OleDb factory, so an unexpected enum value still yields a
            // factory rather than an exception.
            switch (ConnectType)
            {
                case enumConnectType.SQLServer:
                    this.WTCDB = (DBFactory)new SQLDBFactory();
                    break;
                case enumConnectType.OLEDB:
                    this.WTCDB = (DBFactory)new OLEDBFactory();
                    break;
                default:
                    this.WTCDB = (DBFactory)new OLEDBFactory();
                    break;
            }
        }
    }
}
