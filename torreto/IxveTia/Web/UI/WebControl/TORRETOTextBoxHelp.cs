/*
 * Defines a read-only text box that opens a lookup ("help") window, configured either by a table,
 * ID and name columns and a filter, or by a full SQL string. The control also carries a window
 * title, the ID of an optional second box that shows the name, a multi-select flag and which
 * column to display. During Render these settings are copied into HTML attributes, a session flag
 * is set for the exact query combination, and the button click is wired to a client-side function.
 * All settings survive postbacks through a ten-slot array that SaveViewState builds and
 * LoadViewState reads back in the same order.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto.IxveTia.Data;

namespace torreto.IxveTia.Web.UI.WebControl
{
    /// <summary>
    /// TORRETOTextBoxHelp 的摘要说明。
    /// 该帮助组件是一个扩展的TextBox,包含了常用帮助功能。
    /// </summary>
    public class TORRETOTextBoxHelp : TORRETOTextBox
    {		
        #region 属性
        /// <summary>
        /// Backing fields for the query and window settings. They start empty and are written
        /// unchanged into both the rendered attributes and view state, so a null assigned through a
        /// setter reaches those places as null.
        /// </summary>
        private string _sTableName = string.Empty;	
        private string _sIDField = string.Empty;	
        private string _sNameField = string.Empty;	
        private string _sSqlFilter = string.Empty;
        private string _sSqlString = string.Empty;
        private string _sTitle = string.Empty;
        private string _sNameTextBox = string.Empty;
        private bool _isMultiSelect = false;

        [Category("自定义项"),
        Description("通用帮助要获取数据的表的表名")]
        public string TableName
        {
            // Maps a stored null to an empty string. The same pattern is repeated in every string
            // property below.
            get
            {
                if (this._sTableName == null)
                {
                    return string.Empty;
                }
                return this._sTableName;
            }
            set
            {
                this._sTableName = value;
            }
        }
        
        [Category("自定义项"),
        Description("通用帮助的ID列对应的字段名")]
        public string IDField
        {
            get
            {
                if (this._sIDField == null)
                {
                    return string.Empty;
                }
                return this._sIDField;
            }
            set
            {
                this._sIDField = value;
            }
        }
        
        [Category("自定义项"),
        Description("通用帮助的Name列对应的字段名")]
        public string NameField
        {
            get
            {
                if (this._sNameField == null)
                {
                    return string.Empty;
                }
                return this._sNameField;
            }
            set
            {
                this._sNameField = value;
            }
        }
        
        [Category("自定义项"),
        Description("通用帮助的检索条件")]
        public string SqlFilter
        {
            get
            {
                if (this._sSqlFilter == null)
                {
                    return string.Empty;
                }
                return this._sSqlFilter;
            }
            set
            {
                this._sSqlFilter = value;
            }
        }
        
        [Category("自定义项"),
        Description("通用帮助窗口检索数据的Sql语句，若设置了该属性，则TableName、IDField、NameField、SqlFilter属性被忽略")]
        public string SqlString
        {
            get
            {
                if (this._sSqlString == null)
                {
                    return string.Empty;
                }
                return this._sSqlString;
            }
            set
            {
                this._sSqlString = value;
            }
        }
        
        [Category("自定义项"),
        Description("通用帮助窗口的标题")]
        public string Title
        {
            get
            {
                if (this._sTitle == null)
                {
                    return string.Empty;
                }
                return this._sTitle;
            }
            set
            {
                this._sTitle = value;
            }
        }
        
        [Category("自定义项"),
        Description("显示名称的TextBox控件，主要用于两个控件显示的情况")]
        public string NameTextBox
        {
            get
            {
                if (this._sNameTextBox == null)
                {
                    return string.Empty;
                }
                return this._sNameTextBox;
            }
            set
            {
                this._sNameTextBox = value;
            }
        }
        
        [Category("自定义项"),
        Description("通用帮助是否支持多选")]
        public bool IsMultiSelect
        {
            set
            {
                this._isMultiSelect =value;
            }
            get
            {
                return this._isMultiSelect ;
            }
        }
        /// <summary>
        /// Starts at the enum's zero value until it is assigned. Render turns it into the attribute
        /// text "id" or "name".
        /// </summary>
        private enumDisplayField _DisplayField;
        [Category("自定义项"),
        Description("当前TextBoxHelp控件显示的数据类型")]
        public enumDisplayField DisplayField
        {
            get
            {
                return this._DisplayField;
            }
            set
            {
                this._DisplayField = value;
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Turns on base-class options and makes the box read-only. The value is meant to come from
        /// the lookup window rather than from typing.
        /// </summary>
        public TORRETOTextBoxHelp()
        {
            this.IsAddButton = true;
            this.IsSetCode = true;
            this.IsSetTextToToolTip = true;
            this.ReadOnly = true;
        }
        #endregion

        #region Render
        protected override void Render(HtmlTextWriter writer)
        {
            // Any value other than ID, including one outside the enum, falls through to "name".
            string result = "";

            //设置自定义项参数属性			
            switch (this._DisplayField)
            {
                case enumDisplayField.ID : result = "id";
                    break;
                case enumDisplayField.Name : result = "name";
                    break;
                default : result = "name";
                    break;
            }	
            // All attributes are assigned before base.Render so that they are already present when
            // the base control writes its tag. These lines read the raw fields, while the session
            // key below uses the properties.
            this.Attributes["TableName"] = this._sTableName;	
            this.Attributes["IDField"] = this._sIDField;	
            this.Attributes["NameField"] = this._sNameField;	
            this.Attributes["SqlFilter"] = this._sSqlFilter;
            this.Attributes["SqlString"] = this._sSqlString;
            this.Attributes["HelpTitle"] = this._sTitle;
            // The session entry after this line is keyed by "TORRETOHelp" plus the five query
            // properties joined by tabs. For example, TableName "Dept", IDField "DeptID",
            // NameField "DeptName", an empty filter and an empty SqlString give
            // "TORRETOHelp\tDept\tDeptID\tDeptName\t\t". Any change to a query setting produces a
            // different key.
            this.Attributes["DisplayField"] = result;
            // 帮助页(TORRETOHelp)只执行本会话的页面上帮助框给出的查询
            this.Page.Session["TORRETOHelp\t" + this.TableName + "\t" + this.IDField + "\t" + this.NameField + "\t" + this.SqlFilter + "\t" + this.SqlString] = true;

            // Multi-select is always emitted as the literal text "true" or "false", never left
            // out.
            if (IsMultiSelect == true)
            {
                Attributes["MultiSelect"] = "true";
            }
            else
            {
                Attributes["MultiSelect"] = "false";
            }

            // Builds the client call from this control's ClientID and the raw NameTextBox value.
            // For example, ClientID "ctl00_txtDept" and NameTextBox "txtDeptName" give
            // TORRETOTextBoxHelp('ctl00_txtDept','txtDeptName'). With no name box set, the second
            // argument is ''.
            OnButtonClick = "TORRETOTextBoxHelp('" + this.ClientID + "','" + this._sNameTextBox +"')";

            // Runs last, so the attributes and the OnButtonClick value set above are the ones it
            // renders.
            base.Render(writer);
        }
        #endregion		

        #region ViewsState
        /// <summary>
        /// Expects the ten-slot array produced by SaveViewState, with slot 0 holding the base state
        /// and slots 1–9 holding the fields in save order. A null slot leaves the matching field at
        /// its current value, so a string that was saved as null stays at the constructor default.
        /// </summary>
        protected override void LoadViewState(Object savedState)
        {
            //如果保存数据不为空
            if (savedState != null)
            {
                //将保存数据转化为数组
                object[] myState = (object[]) savedState;
                //如果第一个对象不为空
                if (myState[0] != null)
                    //从数组中加载
                    base.LoadViewState(myState[0]);
                //如果第二个对象不为空
                if (myState[1] != null)
                    //将第二个对象转化成数据类型，赋值给对应属性
                    this._sTableName = (string) myState[1];
                //如果第三个对象不为空
                if (myState[2] != null)
                    //将第三个对象转化成数据类型，赋值给对应属性
                    this._sIDField= (string) myState[2];
                //如果第四个对象不为空
                if (myState[3] != null)
                    //将第四个对象转化成数据类型，赋值给对应属性
                    this._sNameField= (string) myState[3];
                //如果第五个对象不为空
                if (myState[4] != null)
                    //将第五个对象转化成数据类型，赋值给对应属性
                    this._sSqlFilter= (string) myState[4];
                //如果第六个对象不为空
                if (myState[5] != null)
                    //将第六个对象转化成数据类型，赋值给对应属性
                    this._sSqlString= (string) myState[5];
                //如果第七个对象不为空
                if (myState[6] != null)
                    //将第七个对象转化成数据类型，赋值给对应属性
                    this._sTitle= (string) myState[6];
                //如果第八个对象不为空
                if (myState[7] != null)
                    //将第八个对象转化成数据类型，赋值给对应属性
                    this._sNameTextBox= (string) myState[7];
                //如果第九个对象不为空
                if (myState[8] != null)
                    //将第九个对象转化成数据类型，赋值给对应属性
                    this._isMultiSelect =(bool) myState[8];
                //如果第十个对象不为空
                if (myState[9] != null)
                    //将第十个对象转化成数据类型，赋值给对应属性
                    this._DisplayField =(enumDisplayField) myState[9];
            }
        }		

        /// <summary>
        /// The base state is taken first and placed in slot 0. The slot order here must stay in
        /// step with the indexes and casts in LoadViewState, or values would be restored into the
        /// wrong fields or fail to cast.
        /// </summary>
        protected override object SaveViewState()
        {
            object myBaseState = base.SaveViewState();			
            //这里将需要定义存储的属性保存起来
            object[] allStates = new object[10];
            allStates[0] = myBaseState;
            allStates[1] = this._sTableName;
            allStates[2] = this._sIDField;
            allStates[3] = this._sNameField;	
            allStates[4] = this._sSqlFilter;
            allStates[5] = this._sSqlString;
            allStates[6] = this._sTitle;
            allStates[7] = this._sNameTextBox;
            // The bool and the enum are stored boxed. Their slots are therefore never null, and
            // LoadViewState always restores them.
            allStates[8] = this._isMultiSelect;
            allStates[9] = this._DisplayField;
            return allStates;
        }
		
        #endregion		
    }
}
