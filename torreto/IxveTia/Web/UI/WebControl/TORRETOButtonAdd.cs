/*
 * A new-record button. Its Click handlers run first; then, outside a formal version,
 * TORRETODemoLimit checks whether the current page may add data and stops with a message if not.
 * Otherwise it works out a target page, passes open type "add", the page's SQL filter and query
 * string and the selected grid row index as page parameters, and transfers there.
 */
using System; 

using torreto.IxveTia.VersionControl;

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 新增按钮
	/// </summary>
	public class TORRETOButtonAdd : TORRETOButton
	{
		#region 属性声明
			/// <summary>
			/// 点击新增按钮时要转到的页面
			/// </summary>
			/// <returns>返回点击新增按钮时要转到的页面</returns>
			[System.ComponentModel.Description("点击新增按钮时要转到的页面")]
			public string TransferPage
			{
				get			{return _sTransferPage;										}
				set			{_sTransferPage = value;									}
			}
		#endregion
		#region 变量声明
			/// <summary>
			/// 点击新增按钮时要转到的页面
			/// </summary>
			private string _sTransferPage = String.Empty;
		#endregion
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonAdd() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = true;
				base.InputType = torreto.IxveTia.Data.enumInputType.Other;
				base.Text = "新增";
			}
		#endregion
		#region 事件处理
			/// <summary>
			/// OnClick 处理
			/// </summary>
			protected override void OnClick(System.EventArgs e)
			{
				// 调用基类初始化方法
				base.OnClick(e);

				// 处理非正式版
				if (!TORRETOVersionInfo.IsFormal)
				{
					bool bDemoAllowed = false;
					string sPageName = string.Empty;

					TORRETODemoLimit oDemoLimit = null;
					// The check uses the page's own connection settings and is keyed by the
					// current page name.
					oDemoLimit = new TORRETODemoLimit(ParentPage.ConnectString, ParentPage.ConnectType, ParentPage.DbmsType);

					// 获取页面名称
					sPageName = ParentPage.GetPageName();
						
					// 调用检查是否允许数据操作
					bDemoAllowed = oDemoLimit.GetDemoLimit(sPageName);
					if (!bDemoAllowed)
					{
						ParentPage.MessageBox(oDemoLimit.LastError);
						// Returning here skips setting all parameters and the transfer.
						IsContinueExecute = false;

						return;
					}
				}
				
				// 处理点击时要转到的页面
				if (_sTransferPage == null || string.Empty == _sTransferPage)
				{
					string sTransferPage = string.Empty;

					// 根据列表页面指向修改页面
					sTransferPage = ParentPage.GetPageName();
					sTransferPage = sTransferPage.ToLower();
					// With no TransferPage set, the target is the current page name lowered, with
					// every "list" replaced by "edit". For example, "OrderList.aspx" becomes
					// "orderedit.aspx". The result is kept in the field for the rest of this
					// request.
					_sTransferPage = sTransferPage.Replace("list", "edit");
				}

				// 赋值打开类型				
				ParentPage.SetParam("asOpenType", "add");

				// 传参数Sql到查看页面
				ParentPage.SetParam("asSql", ParentPage.SQLFilter);
				ParentPage.SetParam("asSqlQuery", ParentPage.SQLQueryStr);
				try
				{
					// If reading the selected index throws, for example when the page has no grid,
					// the error is ignored and asCurrentIndex is simply not set.
					ParentPage.SetParam("asCurrentIndex", ParentPage.DataGridOfPage.SelectedIndex.ToString());
				}
				catch
				{
				}

				// 跳转窗体
				ParentPage.Transfer(_sTransferPage);
			}
		#endregion
	}
}
