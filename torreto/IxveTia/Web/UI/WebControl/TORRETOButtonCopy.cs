/*
 * A copy button. Outside a formal version, it asks TORRETODemoLimit whether the current page may
 * take this data action, and if refused it shows the reason and returns. Otherwise it passes open
 * type "copy", the SQL filter and query string and the selected grid row index as page parameters,
 * then raises Click.
 */
using System; 

using torreto.IxveTia.VersionControl;

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 复制按钮
	/// </summary>
	public class TORRETOButtonCopy : TORRETOButton
	{
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonCopy() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = true;
				base.InputType = torreto.IxveTia.Data.enumInputType.Other;
				base.Text = "复制";
			}
	#endregion
		#region 事件处理
			/// <summary>
			/// OnClick 处理
			/// </summary>
			protected override void OnClick(System.EventArgs e)
			{
				// 处理非正式版
				if (!TORRETOVersionInfo.IsFormal)
				{
					bool bDemoAllowed = false;
					string sPageName = string.Empty;

					TORRETODemoLimit oDemoLimit = null;
					oDemoLimit = new TORRETODemoLimit(ParentPage.ConnectString, ParentPage.ConnectType, ParentPage.DbmsType);

					// 获取页面名称
					sPageName = ParentPage.GetPageName();
						
					// 调用检查是否允许数据操作
					bDemoAllowed = oDemoLimit.GetDemoLimit(sPageName);
					if (!bDemoAllowed)
					{
						ParentPage.MessageBox(oDemoLimit.LastError);
						// base.OnClick comes last here, so a refusal means Click handlers never
						// run. This differs from the add button, which raises Click before its
						// check.
						IsContinueExecute = false;

						return;
					}
				}
				
				// 赋值打开类型				
				ParentPage.SetParam("asOpenType", "copy");

				// 传参数Sql到查看页面
				ParentPage.SetParam("asSql", ParentPage.SQLFilter);
				ParentPage.SetParam("asSqlQuery", ParentPage.SQLQueryStr);
				try
				{
					ParentPage.SetParam("asCurrentIndex", ParentPage.DataGridOfPage.SelectedIndex.ToString());
				}
				catch
				{
				}
				
				// 调用基类初始化方法
				base.OnClick(e);
			}
		#endregion
	}
}
