/*
 * Extends the ASP.NET Button so that, on each load, it may disable itself based on the hosting
 * page's open type and its own InputType. Before rendering, it sets its cursor style and, when
 * IsAutoClickDisable is on, a client click script that disables it and posts back. The page is
 * reached through ParentPage and must be a TORRETOPage. Derived buttons set Text, InputType and
 * IsAutoClickDisable in their constructors, and many replace the onclick attribute in their own
 * OnPreRender after calling this one. Because ASP.NET runs OnLoad before OnPreRender, the enabled
 * state is settled before any script is written.
 */
using System; 
using System.ComponentModel;

using torreto.IxveTia.VersionControl;

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 按钮
	/// </summary>
	public class TORRETOButton : System.Web.UI.WebControls.Button
	{
		#region 处理输入属性
			/// <summary>
			/// 输入类型
			/// </summary>
			private torreto.IxveTia.Data.enumInputType _InputType;

			/// <summary>
			/// 当前的WTCPage
			/// </summary>
			[Browsable(false)]
			protected TORRETOPage ParentPage
			{
				// This is null while the control is not yet on a page, because casting a null Page
				// yields null.
				get			{return (TORRETOPage)this.Page;	}
			}
		#endregion
		#region 属性声明
			/// <summary>
			/// 鼠标指针
			/// </summary>
			/// <returns>返回鼠标指针</returns>
			[Category("Mouse"),Description("鼠标指针")]
			public torreto.IxveTia.Data.enumPageCursors CursorType
			{
				get			{return _CursorType;}
				set			{_CursorType = value;}
			}
			/// <summary>
			/// 输入类型
			/// </summary>
			/// <returns>返回输入类型（新增、修改、复制、查看）</returns>
			[Description("输入类型")]
			public torreto.IxveTia.Data.enumInputType InputType
			{
				// If InputType is never set, it keeps the enum's default value, and DisableInput
				// tests that value like any other.
				get			{return _InputType;											}
				set			{_InputType = value;											}
			}
			/// <summary>
			/// 是否在客户端点击按钮后自动修改为不可用状态
			/// </summary>
			/// <returns>返回客户端点击按钮后自动修改为不可用状态</returns>
			[Description("是否在客户端点击按钮后自动修改为不可用状态")]
			public bool IsAutoClickDisable
			{
				get			{return _IsAutoClickDisable;								}
				set			{_IsAutoClickDisable = value;								}
			}
			/// <summary>
			/// 执行祖先的事件后是否继续执行子类的事件
			/// </summary>
			/// <returns>返回执行祖先的事件后是否继续执行子类的事件</returns>
			[Description("执行祖先的事件后是否继续执行子类的事件")]
			public bool IsContinueExecute
			{
				// The add and copy buttons set this to false when their demo check refuses the
				// action.
				get			{return _IsContinueExecute;								}
				set			{_IsContinueExecute = value;								}
			}
		#endregion
		#region 变量声明
			/// <summary>
			/// 鼠标指针
			/// </summary>
			private torreto.IxveTia.Data.enumPageCursors _CursorType = torreto.IxveTia.Data.enumPageCursors.Hand;

			/// <summary>
			/// 客户端点击按钮后自动修改为不可用状态
			/// </summary>
			private bool _IsAutoClickDisable = false;

			/// <summary>
			/// 执行祖先的事件后是否继续执行子类的事件
			/// </summary>
			private bool _IsContinueExecute = true;
		#endregion
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOButton() : base()
			{
				// This is only a default: properties from markup are applied after construction
				// and replace it.
				base.CssClass = "Button";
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

				// 处理控件是否可用
				DisableInput();
			}
			/// <summary>
			/// OnPreRender 处理
			/// </summary>
			protected override void OnPreRender(System.EventArgs e)
			{
				// 调用基类初始化方法
				base.OnPreRender(e);
				
				// 处理客户端点击按钮后自动修改为不可用状态
				if (_IsAutoClickDisable)
				{
					// The script disables the button in the browser and calls LockScreenToWait
					// only if the page defines that function. It then posts back through
					// GetPostBackEventReference, so the server still raises this button's Click.
					base.Attributes.Add("onclick",  "javascript:this.disabled = true;if (typeof(LockScreenToWait) == 'function') LockScreenToWait();" + base.Page.GetPostBackEventReference(this));
				}

				// 调整鼠标指针
				base.Style["CURSOR"] = TypeDescriptor.GetConverter(_CursorType).ConvertToString(_CursorType);
			}
		#endregion
		#region 功能函数
			/// <summary>
			/// 处理控件使用权
			/// </summary>
			private void DisableInput()
			{
				// ParentPage casts Page to TORRETOPage, so this control can only be placed on a
				// TORRETOPage; on another page the cast throws.
				string sOpenType = ParentPage.OpenType;

				// 检查打开类型是否合法
				if (sOpenType == null || string.Empty == sOpenType)
				{
					//没有指定打开类型
					sOpenType = "read";
				}
				else
				{
					//有指定打开类型
					sOpenType = sOpenType.ToLower().Trim();
				}
				//处理打开类型
				if ("read" == sOpenType)
				{
					// A missing open type becomes "read", and "read" then maps to "view". So a
					// page with no OpenType disables every control whose InputType is not Other.
					// For example, " Edit " is lowered and trimmed to "edit". Note that
					// DisableInput only ever sets Enabled to false and never sets it back to true.
					sOpenType = "view";
				}

				// 处理控件使用权
				if (torreto.IxveTia.Data.enumInputType.NotInput == InputType)
				{
					//不可输入的控件
					Enabled = false;
				}
				else
				{
					//可输入的控件
					switch(sOpenType)
					{
						//增加型
						case "add":
							// In add mode, only controls limited to edit and/or copy are disabled.
							// OnlyAdd, AddEdit, AddCopy, Other and any other value keep their
							// current Enabled state.
							if (this.InputType == torreto.IxveTia.Data.enumInputType.OnlyEdit
								|| this.InputType == torreto.IxveTia.Data.enumInputType.OnlyCopy
								|| this.InputType == torreto.IxveTia.Data.enumInputType.EditCopy)
							{
								Enabled = false;
							}
							break;
						//修改型
						case "edit":
							// In edit mode, controls limited to add and/or copy are disabled.
							if (this.InputType == torreto.IxveTia.Data.enumInputType.OnlyAdd
								|| this.InputType == torreto.IxveTia.Data.enumInputType.OnlyCopy
								|| this.InputType == torreto.IxveTia.Data.enumInputType.AddCopy)
							{
								Enabled = false;
							}
							break;
						//复制型
						case "copy":
							// In copy mode, controls limited to add and/or edit are disabled.
							if (this.InputType == torreto.IxveTia.Data.enumInputType.OnlyAdd
								|| this.InputType == torreto.IxveTia.Data.enumInputType.OnlyEdit
								|| this.InputType == torreto.IxveTia.Data.enumInputType.AddEdit)
							{
								Enabled = false;
							}
							break;
						//不可修改型
						case "view":
							// In view mode, every InputType except Other is disabled. This reads
							// the field directly, which holds the same value as the InputType
							// property.
							if (this._InputType != torreto.IxveTia.Data.enumInputType.Other)
							{
								Enabled = false;
							}
							break;
						//不可修改型
						case "list":
							// List mode follows the same rule as view.
							if (this._InputType != torreto.IxveTia.Data.enumInputType.Other)
							{
								Enabled = false;
							}
							break;
						// Any unrecognised open type, for example "delete", disables the control
						// whatever its InputType.
						default:
							Enabled = false;
							break;
					}
				}
			}

			/// <summary>
			/// 设置焦点在本控件上
			/// </summary>
			public void SetFocus()
			{
				// Any exception from the page's SetFocus, including a failed cast in ParentPage,
				// is swallowed, so a failed focus request is silent.
				try
				{
					//指定焦点
					ParentPage.SetFocus(this);
				}
				catch
				{
				}
			}
		#endregion
	}
}
