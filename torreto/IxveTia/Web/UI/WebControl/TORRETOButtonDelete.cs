/*
 * A delete button whose client onclick replaces the base script. Outside a formal version, the
 * script only shows an alert that deletion is not allowed and cancels the click. Otherwise it asks
 * the page's IsDelete for confirmation, passing the grid's ID when the page has a grid, and posts
 * back only on confirmation. When IsAutoClickDisable is true, it disables itself and locks the
 * screen first.
 */
using System; 

using torreto.IxveTia.VersionControl;

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 删除按钮
	/// </summary>
	public class TORRETOButtonDelete : TORRETOButton
	{
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonDelete() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = true;
				base.InputType = torreto.IxveTia.Data.enumInputType.Other;
				base.Text = "删除";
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
				
				// 处理删除按钮事件
				base.Attributes.Remove("onclick");

				// 处理非正式版
				if (!TORRETOVersionInfo.IsFormal)
				{
					// Returning false stops the button's own submit, so no postback reaches the
					// server.
					sOnClick = "javascript:alert('演示版不允许删除数据');return false;";
				}
				else
				{
					// 指定删除按钮事件
					if (IsAutoClickDisable)
					{
						if (base.ParentPage.DataGridOfPage == null)
						{
							sOnClick = "javascript:if (!IsDelete('真的要删除所选择的记录吗?')) {return false;} else {this.disabled = true;if (typeof(LockScreenToWait) == 'function') LockScreenToWait();" + base.Page.GetPostBackEventReference(this) + "}";
						}
						else
						{
							// The four scripts differ only in whether IsDelete receives the grid
							// ID and whether the button disables itself before posting back.
							sOnClick = "javascript:if (!IsDelete('真的要删除所选择的记录吗?', '" + base.ParentPage.DataGridOfPage.ID + "')) {return false;} else {this.disabled = true;if (typeof(LockScreenToWait) == 'function') LockScreenToWait();" + base.Page.GetPostBackEventReference(this) + "}";
						}
					}
					else
					{
						if (base.ParentPage.DataGridOfPage == null)
						{
							sOnClick = "javascript:if (!IsDelete('真的要删除所选择的记录吗?')) {return false;} else {" + base.Page.GetPostBackEventReference(this) + "}";
						}
						else
						{
							sOnClick = "javascript:if (!IsDelete('真的要删除所选择的记录吗?', '" + base.ParentPage.DataGridOfPage.ID + "')) {return false;} else {" + base.Page.GetPostBackEventReference(this) + "}";
						}
					}
				}

				// 指定删除按钮事件
				base.Attributes.Add("onclick", sOnClick);
			}
		#endregion
	}
}
