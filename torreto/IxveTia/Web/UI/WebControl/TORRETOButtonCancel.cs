/*
 * A cancel button with no script or click logic of its own; InputType is left at its default.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 取消按钮
	/// </summary>
	public class TORRETOButtonCancel : TORRETOButton
	{
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonCancel() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = false;
				base.Text = "取消";
			}
		#endregion
	}
}
