/*
 * A data-maintenance button that keeps the base behaviour; InputType Other leaves it enabled in
 * view and list modes.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 数据设置按钮
	/// </summary>
	public class TORRETOButtonDataSet : TORRETOButton
	{
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonDataSet() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = true;
				base.InputType = torreto.IxveTia.Data.enumInputType.Other;
				base.Text = "数据维护";
			}
		#endregion
	}
}
