/*
 * A view button that, before raising Click, passes open type "view", the page's SQL filter and
 * query string, and the selected grid row index as page parameters. If the index cannot be read,
 * that one parameter is quietly left out.
 */
using System; 

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 查看按钮
	/// </summary>
	public class TORRETOButtonView : TORRETOButton
	{
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonView() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = true;
				base.InputType = torreto.IxveTia.Data.enumInputType.Other;
				base.Text = "查看";
			}
		#endregion
		#region 事件处理
			/// <summary>
			/// OnClick 处理
			/// </summary>
			protected override void OnClick(System.EventArgs e)
			{
				// 赋值打开类型				
				ParentPage.SetParam("asOpenType", "view");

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
