/*
 * A print button whose server click raises Click and then prints the page's grid under the page
 * title, if the page has a grid. With IsAutoClickDisable true, as set here, onclick disables the
 * button and posts back to reach that code. If it is turned off, onclick calls the client Print()
 * and returns false, so no postback happens.
 */
using System; 

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 打印按钮
	/// </summary>
	public class TORRETOButtonPrint : TORRETOButton
	{
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonPrint() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = true;
				base.InputType = torreto.IxveTia.Data.enumInputType.Other;
				base.Text = "打印";
			}
		#endregion
		#region 事件处理
			/// <summary>
			/// OnPreRender 处理
			/// </summary>
			protected override void OnPreRender(System.EventArgs e)
			{
				string sOnClick = string.Empty;

				// 调用基类初始化方法
				base.OnPreRender(e);
				
				// 处理打印按钮事件
				base.Attributes.Remove("onclick");

				// 指定打印按钮事件
				if (IsAutoClickDisable)
				{
					sOnClick = "javascript:this.disabled = true;if (typeof(LockScreenToWait) == 'function') LockScreenToWait();" + base.Page.GetPostBackEventReference(this);
				}
				else
				{
					sOnClick = "javascript:Print(); return false;";
				}
				base.Attributes.Add("onclick", sOnClick);
			}
			/// <summary>
			/// OnClick 处理
			/// </summary>
			protected override void OnClick(System.EventArgs e)
			{
				// 调用基类初始化方法
				base.OnClick(e);

				// 打印网格
				if (ParentPage.DataGridOfPage != null)
				{
					ParentPage.DataGridOfPage.Print(ParentPage.PageTitle);
				}
			}
		#endregion
	}
}
