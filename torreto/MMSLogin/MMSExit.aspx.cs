/*
 * Removes the current operator from the online-user list and closes the form. Any exception from
 * the removal is swallowed, so CloseWebForm still runs.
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
	public class MMSExit : torreto.IxveTia.Web.UI.TORRETOPage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{	
			try
			{	
			    OnlineUserControl poOnlineUserControl; 
			    poOnlineUserControl = OnlineUserControl.getInstance(DbmsType);
			    poOnlineUserControl.RemoveCurrentOnlineUser();
		    }
		    catch				
		    {			        
		    }
            	
			// Reached whether or not the removal succeeded, so the window closes either way.
			CloseWebForm();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
