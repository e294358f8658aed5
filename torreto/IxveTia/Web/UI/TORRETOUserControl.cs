/*
 * User control base class that carries an error text plus the connection string, connection type
 * and database type, so that a control can use the same data-access settings as its page. All four
 * are plain fields behind unchecked properties, and the class never sets them itself. Until
 * assigned, the strings are null and the enums hold their default value.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;


using System.Resources;

using torreto.IxveTia.Data;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.VersionControl;

namespace torreto.IxveTia.Web.UI
{
	/// <summary>
    /// TORRETOUserControl 是对每一个用户控件进行的扩展，为用户控件添加了与连接字符
    /// 连接类型、数据库类型有关的属性。
	/// </summary>
	public class TORRETOUserControl : UserControl
	{
		public TORRETOUserControl()
		{
		}
        /// <summary>
        /// 错误标识符
        /// </summary>
		private string _lastError;
        /// <summary>
        /// 连接字符串
        /// </summary>
		private string _connectString;
        /// <summary>
        /// 连接类型，enumConnectType枚举
        /// </summary>
		private enumConnectType _connectType;
        /// <summary>
        /// 数据库类型标识符，enumDbmsType枚举
        /// </summary>
		private enumDbmsType _dbmsType;
        /// <summary>
        /// 获得或者设置错误标识符
        /// </summary>
        public string LastError
		{
			get
			{
				return _lastError;
			}
			set
			{
				_lastError = value;
			}
		}
        /// <summary>
        /// 获得或设置连接字符串
        /// </summary>
		public string ConnectString
		{
			get
			{
				return _connectString;
			}
			set
			{
				_connectString = value;
			}
		}
        /// <summary>
        /// 获得或设置连接类型，enumConnectType枚举
        /// </summary>
		public enumConnectType ConnectType
		{
			get
			{
				return _connectType;
			}
			set
			{
				_connectType = value;
			}
		}
        /// <summary>
        /// 获得或设置数据库类型，enumDbmsType枚举
        /// </summary>
		public enumDbmsType DbmsType
		{
			get
			{
				return _dbmsType;
			}
			set
			{
				_dbmsType = value;
			}
		}
	}
}
