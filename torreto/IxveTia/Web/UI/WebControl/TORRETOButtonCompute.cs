/*
 * A compute button that sets the page parameters before raising Click: open type "edit", the
 * page's SQL filter and query string, and the selected grid row index. Click handlers can
 * therefore already read them. A failure reading the selected index is ignored and leaves that
 * parameter unset.
 */
using System; 

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 计算按钮
	/// </summary>
	public class TORRETOButtonCompute : TORRETOButton
	{
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonCompute() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = true;
				base.InputType = torreto.IxveTia.Data.enumInputType.Other;
				base.Text = "计算";
			}
		#endregion
		#region 事件处理
			/// <summary>
			/// OnClick 处理
			/// </summary>
			protected override void OnClick(System.EventArgs e)
			{
				// 赋值打开类型				
				ParentPage.SetParam("asOpenType", "edit");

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
