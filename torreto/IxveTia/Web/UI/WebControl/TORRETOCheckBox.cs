/*
 * Extends the ASP.NET CheckBox with the same load-time rule as the button. From the hosting
 * TORRETOPage's open type and its own InputType, it may disable itself in OnLoad. It also exposes
 * its checked state as a string Value of "1" or "0", and SetFocus asks the page to focus the box
 * while ignoring any failure.
 */
using System; 
using System.ComponentModel;

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// TORRETOCheckBox
	/// </summary>
	public class TORRETOCheckBox : System.Web.UI.WebControls.CheckBox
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
				// This is null until the box is on a page, because casting a null Page yields
				// null.
				get			{return (TORRETOPage)this.Page;	}
			}
		#endregion
		#region 属性声明
			/// <summary>
			/// 输入类型
			/// </summary>
			/// <returns>返回输入类型（新增、修改、复制、查看）</returns>
			[Description("输入类型")]
			public torreto.IxveTia.Data.enumInputType InputType
			{
				get			{return _InputType;											}
				set			{_InputType = value;										}
			}
			/// <summary>
			/// 当前值，1表示选中，0或空表示没选中
			/// </summary>
			/// <returns>当前值，1表示选中，0或空表示没选中</returns>
			[Description("当前值，1表示选中，0或空表示没选中")]
			public string Value
			{
				get			
				{
					if (this.Checked)
					{
						return "1";
					}
					else
					{
						return "0";
					}
				}
				// Only null, empty and "0" uncheck the box; any other text, such as "false" or
				// "2", checks it. Reading Value always gives "1" or "0", so setting "" and reading
				// it back returns "0".
				set			{Checked = (value == null || value == "0" || value == string.Empty) ? false : true;	}
			}
		#endregion
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOCheckBox() : base()
			{
				// This is only a default class; a CssClass set in markup replaces it.
				base.CssClass = "CheckBox";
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
		#endregion
		#region 功能函数
			/// <summary>
			/// 处理控件使用权
			/// </summary>
			private void DisableInput()
			{
				// ParentPage casts Page to TORRETOPage, so placing this box on any other page
				// type throws in OnLoad.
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
					// A missing open type ends up as "view", where only InputType Other stays
					// enabled. For example, "READ " becomes "read" and then "view". Nothing here
					// ever sets Enabled back to true.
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
							// In add mode, boxes limited to edit and/or copy are disabled; every
							// other InputType keeps its current state.
							if (this.InputType == torreto.IxveTia.Data.enumInputType.OnlyEdit
								|| this.InputType == torreto.IxveTia.Data.enumInputType.OnlyCopy
								|| this.InputType == torreto.IxveTia.Data.enumInputType.EditCopy)
							{
								Enabled = false;
							}
							break;
						//修改型
						case "edit":
							// In edit mode, boxes limited to add and/or copy are disabled.
							if (this.InputType == torreto.IxveTia.Data.enumInputType.OnlyAdd
								|| this.InputType == torreto.IxveTia.Data.enumInputType.OnlyCopy
								|| this.InputType == torreto.IxveTia.Data.enumInputType.AddCopy)
							{
								Enabled = false;
							}
							break;
						//复制型
						case "copy":
							// In copy mode, boxes limited to add and/or edit are disabled.
							if (this.InputType == torreto.IxveTia.Data.enumInputType.OnlyAdd
								|| this.InputType == torreto.IxveTia.Data.enumInputType.OnlyEdit
								|| this.InputType == torreto.IxveTia.Data.enumInputType.AddEdit)
							{
								Enabled = false;
							}
							break;
						//不可修改型
						case "view":
							// In view mode, only InputType Other stays enabled.
							if (this._InputType != torreto.IxveTia.Data.enumInputType.Other)
							{
								Enabled = false;
							}
							break;
						//不可修改型
						case "list":
							if (this._InputType != torreto.IxveTia.Data.enumInputType.Other)
							{
								Enabled = false;
							}
							break;
						// Any unknown open type disables the box.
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
				// If focusing fails, including a failed cast in ParentPage, the exception is
				// swallowed and nothing happens.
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
