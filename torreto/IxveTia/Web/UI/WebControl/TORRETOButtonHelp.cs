/*
 * A help button with no behaviour of its own. Clicking it disables the button and posts back,
 * because IsAutoClickDisable is true.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 帮助按钮
	/// </summary>
	public class TORRETOButtonHelp : TORRETOButton
	{
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonHelp() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = true;
				base.InputType = torreto.IxveTia.Data.enumInputType.Other;
				base.Text = "帮助";
			}
		#endregion
	}
}
