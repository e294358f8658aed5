/*
 * Shows the users currently online in a numbered grid. On the first request only, Page_Load copies
 * the title label into the page title and calls DataGridBind. DataGridBind gets an
 * OnlineUserControl for the page's DbmsType and binds the table it returns. Row binding then
 * overwrites the first cell of each data row with a sequence number.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using torreto.IxveTia;
using torreto.IxveTia.VersionControl;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.TORRETOMain
{
	/// <summary>
	/// OnlineUserList 的摘要说明。
	/// </summary>
	public class OnlineUserList :TORRETOListPage
	{
		protected TORRETOLabelTitle TORRETOLabelTitle1;
        protected TORRETOButtonExit TORRETOButtonExit1;
        protected TORRETODataGrid dg_OnlineUserList;

		
		private void Page_Load(object sender, System.EventArgs e)
		{

			if(!this.IsPostBack) //判断是否是第一次被捕叫     
			{
				
				this.PageTitle = this.TORRETOLabelTitle1.Text;
				this.DataGridBind();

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
            this.dg_OnlineUserList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_OnlineUserList_ItemDataBound);
            this.IsNeedRightControl = true;
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		
		/// <summary>
		/// Overrides the list page's bind method. There is no filter, so every call reloads the
		/// whole online-user table and rebinds the grid.
		/// </summary>
		public override void DataGridBind()
		{
			DataTable dtOnlineUser=null;
			OnlineUserControl ouc=OnlineUserControl.getInstance(this.DbmsType);//得到指定数据库的实例，这里主要为了兼容不同的数据库

			dtOnlineUser=ouc.GetOnlineUserList();

			this.dg_OnlineUserList.DataSource = dtOnlineUser;
			this.dg_OnlineUserList.DataBind();
		}


		//----------序号------------------
		private void dg_OnlineUserList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//DataGrid的itemIndex是从0开始的				
			if(e.Item.ItemIndex==-1)return;

			// Data rows have zero-based indexes, so the row at index 2 shows "3". Header and
			// footer rows report -1 and are skipped just above.
			e.Item.Cells[0].Text=(e.Item.ItemIndex+1).ToString();

		}

	}
}
