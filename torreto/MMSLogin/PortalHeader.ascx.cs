/*
 * Header user control holding a single label whose text is exposed as Title. Page_Load is wired
 * but empty, so the label shows whatever the markup or the hosting code sets.
 */
using System;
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
	///		PortalHeader 的摘要说明。
	/// </summary>
	public class PortalHeader : TORRETOUserControl
	{
		protected System.Web.UI.WebControls.Label lb_Title;

		#region Web Form Designer generated code
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnInit(EventArgs e)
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

		#region 属性

		/// <summary>
		/// Nothing is stored in this class; the label's text is the only copy. A host such as
		/// PortalNewGoodsList sets it from its own OnPreRender.
		/// </summary>
		public string Title
		{
			set {lb_Title.Text = value;}
			get {return lb_Title.Text;}
		}
		#endregion
	}
}
