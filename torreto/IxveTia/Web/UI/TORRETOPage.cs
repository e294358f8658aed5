/*
 * Serves as the base page for the application's web forms. It carries the paging parameters, the
 * user identity and the client-side helper scripts from one request to the next. On init it
 * captures the posted form values, registers the shared script files plus any in
 * IncludeScriptFile, and loads identity from Session on most pages. On a first request it also
 * copies the query string into a private collection that GetParam reads; later postbacks restore
 * that collection from a custom view-state array. OnLoad writes the back-page values into
 * sQueryString, which OpenWebForm and Transfer then append to target URLs. PreRender and Render
 * emit the menu, keyboard, status and global-variable scripts, and connection settings are
 * resolved lazily and cached in Session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using System.IO;
using System.Resources;
using System.ComponentModel;
using System.Text;
using torreto.IxveTia.Data;
using torreto.IxveTia.Data.DB;
using torreto.IxveTia.Web.UI.WebControl;
using torreto.IxveTia.VersionControl;

namespace torreto.IxveTia.Web.UI
{
	/// <summary>
	/// 页面基类
	/// </summary>
	public class TORRETOPage : System.Web.UI.Page
	{
		/// <summary>
		/// 存储表单上所有Control对象Name和Value的集合对象
		/// </summary>
		private NameValueCollection _nvcAllInputNameValue = null;

		/// <summary>
		/// 存储地址栏上传入参数的集合对象
		/// </summary>
		private NameValueCollection _nvcSysParam = null;
		private TORRETODataGrid _dgOfPage = null;

		private bool _bIsNeedRightControl = true;	//是否需要权限控制
		/// <summary>
		/// Read in OnPreRender to choose between building the custom context menu
		/// (RegisterRightMenu) and switching the context menu off (ForbidRightClick).
		/// </summary>
		private bool _bIsNeedRightMenu = true;		//是否需要右键菜单

		/// <summary>
		/// These five fields are filled from the query-string copy on a first request in OnInit.
		/// The two open-type fields are filled again in LoadViewState. When a field is empty, its
		/// property falls back to GetParam.
		/// </summary>
		private string _sOpenType = string.Empty;
		private string _sSQLFilter = string.Empty;
		private string _sSQLQueryStr = string.Empty;
		private string _sBackPage = string.Empty;
		private string _sBackPageOpenType = string.Empty;
		/// <summary>
		/// Never written into view state, because slot 3 of SaveViewState is always null. After a
		/// postback the ConnectString getter therefore finds it empty and re-reads it from Session
		/// or the data-source file.
		/// </summary>
		private string _sConnectString = string.Empty;
		private string _sWindowTitle = string.Empty;
		private string _sPageTitle = string.Empty;
		/// <summary>
		/// The five identity fields are filled by LoadSession and round-tripped through view state
		/// slots 8 to 12. On pages excluded from LoadSession they stay empty unless view state
		/// supplies them.
		/// </summary>
		private string _sLoginId = string.Empty;
		private string _sEmployeeId = string.Empty;
		private string _sEmployeeName = string.Empty;
		private string _sDepartmentId = string.Empty;
		private string _sDepartmentName = string.Empty;
		/// <summary>
		/// Reaches the browser only as the hidden field __PrintData__State in Render, and only when
		/// non-empty. It is not in view state, so it must be set again on every request that should
		/// print.
		/// </summary>
		private string _sPrintData = string.Empty;

		/// <summary>
		/// Consumed by IncludeScriptFileFunction after base.OnInit has raised the Init event. It
		/// must therefore be assigned by then, for example in the constructor or an Init handler.
		/// </summary>
		private string[] _IncludeScriptFile = null;
		/// <summary>
		/// Each entry is "caption,function()". An entry with no comma becomes a menu separator (see
		/// RegisterRightMenu).
		/// </summary>
		private string[] _RightMenuItem = null;

		/// <summary>
		/// The lazy ConnectType and DbmsType getters treat a numeric value of 0 in these fields as
		/// not yet resolved and reload it.
		/// </summary>
		private enumConnectType _enumConnectType = enumConnectType.Invalid;
		private enumDbmsType _enumDbmsType = enumDbmsType.Invalid;

		#region 属性
		/// <summary>
		/// 列表页面上的主DataGrid
		/// </summary>
		[Description("列表页面上的主DataGrid")]
		public TORRETODataGrid DataGridOfPage 
		{
			get { return _dgOfPage; }
			set { _dgOfPage = value; }
		}

		/// <summary>
		/// 该页面是否需要权限控制
		/// </summary>
		[Description("该页面是否需要权限控制")]
		public bool IsNeedRightControl
		{
			get { return this._bIsNeedRightControl; }
			set	{ this._bIsNeedRightControl = value; }
		}

		/// <summary>
		/// 该页面是否需要右键菜单
		/// </summary>
		[Description("该页面是否需要右键菜单")]
		public bool IsNeedRightMenu
		{
			get { return this._bIsNeedRightMenu; }
			set	{ this._bIsNeedRightMenu = value; }
		}

		/// <summary>
		/// 页面需调用的JavaScript文件,仅能包含/Frm/Resouece/目录下的JavaScript脚本文件,如JS/Page.js
		/// </summary>
		[Description("页面需调用的JavaScript文件,仅能包含/Resource/目录下的JavaScript脚本文件,如JS/page.js")]
		public string[] IncludeScriptFile
		{
			get { return this._IncludeScriptFile; }
			set	{ this._IncludeScriptFile = value; }
		}

		/// <summary>
		/// 右键菜单中的内容及单击后触发的客户端脚本函数名,内容和函数名之间用","分隔,函数名后需加()
		/// </summary>
		[Description("右键菜单中的内容及单击后触发的客户端脚本函数名,内容和函数名之间用\",\"分隔,函数名后需加()")]
		public string[] RightMenuItem
		{
			get { return this._RightMenuItem; }
			set	{ this._RightMenuItem = value; }
		}

		/// <summary>
		/// 数据库链接串
		/// </summary>
		[Browsable(false)]
		public string ConnectString
		{
			get 
			{
				if(null == _sConnectString || string.Empty == _sConnectString)
				{
					// Resolution order is the cached field, then Session["ConnectString"], then
					// DataSource.xml. A missing session key makes ToString throw, and the catch
					// reads the file. The catch stores all three settings in Session, so the other
					// two getters afterwards find their keys without reading the file again.
					try
					{
						_sConnectString = this.Session["ConnectString"].ToString();
					}
					catch
					{
						GetDataSource(ref _sConnectString,ref _enumConnectType,ref _enumDbmsType);
						this.Session["ConnectString"] = _sConnectString;
						this.Session["ConnectType"] = _enumConnectType;
						this.Session["DbmsType"] = _enumDbmsType;
					}
				}
				return this._sConnectString; 
			}
		}

		/// <summary>
		/// 数据库连接类型 OLEDB, SQLDMO ...
		/// </summary>
		[Browsable(false)]
		public enumConnectType ConnectType
		{
			get 
			{
				if(0 == (int)_enumConnectType)
				{
					// Unboxing a missing (null) or wrongly typed session entry throws, which sends
					// control to the file-based fallback below. The same settings are written back
					// to Session as in ConnectString.
					try
					{
						_enumConnectType = (enumConnectType)this.Session["ConnectType"];
					}
					catch
					{
						GetDataSource(ref _sConnectString,ref _enumConnectType,ref _enumDbmsType);
						this.Session["ConnectString"] = _sConnectString;
						this.Session["ConnectType"] = _enumConnectType;
						this.Session["DbmsType"] = _enumDbmsType;
					}
				}
				return this._enumConnectType; 
			}
		}

		/// <summary>
		/// 数据库指定的环境 SQL Server ,Access ...
		/// </summary>
		[Browsable(false)]
		public enumDbmsType DbmsType
		{
			get 
			{
				if(0 == (int)_enumDbmsType)
				{
					// Same pattern as ConnectType. On a postback the field usually comes back
					// non-zero from view state slot 5, so Session is not consulted.
					try
					{
						_enumDbmsType = (enumDbmsType)this.Session["DbmsType"];
					}
					catch
					{
						GetDataSource(ref _sConnectString,ref _enumConnectType,ref _enumDbmsType);
						this.Session["ConnectString"] = _sConnectString;
						this.Session["ConnectType"] = _enumConnectType;
						this.Session["DbmsType"] = _enumDbmsType;
					}
				}
				return this._enumDbmsType; 
			}
		}

		/// <summary>
		/// Application数据存取路径,如C:\\Data\\
		/// </summary>
		[Browsable(false)]
		public String ApplicationDataPath
		{
			get 
			{ 
				string sApplicationDataPath = string.Empty;
	
				// GetRootPath always ends with a backslash, so this yields, for example,
				// C:\Inetpub\wwwroot\Frm\Data\. GetDataSource prefixes relative Access data
				// sources with it.
				sApplicationDataPath = GetRootPath() + "Data\\";

				return sApplicationDataPath; 
			}
		}
		
		/// <summary>
		/// 系统资源路径,如C:\Program Files\Inetpub\wwwroot\Frm\Resource\
		/// </summary>
		[Browsable(false)]
		public String ResourcePath
		{
			get 
			{ 
				string sResourcePath = string.Empty;
	
				sResourcePath = GetRootPath() + "Resource\\";

				return sResourcePath; 
			}
		}
		/// <summary>
		/// 系统资源Url,不包括http或https头,如：/Frm/Resouece/
		/// </summary>
		[Browsable(false)]
		public String ResourceUrl
		{
			get 
			{ 
				string sResourceUrl = string.Empty;
	
				// GetRootUrl ends with "/", so "/Frm/" gives "/Frm/Resource/". There is no scheme
				// or host; AddScriptFile adds those.
				sResourceUrl = GetRootUrl() + "Resource/";

				return sResourceUrl; 
			}
		}

		/// <summary>
		/// wtc公共资源路径Url,如：C:\Program Files\Inetpub\wwwroot\Framework\TORRETO\RaldeDex\
		/// </summary>
		[Browsable(false)]
		public String RaldeDexPath
		{
			get 
			{ 
				string sResourceUrl = string.Empty;
	
				sResourceUrl = GetRootPath() + "TORRETO\\RaldeDex\\";

				return sResourceUrl; 
			}
		}
		/// <summary>
		/// wtc公共资源路径Url,不包括http或https头,如：/Framework/TORRETO/RaldeDex/
		/// </summary>
		[Browsable(false)]
		public String RaldeDexUrl
		{
			get 
			{ 
				string sResourceUrl = string.Empty;
	
				sResourceUrl = GetRootUrl() + "TORRETO/RaldeDex/";

				return sResourceUrl; 
			}
		}
		/// <summary>
		/// 当前服务器主机URL路径,如：http://127.0.0.1:80/
		/// </summary>
		[Browsable(false)]
		public String HostPathSchema
		{
			get 
			{ 
				string sHostPath = string.Empty;
				
				if(true == Request.Url.IsDefaultPort)
				{
					sHostPath = string.Format("{0}{1}{2}", 
						Request.Url.Scheme,
						Uri.SchemeDelimiter,
						Request.Url.Host);
				}
				else
				{
					sHostPath = string.Format("{0}{1}{2}:{3}", 
						Request.Url.Scheme,
						Uri.SchemeDelimiter,  
						Request.Url.Host,
						Request.Url.Port); 
				}

				return sHostPath; 
			}
		}
		
		/// <summary>
		/// 页面的打开类型
		/// </summary>
		[Browsable(false)]
		public string OpenType
		{
			get 
			{ 
				//如果属性OpenType未被赋值，则从地址栏上指定的asOpenType参数获取；如果参数未指定，则默认为"list"
				if(_sOpenType == null || string.Empty == _sOpenType)
				{
					string s = string.Empty;
					s = GetParam("asOpenType");
					if(s == null || string.Empty == s)
					{ s = "list";}
					s = s.ToLower().Trim();
					return s;
				}
				else
				{
					_sOpenType = _sOpenType.ToLower().Trim();
					return _sOpenType;
				}
				
			}
		}
		/// <summary>
		/// 页面的过滤条件
		/// </summary>
		[Browsable(false)]
		public string SQLFilter
		{
			get 
			{ 
				// There is no default: the result is the empty string when neither the field nor
				// the asSql parameter is set.
				if(_sSQLFilter == null || string.Empty == _sSQLFilter)
				{
					return GetParam("asSql"); 
				}
				else
					return _sSQLFilter;
			}
		}
		/// <summary>
		/// 页面查询的条件
		/// </summary>
		[Browsable(false)]
		public string SQLQueryStr
		{
			get 
			{ 
				// The only one of these query-backed properties with a setter. Whatever is set
				// survives postbacks through view state slot 13.
				if(_sSQLQueryStr == null || string.Empty == _sSQLQueryStr)
				{
					return GetParam("asSqlQuery"); 
				}
				else
					return _sSQLQueryStr;
			}
			set{ _sSQLQueryStr = value;}
		}
		/// <summary>
		/// 上级WebForm页面名称,不包括Request.ApplictionPath的根路径
		/// </summary>
		[Browsable(false)]
		public string BackPage
		{
			get 
			{ 
				if(_sBackPage == null || string.Empty == _sBackPage)
				{
					return GetParam("asBackPage");
				}
				else
					return _sBackPage;
			}
		}

		/// <summary>
		/// 上级WebForm页面的打开类型,如self,open,list等
		/// </summary>
		[Browsable(false)]
		public string BackPageOpenType
		{
			get 
			{ 
				// Unlike OpenType, the value is neither lower-cased nor trimmed, although it also
				// defaults to "list".
				if(_sBackPageOpenType == null || string.Empty == _sBackPageOpenType)
				{
					string s = string.Empty;
					s = GetParam("asBackOpenType");
					if(s == null || string.Empty == s)
					{ s = "list";}
					return s;
				}
				else
					return _sBackPageOpenType;
			}
		}
		/// <summary>
		/// 页面标题栏上的标题
		/// </summary>
		[Description("页面标题栏上的标题")]
		public string WindowTitle
		{
			get { return this._sWindowTitle; }
			set	
			{
				// Only stores the value. Render passes it to SetWindowTitle, which emits the
				// document.title script, and view state slot 7 keeps it across postbacks.
				this._sWindowTitle = value; 
			}
		}

		/// <summary>
		/// 页面首部标题
		/// </summary>
		[Browsable(false)]
		public string PageTitle
		{
			get{ return _sPageTitle; }
			set{ _sPageTitle = value; }
		}

		/// <summary>
		/// 当前的登录帐户ID
		/// </summary>
		[Browsable(false)]
		public string LoginID
		{
			get{return this._sLoginId;}
		}

		/// <summary>
		/// 当前的员工ID
		/// </summary>
		[Browsable(false)]
		public string EmployeeID
		{
			get{return this._sEmployeeId;}
		}

		/// <summary>
		/// 当前的员工名称
		/// </summary>
		[Browsable(false)]
		public string EmployeeName
		{
			get{return this._sEmployeeName;}
		}
		/// <summary>
		/// 当前的部门ID
		/// </summary>
		[Browsable(false)]
		public string DepartmentID
		{
			get{return this._sDepartmentId;}
		}

		/// <summary>
		/// 当前的部门名称
		/// </summary>
		[Browsable(false)]
		public string DepartmentName
		{
			get{return this._sDepartmentName;}
		}

		/// <summary>
		/// 打印相关数据
		/// </summary>
		[Browsable(false)]
		public string PrintData
		{
			get{return this._sPrintData;}
			set{this._sPrintData = value;}
		}

		#endregion
		/// <summary>
		/// This is the outgoing parameter string built by SetParam, for example
		/// "asBackPage=%2fFrm%2fList.aspx&amp;asBackOpenType=list". OpenWebForm and Transfer append
		/// it to target URLs. It is not in view state, so it starts empty each request and OnLoad
		/// refills it.
		/// </summary>
		protected string sQueryString = string.Empty;

		protected override void OnInit(EventArgs e)
		{
			string sPageName = string.Empty;
			base.OnInit (e);
			
			// Routes unhandled page exceptions to DealError, which writes the details to the
			// response and to the log file.
			this.Error += new EventHandler(this.DealError);

			//获取页面的所有Input控件,存储在字典对象中。
			_nvcAllInputNameValue = this.DeterminePostBackMode();

			// These three shared scripts are registered before the page's own IncludeScriptFile
			// entries. AddScriptFile keys each tag by its full URL, so a page listing one of these
			// again gets no second tag.
			this.AddScriptFile("TORRETO/JS/TORRETO.js");
			this.AddScriptFile("TORRETO/JS/TORRETOComboBox.js");
			this.AddScriptFile("TORRETO/JS/TORRETOPrint.js");

			this.IncludeScriptFileFunction();
	
			// The test is a substring match on the lower-cased file name, so names such as
			// "UserLogin.aspx" or "ErrorPage.aspx" skip LoadSession. Because the redirect target
			// ErrorPage.aspx contains "error", it does not redirect again when the session is
			// gone.
			sPageName = this.GetPageName().ToLower();			

			//当前页面不为登录页面和错误页面时
			if(0 > sPageName.IndexOf("login") 
				&& 0 > sPageName.IndexOf("error")
				&& 0 > sPageName.IndexOf("exit")
				&& 0 > sPageName.IndexOf("desktopinfo")
				&& "messagebox.aspx" != sPageName)
			{
				this.LoadSession();
			}

			// Only a first request copies the query string. On a postback, LoadViewState runs
			// after OnInit and restores _nvcSysParam and these fields from view state instead.
			if(false == this.IsPostBack)
			{
				//取参数
				this.LoadParm();

				_sOpenType = GetParam("asOpenType");
				_sSQLFilter = GetParam("asSql");
				_sSQLQueryStr = GetParam("asSqlQuery");
				_sBackPage = GetParam("asBackPage");
				_sBackPageOpenType = GetParam("asBackOpenType");
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// Runs on every request. Any page opened next through OpenWebForm or Transfer
			// therefore receives this page's path as asBackPage and its effective OpenType as
			// asBackOpenType. SetParam replaces existing values rather than duplicating keys.
			this.SetParam("asBackPage", this.Request.CurrentExecutionFilePath);
			this.SetParam("asBackOpenType", this.OpenType);
			//注册隐藏域,存储未输入的必输项
			RegisterHiddenField("__MustInput_Control","");
		}

		protected override void OnPreRender(EventArgs e)
		{
			if (true == this._bIsNeedRightMenu)
			{
				// The scripts registered here run only when the page has not switched the menu
				// off. Otherwise ForbidRightClick suppresses the browser's context menu.
				this.RegisterRightMenu();
			}
			else
			{
				this.ForbidRightClick();
			}

			// CallScriptDirect keys every startup script, so the status-line, refresh-blocking and
			// title scripts are each emitted at most once per request.
			this.SetKeyDownEvent();

			this.SetWindowStatus();

			this.ForbidRefresh();

			base.OnPreRender (e);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			string sResourceUrl = string.Empty;;
			string sResourcePath = string.Empty;
			string sRaldeDexPath = string.Empty;
			string sRaldeDexUrl = string.Empty;;
			
			StringBuilder sbReturn = new StringBuilder();

			
			sResourceUrl = this.ResourceUrl;
			sResourcePath = this.ResourcePath;
			sRaldeDexPath = this.RaldeDexPath;
			sRaldeDexUrl = this.RaldeDexUrl;

			// Backslashes are doubled so the physical paths are valid inside JavaScript string
			// literals: C:\Inetpub\ is written as C:\\Inetpub\\. The URL variables contain no
			// backslashes and are written unchanged.
			sResourcePath = sResourcePath.Replace("\\", "\\\\");
			sRaldeDexPath = sRaldeDexPath.Replace("\\", "\\\\");

			//客户端脚本参数
			sbReturn.Append("<script language=\"javaScript\">\n<!--\n");

			// This block is written straight to the writer before base.Render, so the global
			// variables precede the page markup and the included scripts can read them.
			sbReturn.Append("var sResourceUrl  = \"" + sResourceUrl + "\";\n");
			sbReturn.Append("var sResourcePath = \"" + sResourcePath + "\";\n");
			sbReturn.Append("var sRaldeDexUrl = \"" + sRaldeDexUrl + "\";\n");
			sbReturn.Append("var sRaldeDexPath = \"" + sRaldeDexPath + "\";\n");

			if(true == Request.Url.IsDefaultPort)
			{
				sbReturn.AppendFormat("var sApplicationUrl = \"{0}{1}{2}{3}\";\n", 
					Request.Url.Scheme,
					Uri.SchemeDelimiter,
					Request.Url.Host,
					Request.ApplicationPath);
			}
			else
			{
				sbReturn.AppendFormat("var sApplicationUrl = \"{0}{1}{2}:{3}{4}\";\n", 
					Request.Url.Scheme,
					Uri.SchemeDelimiter,
					Request.Url.Host,
					Request.Url.Port,
					Request.ApplicationPath);
			}
			
			sbReturn.Append("var sTORRETOPageName = \"" + GetPageName() + "\";\n");
			
			sbReturn.Append("var sLegalCompanyName = \"" + TORRETOVersionInfo.LegalCompanyName + "\";\n");
			//input输入框最后记录置空
			sbReturn.Append("var sLastInputTORRETOTextBox = \"\";\n");
			//数字精度
			//数值型
			sbReturn.Append("var nTORRETONumericPrecision      = " + TORRETOAppInfo.NumericPrecision.ToString() + ";\n");
			//小数
			sbReturn.Append("var nTORRETODecimalPrecision      = " + TORRETOAppInfo.DecimalPrecision.ToString() + ";\n");
			//整数数量
			sbReturn.Append("var nTORRETOIntQuantityPrecision  = " + TORRETOAppInfo.IntQuantityPrecision.ToString() + ";\n");
			//数量
			sbReturn.Append("var nTORRETOQuantityPrecision     = " + TORRETOAppInfo.QuantityPrecision.ToString() + ";\n");
			//单价
			sbReturn.Append("var nTORRETOPricePrecision        = " + TORRETOAppInfo.PricePrecision.ToString() + ";\n");
			//金额
			sbReturn.Append("var nTORRETOMoneyPrecision        = " + TORRETOAppInfo.MoneyPrecision.ToString() + ";\n");
			//汇率精度
			sbReturn.Append("var nTORRETOExchangePrecision     = " + TORRETOAppInfo.ExchangePrecision.ToString() + ";\n");

			sbReturn.Append("//-->\n</script>\n");
			writer.Write(sbReturn.ToString());

			// Does nothing when the title is empty. Otherwise it registers the document.title
			// startup script keyed "SetWindowTitle".
			this.SetWindowTitle(this._sWindowTitle);

			//打印的数据不为空时，注册隐藏域传递客户端
			if(null != this._sPrintData && 0 < this._sPrintData.Length)
			{
				// The print data is passed to the client only when there is some. An empty string
				// registers no hidden field.
				RegisterHiddenField("__PrintData__State",this._sPrintData);
			}

			base.Render (writer);
		}


		protected override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{
				// The slot layout must match SaveViewState index for index. A null slot leaves the
				// field at its initial value. Slot 3 is always saved as null, so the connection
				// string is never restored here.
				object[] myState = (object[])savedState;

				if (myState[0] != null)
					base.LoadViewState(myState[0]);
				if (myState[1] != null)
					_sSQLFilter = (string)myState[1];
				if (myState[2] != null)
					_nvcSysParam = myState[2] as NameValueCollection;
				if (myState[3] != null)
					_sConnectString = (string)myState[3];
				if (myState[4] != null)
					_enumConnectType =(enumConnectType)myState[4];
				if (myState[5] != null)
					_enumDbmsType =(enumDbmsType)myState[5];
				if (myState[6] != null)
					_sBackPage = (string)myState[6];
				if (myState[7] != null)
					_sWindowTitle = (string)myState[7];
				if (myState[8] != null)
					_sLoginId = (string)myState[8];
				if (myState[9] != null)
					_sEmployeeId = (string)myState[9];
				if (myState[10] != null)
					_sEmployeeName = (string)myState[10];
				if (myState[11] != null)
					_sDepartmentId = (string)myState[11];
				if (myState[12] != null)
					_sDepartmentName = (string)myState[12];
				if (myState[13] != null)
					_sSQLQueryStr = (string)myState[13];
				if (myState[14] != null)
					_sPageTitle = (string)myState[14];

				// The open-type fields are not saved, so they are re-derived from the restored
				// parameter collection. This keeps OpenType consistent with the URL of the first
				// request across postbacks.
				_sOpenType = GetParam("asOpenType");
				_sBackPageOpenType = GetParam("asBackOpenType");
			}
		}

		protected override object SaveViewState()
		{
			object baseState = base.SaveViewState();
			// There are fifteen slots, and adding a field means using the same new index here and
			// in LoadViewState. Slot 2 holds the parameter collection, which is null when the
			// first request had no query string. Slots 4 and 5 are boxed enums and so are never
			// null.
			object[] myState = new object[15];
			myState[0] = baseState;
			myState[1] = _sSQLFilter;
			myState[2] = _nvcSysParam;
			myState[3] = null;
			myState[4] = _enumConnectType;
			myState[5] = _enumDbmsType;
			myState[6] = _sBackPage;
			myState[7] = _sWindowTitle;
			myState[8] = _sLoginId;
			myState[9] = _sEmployeeId;
			myState[10] = _sEmployeeName;
			myState[11] = _sDepartmentId;
			myState[12] = _sDepartmentName;
			myState[13] = _sSQLQueryStr;
			myState[14] = _sPageTitle;

			return myState;
		}

		/// <summary>
		/// 读参
		/// </summary>
		private void LoadParm()
		{
			int nCount = 0;
			int i = 0;

			nCount = this.Request.QueryString.Count;
			// Since i is still 0, this tests for at least one parameter. With none, _nvcSysParam
			// stays null and every GetParam returns the empty string.
			if(i < nCount)
			{
				_nvcSysParam = new NameValueCollection();
				//Request.QueryString 中的参数值已经解码, 不再解码
				for(i=0; i<nCount; i++){
					// A key repeated in the URL, such as "a=1&a=2", already appears once in
					// Request.QueryString with the comma-joined value "1,2", and is copied that
					// way.
					_nvcSysParam[this.Request.QueryString.AllKeys[i]] = this.Request.QueryString[i];
				}
			}
		}

		/// <summary>
		/// 错误处理事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DealError(object sender, EventArgs e)
		{
			string sLogInfo = string.Empty;
			string sException = string.Empty;

			StringBuilder sbLog = null;

			//获取最后一个错误           
            Exception theError = Server.GetLastError().GetBaseException();
            //取得相关的错误信息           
            sException = "<br><b>错误消息: </b><pre><font color='red'>" 
				+ theError.Message.ToString() 
				+ "</pre></font><br><b>错误源: </b><pre><font color='red'>"
				+ theError.Source.ToString() 
				+ "</pre></font><br><b>栈跟踪:</b><br><pre><font color='red'>"
				+ theError.StackTrace.ToString() 
				+ "</pre></font>";
            //输出错误消息           
            this.Response.Write(sException);
            //清除错误消息           
            this.Server.ClearError();

			//记录日志
			sbLog = new StringBuilder();
			sbLog.Append("===================================================================\r\n");
			// Each entry starts with a separator line and a timestamp, followed by the current
			// user taken from TORRETOAppInfo, and is appended through WriteLogFile.
			sbLog.Append("出错时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n");
			sbLog.Append("出错用户：操作员[" + TORRETOAppInfo.LoginID 
					+ "]  员工[" + TORRETOAppInfo.EmployeeName + "]\r\n");
			//取得相关的错误信息           
			sbLog.Append("错误消息：" + theError.Message.ToString() 
				+ "\r\n");
			sbLog.Append("错误源  ：" + theError.Source.ToString()
				+ "\r\n");
			sbLog.Append("栈跟踪  ：\r\n" + theError.StackTrace.ToString()
				+ "\r\n");

			//记录日志
			sLogInfo = sbLog.ToString();
			WriteLogFile(sLogInfo);

		}

		private void GetDataSource(ref string sConnectString, ref enumConnectType enumConnect, ref enumDbmsType enumDbms)
		{
			int i = 0;

			string sCodedString = string.Empty;
			string sDecodedString = string.Empty;
			string sPath = string.Empty;
			string sProvider = string.Empty;
			string sTempConnect = string.Empty;

			int nConnectType = 0;
			int nDbmsType = 0;
			
			DataSet oDs = null;
			
			WTCDBConvert objConvert = null;

			// Reads the first row of the DataBaseConnect table in Resource\TORRETO\DataSource.xml.
			// If the file cannot be read, ReadXml throws out of this method and out of the
			// property that called it.
			sPath = this.ResourcePath + "TORRETO\\DataSource.xml";

			oDs = new DataSet("DataSource");
			oDs.ReadXml(sPath);
			
			//获取连接类型
			try
			{
				// A stored 0 is treated as 1. A missing or unparsable value falls back to 1 and
				// OLEDB in the catch. Either way, the 1 == nConnectType branch below then builds
				// the string.
				nConnectType    = int.Parse(oDs.Tables["DataBaseConnect"].Rows[0]["ConnectType"].ToString());
				if (0 == nConnectType) 
				{
					nConnectType = 1;
				}
				enumConnect = (enumConnectType)nConnectType;
			}
			catch
			{
				nConnectType = 1;
				enumConnect = enumConnectType.OLEDB;
			}

			//获取数据库环境
			try
			{
				// A 0 is mapped to 1, and any failure selects Access. nDbmsType itself is not used
				// after this block; enumDbms carries the result.
				nDbmsType    = int.Parse(oDs.Tables["DataBaseConnect"].Rows[0]["DbmsType"].ToString());
				if (0 == nDbmsType) 
				{
					nDbmsType = 1;
				}
				enumDbms = (enumDbmsType)nDbmsType;
			}
			catch
			{
				enumDbms = enumDbmsType.Access;
			}

			//OLEDB连接
			if (1 == nConnectType) 
			{
				sCodedString = oDs.Tables["DataBaseConnect"].Rows[0]["ConnectString"].ToString();
				// The stored connection string is Base64-decoded into sTempConnect. The provider
				// name for the selected DBMS from WTCDBConvert.ToProvider is then prefixed as
				// "Provider=...;".
				TORRETOCodeConvert.Base64Decode(sCodedString,ref sTempConnect,ref sDecodedString);
				
				objConvert = new WTCDBConvert();
				sProvider = objConvert.ToProvider(enumDbms);

				//增加Provider
				sTempConnect = "Provider=" + sProvider + ";" + sTempConnect;

				//Access数据库Data Source参数如设置的不是全路径，则自动路径前插入ApplicationDataPath
				if(enumDbmsType.Access == enumDbms)
				{
					// A string with no backslash anywhere is treated as holding a relative Access
					// file name. For example, "Data Source=erp.mdb" becomes "Data Source="
					// followed by ApplicationDataPath and "erp.mdb". The User Id= and Password=
					// keys get fixed values inserted right after their equals signs.
					i = sTempConnect.IndexOf("\\");
					//如查询不到"\\"，则ApplicationDataPath路径;
					if( 0 > i)
					{
						
						sTempConnect = sTempConnect.Replace("Data Source=","Data Source=" + this.ApplicationDataPath);
						sTempConnect = sTempConnect.Replace("User Id=","User Id=Admin");
						sTempConnect = sTempConnect.Replace("Password=","Password=YOUR_ACCESS_PASSWORD");
					}
				}
			}
			sConnectString = sTempConnect;
		}

		/// <summary>
		/// 调用JavaScript脚本.
		/// </summary>
		private void IncludeScriptFileFunction()
		{
			int i = 0;
			int count = 0;
			if(null == this._IncludeScriptFile)
			{
				return;
			}
			// Entries are registered in array order through AddScriptFile, which skips any URL
			// already registered.
			count = this._IncludeScriptFile.Length;
			if(i < count)
			{
				for(i = 0; i < count; i++)				
				{
					this.AddScriptFile(this._IncludeScriptFile[i]);
				}
			}
		}

		/// <summary>
		/// 注册右键菜单
		/// </summary>
		private void RegisterRightMenu()
		{
			int i = 0;
			int count1 = 0;
			int count2 = 0;
			int index = 0;
			string sMenuItem = string.Empty;
			string[] sMenu = null;
            System.Collections.Specialized.NameValueCollection nvcRightMenuPage = new System.Collections.Specialized.NameValueCollection();
            System.Collections.Specialized.NameValueCollection nvcRightMenuSugar = new System.Collections.Specialized.NameValueCollection();

			StringBuilder sbLog = new StringBuilder();

			// The default items are a separator (empty caption, value NULL) followed by a print
			// item that calls print(). Custom items from RightMenuItem come before them.
			nvcRightMenuPage.Add("","NULL");
			nvcRightMenuPage.Add("打印","print()");

			if(null != this._RightMenuItem)
			{
				count2 = this._RightMenuItem.Length;
				for(i = 0; i < count2; i++)
				{
					// "Save,save()" adds the caption Save with the function save(). An entry
					// without a comma, such as "-" at index 2, gets the key "-2", which makes
					// separator keys unique, and the value NULL. Adding a caption twice makes
					// NameValueCollection join both functions with a comma under one key.
					sMenu = this._RightMenuItem[i].Split(',');
					if(1 == sMenu.Length)
					{
						nvcRightMenuSugar.Add(sMenu[0]+i.ToString(),"NULL");
					}
					else
					{
						nvcRightMenuSugar.Add(sMenu[0],sMenu[1]);
					}
				}
			}

			count2 = nvcRightMenuSugar.Count;
			count1 = nvcRightMenuPage.Count;

			if(0 >= count1 && 0 >= count2)
			{
				sbLog.Append("<script>");
				sbLog.Append("document.body.oncontextmenu=new Function('return false')");
				sbLog.Append("</script>");
			}
			else
			{
				sMenuItem = "[";
				for(i = 0; i < count2; i++)
				{
					if(0 != i)
					{
						sMenuItem += ",";
					}
					if("NULL" == nvcRightMenuSugar.Get(i))
					{
						sMenuItem += "'NULL'";
					}
					else
					{
						// Each item becomes a single-quoted JavaScript string. It holds click code
						// that hides RightMouseMenu and calls the function, then an escaped quote,
						// ">", two non-breaking spaces and the caption. DrawMouseRightButtonUpMenu
						// receives the whole array.
						sMenuItem += "'" + "RightMouseMenu.style.visibility=\\'hidden\\';"
							+ nvcRightMenuSugar.Get(i)
							+ "\\\">&nbsp;&nbsp;"
							+ nvcRightMenuSugar.GetKey(i)
							+ "'";
					}
				}
				// With custom items present, the default list starts at index 0, so its separator
				// divides the custom items from Print. With none, index 1 skips that separator and
				// the menu is just the Print item.
				if(0 < count2 && 0 < count1)
				{
					sMenuItem += ",";
					index = 0;
				}
				else
				{
					index = 1;
				}

				for(i = index; i < count1; i++)
				{
					if(index != i)
					{
						sMenuItem += ",";
					}
					if("NULL" == nvcRightMenuPage.Get(i))
					{
						sMenuItem += "'NULL'";
					}
					else
					{
						sMenuItem += "'" + "RightMouseMenu.style.visibility=\\'hidden\\';"
							+ nvcRightMenuPage.Get(i)
							+ "\\\">&nbsp;&nbsp;"
							+ nvcRightMenuPage.GetKey(i)
							+ "'";
					}
				}

				sMenuItem += "]";
				sbLog.Append("<script>");
				sbLog.Append("DrawMouseRightButtonUpMenu(" + sMenuItem + ")");
				sbLog.Append("</script>");
			}
			//重置右击事件
			RegisterStartupScript("RightMouseMenu",sbLog.ToString());
		}

		protected void SetKeyDownEvent()
		{
			// The typeof guard keeps pages that did not load the script defining TORRETOKeyObject
			// from raising a client error.
			RegisterClientScriptBlock("TORRETOKeyObject.setDefaultEvent","<script>if(typeof(TORRETOKeyObject) == 'object') TORRETOKeyObject.setDefaultEvent();</script>");
		}

		/// <summary>
		/// 取WTCSession值
		/// </summary>
		private void LoadSession()
		{
			try
			{
				// Any missing session key makes ToString throw. The catch then redirects to
				// ErrorPage.aspx under RaldeDexUrl with an error id and a re-login message, which
				// ends processing of the current page.
				this._sLoginId = this.Session["LoginID"].ToString();
				this._sEmployeeId = this.Session["EmployeeID"].ToString();
				this._sEmployeeName = Session["EmployeeName"].ToString();
				this._sDepartmentId = Session["DepartmentID"].ToString();
				this._sDepartmentName = Session["DepartmentName"].ToString();
			}
			catch
			{
				string sError = string.Empty;
				sError = "由于您长时间没有操作，Session丢失，请重新登录系统";
				this.Response.Redirect(this.RaldeDexUrl + "ErrorPage.aspx?asErrorID=0001&asErrorText=" + sError);
			}
		}

		/// <summary>
		/// 设置客户端window状态栏
		/// </summary>
		protected void SetWindowStatus()
		{
			string sWindowStatus = string.Empty;
			try
			{
				// The status text is built from TORRETOAppInfo and the licensed company name. Any
				// exception while building or registering it is swallowed, so the status line can
				// never fail the page.
				sWindowStatus = "当前操作员[" + TORRETOAppInfo.LoginID + "]  当前员工[" 
					+ TORRETOAppInfo.EmployeeName + "]  所属部门[" + TORRETOAppInfo.DepartmentName 
					+ "]  合法使用单位[" + TORRETOVersionInfo.LegalCompanyName + "]";

				this.CallScriptDirect("status","window.status = '" + sWindowStatus + "'");
			}
			catch
			{
				//do nothing
			}
		}

		/// <summary>
		/// 禁用右键
		/// </summary>
		protected void ForbidRightClick()
		{
			this.CallScriptDirect("ForbidRightClick","document.body.oncontextmenu = new Function('return false')");
		}

		/// <summary>
		/// 禁用刷新
		/// </summary>
		protected void ForbidRefresh()
		{
			string sScript = string.Empty;
			string sBR = "\r\n";

			sScript += "function forbid_refresh()" + sBR;
			sScript += "{ " + sBR;
			// The handler cancels four key combinations by zeroing keyCode and setting returnValue
			// false. Assigning document.body.onkeydown replaces any handler set there earlier. The
			// Ctrl combination noted below is included, so printing is left to page script.
			sScript += "\tif (event.keyCode ==116  || (event.ctrlKey && event.keyCode ==78) ";
			//整分母报表单独处理,将打印限制在页面自定义;如果是从js脚本print(),在客户端的
			//onbeforeprint(){(event.ctrlKey && event.keyCode ==80)}不执行;
			sScript += "       ||(event.shiftKey && event.keyCode ==121) ||(event.ctrlKey && event.keyCode ==80)) " + sBR;
			sScript += "\t{" + sBR;
			sScript += "\t\tevent.keyCode =0;" + sBR;
			sScript += "\t\tevent.returnValue = false;" + sBR;
			sScript += "\t}" + sBR;
			sScript += "}" + sBR;
			sScript += "document.body.onkeydown=forbid_refresh" + sBR;

			this.CallScriptDirect("ForbidRefresh", sScript);
		}
		/// <summary>
		/// 根据传入的"key",获取页面URL参数的"value".
		/// </summary>
		/// <param name="sKey"></param>
		/// <returns></returns>
		public String GetParam(string sKey)
		{
			string sParam = string.Empty;

			if(null == this._nvcSysParam)
			{
				return string.Empty;
			}
			// Returns the empty string, never null, both for a missing key and when the request
			// carried no parameters.
			sParam = _nvcSysParam[sKey];
			if (sParam == null)
				sParam = string.Empty;
			return sParam;
		}

		/// <summary>
		/// 根据传入的index，获取页面QueryString参数的值
		/// </summary>
		/// <param name="nIndex"></param>
		/// <returns></returns>
		public String GetParam(int nIndex)
		{
			string sParam = string.Empty;
			if(null == this._nvcSysParam)
			{
				return string.Empty;
			}
			// A missing value maps to the empty string. An index outside the collection's range
			// makes NameValueCollection throw.
			sParam = this._nvcSysParam[nIndex];
			if (sParam == null)
				sParam = string.Empty;
			return sParam;
		}

		/// <summary>
		/// set param for next WebForm reques
		/// </summary>
		/// <param name="sKey"></param>
		/// <param name="objValue"></param>
		public void SetParam(string sKey, object objValue)
		{
			int nParamTagPos = 0;
			int nParamValueBegin = 0;
			int nParamValueEnd = 0;
			string sTagSeg =string.Empty;
			
			/*将url地址(WebForm.aspx?param1=abc$param2=def)中参数按param(param1,param2)
			 * (如传入参数sKey = param1, 则获取val(abc)的开始结束位置(nParamValueBegin,nParamValueEnd)):
			*/
			if(null == objValue)
			{
				return;
			}
			// Prefixing "&" finds the key only at a parameter boundary, so "b" does not match
			// inside "ab=1". The match index equals the key's offset in sQueryString, because the
			// prefix shifts the string by exactly the length of the matched "&".
			nParamTagPos = ("&" + sQueryString).IndexOf("&" + sKey + "=");
			if(0 <= nParamTagPos)
			{
				sTagSeg = sQueryString.Substring(nParamTagPos, sQueryString.Length - nParamTagPos);
				// For "a=1&b=2" and key b: the position is 4, so the value begins at 6. The '&'
				// search gives -1, making the end 3; since 3 < 6 the end becomes the length 8. The
				// result is "a=1&b=x". For key a: begin 2, end 3, giving "a=9&b=2".
				nParamValueBegin = nParamTagPos + sTagSeg.IndexOf('=') + 1;
				nParamValueEnd = nParamTagPos + sTagSeg.IndexOf('&');
				
				if( 1 >= nParamValueEnd || nParamValueBegin > nParamValueEnd)
				{
					nParamValueEnd = sQueryString.Length;
				}
				
				sQueryString = sQueryString.Remove(nParamValueBegin, nParamValueEnd - nParamValueBegin);
				sQueryString = sQueryString.Insert(nParamValueBegin, this.Server.UrlEncode(objValue.ToString()));
			}
			else
			{
				// A new key is appended with a joining "&" only if the string already has content.
				// For example, "" becomes "c=v", and "a=1" becomes "a=1&c=v". Values are
				// URL-encoded, so "/Frm/A.aspx" is stored as "%2fFrm%2fA.aspx".
				if(null != sQueryString && string.Empty != sQueryString && "" != sQueryString)
				{
					sQueryString = sQueryString + "&";
				}
				sQueryString = sQueryString 
					+ sKey 
					+ "=" 
					+ this.Server.UrlEncode(objValue.ToString());
			}
		}
		
		#region 页面调用javascript脚本相关方法
		/// <summary>
		/// 在页面内嵌入javascript脚本代码
		/// </summary>
		/// <param name="sKey"></param>
		/// <param name="sScript"></param>
		public void RegisterScriptBlock(string sKey,string sScript)
		{
			string sScriptBlock = string.Empty;

			sScriptBlock = sScript.Trim();
				
			// The first registration of a key wins. A later call with the same key and different
			// script is ignored.
			if(false == this.IsClientScriptBlockRegistered(sKey))
			{
				this.RegisterClientScriptBlock(sKey, sScriptBlock);
			}
		}


		/// <summary>
		/// 在页面内嵌入javascript脚本文件
		/// </summary>
		/// <param name="sKey"></param>
		/// <param name="sScriptFilePath"></param>
		public void RegisterScriptFile(string sKey,string sScriptFilePath)
		{
			string sScriptTag = string.Empty;
			string content = string.Empty;
			string sScriptBlock = string.Empty;

			// Checking the key first means a file already registered under it is not read again.
			if(true == this.IsClientScriptBlockRegistered(sKey))
			{
				return;
			}

			//依赖动静态的读文件.
			byte[] cBuff = null;
			try
			{
				// Any exception from FileCache.GetFile silently skips the registration, so a
				// missing file produces no tag and no error.
				cBuff = FileCache.GetFile(sScriptFilePath);
			}
			catch
			{
				return;
			}

			// Bytes are decoded with the system's default ANSI code page. The content is wrapped
			// in a script element unless it already starts with "<script" after trimming.
			content = Encoding.Default.GetString(cBuff, 0,cBuff.Length);
			if(false == content.Trim().StartsWith("<script"))
			{
				sScriptTag = "\n<script language=\"javaScript\">\n<!--\n";
				sScriptTag += content;
				sScriptTag += "\n//--></script>";
			}
			else
			{
				sScriptTag = content;
			}

			this.RegisterClientScriptBlock(sKey,sScriptTag);
		}
		

		/// <summary>
		/// 在页面内嵌入javascript脚本文件
		/// </summary>
		/// <param name="sScriptFileName"></param>
		public void AddScriptFile(string sScriptFileName)
		{
			string sScriptFilePath = string.Empty;
			string sScriptTag = string.Empty;
			
			//获取真实路径
			sScriptFilePath = this.HostPathSchema + this.ResourceUrl + sScriptFileName;

			// The full URL doubles as the registration key. The same file requested from several
			// places therefore produces one script tag.
			if(this.IsClientScriptBlockRegistered(sScriptFilePath))
			{
				return;
			}

			sScriptTag = "<script language='javascript' src='"+sScriptFilePath+"'></script>";

			this.RegisterClientScriptBlock(sScriptFilePath,sScriptTag);			
		}

		/// <summary>
		/// 调用JavaScript脚本,脚本的中决不允许含有window.open的javascript脚本;
		/// 主要执行主页面的更新的工作。
		/// </summary>
		/// <param name="sKey"></param>
		/// <param name="sScript"></param>
		public void CallScriptDirect(string sKey, string sScript)
		{
			string sScriptTag = string.Empty;
			sScriptTag = "<script language=\"javascript\">"
				+ sScript
				+ "</script>";
			// Only the first script per key is emitted in a request. Two MessageBox calls share
			// the key "OpenMessageBox", so only the first dialog appears; the same holds for
			// SetFocus under "focus".
			if(false == this.IsStartupScriptRegistered(sKey))
			{
				this.RegisterStartupScript(sKey,sScriptTag);
			}
		}

		/// <summary>
		/// 调用不带参数的JavaScript脚本函数
		/// </summary>
		/// <param name="sFunction"></param>
		public void CallScriptFunction(string sFunction)
		{
			CallScriptFunction(sFunction, "");
		}
		
		/// <summary>
		/// 调用带参数的JavaScript脚本函数
		/// </summary>
		/// <param name="sFunction"></param>
		/// <param name="sParam"></param>
		public void CallScriptFunction(string sFunction, string sParam)
		{
			Control con = this.Parent;

			// Delegates only when the parent's type name is exactly TORRETOPage. Otherwise it
			// registers "name(param);" keyed by the function name, so a repeated call to the same
			// function in one request is dropped.
			if(null != con && typeof(TORRETOPage).ToString()==con.GetType().ToString())
			{
				((TORRETOPage)con).CallScriptFunction(sFunction,sParam);
				
			}
			else
			{
				this.CallScriptDirect(
						sFunction,
						sFunction+"("+sParam+");");
			}
		}
		#endregion

		#region WebForm打开相关方法

		/// <summary>
		/// sPageName包不包括ApplyRoll的WebForm名称.打开另一个窗口.
		/// </summary>
		/// <param name="sPageName"></param>
		public void OpenWebForm(string sPageName)
		{
			OpenWebForm(sPageName, false);
		}


		/// <summary>
		/// 以不显示菜单栏的方式在新窗口打开WebForm页面.
		/// </summary>
		/// <param name="sPageName"></param>
		public void OpenWebForm(string sPageName, bool bMenu)
		{
			OpenWebForm(sPageName, bMenu, 0,0);
		}
		
		/// <summary>
		/// 以指定大小的方式打开新窗口WebForm页面.
		/// </summary>
		/// <param name="sPageName"></param>
		public void OpenWebForm(string sPageName, int nWidth, int nHeight)
		{
			OpenWebForm(sPageName,false, nWidth, nHeight);
		}
		
		/// <summary>
		/// 是否显示菜单栏和工具栏, bScrollbar表示是否允许滚动
		/// </summary>
		/// <param name="sPageName"></param>
		/// <param name="bMenu"></param>
		public void OpenWebForm(string sPageName, bool bMenu, bool bScrollbar)
		{
			OpenWebForm(sPageName, bMenu, bScrollbar, 0,0);
		}
		
		/// <summary>
		/// 以不显示菜单栏的方式在新窗口打开WebForm页面,同时指定WebForm页面的width和high.
		/// </summary>
		/// <param name="sPageName"></param>
		/// <param name="bMenu"></param>
		/// <param name="nWidth">新打开窗口WebForm页面的width</param>
		/// <param name="nHeight">新打开窗口WebForm页面的high</param>
		public void OpenWebForm(string sPageName, bool bMenu, int nWidth, int nHeight)
		{
			OpenWebForm(sPageName, bMenu, false,nWidth,nHeight);
		}
		

		/// <summary>
		/// 以显示菜单栏的方式在新窗口打开WebForm页面,同时指定打开后WebForm页面的width和high
		/// </summary>
		/// <param name="sPageName"></param>
		/// <param name="bMenu"></param>
		/// <param name="bScrollbar">是否显示工具栏和滚动条,bScrollbar表示是否允许滚动,如果bMenu = 1,则bScrollbar也= 1</param>
		/// <param name="nWidth"></param>
		/// <param name="nHeight"></param>
		public void OpenWebForm(string sPageName, bool bMenu, bool bScrollbar, int nWidth, int nHeight)
		{
			string sParam = string.Empty;

			//地址栏有参数传入，将页面名和参数串一起
			if(0 < sQueryString.Length)
			{
				//页面路径和参数间以?分隔
				if(0 > sPageName.IndexOf("?"))
				{
					sPageName = sPageName + "?" + sQueryString;
				}
				//页面路径和参数已含?，以&分隔。
				else
				{
					sPageName = sPageName + "&" + sQueryString;
				}
			}
			
			// The client call becomes OpenWebForm("page",menu,scroll,width,height). The flags are
			// written as 1 or 0 and the sizes as given, including 0.
			sParam = "\"" + sPageName + "\"";
			
			if(true == bMenu)
			{
				sParam = sParam + ",1";
			}
			else
			{
				sParam = sParam + ",0";
			}
			
			if(true == bScrollbar)
			{
				sParam = sParam + ",1";
			}
			else
			{
				sParam = sParam + ",0";
			}
			

			sParam = sParam + "," + nWidth.ToString();
			sParam = sParam + "," + nHeight.ToString();
			
			this.CallScriptFunction("OpenWebForm", sParam);
		}

		/// <summary>
		/// 弹出某WebForm的父页面关闭自己。
		/// </summary>
		public void CloseWebForm()
		{
			// Registered through CallScriptFunction, so the client function CloseWebForm() runs
			// when the page loads in the browser.
			this.CallScriptFunction("CloseWebForm");
		}

		#endregion


		#region WebForm打开相关方法

		/// <summary>
		/// 默认情况,Transfer到的WebForm不获取上页WebForm的QueryString
		/// 在此情况下,该WebForm的QueryString获取地址栏上的参数.
		/// </summary>
		/// <param name="sPageName"></param>
		public void Transfer(string sPageName)
		{
			Transfer(sPageName, false);
		}

		/// <summary>
		/// 页面传入参数sPreserveParam如果为true,则Transfer到的WebForm
		/// 的QueryString保留上页WebForm的QueryString.
		/// 在此情况下,该WebForm的QueryString获取上页的参数:
		/// 在sPreserveParam为true下，如需获取地址栏的参数，需调用
		/// Request.QueryString,如需传递参数,则请使用PageParam.SetParam("key","value");
		/// </summary>
		/// <param name="sPageName"></param>
		/// <param name="sPreserveParam"></param>
		public void Transfer(string sPageName, bool sPreserveParam)
		{
			//无页面名称关闭页面
			if(null == sPageName || string.Empty == sPageName)
			{
				this.CloseWebForm();
				return;
			}

			if(0 < sQueryString.Length)
			{
				//页面路径和参数间以?分隔
				if(0 > sPageName.IndexOf("?"))
				{
					sPageName = sPageName + "?" + sQueryString;
				}
				//页面路径和参数已含?，以&分隔。
				else
				{
					sPageName = sPageName + "&" + sQueryString;
				}
			}

			// The parameters travel in the path, so the target page reads them from its own
			// Request.QueryString. The second argument is ASP.NET's flag for keeping the current
			// Form and QueryString collections.
			this.Server.Transfer(sPageName,sPreserveParam);
			//页面输出后，将保留的的参数清空，在后续WebForm页面仅传递需要传递的参数
			sQueryString = string.Empty;
		}
		#endregion

		#region 与URL相关方法
		/// <summary>
		/// 获取当前页面URL,如:/Frm/Appliction/Test/Test.aspx
		/// </summary>
		/// <returns></returns>
		public string GetPageUrl()
		{
			return this.Request.CurrentExecutionFilePath;
		}

		/// <summary>
		/// 获取当前页面URL的根路径,如:/Frm/Application/Test/
		/// </summary>
		/// <returns></returns>
		public string GetPageRootUrl()
		{
			string s1 = string.Empty;
			string s2 = string.Empty;

			s2 = this.Request.ApplicationPath;
			// Appends "/" only when missing, so "/Frm" becomes "/Frm/" and "/" stays "/". The
			// result is the application path, not the page's folder.
			s1 = s2.Substring(s2.Length - 1,1);
			if("/" != s1)
				s2 += "/";
			return s2;
		}

		/// <summary>
		/// 获取Application根URL,不包括http或https头,:如/Frm/
		/// </summary>
		/// <returns></returns>
		public string GetRootUrl()
		{
			int nIndex = -1;
			string s1 = string.Empty;
			string s2 = string.Empty;

			s2 = this.Request.ApplicationPath;
			// Keeps only the first path segment. "/Frm/App" finds a second slash at 4 and returns
			// "/Frm/", "/Frm" has no second slash and returns "/Frm/", and a path with no slash at
			// all just gets one appended.
			nIndex = s2.IndexOf("/");
			//创建虚拟目录时无后缀/
			if(-1 == nIndex)
			{
				s2 += "/";
				return s2;
			}
			//以使用默认域名端口创建虚拟目录
			if(0 == nIndex)
			{
				nIndex = s2.IndexOf("/", 1);
				if(-1 == nIndex)
				{
					s2 += "/";
					return s2;
				}
			}
			s2 = s2.Substring(0, nIndex + 1);
			return s2;
		}

		/// <summary>
		/// 获取Application根物理路径,如C:\Inetpub\wwwroot\Frm\
		/// </summary>
		/// <returns></returns>
		public string GetRootPath()
		{
			string s1 = string.Empty;
			string s2 = string.Empty;
			string s3 = string.Empty;
			
			s2 = GetRootUrl();

			// MapPath turns the root URL into a physical folder. A trailing backslash is then
			// ensured, so callers can append "Data\" or "Log\" directly.
			s3 = this.MapPath(s2);
			s1 = s3.Substring(s3.Length - 1,1);
			if("\\" != s1)
				s3 += "\\";
			return s3;
		}

		/// <summary>
		/// 将url转换为物理路径
		/// </summary>
		/// <param name="sUrlFile"></param>
		/// <returns></returns>
		public string MapFileUrlToPath(string sUrlFile)
		{
			int nNameIndex=0;
			string s1 = string.Empty;

			nNameIndex = sUrlFile.LastIndexOf("/");
			// "/Frm/Data/a.xls" splits at the last slash (index 9), giving MapPath("/Frm/Data") +
			// "\" + "a.xls".
			if(nNameIndex > 0)
			{
				s1 = this.MapPath(sUrlFile.Substring(0, nNameIndex)) + "\\" + sUrlFile.Substring(nNameIndex + 1);
			}
			else
			{
				s1 = this.MapPath(".") + sUrlFile;
			}

			return s1;
		}
		#endregion

		#region 页面其它的方法
		/// <summary>
		/// 设置页面标题栏上的标题
		/// </summary>
		/// <param name="sTitle"></param>
		public void SetWindowTitle(string sTitle)
		{
			string sScriptWindowTitle = string.Empty;

			// An empty title changes nothing: the stored title is kept and no script is
			// registered.
			if(null == sTitle || string.Empty == sTitle)
			{
				return;
			}

			this._sWindowTitle = sTitle;

			sScriptWindowTitle = "window.document.title='{0}';";
			// The title is placed inside a single-quoted script string. Because the script key is
			// fixed, only the first title registered in a request reaches the browser.
			sScriptWindowTitle = string.Format(sScriptWindowTitle, sTitle);

			this.CallScriptDirect("SetWindowTitle",sScriptWindowTitle);
		}

		/// <summary>
		/// 获取当前页面文件名,不包括路径信息
		/// </summary>
		/// <returns></returns>
		public string GetPageName()
		{
			string sPageName = string.Empty;
			int nIndex = 0;

			sPageName = this.Request.CurrentExecutionFilePath;
			// "/Frm/App/List.aspx" yields "List.aspx". OnInit compares this lower-cased name to
			// decide whether to load the session.
			nIndex = sPageName.LastIndexOf("/");
			if(0 < nIndex)
			{
				sPageName = sPageName.Substring(nIndex + 1);				
			}
			return sPageName;
		}

		/// <summary>
		/// 将页面指定的Input控件设置为焦点
		/// </summary>
		/// <param name="cControl"></param>
		public void SetFocus(Control cControl)
		{
			// A null or invisible control is ignored. Otherwise a try/catch in the emitted script
			// swallows client errors when the element is absent.
			if(null == cControl || false == cControl.Visible)
			{
				return;
			}
			string scObj = "try { document.all(\"" + cControl.ClientID + "\").focus(); } catch(e) {}";
			CallScriptDirect("focus", scObj);
		}

		/// <summary>
		/// 取Input控件的值
		/// </summary>
		/// <param name="sInputName"></param>
		/// <returns></returns>
		public string GetInputValue(string sInputName)
		{
			string sInputValue = string.Empty;
			if(null == this._nvcAllInputNameValue)
			{
				return string.Empty;
			}
			// Reads the form values captured in OnInit. On a first request that collection is
			// null, so every name returns the empty string, as does an unknown name.
			sInputValue = _nvcAllInputNameValue[sInputName];
			if (sInputValue == null)
				sInputValue = string.Empty;
			return sInputValue;
		}
		#endregion

		#region 提示框相关方法
		/// <summary>
		/// 提示弹出框
		/// </summary>
		/// <param name="sMessage"></param>
		public void MessageBox(string sMessage)
		{
			// The shorter overloads all forward to the five-argument version with no sender, an
			// empty title, the icon "info" and the type "yes" as defaults.
			MessageBox(null,"" , sMessage, "info","yes");
		}

		/// <summary>
		/// 提示弹出框,含标题
		/// </summary>
		/// <param name="sTitle"></param>
		/// <param name="sMessage"></param>
		public void MessageBox(string sTitle, string sMessage)
		{
			MessageBox(null, sTitle , sMessage, "info","yes");
		}
	
		/// <summary>
		/// 提示弹出框,含标题
		/// </summary>
		/// <param name="sTitle"></param>
		/// <param name="sMessage"></param>
		public void MessageBox(string sTitle, string sMessage, string sIcon)
		{
			MessageBox(null, sTitle , sMessage, sIcon, "yes");
		}
	
		/// <summary>
		/// 提示弹出框,含标题
		/// </summary>
		/// <param name="sTitle"></param>
		/// <param name="sMessage"></param>
		public void MessageBox(string sTitle, string sMessage, string sIcon, string sType)
		{
			MessageBox(null, sTitle , sMessage, sIcon, sType);
		}

		/// <summary>
		/// 提示弹出框,发送控件传入
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="sMessage"></param>
		public void MessageBox(Control sender, string sMessage)
		{
			MessageBox(sender, "" , sMessage, "info","yes");
		}

		/// <summary>
		/// 提示弹出框,含标题,发送控件传入
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="sTitle"></param>
		/// <param name="sMessage"></param>
		public void MessageBox(Control sender, string sTitle, string sMessage)
		{
			MessageBox(sender, sTitle , sMessage, "info","yes");
		}
		/// <summary>
		/// 提示弹出框,含标题,发送控件传入
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="sTitle"></param>
		/// <param name="sMessage"></param>
		public void MessageBox(Control sender, string sTitle, string sMessage, string sIcon)
		{
			MessageBox(sender, sTitle , sMessage, sIcon, "yes");
		}
		/// <summary>
		/// 提示弹出框,含标题,发送控件传入
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="sTitle"></param>
		/// <param name="sMessage"></param>
		/// <param name="sType">是否含取消按钮</param>
		public void MessageBox(Control sender, string sTitle, string sMessage, string sIcon, string sType)
		{
			string sSenderID = string.Empty;
			string sMessageBox = string.Empty;
			StringBuilder sbMessageBox = new StringBuilder();

			if(null != sender)
			{
				sSenderID = sender.ClientID;
			}
			sMessageBox = sMessage;
			//增强对旧系统有中括号[]提示框显示兼容
			sMessageBox = sMessageBox.Replace("\\","\\\\");
			sMessageBox = sMessageBox.Replace("'","\\'");
			
			//修改提示框回车显示多余空格
			sMessageBox = sMessageBox.Replace("\r","");
			sMessageBox = sMessageBox.Replace("\n","\\n");
			
			sMessageBox = sMessageBox.Replace("<br>","\\n");

			sbMessageBox.Append(
				"\n var features='center:yes;help:no;dialogHeight:130px;dialogWidth:380px;status:no';\n");
			sbMessageBox.Append("var dialog=new Object();\n");
			sbMessageBox.Append("dialog.title='" + sTitle + "';\n"
				+ " dialog.message='" + sMessageBox + "';\n"
				+ " dialog.type='" + sType + "';\n"
				+ " dialog.icon='" + sIcon + "';\n");
			// Opens MessageBox.aspx modally with the dialog object. A closed dialog (null) counts
			// as 'F'. 'T' with a sender posts back through __doPostBack with the sender's
			// ClientID, so its server-side event runs only after confirmation.
			sbMessageBox.Append("returnvalue=window.showModalDialog('" + this.RaldeDexUrl + "MessageBox.aspx',dialog,features);\n");
			sbMessageBox.Append("if(returnvalue==null)\n");
			sbMessageBox.Append(		
				"{ returnvalue='F';}\n if(returnvalue=='T'&& '" + sSenderID 
				+ "'!=''){__doPostBack('" + sSenderID + "','');}\n");
			
			this.CallScriptDirect("OpenMessageBox",sbMessageBox.ToString());
		}
		#endregion
		
		#region 子界面实现部分

		/// <summary>
		/// 每个DataGrid必须对应一个DataGridBind事件,同时实现OnPageDataGridBind()方法
		/// </summary>
		public virtual void DataGridBind()
		{
		}

		#endregion

		/// <summary>
		/// 增加异常处理日志
		/// </summary>
		/// <param name="sLogInfo">日志内容</param>
		public void WriteLogFile(string sLogInfo)
		{
			StreamWriter oSW = null;
			FileInfo objLogFile = null;
			string sLogFilePath = string.Empty;
			string sBackupFilePath = string.Empty;

			//获得当前的日志路径
			sLogFilePath = GetRootPath() + @"Log\ExceptionLog.txt";

			//日志文件按日期备份
			sBackupFilePath = GetRootPath() + @"Log\ExceptionLog" 
				+ System.DateTime.Today.ToString("yyyy-MM-dd") + "" +".txt";

			//如果当前文件路径不存在
			if(!File.Exists(sLogFilePath))
			{
				//异常日志重新写
				oSW=File.CreateText(sLogFilePath);
			}
			else
			{
				//获取日志信息
				objLogFile=new FileInfo(sLogFilePath);
				//如果当前文件大小超过了1M
				if(objLogFile.Length>1048576)
				{
					//将文件按日期备份,并重新写文件
					if(File.Exists(sBackupFilePath))
					{
						sBackupFilePath = GetRootPath() + @"Log\ExceptionLog" 
							+ System.DateTime.Now.ToString("yyyy-MM-ddHHmmss") + ".txt";
					}
					objLogFile.MoveTo(sBackupFilePath);
					//日志文件大于1M时, 重新写
					oSW=File.CreateText(sLogFilePath);
				}
				else
				{
					//追加
					oSW=File.AppendText(sLogFilePath);
				}
			}
			//写日志.
			oSW.Write(sLogInfo);
			// Closing flushes the writer and releases the file, so the next request can append or
			// roll it over.
			oSW.Close();
		}

		/// <summary>
		/// 判断是否合法的数据库类型
		/// </summary>
		/// <returns>bool</returns>
		public bool IsLegalDbmsType()
		{
			string sPath = string.Empty; 
			int nDbmsType = 0;

			DataSet oDs = null;
				
			// A licensed type of 0 accepts any database without reading the file. Otherwise the
			// raw DbmsType from DataSource.xml must equal it. Unlike GetDataSource, a 0 is not
			// mapped to 1 here, and parse failures propagate to the caller.
			if(0 != TORRETOVersionInfo.LegalDbmsType)
			{

				sPath = this.ResourcePath + "TORRETO\\DataSource.xml";

				oDs = new DataSet("DataSource");
				oDs.ReadXml(sPath);

				nDbmsType    = int.Parse(oDs.Tables["DataBaseConnect"].Rows[0]["DbmsType"].ToString());

				if(TORRETOVersionInfo.LegalDbmsType != nDbmsType) 
				{
					return false;
				}
			}

			return true;
		}
	}
}
