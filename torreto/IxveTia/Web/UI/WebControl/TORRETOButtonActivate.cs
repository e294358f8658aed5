/*
 * An activate button that replaces the base click script. It first asks for confirmation through
 * the page's client IsDelete function with an activation prompt, and posts back only if the user
 * confirms. When IsAutoClickDisable is true, it also disables itself and locks the screen before
 * posting back.
 */
using System; 

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 激活按钮
	/// </summary>
	public class TORRETOButtonActivate : TORRETOButton
	{
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonActivate() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = true;
				// InputType Other keeps this button enabled in view and list modes too.
				base.InputType = torreto.IxveTia.Data.enumInputType.Other;
				base.Text = "激活";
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
				
				// 处理激活按钮事件
				base.Attributes.Remove("onclick");

				// 指定激活按钮事件
				if (IsAutoClickDisable)
				{
					sOnClick = "javascript:if (!IsDelete('真的要激活所选择的记录吗?')) {return false;} else {this.disabled = true;if (typeof(LockScreenToWait) == 'function') LockScreenToWait();" + base.Page.GetPostBackEventReference(this) + "}";
				}
				else
				{
					sOnClick = "javascript:if (!IsDelete('真的要激活所选择的记录吗?')) {return false;} else {" + base.Page.GetPostBackEventReference(this) + "}";
				}
				base.Attributes.Add("onclick", sOnClick);
			}
		#endregion
	}
}
