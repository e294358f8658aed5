/*
 * Implements an ASP.NET combo box that renders as a div holding a one-row table: a text input,
 * plus a drop-down arrow image when the control is not read-only, followed by a client script
 * call. The item list travels between requests in hidden fields. OnPreRender writes the selected
 * index and a bracket-tagged item list; LoadPostData reads them back, rebuilds Items through
 * SetXmlData and compares them with the view-state values to decide whether DataChanged fires. The
 * Text, Value, SelectedIndex and SelectedItem setters all route through SetData, which keeps
 * _SelectedIndex, _Text and _Code consistent. OnLoad derives Enabled and read-only state from the
 * page's OpenType and InputType.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using torreto.IxveTia.Data;

namespace torreto.IxveTia.Web.UI.WebControl
{
	[DefaultProperty("Text"),
	DefaultEvent("DataChanged")]
	public class TORRETOComboBox : System.Web.UI.WebControls.WebControl,System.Web.UI.INamingContainer,System.Web.UI.IPostBackDataHandler
	{
		/// <summary>
		/// Casts Page to TORRETOPage, so hosting this control on any other page type throws
		/// InvalidCastException wherever ParentPage is read, including OnLoad and LoadPostData.
		/// </summary>
		[Browsable(false)]
		protected TORRETOPage ParentPage
		{
			get
			{
				return ((TORRETOPage)Page);
			}
		}
		#region 属性
		#region Property IsUseClientData 是否客户端进行刷新数据集，可以记住客户端信息
		bool _isUseClientData=false;
		[Description("是否客户端进行刷新数据集，可以记住客户端信息")]
		public bool IsUseClientData
		{
			get
			{
				return _isUseClientData;
			}
			set
			{
				_isUseClientData=value;
			}
		}
		#endregion
		#region Property isMustInput 是否必须输入
		bool _isNeed=false;
		[Description("是否必须输入")]		
		public bool IsMustInput
		{
			get
			{
				return _isNeed;
			}
			set
			{
				_isNeed=value;
			}
		}
		#endregion
		#region Property InputType 输入类型
		enumInputType _InputType;
		[Description("输入类型")]		
		public enumInputType InputType
		{
			get
			{
				return _InputType;
			}
			set
			{
				_InputType=value;
			}
		}
		#endregion
		#region Property DataMember  数据成员
		string _DataMember;
		[Browsable(false)]      
		public string DataMember
		{
			get
			{
				return _DataMember;
			}
			set
			{
				_DataMember=value;
			}
		}
		#endregion
		#region Property Editable 是否允许用户编辑
		/// <summary>
		/// 是否允许用户编辑
		/// </summary>
		bool _Editable=false;
		[Description("是否允许用户编辑")]		
		public bool Editable
		{
			get
			{				
				return _Editable;
			}
			set
			{
				_Editable=value;
			}
		}
		#endregion
		#region Property DataValueField値字段
		string _DataValueField;		
		[Description("值字段")]
		public string DataValueField
		{
			get
			{
				return _DataValueField;
			}
			set
			{
				_DataValueField=value;
			}
		}
		#endregion
		#region Property DataTextField 顯示字段
		string _DataTextField;		
		[Description("显示字段")]
		public string DataTextField
		{
			get
			{
				return _DataTextField;
			}
			set
			{
				_DataTextField=value;
			}
		}
		#endregion
		#region Property DataTextFormatString 顯示字符串的格式
		string _DataTextFormatString;		
		[Description("显示字符串的格式")]
		public string DataTextFormatString
		{
			get
			{
				return _DataTextFormatString;
			}
			set
			{
				_DataTextFormatString=value;
			}
		}
		#endregion
		#region Property DataSource 數據源信息
		object _DataSource=null;
		[Browsable(false)]
		[Description("数据源信息")]
        public virtual object DataSource
        {
            get 
            {
                return _DataSource;
            }
            set
            {
                // Accepts null, an IListSource or any IEnumerable; a string passes because it is
                // IEnumerable. Any other type throws ArgumentException, using ID as the parameter
                // name.
                if ((value != null) && 
                    !(value is IListSource) && !(value is IEnumerable))
                {
                    throw new ArgumentException("错误的数据源类型",ID);
                }
                else
                {
                    _DataSource = value;
                }
            }
        }
		

		#endregion
		#region Property SelectedItem 已選中的項目
		/// <summary>
		/// 當前選中的項目
		/// </summary>
		[Description("选中的项目"),
		Browsable(false)]
		public System.Web.UI.WebControls.ListItem SelectedItem
		{
			get
			{
				// Resolution order: a valid stored index returns that item; otherwise an editable,
				// writable control with typed text returns a new item whose text and value are
				// both that text; otherwise an empty item. For example, index -1 with Editable
				// true and _Text "abc" yields ("abc","abc"). Null is never returned.
				if ((0<=_SelectedIndex)&&(_SelectedIndex<Items.Count))
					return(_Items[_SelectedIndex]);
				else if (this._Editable&&(!_ReadOnly)&&(0<this._Text.Length))
					return (new System.Web.UI.WebControls.ListItem(_Text,_Text));
				else
					return (new System.Web.UI.WebControls.ListItem("",""));
			}
            set
            {
				// SetData looks the item up by its Value, so a new ListItem with a matching Value
				// selects the existing entry, not the passed object.
				SetData("Item",value);
            }
		}
		#endregion
		#region Property ReadOnly 是否只讀
		/// <summary>
		/// 是否只讀   
		/// </summary>
		bool _ReadOnly=false;
		[Description("是否只读")]
		public bool ReadOnly
		{
			get
			{
				return(_ReadOnly);
			}
			set
			{
				
				_ReadOnly=value;
			}
		}
		#endregion
		#region Property Items 列表集合信息
 
		/// <summary>
		/// 集合
		/// </summary>
		ListItemCollection _Items=new ListItemCollection();
		[Description("列表集合信息"),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ListItemCollection Items
		{
			get
			{
				return(_Items);
			}
		}
		#endregion
		#region Property AutoPostBack 是否進行回發
		/// <summary>
		/// 是否進行回發
		/// </summary>
		bool _AutoPostBack=false;
		[Description("是否进行回发")]
		public bool AutoPostBack
		{
			get
			{
				return(_AutoPostBack);
			}
			set
			{
				_AutoPostBack=value;
			}
		}
		#endregion	
		#region Property Text 文本
		string _Text=string.Empty;
		[Browsable(false)]
		public string Text
		{
			get
			{
				return _Text;
			}
			set
			{
				SetData("Text",value);
			}
		}
		#endregion	
		#region Property Value 値
		string _Code;
		[Browsable(false)]
		public string Value
		{
			get
			{	
				// When read-only, the value comes from _Code, which SetData and view state fill.
				// Otherwise it follows SelectedItem, so free text typed into an editable box
				// becomes the value.
				if (_ReadOnly)
					return this._Code;
				else
					return(this.SelectedItem.Value);			
			}
			set
			{
				
				SetData("Value",value);
			}
		}
		#endregion	
		#region Property MaxLength 允許的最大長度
		int _MaxLength=0;
		[Description("允许的最大长度"),
		DefaultValue(0)]
		public int MaxLength
		{
			get
			{
				return(_MaxLength);
			}
			set
			{
				_MaxLength=value;
			}
		}
		#endregion	      
		#region Property SelectedIndex 選中的索引
		int _SelectedIndex=-1;
		[Browsable(false)]
		public int SelectedIndex
		{
			get
			{
				// Values below -1 or greater than Items.Count are written back as -1 before being
				// returned.
				if ((_SelectedIndex>Items.Count)||(-1>_SelectedIndex))
				{
					_SelectedIndex=-1;
				}
				return(_SelectedIndex);
			}
			set
			{
				SetData("Index",value);
			}
		}
		#endregion
	#endregion

			
		public TORRETOComboBox(): base(HtmlTextWriterTag.Div)
		{	
			// RenderContents sizes the text cell as this width minus 16, so the default 145 gives
			// a 129px input cell.
			Width= new Unit(145);
		}


		#region 公用方法区
		#region Protected 方法区
		/// <summary>
		/// 加脚本
		/// </summary>
		protected string ClientEventAdd(string asEvent,string asScript)
		{
			// Appends script to any existing handler in Attributes, adding a "Jscript:" prefix and
			// semicolons where missing. Example: an existing "a()" plus "b()" becomes
			// "Jscript:a();" and then "Jscript:a();b();". An empty handler with "b()" gives
			// "Jscript:b();". The stored string is also returned.
			string sEvent="";
			string sTmp="";

			// 取已有事件
			sEvent=(string)(Attributes[asEvent]);
			if ((sEvent==null)||(string.Empty==sEvent))
			{
				sTmp="Jscript:"+asScript;
			}
			else
			{
				if (0>sEvent.IndexOf("Jscript:"))
				{
					sEvent="Jscript:"+sEvent;
				}
				if (!sEvent.EndsWith(";"))
				{
					sEvent=sEvent+";";
				}
				sTmp= sEvent+ asScript;
				
			}
			// 是否以分号结尾
			if (!sTmp.EndsWith(";"))
			{
				sTmp=sTmp+";";
			}
			Attributes[asEvent]=sTmp;
			return(sTmp);
		}


		/// <summary>
		/// 页面载入完成
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// Guarantees at least one blank entry after load, so the rendered item list is never
			// empty unless data binding clears Items later.
			if (Items.Count==0)
			{
				System.Web.UI.WebControls.ListItem mObj=new System.Web.UI.WebControls.ListItem("","");
				Items.Add(mObj);
			}
			// 根据系统配置是否支持读写属性
			this.DisableInput();			
		}

		/// <summary>
		/// Maps the page's OpenType against InputType. Null or empty is treated as "read", and
		/// "read" becomes "view". NotInput always disables. "add" disables OnlyEdit, OnlyCopy and
		/// EditCopy; "edit" disables OnlyAdd, OnlyCopy and AddCopy; "copy" disables OnlyAdd,
		/// OnlyEdit and AddEdit; "view" and "list" leave only Other enabled; any other mode
		/// disables. Enabled is only ever set to false here, so a control already disabled stays
		/// disabled. Example: " Edit " trims to "edit", so OnlyAdd disables the control.
		/// </summary>
		protected void DisableInput()
		{
			string sInputType=ParentPage.OpenType;

			if (sInputType==null||String.Empty==sInputType)
			{
				sInputType="read";
			}
			else
			{
				sInputType=sInputType.ToLower().Trim();
			}
			if ("read"==sInputType)
			{
				sInputType="view";
			}
			if (enumInputType.NotInput==InputType)
			{
				Enabled=false;
			}
			else
			{
				switch (sInputType)
				{
					case "add":
						if (InputType==enumInputType.OnlyEdit||
							InputType==enumInputType.OnlyCopy||
							InputType==enumInputType.EditCopy)
						{
							Enabled=false;
						}
						break;
					case "edit":
						if (InputType==enumInputType.OnlyAdd||
							InputType==enumInputType.OnlyCopy||
							InputType==enumInputType.AddCopy)
						{
							Enabled=false;
						}
						break;
					case "copy":
						if (InputType==enumInputType.OnlyAdd||
							InputType==enumInputType.OnlyEdit||
							InputType==enumInputType.AddEdit)
						{
							Enabled=false;
						}
						break;
					case "view":
						if (InputType!=enumInputType.Other)
						{
							Enabled=false;
						}
						break;
					case "list":                        
						if (InputType!=enumInputType.Other)
						{
							Enabled=false;
						}
						break;
					default:
						Enabled=false;
						break;
				}
			}

			// ReadOnly follows Enabled here and again in Render, so a ReadOnly value assigned
			// earlier is overwritten.
			_ReadOnly=!Enabled; //如果不能输入则只读
			return ;				
		}


		/// <summary>
		/// 取数据源
		/// </summary>
		protected IEnumerable GetDataSource(object dataSource,string dataMember)
		{
			// Resolves the source to an enumerable. Null gives null. An IListSource without a list
			// collection gives its list. An IListSource with a list collection whose list is an
			// ITypedList yields the property named by dataMember, or the first property when
			// dataMember is empty, read from row 0. Anything else that is IEnumerable is returned
			// as is; otherwise null.
			IListSource list=null;
			IList ilist=null;
			ITypedList typeList=null;
			PropertyDescriptorCollection propList=null;
			PropertyDescriptor prop=null;
			object val=null;

			if (dataSource==null)
			{	
				return(null);
			}
			list=dataSource as IListSource;
            
			if (list!=null)
			{
				ilist=list.GetList();
				if (!list.ContainsListCollection)
				{
					return(ilist);				
				}
				if (ilist!=null&&ilist is ITypedList)
				{
					typeList=(ITypedList)ilist;
					propList=typeList.GetItemProperties(new PropertyDescriptor[0]);
					if (propList!=null&&propList.Count!=0)
					{
						prop=null;
						if (dataMember==null || dataMember.Length==0)
						{
							prop=propList[0];
						}
						else
						{
							// The second argument makes the member-name lookup case-insensitive.
							prop=propList.Find(dataMember,true);
						}
						if (prop!=null)
						{
							val=prop.GetValue(ilist[0]);
							if (val!=null && val is IEnumerable)
							{								
								return((IEnumerable)val);
							}
						}
						// Reached when the named property is missing or its value on the first row
						// is not enumerable.
						throw(new HttpException("没有数据成员信息"));
					}
					throw(new HttpException("没有数据成员信息"));
				}
			}
			// An IListSource with a list collection whose list is not an ITypedList falls through
			// to this check.
			if (dataSource is IEnumerable)
			{    
				return((IEnumerable)dataSource);                
			}
			return(null);
		}

		/// <summary>
		/// 显示数据
		/// </summary>
        protected override void OnDataBinding(EventArgs e)
        {
			object da=null;//cur
			System.Web.UI.WebControls.ListItem item=null;
			IEnumerator enumer=null;
			
			base.OnDataBinding(e);
            if (DataSource == null) //如果没有数据源
            {
                return;
			}
			// Binding is skipped when either field name is null. An empty string instead means
			// binding the row object itself, as handled below.
			if ((_DataTextField == null)||(_DataValueField == null)) //如果没有字段
			{
				return;
			}
            // Existing items are cleared only after the guards above, so a skipped binding keeps
            // the current list.
            Items.Clear(); //清除项目
            enumer =GetDataSource(_DataSource,_DataMember).GetEnumerator();
                //得到enumerator
            enumer.Reset();
            while(enumer.MoveNext())
            {
                da=enumer.Current;
                item=new System.Web.UI.WebControls.ListItem();
				// With both field names set, only the text is formatted. Otherwise the row's
				// ToString is the value, and the text uses the format when one is given; for
				// example, "{0:N2}" on 3.5 gives text "3.50" and value "3.5".
				if ((_DataTextField.Length>0)&&(_DataValueField.Length>0))
				{
					item.Text=DataBinder.GetPropertyValue(da,_DataTextField,_DataTextFormatString);
					item.Value=DataBinder.GetPropertyValue(da,_DataValueField,null);
				}
				else
				{
					if ((_DataTextFormatString!=null)&&(_DataTextFormatString.Length>0))
					{
						item.Text=string.Format(DataTextFormatString,da);
					}
					else
					{
						item.Text=da.ToString();
					}
					item.Value=da.ToString();
				}
			    Items.Add(item);
            }  	
        }

		/// <summary>
		/// 清除所有选中选项
		/// </summary>
		protected void ClearSelection()
		{
			// Resets the index, text, code and every item's Selected flag. SetData calls this
			// first, so a failed lookup leaves nothing selected.
			this._SelectedIndex=-1;
			this._Text=string.Empty;
			this._Code=string.Empty;
			for (int i=0;i<this.Items.Count;i++)
			{
				this._Items[i].Selected=false;
			}
		}


		/// <summary>
		/// 设置列表中选中项目
		/// </summary>
		protected void SetData(string asType,object aoData)
		{
			// asType is "Value", "Text", "Index" or "Item"; "Item" is rewritten as a Value lookup
			// on the item's Value. Lookups take the first match. An unparseable index becomes -1,
			// and an index at or beyond Items.Count becomes -1. aoData.ToString() runs first, so
			// null input throws NullReferenceException. Example: with items ("A","1") and
			// ("B","2"), SetData("Value","2") gives index 1, _Code "2" and _Text "B".
			int i=0;
			int liIdx=0;
			string s="";
			string asSelect="";						  			
		
			ClearSelection();
			s=aoData.ToString();
			asSelect=asType;
			
			// 如果是项目
			if ("Item"==asSelect)
			{
				s=((System.Web.UI.WebControls.ListItem)aoData).Value;
				asSelect="Value";
			}

			switch (asSelect)
			{
				case "Value":
					// 根据传入値作为関健字段査找
					for (i=0;i<this.Items.Count;i++)
					{
						if (s==this._Items[i].Value)
						{
							this._SelectedIndex=i;
							break;
						}
					}					
					break;
				case "Text":
					// 根据文本作为関健字段査找、
					for (i=0;i<this.Items.Count;i++)
					{
						if (s==this._Items[i].Text)
						{
							this._SelectedIndex=i;
							break;
						}					
					}				
					break;
				case "Index":   
					try
					{
						liIdx=int.Parse(s);
					}
					catch
					{
						liIdx=-1;
					}
					this._SelectedIndex=liIdx;
					break;			
			}
			if (this._SelectedIndex>=this.Items.Count)
			{
				this._SelectedIndex=-1;
			}
			if (this._SelectedIndex>=0)
			{
				this._Code=this._Items[this._SelectedIndex].Value;
				this._Text=this._Items[this._SelectedIndex].Text;
				this._Items[this._SelectedIndex].Selected=true;
			}
			else
			{				
				// 如果是可编辑状态则直接设置文本
				if (this._Editable)
				{					
					// On a miss, an editable box keeps the raw string as its text. For an Index
					// call this is the number's text, and for an Item call it is the item's Value.
					this._Text=s;
				}
			}
		}

		#region ViewState Process
		/// <summary>
		/// 加载ViewState
		/// </summary>
		protected override void LoadViewState(Object savedState)
        {
			// Expects the 12-slot array built by SaveViewState; slot indexes must match between
			// the two methods. Slot 0 is the base state. A null slot leaves the field's current
			// value, which only happens for string fields because boxed bools and ints are never
			// null.
			Object[] state=null;
			
			if(savedState==null)
			{
				return;
			}
			state=(Object[])savedState;
			base.LoadViewState(state[0]);
			if (state[1]!=null)
			{
				this._AutoPostBack=(bool)state[1];
			}
			if (state[2]!=null)
			{
				this._DataTextField=(string)state[2];
			}
			if (state[3]!=null)
			{
				this._DataTextFormatString=(string)state[3];
			}
			if (state[4]!=null)
			{
				this._DataValueField=(string)state[4];
			}
			if (state[5]!=null)
			{
				this._Editable=(bool)state[5];
			}
			if (state[6]!=null)
			{
				_MaxLength=(int)state[6];
			}
			if (state[7]!=null)
			{
				_ReadOnly=(bool)state[7];
			}
			if (state[8]!=null)
			{
				_Text=(string)state[8];
			}
			if (state[9]!=null)
			{
				this._SelectedIndex=(int)state[9];
			}
			if(state[10]!=null)
			{
				_DataMember=(string)state[10];
			}
			if(state[11]!=null)
			{
				this._Code=(string)state[11];
			}

        }


		/// <summary>
		/// 保存ViewState
		/// </summary>
		protected override object SaveViewState()
        {
			// Items are not stored here; they round-trip through the hidden item-list field.
			// Adding a persisted field means enlarging this array and reading the same slot in
			// LoadViewState.
			Object[] state=new Object[12];

			state[0]=base.SaveViewState();
			state[1]=this._AutoPostBack;
			state[2]=this._DataTextField;
			state[3]=this._DataTextFormatString;
			state[4]=this._DataValueField;
			state[5]=this._Editable;
			state[6]=this._MaxLength;			
			state[7]=this._ReadOnly;
			state[8]=this._Text;
			state[9]=this._SelectedIndex;
			state[10]=this._DataMember;
			state[11]=this._Code;
			return(state);
        }

        protected override void TrackViewState()
        {
            // Starts view-state tracking on the item collection as well as on the control.
            base.TrackViewState();
            ((IStateManager)_Items).TrackViewState();
		}
		#endregion
		#endregion
		#endregion

		#region Render 方法
	
		/// <summary>
		/// 在Render之前的事件
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			// 注册隐藏字段
			Page.RegisterHiddenField("__"+this.ClientID+"_SelectedIndex_State",this.SelectedIndex.ToString());
			Page.RegisterHiddenField("__"+this.ClientID+"_Items_State",GetXmlData());
		}

 
		protected void RendComboAttribute(HtmlTextWriter writer,string sName,string sValue)
		{			
			// Null or empty values produce no attribute at all, so unset handlers are simply
			// omitted.
			if( (sValue==null) || (string.Empty==sValue) )
			{
				return ;
			}
			writer.WriteAttribute(sName, sValue);
		}

		/// <summary>
		/// RenderContents
		/// </summary>
		protected override void RenderContents(HtmlTextWriter writer)
        {
			double tDbl=0;
			string tOnChangeStr="";
			string tOnResultStr="";
			string tStyleStr="";

			// 取回原始的ID值
			this.ID=this.ID.Substring(0,this.ID.Length-2);

			writer.WriteBeginTag("table");
			writer.WriteAttribute("border","0");
			writer.WriteAttribute("cellspacing","0");
			writer.WriteAttribute("cellpadding","0");
			writer.Write('>');
			{
                writer.WriteFullBeginTag("tr");
                {
                    writer.WriteBeginTag("td");
                    // Width.Value is used regardless of its unit; for example, 145 gives a 129px
                    // text cell, leaving 16px for the arrow cell.
                    tDbl = Width.Value - 16;
                    writer.WriteAttribute("width", tDbl.ToString() + "px");
                    writer.Write('>');
                    {
                        writer.WriteBeginTag("input");
                        writer.WriteAttribute("type", "text");
                        RendComboAttribute(writer, "id", ClientID);
                        // Naming the input with UniqueID makes its posted text arrive under the
                        // postDataKey that LoadPostData reads.
                        RendComboAttribute(writer, "name", UniqueID);
                        RendComboAttribute(writer, "class", "TextBoxNone");
                        RendComboAttribute(writer, "width", "100%");
                        RendComboAttribute(writer, "title", HttpUtility.HtmlAttributeEncode(Value));
                        if (_AutoPostBack)
                        {
                            RendComboAttribute(writer, "AutoPostBack", "1");
                        }
                        RendComboAttribute(writer, "value", HttpUtility.HtmlAttributeEncode(_Text));
                        // The input is read-only for typing whenever editing is off or the control
                        // is disabled. The hand cursor is added only when the control is not
                        // read-only, since the arrow can still open the list.
                        if ((!this.Editable) || (!Enabled))
                        {
                            RendComboAttribute(writer, "READONLY", "1");
                            if (!ReadOnly)
                            {
                                tStyleStr += "cursor:hand;";
                            }
                        }


                        // Client handlers set on the control are copied onto the inner input.
                        tOnChangeStr = this.Attributes["onchange"];
                        if (tOnChangeStr == null)
                        {
                            tOnChangeStr = string.Empty;
                        }
                        tOnResultStr = this.Attributes["onresult"];
                        if (tOnResultStr == null)
                        {
                            tOnResultStr = string.Empty;
                        }

                        RendComboAttribute(writer, "style", tStyleStr);
                        RendComboAttribute(writer, "onchange", tOnChangeStr);
                        RendComboAttribute(writer, "onresult", tOnResultStr);
                        RendComboAttribute(writer, "onclick", Attributes["onclick"]);
                        RendComboAttribute(writer, "onfocus", Attributes["onfocus"]);
                        RendComboAttribute(writer, "onblur", Attributes["onblur"]);
                        RendComboAttribute(writer, "onkeydown", Attributes["onkeydown"]);
                        RendComboAttribute(writer, "onkeyup", Attributes["onkeyup"]);


                        writer.Write('>');
                    }
                    writer.WriteEndTag("td");
                    // The arrow cell is emitted only when the control is writable, and the stored
                    // width switches between 129 and 145 to match.
                    if (!ReadOnly)
                    {
                        base.Width = new Unit("129");
                        writer.WriteBeginTag("td");
                        writer.WriteAttribute("width", "16px");
                        writer.Write('>');
                        {
                            writer.WriteBeginTag("img");
                            // This relative path resolves against the requesting page's URL, so
                            // pages at other folder depths point elsewhere.
                            writer.WriteAttribute("src", "../../Resource/TORRETO/PIC/ComboBoxDownArrow.gif");
                            writer.WriteAttribute("style", "cursor:hand");
                            writer.WriteAttribute("width", "100%");
                            writer.Write('>');
                        }
                        writer.WriteEndTag("td");
                    }
                    else
                    {
                        base.Width = new Unit("145");
                    }
                }
                writer.WriteEndTag("tr");
			}
			writer.WriteEndTag("table");
		}

		/// <summary>
		/// Render HTML
		/// </summary>
        protected override void Render(HtmlTextWriter writer)
		{
			string tScriptStr="";
			
			// The suffix is removed again inside RenderContents, so the script written below sees
			// the undecorated ClientID.
			this.ID=this.ID+"_D";
			if (string.Empty==this.CssClass)
			{
				this.CssClass="TextBox";
			}

			// Recomputes read-only from Enabled just before rendering, so the arrow cell follows
			// any Enabled change made after load.
			_ReadOnly=!Enabled;
			base.Render(writer);
			{
				// 初始化数据
				tScriptStr="<script>"+
					"TORRETOComboBoxInit('"+this.ClientID+"');";
				// Registers the input with the page's client-side required-field list when
				// IsMustInput is set.
				if (_isNeed)
				{
					tScriptStr+="AddMustInput('"+this.ClientID+"');";
				}
				writer.Write(tScriptStr+"</script>");
			}
		}
		#endregion



		#region IPostBackDataHandler
		public void RaisePostDataChangedEvent()
		{
			// Called by the page framework after LoadPostData returns true.
			OnDataChanged(EventArgs.Empty);
		}

		/// <summary>
		/// 数据获取
		/// </summary>
		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			bool lbRel=false;
			string sValue="";
			string sSleIdx="";             
			string sXml="";

			// Rebuilds Items from the posted list before comparing, so the client's list replaces
			// the server's. The change flag is set when either the posted index string or the
			// posted text differs from the view-state values. For example, a stored index of 2
			// with text "B" and a posted "0" with "A" returns true and adopts both. int.Parse
			// throws if the index field is not numeric.
			sValue=postCollection[postDataKey];
			sSleIdx=ParentPage.GetInputValue("__"+this.ClientID+"_SelectedIndex_State");
			sXml=ParentPage.GetInputValue("__"+this.ClientID+"_Items_State");
			SetXmlData(sXml);
			if ((sSleIdx!=this._SelectedIndex.ToString())||(sValue!=this._Text))
			{
				this._SelectedIndex=int.Parse(sSleIdx);
				this._Text=sValue;
				lbRel=true;
			}						 
			if (this._SelectedIndex>0)
			{
				this._Items[this._SelectedIndex].Selected=true;
			}
			return(lbRel);
		}



		/// <summary>
		/// 设置XML数据源
		/// </summary>
		public void SetXmlData(string asData)
		{
			int i=0;
			XmlDocument xmlDoc=null;
			XmlNodeList oNodLst=null;

			this._Items.Clear();
			// Escaping runs on the whole string before the bracket markers become tags, so
			// characters such as & or < inside text become entities while the brackets survive.
			// For example, "[Text]A&B[/Text]" becomes "<Text>A&amp;B</Text>", whose InnerText is
			// "A&B". With XmlResolver set to null, no external resources are resolved while
			// loading.
			asData=System.Security.SecurityElement.Escape(asData);
			asData=ReplaceToXmlNode(asData,"ItemList");
			asData=ReplaceToXmlNode(asData,"Item");
			asData=ReplaceToXmlNode(asData,"Text");
			asData=ReplaceToXmlNode(asData,"Value");
			xmlDoc=new XmlDocument();
			xmlDoc.XmlResolver=null;
			xmlDoc.LoadXml(asData);	
			oNodLst=xmlDoc.DocumentElement.SelectNodes("Item");
			for (i=0;i<oNodLst.Count;i++)
			{
				// Each Item element must have both Text and Value children; a missing child makes
				// SelectSingleNode return null and the InnerText call throw.
				this._Items.Add(new System.Web.UI.WebControls.ListItem(oNodLst[i].SelectSingleNode("Text").InnerText,oNodLst[i].SelectSingleNode("Value").InnerText));
			}
		}

		/// <summary>
		/// 获取XML数据源
		/// </summary>
		public string GetXmlData()
		{
			int i=0;
			string asData="";			
			string asRowData="";

			// Text and value are inserted raw; SetXmlData escapes them when reading the list back.
			// An empty list yields "[ItemList][/ItemList]".
			for (i=0;i<this._Items.Count;i++)
			{
				asRowData+="[Item]";
				asRowData+="[Text]"+this._Items[i].Text+"[/Text]";
				asRowData+="[Value]"+this._Items[i].Value+"[/Value]";
				asRowData+="[/Item]";						
			}
			asData="[ItemList]"+asRowData+"[/ItemList]";
	
			return(asData);
		}
		#endregion


		#region 焦点设置
		public  void SetFocus()
		{
			// Any exception, including a failed cast when the page is not a TORRETOPage, is
			// swallowed, so the focus request silently does nothing.
			try
			{
				((TORRETOPage)Page).SetFocus(this);
			}
			catch{}
		}
		#endregion
		#region 事件
		private EventHandler _DataChanged;
        public event EventHandler DataChanged
        {
            add { _DataChanged += value; }
            remove { _DataChanged -= value; }
        }
		
		protected virtual void OnDataChanged(EventArgs e) 
		{
			// The check skips the invocation when no handler is subscribed.
			if (_DataChanged!=null)
			{
				_DataChanged(this, e);
			}
		}

		#endregion


		#region 公用方法区
		protected string ReplaceToXmlNode(string asAll,string asRepalce)
		{
			string sResult="";

			sResult=asAll;
			// Turns bracket markers into XML tags; for "Item", the input "[Item]x[/Item]" becomes
			// "<Item>x</Item>". Only exact, case-sensitive matches are replaced.
			sResult=sResult.Replace("["+asRepalce+"]","<"+asRepalce+">");
			sResult=sResult.Replace("[/"+asRepalce+"]","</"+asRepalce+">");
			return(sResult);
		}

		#endregion		

	}
}
