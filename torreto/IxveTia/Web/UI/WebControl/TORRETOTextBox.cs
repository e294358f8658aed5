/*
 * Extends the standard text box with server-side settings that become client-side behaviour: the
 * data type, pattern, bounds and length turn into HTML attributes in OnPreRender, and Render adds
 * focus, blur and key scripts, reformats Text by data type, sizes the box and may write a
 * must-input script and a help button after it. During Load the page's open type and InputType
 * decide whether the box is disabled, and Render then turns a disabled box into an enabled
 * read-only one. An optional Code value travels through a hidden field named from ClientID and is
 * read back on postback. Most extra settings survive postbacks through a nine-slot view-state
 * array.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using torreto.IxveTia.Data;
    using System.ComponentModel;

    public class TORRETOTextBox : System.Web.UI.WebControls.TextBox
    {

        #region 私有变量
        /// <summary>
        /// Checked by DisableInput against the page's open type; saved in slot 1 of the view-state
        /// array.
        /// </summary>
        private torreto.IxveTia.Data.enumInputType _InputType;
        /// <summary>
        /// Set through DataType, whose setter may also fill _RegularExpress and turn on the help
        /// button; it drives alignment, the DataType attribute and text formatting.
        /// </summary>
        private torreto.IxveTia.Data.enumTextBoxDataType _DataType;
        /// <summary>
        /// When true, Render writes an AddMustInput script call for this control after the input.
        /// </summary>
        private bool _isNeed = false;
        /// <summary>
        /// When true, Render narrows the box by 18 units and writes a help button after it.
        /// </summary>
        private bool _isAddButton = false;
        private string _OnButtonClick;
        private string _RegularExpress;
        /// <summary>
        /// MinData and MaxData live only in these fields and are not part of the array written by
        /// SaveViewState.
        /// </summary>
        private string _MinData;
        private string _MaxData;
        private bool _isSetTextToToolTip = false;
        /// <summary>
        /// When true, Code round-trips through a hidden field between OnPreRender and the next
        /// OnLoad.
        /// </summary>
        private bool _isSetCode = false;
        #endregion

        #region 私有属性

        /// <summary>
        /// DisableInput, SetFocus and the Code read in OnLoad all go through this cast, which
        /// throws when the box sits on any other page type.
        /// </summary>
        [Browsable(false)]
        protected new TORRETOPage ParentPage
        {
            get { return (TORRETOPage)base.Page; }
        }
        #endregion

        #region 公共属性

        [Description("输入类型")]
        public enumInputType InputType
        {
            get { return _InputType; }
            set { _InputType = value; }
        }//公共属性InputType结束

        [Description("数据类型")]
        public enumTextBoxDataType DataType
        {
            get { return _DataType; }


            // Only Email, Date and DateTime have side effects; switching to another type later
            // leaves an earlier pattern, help button and click script in place.
            set
            {
                _DataType = value;

                string sButtonClick;
                switch (value)
                {
                    case torreto.IxveTia.Data.enumTextBoxDataType.Email:
                        // Sets the field directly, so RegularExpress reports this pattern and
                        // OnPreRender writes it as the RegularExpress attribute.
                        _RegularExpress = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
                        break;
                    case torreto.IxveTia.Data.enumTextBoxDataType.Date:
                    case torreto.IxveTia.Data.enumTextBoxDataType.DateTime:
                        this.IsAddButton = true;
                        // The script strips the '_HelpButton' suffix from the clicked button's id
                        // to get the text box id, which matches the id Render gives the button.
                        sButtonClick = "Jscript:var sID ;sID = event.srcElement.id; sID = sID.substring(0,sID.lastIndexOf('_HelpButton'));DateSelect(sID);";
                        // Replaces the click script only when it does not already contain this
                        // one; any other handler set earlier is replaced, and a handler assigned
                        // after DataType replaces this script.
                        if (this.OnButtonClick.IndexOf(sButtonClick) < 0)
                        {
                            this.OnButtonClick = sButtonClick;
                        }
                        break;
                    default:
                        break;
                }
            }
        }//公共属性DataType结束

        [Description("是否必须输入内容")]
        public bool IsMustInput
        {
            get { return _isNeed; }
            set { _isNeed = value; }
        }//公共属性IsMustInput结束

        [Description("是否需要附加帮助按钮")]
        public bool IsAddButton
        {
            get { return _isAddButton; }
            set { _isAddButton = value; }
        }

        [Description("用户单击附加按钮后所作的工作(客户端)")]
        public string OnButtonClick
        {
            // Never returns null, so Render can call IndexOf and EndsWith on it directly.
            get
            {
                if (_OnButtonClick == null)
                {
                    return "";
                }
                return _OnButtonClick;
            }
            set { _OnButtonClick = value; }
        }

        public string RegularExpress
        {
            // Null reads as empty and surrounding whitespace is trimmed, so a blank pattern adds
            // no attribute in OnPreRender.
            get
            {
                if (_RegularExpress == null)
                {
                    return "";
                }
                return _RegularExpress.Trim();
            }
            set { _RegularExpress = value; }
        }

        [Description("设置允许输入的最小值")]
        public string MinValue
        {
            get
            {
                if (_MinData == null)
                {
                    return "";
                }
                return _MinData;
            }
            set { _MinData = value; }
        }//公共属性MinValue结束

        [Description("设置允许输入的最大值")]
        public string MaxValue
        {
            get
            {
                if (_MaxData == null)
                {
                    return "";
                }
                return _MaxData;
            }
            set { _MaxData = value; }
        }//公共属性MaxValue结束

        [Description("是否将Text赋值给ToolTip")]
        public bool IsSetTextToToolTip
        {
            get { return _isSetTextToToolTip; }
            set { _isSetTextToToolTip = value; }
        }//公共属性IsSetTextToToolTip结束

        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            // Each assignment clears COLOR before adding black for read-only or blue for editable,
            // so only one colour is set; a box whose ReadOnly was never assigned gets neither.
            set
            {
                base.ReadOnly = value;
                this.Style.Remove("COLOR");
                if (value)
                {
                    this.Style.Add("COLOR", "black");
                }
                else
                {
                    this.Style.Add("COLOR", "blue");
                }
            }
        }


        [Description("用于需要编码的和名称多种数据的时候")]
        [Browsable(false)]
        public string Code
        {
            // Kept in ViewState, so it survives postbacks; a missing entry reads as an empty
            // string.
            get
            {
                object _val = null;

                _val = ViewState["Code"];
                if (_val == null)
                {
                    return string.Empty;
                }
                else
                {
                    return _val.ToString();
                }
            }
            set
            {
                ViewState["Code"] = value;
            }
        }
        [Description("是否需要设置编码信息")]
        public bool IsSetCode
        {
            get { return _isSetCode; }
            set { _isSetCode = value; }
        }//公共属性IsSetCode结束

        public string Value
        {
            // Returns the stored value only when the box shows TORRETOAppInfo.NoRightTextBoxPrompt
            // and is read-only; in every other case the visible Text is the value.
            get
            {
                if (this.Text == TORRETOAppInfo.NoRightTextBoxPrompt && this.ReadOnly)
                {
                    object _val = null;
                    _val = ViewState["__" + this.ID + "_Value"];
                    if (_val == null)
                    {
                        return string.Empty;
                    }
                    return _val.ToString();
                }
                return this.Text;
            }
            set
            {
                // Stores under a key built from ID, so for ID 'txtName' the key is
                // '__txtName_Value'; Text is left unchanged.
                ViewState["__" + this.ID + "_Value"] = value;
                return;
            }
        }
        private bool _isNeedRightControl = false;
        public bool IsNeedRightControl
        {
            get
            {
                return _isNeedRightControl;
            }
            set
            {
                _isNeedRightControl = value;
            }
        }
        #endregion

        #region 构造

        public TORRETOTextBox()
        {
            this.CssClass = "TextBox";
        }

        #endregion

        #region 加载事件

        /// <summary>
        /// SetAlign and DisableInput read DataType and InputType, so those must be set before Load,
        /// for example from markup.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetAlign();
            SetNeed();

            DisableInput();

            // Reads the hidden field registered in OnPreRender of the previous request, so
            // whatever it holds when the form is posted replaces Code; the name must match the one
            // registered below.
            if (_isSetCode && base.Page.IsPostBack)
            {
                Code = ParentPage.GetInputValue("__" + this.ClientID + "_State");
            }
        }
        #endregion

        #region 预显示事件

        /// <summary>
        /// Runs base.OnPreRender first, so PreRender handlers attached to this control run.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // 設定檢核條件
            this.Attributes["DataType"] = System.ComponentModel.TypeDescriptor.GetConverter(this._DataType).ConvertToString(this._DataType);
            // Attributes are added only for non-empty values, so client script finds no
            // RegularExpress, MinValue or MaxValue attribute when they are unset.
            if (this.RegularExpress.Length > 0)
            {
                this.Attributes["RegularExpress"] = this.RegularExpress;
            }
            if (this.MinValue != "")
            {
                this.Attributes["MinValue"] = this.MinValue;
            }
            if (this.MaxValue != "")
            {
                this.Attributes["MaxValue"] = this.MaxValue;
            }
            // 展示系統預設長度
            if (this.MaxLength != 0)
            {
                // Only a non-zero MaxLength is copied; the Http and Email limits that Render sets
                // come after this step.
                this.Attributes["maxLength"] = this.MaxLength.ToString();
            }

            if (_isSetCode)
            {
                // Registers the hidden field that OnLoad reads on the next postback and mirrors
                // Code into a Code attribute on the input.
                Page.RegisterHiddenField("__" + this.ClientID + "_State", Code);
                Attributes["Code"] = Code;
            }
        }
        #endregion

        #region 显示事件

        /// <summary>
        /// Builds the client events, reformats Text, sizes and renders the box, then may append the
        /// must-input script and the help button, whose position uses the Width computed here.
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            string AddButton = "", sButtonID = "", sButtonClick = "";

            string onFocus = "TORRETOTextBoxFocus();";

            if (this._DataType == enumTextBoxDataType.Percent)
            {
                onFocus += "TORRETOTextBoxPercentFocus();";
            }
            // ClientEventAdd appends to any handler already set in markup instead of replacing it.
            this.ClientEventAdd("onfocus", onFocus);
            this.ClientEventAdd("onblur", "TORRETOTextBoxRegularCheck(this);");
            this.ClientEventAdd("onkeydown", "TORRETOTextBoxKeyDown('" + this.ClientID + "');");

            // 在顯示前將外觀有改變
            if (!this.Enabled)
            {
                // A disabled box is shown as an enabled read-only one, which unlike a disabled
                // input is still posted with the form; the ReadOnly setter colours it black and
                // the help button is dropped.
                this.Enabled = true;
                this.ReadOnly = true;
                this.IsAddButton = false;
            }

            //设置悬浮的显示文本为Text的值
            if (_isSetTextToToolTip)
            {
                // Copies the current Text into the tooltip now, and the browser keeps the title in
                // step with the value on change, keyup and mouseover.
                ToolTip = Text;
                Attributes["isSetTextToToolTip"] = "1";
                ClientEventAdd("onchange", "this.title=this.value;");
                ClientEventAdd("onkeyup", "this.title=this.value;");
                ClientEventAdd("onmouseover", "this.title=this.value;");
            }
            string sWidth, sHeight, sChildWidth;
            // 展示
            switch (DataType)
            {
                case enumTextBoxDataType.Http:
                    // These limits overwrite any MaxLength set earlier.
                    MaxLength = 100;
                    ClientEventAdd("ondblclick", "var sValue = this.value; if((sValue == null) || (sValue == '')) return; if(sValue.toLowerCase().indexOf('http://') != 0) sValue = 'http://' + sValue;window.open(sValue,'_blank')");
                    Style["cursor"] = "hand";
                    Style["TEXT-DECORATION"] = "underline";
                    break;
                case enumTextBoxDataType.Email:
                    MaxLength = 50;
                    ClientEventAdd("ondblclick", "var sValue = this.value; if ((sValue == null) || (sValue == '')) return; if(sValue.toLowerCase().indexOf('mailto:') != 0) sValue = 'mailto:' + sValue;window.open(sValue,'_blank')");
                    Style["cursor"] = "hand";
                    Style["TEXT-DECORATION"] = "underline";
                    break;
                case enumTextBoxDataType.Date:
                    try
                    {
                        // Text that DateTime.Parse accepts is rewritten as year-month-day;
                        // unparsable text stays as typed because the exception is swallowed.
                        Text = DateTime.Parse(Text).ToString("yyyy-MM-dd");
                    }
                    catch { }
                    break;
                case enumTextBoxDataType.Integer:
                    try
                    {
                        // Math.Round with no mode rounds halves to even, so '2.5' shows as 2 and
                        // '3.5' as 4; Double.Parse uses the current culture and failures leave
                        // Text unchanged.
                        Text = Math.Round(Double.Parse(this.Text), 0).ToString();
                    }
                    catch { }
                    break;
                case enumTextBoxDataType.Numeric:
                    try
                    {
                        // Each numeric type uses its own format string from TORRETOAppInfo, with
                        // the same rule that a parse failure leaves Text unchanged.
                        Text = Double.Parse(this.Text).ToString(TORRETOAppInfo.NumericFormat);
                    }
                    catch { }
                    break;
                case enumTextBoxDataType.Decimal:
                    try
                    {
                        Text = Double.Parse(this.Text).ToString(TORRETOAppInfo.DecimalFormat);
                    }
                    catch { }
                    break;
                case enumTextBoxDataType.IntQuantity:
                    try
                    {
                        Text = Double.Parse(this.Text).ToString(TORRETOAppInfo.IntQuantityFormat);
                    }
                    catch { }
                    break;
                case enumTextBoxDataType.Quantity:
                    try
                    {
                        Text = Double.Parse(this.Text).ToString(TORRETOAppInfo.QuantityFormat);
                    }
                    catch { }
                    break;
                case enumTextBoxDataType.Price:
                    try
                    {
                        Text = Double.Parse(this.Text).ToString(TORRETOAppInfo.PriceFormat);
                    }
                    catch { }
                    break;
                case enumTextBoxDataType.Money:
                    try
                    {
                        Text = Double.Parse(this.Text).ToString(TORRETOAppInfo.MoneyFormat);
                    }
                    catch { }
                    break;
                case enumTextBoxDataType.Exchange:
                    try
                    {
                        Text = Double.Parse(this.Text).ToString(TORRETOAppInfo.ExchangeFormat);
                    }
                    catch { }
                    break;
            }

            // 顯示間隔
			if (0 >= this.Width.Value)
			{
				// An unset Width has Value 0 and gets a default of 145; Unit.Parse of a bare
				// number gives pixels.
				sWidth = "145";
				this.Width = Unit.Parse(sWidth);
			}
			if (0 >= this.Height.Value)
			{
				// An unset Height likewise defaults to 18 pixels.
				sHeight = "18";
				this.Height = Unit.Parse(sHeight);
			}
			if (this.IsAddButton)
			{
				// Leaves room for the help button: a 145 box becomes 127. The result is parsed as
				// pixels whatever unit Width had, so 100% becomes 82 pixels.
				sChildWidth = (this.Width.Value - 18).ToString();
				this.Width = Unit.Parse(sChildWidth);
			}

            base.Render(writer);
            if (_isNeed)
            {
                // Written after the input, so the element with this ClientID is already in the
                // page when the script runs.
                writer.Write("<script>AddMustInput('" + this.ClientID + "')</script>");
            }

            if (!IsAddButton)
            {
                return;
            }
            // Date and DateTime get the DateHelpButton class, every other type OtherHelpButton.
            if (this.DataType == torreto.IxveTia.Data.enumTextBoxDataType.DateTime || this.DataType == torreto.IxveTia.Data.enumTextBoxDataType.Date)
            {
                sButtonID = "DateHelpButton";
            }
            else
            {
                sButtonID = "OtherHelpButton";
            }

            // The id is ClientID + '_HelpButton', the suffix the date click script removes to find
            // this box.
            AddButton = "<INPUT class=\"" + sButtonID + "\" id = \"" + this.ClientID + "_HelpButton\" type=\"button\" value=\"\"";


            if (!this.OnButtonClick.EndsWith(";"))
            {
                // After this step OnButtonClick is at least ';', so the onclick attribute below is
                // always written.
                this.OnButtonClick += ";";
            }

            if (_isSetTextToToolTip)
            {
                string sTextClick = "document.all('" + this.ClientID + "').title = document.all('" + this.ClientID + "').value;";
                // The IndexOf check stops repeated renders from appending the same title script
                // twice.
                if (this.OnButtonClick.IndexOf(sTextClick) < 0)
                {
                    this.OnButtonClick += sTextClick;
                }
            }

            sButtonClick = this.OnButtonClick;
            if (sButtonClick != "")
            {
                AddButton += " onclick =\"" + sButtonClick + "\"";
            }

            AddButton += " style=\"Z-INDEX: 1000";
			string adLeft, adTop;
            // The button is positioned absolutely only when LEFT is set; TOP is copied as it
            // stands.
            adLeft = this.Style["LEFT"];
            adTop = this.Style["TOP"];
            if (adLeft != null && adLeft.Length > 0)
            {
                // Drops the last two characters, expecting a unit such as 'px'; a LEFT with no
                // unit, such as '10', leaves an empty string and Double.Parse throws.
                double iLeft = Double.Parse(adLeft.Substring(0, adLeft.Length - 2));

                if (this.Width.Value > 0)
                {
                    // Places the button just past the box: LEFT '100px' with Width 127 gives
                    // '227px'.
                    iLeft = iLeft + this.Width.Value;
                }
                else
                {
                    // Reached when Width is not positive, for example after narrowing a box 18
                    // units wide or less.
                    iLeft = iLeft + 145;
                }
                adLeft = iLeft.ToString() + "px";

                AddButton = AddButton + ";POSITION: absolute; TOP: " + adTop + ";LEFT: " + adLeft;
            }

            AddButton = AddButton + ";\" />";
            writer.Write(AddButton);

        }
        #endregion

        #region viewState

        /// <summary>
        /// Reads the nine-slot array from SaveViewState; each index must match the one used there,
        /// a null slot keeps the field's current value and a null savedState changes nothing.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            if (savedState != null)
            {
                object[] allStates = (object[])savedState;

                if (allStates[0] != null)
                    base.LoadViewState(allStates[0]);

                if (allStates[1] != null)
                    _InputType = (enumInputType)allStates[1];

                if (allStates[2] != null)
                    _DataType = (enumTextBoxDataType)allStates[2];

                if (allStates[3] != null)
                    _isNeed = (bool)allStates[3];

                if (allStates[4] != null)
                    _isAddButton = (bool)allStates[4];

                if (allStates[5] != null)
                    _OnButtonClick = (string)allStates[5];

                if (allStates[6] != null)
                    _RegularExpress = (string)allStates[6];

                if (allStates[7] != null)
                    _isSetTextToToolTip = (bool)allStates[7];

                if (allStates[8] != null)
                    _isSetCode = (bool)allStates[8];
            }
        }

        protected override object SaveViewState()
        {
            object baseState = base.SaveViewState();
            // Slot 0 holds the base state and slots 1 to 8 the extra settings; MinValue, MaxValue
            // and IsNeedRightControl are not saved.
            object[] allStates = new object[9];

            allStates[0] = baseState;
            allStates[1] = _InputType;
            allStates[2] = _DataType;
            allStates[3] = _isNeed;
            allStates[4] = _isAddButton;
            allStates[5] = _OnButtonClick;
            allStates[6] = _RegularExpress;
            allStates[7] = _isSetTextToToolTip;
            allStates[8] = _isSetCode;
            return allStates;
        }
        #endregion

        /// <summary>
        /// Appends to an existing handler rather than replacing it: existing 'alert(1)' plus
        /// 'foo();' gives 'Jscript:alert(1);foo();'. With no existing handler the result is
        /// 'Jscript:' plus the script, ending in ';'.
        /// </summary>
        protected void ClientEventAdd(string asEvent, string asScript)
        {
            string sTmp = this.Attributes[asEvent];
            string sOutPut;
            if (sTmp == null || sTmp == "")
            {
                sOutPut = "Jscript:" + asScript;
            }
            else
            {
                if (sTmp.IndexOf("Jscript:") < 0)
                {
                    sTmp = "Jscript:" + sTmp;
                }

                if (!sTmp.EndsWith(";"))
                {
                    sTmp += ";";
                }

                sOutPut = sTmp + asScript;
            }

            if (!sOutPut.EndsWith(";"))
            {
                sOutPut += ";";
            }
            this.Attributes[asEvent] = sOutPut;
            return;
        }

		#region 设定对齐
		/// <summary>
		/// Text-like types align left; every other type, including the numeric formats, aligns
		/// right.
		/// </summary>
		private void SetAlign()
		{
			switch (DataType)
			{
				case enumTextBoxDataType.String:
				case enumTextBoxDataType.Date:
				case enumTextBoxDataType.DateTime:
				case enumTextBoxDataType.Email:
				case enumTextBoxDataType.Http:
					Style["text-align"] = "left";
					break;
				default :
					Style["text-align"] = "right";
					break;
			}
		}
		#endregion

		#region 设定必输
		private void SetNeed()
		{
		}
		#endregion

		#region DisableInput
		/// <summary>
		/// Only ever sets Enabled to false, so a box disabled in markup stays disabled. Missing,
		/// empty and 'read' open types count as view; ' Edit ' becomes 'edit', and with InputType
		/// AddCopy the box is disabled. Whitespace alone trims to an empty string and falls to
		/// default, which disables it.
		/// </summary>
		private void DisableInput()
		{
			string sOpenType = ParentPage.OpenType;
			if (sOpenType == null || string.Empty == sOpenType)
			{//默认为查看
				sOpenType = "read";
			}
			else
			{
				sOpenType = sOpenType.ToLower().Trim();
			}

			if ("read" == sOpenType)
			{//兼容
				sOpenType = "view";
			}

			// NotInput disables the box in every open type, before the switch is consulted.
			if (enumInputType.NotInput == InputType)
			{
				this.Enabled = false;
				return;
			}

			switch (sOpenType)
			{
				case "add":
					if (InputType == enumInputType.OnlyEdit || InputType == enumInputType.OnlyCopy || InputType == enumInputType.EditCopy)
					{
						this.Enabled = false;
					}
					break;
				case "edit":
					if (InputType == enumInputType.OnlyAdd || InputType == enumInputType.OnlyCopy || InputType == enumInputType.AddCopy)
					{
						this.Enabled = false;
					}
					break;
				case "copy":
					if (InputType == enumInputType.OnlyAdd || InputType == enumInputType.OnlyEdit || InputType == enumInputType.AddEdit)
					{
						this.Enabled = false;
					}
					break;
				case "view":
					// In view and list modes only Other stays editable.
					if (_InputType != enumInputType.Other)
					{
						this.Enabled = false;
					}
					break;
				case "list":
					if (_InputType != enumInputType.Other)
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
		/// Any exception from ParentPage.SetFocus, including the cast in ParentPage, is ignored.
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
