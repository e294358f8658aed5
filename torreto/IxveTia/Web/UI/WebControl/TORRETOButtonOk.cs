/*
 * A confirm button whose onclick first runs the page's client CheckMustInput and cancels the click
 * when that returns false. Otherwise it posts back, first disabling itself and locking the screen
 * when IsAutoClickDisable is true. InputType is not set, so DisableInput judges it by the enum's
 * default value.
 */
using System; 

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 确认按钮
	/// </summary>
	public class TORRETOButtonOk : TORRETOButton
	{
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonOk() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = true;
				base.Text = "确认";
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
				
				// 处理确认按钮事件
				base.Attributes.Remove("onclick");

				// 指定确认按钮事件
				if (IsAutoClickDisable)
				{
					sOnClick = "javascript:if (!CheckMustInput()) {return false;} else {this.disabled = true;if (typeof(LockScreenToWait) == 'function') LockScreenToWait();" + base.Page.GetPostBackEventReference(this) + "}";
				}
				else
				{
					sOnClick = "javascript:if (!CheckMustInput()) {return false;} else {" + base.Page.GetPostBackEventReference(this) + "}";
				}
				base.Attributes.Add("onclick", sOnClick);
			}
		#endregion
	}
}
