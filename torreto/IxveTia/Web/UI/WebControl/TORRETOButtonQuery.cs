/*
 * A query button whose onclick replaces the base script. With IsAutoClickDisable false, as set
 * here, it calls the client DoQuery and cancels the click when DoQuery returns a falsy value;
 * otherwise the button submits as usual. When turned on, it disables the button, locks the screen,
 * runs DoQuery and posts back whatever DoQuery returns.
 */
using System; 

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 查询按钮
	/// </summary>
	public class TORRETOButtonQuery : TORRETOButton
	{
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonQuery() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = false;
				base.InputType = torreto.IxveTia.Data.enumInputType.Other;
				base.Text = "查询";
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
				
				// 处理查询按钮事件
				base.Attributes.Remove("onclick");

				// 指定查询按钮事件
				if (IsAutoClickDisable)
				{
					sOnClick = "javascript:this.disabled = true;if (typeof(LockScreenToWait) == 'function') LockScreenToWait();DoQuery();" + base.Page.GetPostBackEventReference(this);
				}
				else
				{
					sOnClick = "javascript:if (!DoQuery()) {return false};";
				}
				base.Attributes.Add("onclick", sOnClick);
			}
		#endregion
	}
}
