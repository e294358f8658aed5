/*
 * A quick-query cancel button whose onclick calls the client CancelQuery in place of the base
 * script. The script does not return false, so the button still submits the form afterwards.
 */
using System; 

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 快速查询取消按钮
	/// </summary>
	public class TORRETOButtonQueryCancel : TORRETOButton
	{
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonQueryCancel() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = false;
				base.InputType = torreto.IxveTia.Data.enumInputType.Other;
				base.Text = "取消";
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
				
				// 处理快速查询取消按钮事件
				base.Attributes.Remove("onclick");

				// 指定快速查询取消按钮事件
				sOnClick = "javascript:CancelQuery();";
				base.Attributes.Add("onclick", sOnClick);
			}
		#endregion
	}
}
