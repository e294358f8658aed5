/*
 * A back button that reads the page's BackPage on each load. Without a back page, it relabels
 * itself "退出" and its click closes the form. With one, the click passes the back page's open type
 * and the current SQL filter and query string as parameters, then transfers there.
 */
using System; 

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 返回按钮
	/// </summary>
	public class TORRETOButtonBack : TORRETOButton
	{
		#region 变量声明
			/// <summary>
			/// 页面
			/// </summary>
			private string _sBackPage = String.Empty;
		#endregion
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButtonBack() : base()
			{
				base.CssClass = "Button";
				base.IsAutoClickDisable = true;
				base.InputType = torreto.IxveTia.Data.enumInputType.Other;
				base.Text = "返回";
			}
		#endregion
		#region 事件处理
			/// <summary>
			/// OnLoad 处理
			/// </summary>
			protected override void OnLoad(System.EventArgs e)
			{
				// 调用基类初始化方法
				base.OnLoad(e);

				// 获取要返回页面
				_sBackPage = ParentPage.BackPage;

				// 处理没有指定返回页面，则直接关闭窗体
				if (_sBackPage == null || String.Empty == _sBackPage)
				{
					// _sBackPage is a plain field and is not kept between requests, so it is
					// refilled on every load. OnClick depends on that, and ASP.NET raises postback
					// events after Load.
					base.CssClass = "Button";
					base.Text = "退出";
				}
			}
			/// <summary>
			/// OnClick 处理
			/// </summary>
			protected override void OnClick(System.EventArgs e)
			{
				// 调用基类初始化方法
				base.OnClick(e);

				// 处理指定返回页面
				if (_sBackPage != null && String.Empty != _sBackPage)
				{
					//赋值打开类型					
					ParentPage.SetParam("asOpenType", ParentPage.BackPageOpenType);

					// 传参数Sql到查看页面
					ParentPage.SetParam("asSql", ParentPage.SQLFilter);
					ParentPage.SetParam("asSqlQuery", ParentPage.SQLQueryStr);

					// 跳转窗体
					ParentPage.Transfer(_sBackPage);
				}
				else
				{
					//关闭窗体
					ParentPage.CloseWebForm();
				}
			}
		#endregion
	}
}
