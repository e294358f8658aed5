/*
 * Radio button with the RadioButton CSS class that exposes its checked state as a "1"/"0" string
 * through Value. During Load, DisableInput compares the hosting page's OpenType with InputType and
 * may disable the button, so InputType must be set before Load.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using torreto.IxveTia.Data;

	public class TORRETORadioButton : System.Web.UI.WebControls.RadioButton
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

		/// <summary>
		/// Maps Checked to "1" or "0". The setter checks the button only for exactly "1"; any other
		/// value, including null, "true" or "0", unchecks it.
		/// </summary>
		public string Value
		{
			get{
				if(this.Checked)
				{
					return "1";
				}
				else
				{
					return "0";
				}
			}
			set{
				this.Checked = (value=="1");
			}
		}//公共属性Value结束

		#endregion

		#region 构造

		public TORRETORadioButton()
		{
			this.CssClass = "RadioButton";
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
		/// Can only clear Enabled, never set it. An empty or missing open type and 'read' both mean
		/// view; ' ADD ' normalises to 'add' and disables an OnlyEdit, OnlyCopy or EditCopy button.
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

			if(enumInputType.NotInput == InputType)
			{
				this.Enabled = false;
				return;
			}

			// Open types outside the listed cases, such as a blank string after trimming, fall to
			// default and disable the button.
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
		/// Swallows every exception from the focus request, including a failed cast to TORRETOPage.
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
