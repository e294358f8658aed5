/*
 * A CheckBoxList that applies the same open-type rule as the button and check box on each load. It
 * disables the whole list when its InputType does not allow the hosting page's current open type.
 * It only ever sets Enabled to false. The page must derive from TORRETOPage, or the cast in
 * ParentPage throws during load.
 */
using System; 
using System.ComponentModel;

using torreto.IxveTia.Data;

namespace torreto.IxveTia.Web.UI.WebControl
{
	/// <summary>
	/// 复选按钮列表
	/// </summary>
	public class TORRETOCheckBoxList : System.Web.UI.WebControls.CheckBoxList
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
		#endregion
		#region 构造函数
			/// <summary>
			/// 构造函数
			/// </summary>
			public TORRETOCheckBoxList() : base()
			{
				// This is only a default; markup can replace it.
				base.CssClass = "CheckBoxList";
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
					// No open type means "read", which is treated as "view". For example, " Copy "
					// is normalised to "copy".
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
							// In add mode, lists limited to edit and/or copy are disabled; the
							// rest keep their current state.
							if (this.InputType == torreto.IxveTia.Data.enumInputType.OnlyEdit
								|| this.InputType == torreto.IxveTia.Data.enumInputType.OnlyCopy
								|| this.InputType == torreto.IxveTia.Data.enumInputType.EditCopy)
							{
								Enabled = false;
							}
							break;
						//修改型
						case "edit":
							// In edit mode, lists limited to add and/or copy are disabled.
							if (this.InputType == torreto.IxveTia.Data.enumInputType.OnlyAdd
								|| this.InputType == torreto.IxveTia.Data.enumInputType.OnlyCopy
								|| this.InputType == torreto.IxveTia.Data.enumInputType.AddCopy)
							{
								Enabled = false;
							}
							break;
						//复制型
						case "copy":
							// In copy mode, lists limited to add and/or edit are disabled.
							if (this.InputType == torreto.IxveTia.Data.enumInputType.OnlyAdd
								|| this.InputType == torreto.IxveTia.Data.enumInputType.OnlyEdit
								|| this.InputType == torreto.IxveTia.Data.enumInputType.AddEdit)
							{
								Enabled = false;
							}
							break;
						//不可修改型
						case "view":
							// In view mode, every InputType except Other disables the list.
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
						default:
							// An unrecognised open type, for example "delete", disables the list.
							Enabled = false;
							break;
					}
				}
			}
		#endregion
	}
}
