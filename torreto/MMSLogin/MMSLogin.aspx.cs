/*
 * Runs the login screen. On the first request it clears the session, pre-fills the user ID from a
 * demo default or a cookie, and renames the Access data file when needed. The OK button checks the
 * database type, the password and the operator's employee and department record. It then stores
 * the operator in session, registers the online user, saves the user-ID cookie and transfers to
 * MMSMain.aspx. A failed step shows a message and returns before the later steps run.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web.UI.WebControl;
using torreto.IxveTia.VersionControl;

namespace torreto.MMSLogin
{
	public class MMSLogin : torreto.IxveTia.Web.UI.TORRETOPage
	{
        //Cookies 信息
		private string CookieNameForMMS = "VENDOR-MMS-SYSTEM-COOKIE-SOFT" ;
			
		protected TORRETOButtonOk TORRETOButtonOk1;
		protected TORRETOLabel lb_UserID;
		protected TORRETOLabel lb_Password;
		protected TORRETOTextBox tb_UserID;
		protected TORRETOTextBoxPassword tb_Password;
		protected TORRETOButtonExit TORRETOButtonExit1;

		private CLoginOperate LoginOperate;
        protected TORRETOLabel TORRETOLabel1;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // A new CLoginOperate is built on every request, including the OK-click postback that
            // uses this field. Page_Load runs before the click handler, so the field is set in
            // time.
            LoginOperate = new CLoginOperate(ConnectString,ConnectType,DbmsType); 
            
            if( !IsPostBack )
            {                                                 
                // 清空Session变量值
                this.Page.Session.Clear();

                if( TORRETOVersionInfo.IsFormal == false)
                {
                    tb_UserID.Text = "Admin";                    

                    tb_Password.SetFocus();
                }                                                               

                // The cookie's userid overrides the Admin default set just above. Both null checks
                // are needed because either the cookie or its userid value may be missing.
                if( null != Request.Cookies[CookieNameForMMS] && null != Request.Cookies[CookieNameForMMS].Values["userid"] )  
                {
                    string strUserID;           	
                    strUserID = Request.Cookies[CookieNameForMMS].Values["userid"].ToString();
                    tb_UserID.Text = strUserID; 
                    tb_Password.SetFocus() ;	
                }
                else
                {                	
                	tb_UserID.SetFocus() ;	
                }				
				
				ModifyAccessDBName();
            }			
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.TORRETOButtonOk1.Click += new System.EventHandler(this.TORRETOButtonOk1_Click);
			IsNeedRightControl = false;
			IsNeedRightMenu = false;
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
		{
			
			bool   bl_Result;
			string strEmployeeID = string.Empty;
			string strEmployeeName = string.Empty;
			string strDeptID = string.Empty;
			string strDeptName = string.Empty;
			string strLoginID;
			string strPassword;
									
			// 判断使用的数据库管理系统与所购买软件支持的数据库管理系统是否一致
			if(!IsLegalDbmsType()	)
			{
				MessageBox("当前使用的数据库管理系统与所购买的软件允许使用的数据库管理系统不符，请更改当前使用的数据库管理系统或购买该软件的适合版本");
				return;
			}
			   
            strLoginID  = tb_UserID.Text;
            strPassword = tb_Password.Text;            
 
			// A failed check leaves the session untouched and moves focus back to the password
			// box.
			bl_Result = LoginOperate.CheckPassport(strLoginID,strPassword);
			if( !bl_Result )
			{
                tb_Password.SetFocus();				
				MessageBox(LoginOperate.LastError);
				return;
			}
			
			// 获取操作员的所属部门和员工ID
			bl_Result = LoginOperate.GetOperatorEmpDept(strLoginID,ref strEmployeeID,ref strEmployeeName,ref strDeptID,ref strDeptName);
			if( !bl_Result )
			{
				MessageBox(LoginOperate.LastError);
				return;	
			}			
			
			// Session is filled only after both lookups succeed, and before SetLoginUser is
			// called.
			this.Page.Session["LoginID"] 		= strLoginID;
			this.Page.Session["EmployeeID"]		= strEmployeeID;
			this.Page.Session["EmployeeName"]	= strEmployeeName;
			this.Page.Session["DepartmentID"]	= strDeptID;
			this.Page.Session["DepartmentName"]	= strDeptName;
						       
            OnlineUserControl poOnlineUserControl; 
			poOnlineUserControl = OnlineUserControl.getInstance(DbmsType);
			bl_Result = poOnlineUserControl.SetLoginUser();
			if( !bl_Result )
			{
				MessageBox(poOnlineUserControl.LastError);
				return;
			}
				
			// 存储Cookies中的信息
			HttpCookie ckUserInfo = new HttpCookie(CookieNameForMMS);			
			ckUserInfo.Values["userid"] = strLoginID;						              	
			// The cookie holds only the login ID, for seven days, and Page_Load reads it to
			// pre-fill the user box on the next visit.
			ckUserInfo.Expires = System.DateTime.Now.AddDays(7); //将Cookie的存储期限定为7天
			Response.Cookies.Add(ckUserInfo);
			
			// 转到系统主页面
			Transfer("MMSMain.aspx");		
        }

		/// <summary>
		/// For Access deployments, moves Data\mms.dat under the root path to Data\mmsdata.dat.
		/// Nothing happens when mmsdata.dat already exists or mms.dat is missing, so first-page
		/// loads after the move change nothing.
		/// </summary>
		private void ModifyAccessDBName()
		{		
			FileInfo oFileInfo = null;
		    String strOldDBPath = string.Empty;
		    String strNewDBPath = string.Empty;
		    
		    if( DbmsType==enumDbmsType.Access)
        	{
				// 获取原数据库文件的物理路径       
				strOldDBPath = GetRootPath()+"Data\\mms.dat";
    			// 修改为新的数据库文件的物理路径    			
    			strNewDBPath = GetRootPath()+"Data\\mmsdata.dat";
        	    if( !System.IO.File.Exists(strNewDBPath) )
        	    {
        	        if( !System.IO.File.Exists(strOldDBPath) )
        	            return;
        	        
            		oFileInfo = new FileInfo(strOldDBPath);	  
            		oFileInfo.MoveTo(strNewDBPath);      	    
        	    }
        	}
		}	

	}
}
