/*
 * Portal box listing the newest goods. Load fetches a table through CLoginOperate using the
 * hosting page's connection settings and builds an HTML string of up to ten ID-and-name lines.
 * OnPreRender then sets the header title and copies that string into divList.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web.UI;

namespace torreto.MMSLogin
{
	/// <summary>
	///		PortalNewGoodsList 的摘要说明。
	/// </summary>
	public class PortalNewGoodsList : TORRETOUserControl
	{
        /// <summary>
        /// This field is filled in Page_Load and read in OnPreRender. It stays empty if the fetch
        /// fails, so the box then renders with only its header.
        /// </summary>
        private string divInnertext = string.Empty;
		protected System.Web.UI.HtmlControls.HtmlGenericControl divList;
		protected System.Web.UI.HtmlControls.HtmlTable Table1;
		protected PortalHeader PortalHeader1;
	
	

		#region Web Form Designer generated code
		private void Page_Load(object sender, System.EventArgs e)
		{
			DataTable dtGoods = null;
			// The cast throws if the control sits on a page that does not derive from TORRETOPage.
			TORRETOPage page = (TORRETOPage)this.Page;
			CLoginOperate LoginOperate = new CLoginOperate(page.ConnectString, page.ConnectType, page.DbmsType);

			//最新的十个款式: 款号与名称(按存储的HTML编码)
			if(!LoginOperate.GetNewGoodsList(ref dtGoods))
			{
				// The error is only stored in LastError, not displayed here.
				LastError = LoginOperate.LastError;
				return;
			}
			// The loop stops at ten rows even if more come back: 15 rows give ten lines of
			// "szID&nbsp;szName<br>". Values are appended as they are, with no encoding here.
			for(int i = 0; i < dtGoods.Rows.Count && i < 10; i++)
			{
				divInnertext += dtGoods.Rows[i]["szID"].ToString() + "&nbsp;" + dtGoods.Rows[i]["szName"].ToString() + "<br>";
			}
		}

		protected override void OnInit(System.EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 重载方法

		protected override void OnPreRender(System.EventArgs e)
		{
			this.PortalHeader1.Title = "最新款式";
			//注意:总是先设置PortalHeader1.Title然后再设置divList.InnerHtml，这是因为不知道什么原因
			//如果先设置divList.InnerHtml则PortalHeader1.Title设置不起作用，所以目前的处理方法是
			//先设置PortalHeader1.Title然后再设置divList.InnerHtml
			this.divList.InnerHtml = this.divInnertext;
 
			base.OnPreRender (e);
		}
		#endregion
	}
}
