/*
 * Shows how many operators are online. On load it asks the OnlineUserControl instance for the
 * current database type for a count. On success the count goes into the hyperlink text followed by
 * the 人 suffix. On failure it sends two scripts to the browser: an alert with the control's
 * LastError, and a call asking the parent window to exit. It then stops.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto.IxveTia;
using torreto.IxveTia.Web.UI.WebControl;
using torreto.IxveTia.VersionControl;

namespace torreto.MMSLogin
{
	public class DesktopInfo : torreto.IxveTia.Web.UI.TORRETOPage
	{
        protected TORRETOLabel lb_OnlineUser;		
		protected TORRETOHyperLink hl_OnlineUserCount;		
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			bool bi_Result=false;
            int iOperatorCount = 0;            

            OnlineUserControl poOnlineUserControl;
            poOnlineUserControl = OnlineUserControl.getInstance(DbmsType);
            
            // The count comes back through the ref argument and the bool reports success, so
            // iOperatorCount is read only when the call returns true.
            bi_Result = poOnlineUserControl.GetOnlineUserCount(ref iOperatorCount);
            if( !bi_Result )
            {					
                CallScriptDirect("error","alert('"+poOnlineUserControl.LastError+"')");
                CallScriptDirect("closeParent","try{javascript:window.parent.ExitWindow()}catch(e){}");
                return;	
            }
              
			hl_OnlineUserCount.Text = iOperatorCount.ToString()+" 人"; 				  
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
            IsNeedRightControl = false;
            IsNeedRightMenu = false;
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
	}
}
