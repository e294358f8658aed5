/*
 * Radio button list with the RadioButtonList CSS class that reads and writes its selection as an
 * item value string through Value. During Load, DisableInput compares the hosting page's OpenType
 * with InputType and may disable the whole list, so InputType must be set before Load.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using torreto.IxveTia.Data;
	
	public class TORRETORadioButtonList : System.Web.UI.WebControls.RadioButtonList
	{
		#region 私有变量
		private enumInputType _InputType;
		#endregion

		#region 私有属性
		[Browsable(false)]
		protected new TORRETOPage ParentPage
		{
			get{ return (TORRETOPage)base.Page;}
		}
		#endregion

		#region 公共属性

		[Description("输入类型")]
		public enumInputType InputType
		{
			get{return _InputType;}
			set{_InputType = value;}
		}//公共属性InputType结束
		
		public string Value
		{
			get{
				// Returns the selected item's value, or an empty string when nothing is selected
				// (SelectedIndex is -1).
				if(this.SelectedIndex>=0)
				{
					return this.SelectedItem.Value;
				}
				else
				{
					return "";
				}
			}
			set{
				string svalue = string.Empty;
				// Null or empty input returns early and leaves the current selection as it is; it
				// does not clear it.
				if(value == null)
				{
					return;
				}
				if(value.Length <= 0)
				{
					return;
				}
				svalue = value.ToString();
				// Selects the first item whose value equals the input exactly, case included; with
				// no match the previous selection stays.
				for(int i=0;i<this.Items.Count;i++)
				{
					if(this.Items[i].Value == svalue)
					{
						this.SelectedIndex = i;
						break;
					}
				}
			}
		}//公共属性Value结束
		#endregion

		#region 构造

		public TORRETORadioButtonList()
		{
			this.CssClass = "RadioButtonList";
		}

		#endregion

		#region 加载事件

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			DisableInput();
		}
		#endregion

		#region DisableInput
		/// <summary>
		/// Can only clear Enabled. Missing, empty and 'read' open types count as view, where only
		/// Other stays enabled; unknown open types disable the list.
		/// </summary>
		private void DisableInput()
		{
			string sOpenType = ParentPage.OpenType;
			if(sOpenType == null || string.Empty == sOpenType)
			{//默认为查看
				sOpenType = "read";
			}
			else
			{
				sOpenType = sOpenType.ToLower().Trim();
			}

			if("read" == sOpenType)
			{//兼容
				sOpenType = "view";
			}

			// NotInput disables the list before the open type is looked at.
			if(enumInputType.NotInput == InputType)
			{
				this.Enabled = false;
				return;
			}

			switch(sOpenType)
			{
				case "add":
					if(InputType == enumInputType.OnlyEdit || InputType == enumInputType.OnlyCopy || InputType == enumInputType.EditCopy)
					{
						this.Enabled = false;
					}
					break;
				case "edit":
					if(InputType == enumInputType.OnlyAdd || InputType == enumInputType.OnlyCopy || InputType == enumInputType.AddCopy)
					{
						this.Enabled = false;
					}
					break;
				case "copy":
					if(InputType == enumInputType.OnlyAdd || InputType == enumInputType.OnlyEdit || InputType == enumInputType.AddEdit)
					{
						this.Enabled = false;
					}
					break;
				case "view":
					if(_InputType != enumInputType.Other)
					{
						this.Enabled = false;
					}
					break;
				case "list":
					if(_InputType != enumInputType.Other)
					{
						this.Enabled = false;
					}
					break;
				default:
					this.Enabled = false;
					break;
			}
		}
		#endregion

		/// <summary>
		/// Any exception from ParentPage.SetFocus is caught and ignored.
		/// </summary>
		public void SetFocus()
		{
			try
			{
				ParentPage.SetFocus(this);
			}
			catch{}
		}
	}
}
