/*
 * An exit button. With IsAutoClickDisable false, as set here, its onclick is window.close(), so
 * the browser closes the window without posting back. If IsAutoClickDisable is turned on, it
 * instead disables itself and posts back, and the server click raises Click and then calls the
 * page's CloseWebForm.
 */
using System; 

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 退出按钮
	/// </summary>
	public class TORRETOButtonExit : TORRETOButton
	{
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonExit() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = false;
				base.InputType = torreto.IxveTia.Data.enumInputType.Other;
				base.Text = "退出";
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
				
				// 处理退出按钮事件
				base.Attributes.Remove("onclick");

				// 指定退出按钮事件
				if (IsAutoClickDisable)
				{
					sOnClick = "javascript:this.disabled = true;if (typeof(LockScreenToWait) == 'function') LockScreenToWait();" + base.Page.GetPostBackEventReference(this);
				}
				else
				{
					sOnClick = "javascript:window.close();";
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

				// 关闭窗体
				ParentPage.CloseWebForm();
			}
		#endregion
	}
}
