/*
 * Extends the DataGrid with mouse-over row highlighting, trimming of long text in marked columns,
 * a custom pager bar and row selection that can be kept in the browser. When client selection is
 * on, the selected index lives in a hidden input child control rather than in the base grid. Every
 * page change goes through GoToAppointmentPage, which sets CurrentPageIndex and asks the hosting
 * TORRETOPage to rebind through DataGridBind, so the host page must rebind this grid there.
 * Browser postbacks reach RaisePostBackEvent with either a page-change argument or a row index.
 * The custom settings survive postbacks in a fifteen-slot view-state array, and DataBind records
 * the row count and builds the column type list that the client sort script reads.
 */
namespace torreto.IxveTia.Web.UI.WebControl {
    using System;
    using System.Web.UI;
    using torreto.IxveTia.Web.UI;
    using System.Drawing;
    using System.Data;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.ComponentModel;
    using torreto.IxveTia.Data;
    using torreto.IxveTia.Print;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 继承的DataGrid类
    /// 注意：1、每个页面上的DataGrid不能有相同的名称；
    /// 2、若所属页面特有ContentHolder定义，则DataGrid只能在ContentHolder内定义；
    ///    若不存在，则只能在Form内定义；
    /// </summary>
    public class TORRETODataGrid : DataGrid, IPostBackEventHandler {
        // TORRETOEventHandler事件定义
        private TORRETOEventHandler _clickHandler;

        /// <summary>
        /// Comma-separated sort type for each visible column, built in DataBind: "-1" for a
        /// non-bound column, "0" for a string or DateTime field, "1" otherwise, for example
        /// "0,1,-1". It is passed to SetDataGridSort in OnPreRender.
        /// </summary>
        protected string _sColumnsType = string.Empty;
        /// <summary>
        /// ID of the hidden input child that CreateSelectedRow adds and that SelectedIndex and
        /// SelectedRow read and write.
        /// </summary>
        protected string sSelectedRowID = "tb_selectedrow";
        /// <summary>
        /// True only after DataBind recognised the data source as a DataView, DataTable or DataSet.
        /// It is kept in view state so OnLoad and OnPreRender can re-create the hidden selection
        /// field on later requests.
        /// </summary>
        protected bool _isBinded = false;
        /// <summary>
        /// With client selection off, this makes OnPreRender attach the SelectRow script so that
        /// clicking a row posts back.
        /// </summary>
        private bool _isAutoPostBack = false;
        /// <summary>
        /// Decides where the selected index is kept: the hidden input when true, or the base
        /// DataGrid when false.
        /// </summary>
        private bool _isClientSelect = true;
        private bool _isClientSort = false;
        /// <summary>
        /// Expected in the form "#RRGGBB". Any value that is not seven characters long or lacks '#'
        /// makes OnItemDataBound fall back to "#CCCCCC".
        /// </summary>
        private string _sHighLightColor = "#CCCCCC";
        private string _sServerSelectColor = "CornflowerBlue";
        private bool _isHighLight = true;
        private bool _isNeedPreviousNextPagesUI = true;
        private bool _isNeedNumericPagesUI = true;
        private bool _isNeedRowCountInformationUI = true;
        private bool _isNeedCurrentPageInformationUI = true;
        /// <summary>
        /// Maximum number of characters shown in columns whose FooterText contains "reduce". Zero
        /// or a negative value turns trimming off.
        /// </summary>
        private int _nItemShowLength = 0;
        /// <summary>
        /// Row count of the underlying table at the last DataBind, kept in view state so the pager
        /// can show it on postbacks without a new binding.
        /// </summary>
        private int _nRowCount = 0;
        /// <summary>
        /// Converted to its enum name in OnPreRender and written to the CSS cursor style.
        /// </summary>
        private enumPageCursors _cursorType = enumPageCursors.Hand;
        
        /// <summary>
        /// Paging is on by default with 18 rows per page. The page-index clamping in DataBind and
        /// the pager bar both depend on paging.
        /// </summary>
        public TORRETODataGrid() {
            this.AllowPaging = true;
            this.PageSize = 18;
        }
        
        /// <summary>
        /// ParentPage casts Page to TORRETOPage, so this method needs the control to sit on such a
        /// page.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            TORRETOPage oPage = null;
            
            base.OnInit(e);
            oPage = this.ParentPage;

            // 添加脚本
            if (this._isClientSelect | this._isClientSort | this._isAutoPostBack) {
                // The script is registered only when at least one browser-side feature is on. It
                // provides ClientSelectRow, SelectRow and SetDataGridSort, which OnPreRender
                // calls.
                oPage.AddScriptFile("TORRETO/JS/TORRETODataGrid.js");
            }

            // Sets the CSS classes used for the header and for normal data rows.
            this.HeaderStyle.CssClass = "DataGridHeader";
            this.ItemStyle.CssClass = "OtherRow";

            // 标题和内容行禁止自动折行
            int nCount = this.Columns.Count;
            // Only columns declared at this point are affected. Columns added after OnInit keep
            // their default wrapping.
            for (int i = 0; i < nCount; i++) {
                this.Columns[i].HeaderStyle.Wrap = false;
                this.Columns[i].ItemStyle.Wrap = false;
            }

            // 绑定OnClick事件
            if (!_isClientSelect) {
                // With server-side selection, OnClick is subscribed so the handler call in
                // RaisePostBackEvent has at least one target.
                this._clickHandler += new TORRETOEventHandler(OnClick);
            }

            //高亮相关
            if (IsHighLight) {
                // These attributes store the two row background colours on the grid element. The
                // onmouseout handlers added in OnItemDataBound read them back through
                // document.getElementById to restore each row's colour.
                this.Attributes.Add("oldValue", "#F5F5F5");
                this.Attributes.Add("singleValue", "#FFFFFF");
            }

            // 设置高亮颜色的检查
            if (_sHighLightColor.Length != 7 || _sHighLightColor.IndexOf("#") < 0) {
                base.SelectedItemStyle.BackColor = Color.FromName("CornflowerBlue");
            } else {
                base.SelectedItemStyle.BackColor = Color.FromName(_sServerSelectColor);
            }

        }

        /// <summary>
        /// 处理宽表数据
        /// </summary>
        /// <param name="e"></param>
        protected override void OnItemDataBound(DataGridItemEventArgs e) {
            // Runs once for every bound row. Only data rows are changed here, and only when
            // highlighting or trimming is on.
            int pos;
            string sName;

            base.OnItemDataBound(e);

            // 数据行
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) {
                // 客户端高亮显示DataGrid鼠标经过的行
                if (IsHighLight == true) {
                    // 当没有设置DataGrid高亮颜色时，使用默认的高亮颜色
                    if (_sHighLightColor.Length != 7 || _sHighLightColor.IndexOf("#") < 0) {
                        // The colour fails the seven-character, '#' check, so the default
                        // highlight colour is written straight into the handler.
                        e.Item.Attributes.Add("onmouseover", "this.bgColor='#CCCCCC'");
                    } else {
                        e.Item.Attributes.Add("onmouseover", "this.bgColor='" + _sHighLightColor + "'");
                    }
                    // Alternating rows get "#F5F5F5" and normal rows get "#FFFFFF". Each
                    // onmouseout restores the same colour from the grid's oldValue or singleValue
                    // attribute.
                    if (e.Item.ItemType == ListItemType.AlternatingItem) {
                        e.Item.Attributes.Add("onmouseout", "this.bgColor=document.getElementById('" + this.ClientID + "').oldValue");
                        e.Item.Attributes.Add("bgColor", "#F5F5F5");
                    } else {
                        e.Item.Attributes.Add("onmouseout", "this.bgColor=document.getElementById('" + this.ClientID + "').singleValue");
                        e.Item.Attributes.Add("bgColor", "#FFFFFF");
                    }
                }

                // 修改数据内容(在WITH= reduce才需要修改)
                if (_nItemShowLength > 0) {
                    // 循环字段
                    for (pos = 0; pos <= this.Columns.Count - 1; pos++) {
                        // The footer text acts as a marker. Only columns whose FooterText contains
                        // "reduce" are trimmed.
                        sName = this.Columns[pos].FooterText;
                        // 要修改的字段
                        if (sName.IndexOf("reduce") >= 0) {
                            // The cell index is taken to match the column index, so cell pos holds
                            // the text of column pos.
                            sName = e.Item.Cells[pos].Text;
                            // The tooltip always keeps the full untrimmed text, even when the text
                            // is short enough to stay as it is.
                            e.Item.Cells[pos].ToolTip = sName;
                            if (e.Item.Cells[pos].Text.Length > _nItemShowLength) {
                                // Keeps the first ItemShowLength characters and adds "...". With a
                                // limit of 5, "ABCDEFGH" becomes Remove(5, 3) = "ABCDE...".
                                e.Item.Cells[pos].Text = sName.Remove(_nItemShowLength, sName.Length - _nItemShowLength) + "...";
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// The pager row is built here on every creation, including postbacks, so the LinkButtons
        /// exist in time for their commands to reach OnItemCommand.
        /// </summary>
        protected override void OnItemCreated(DataGridItemEventArgs e) {
            if (e.Item.ItemType == ListItemType.Pager) {
                // Clears the base grid's own pager links so that only the custom bar is shown.
                e.Item.Cells[0].Controls.Clear();

                // If all four pager parts are turned off, the previous/next links are forced back
                // on so the pager is never empty. The change is then saved in view state.
                if (!this._isNeedPreviousNextPagesUI && !this._isNeedNumericPagesUI && !this._isNeedRowCountInformationUI && !this._isNeedCurrentPageInformationUI) {
                    this._isNeedPreviousNextPagesUI = true;
                }

                // Must be created fresh each time, because the links and labels depend on
                // CurrentPageIndex, PageCount and _nRowCount at this moment.
                CreateAdditionalInformation(e.Item.Cells[0]);
            }
        }

        /// <summary>
        /// Handles the command names set by BuildPreviousNextPagesUI. Other commands pass through
        /// unchanged.
        /// </summary>
        protected override void OnItemCommand(DataGridCommandEventArgs e) {
            string sCommandName = e.CommandName;

            if (e.CommandName == null)
                return;

            // 换页
            switch (sCommandName) {
                // Each paging case calls GoToAppointmentPage, which rebinds through the page and
                // raises PageIndexChanged.
                case "FirstPAGE":
                    GoToAppointmentPage(0);
                    break;
                case "PreviousPAGE":
                    // Clamped at zero, so Previous on the first page stays on page 0.
                    GoToAppointmentPage(Math.Max(this.CurrentPageIndex - 1, 0));
                    break;
                case "NextPAGE":
                    // Clamped at the last page. With PageCount 5 and index 4, Min(5, 4) keeps the
                    // index at 4.
                    GoToAppointmentPage(Math.Min(this.CurrentPageIndex + 1, this.PageCount - 1));
                    break;
                case "LastPAGE":
                    GoToAppointmentPage(this.PageCount - 1);
                    break;
                default:
                    break;
            }

            // The base handler still runs for every command, paging ones included, so ItemCommand
            // subscribers see them all.
            base.OnItemCommand(e);
        }

        /// <summary>
        /// Called for this grid's own browser postbacks. The argument is either "ChangePageIndex"
        /// followed by a page number, sent from the go-to-page box, or a plain row index, sent when
        /// a row is clicked.
        /// </summary>
        public virtual void RaisePostBackEvent(string eventArgument) {
            int nCurrentIndex = -1;
            int nLen = 0;
            int nPageIndex = 0;

            // 改变当前页码，显示新的页面数据
            if (eventArgument.IndexOf("ChangePageIndex") == 0) {
                // The prefix "ChangePageIndex" is 15 characters long. Starting at offset 16 also
                // skips one separator character, so everything after it is parsed as the
                // zero-based page.
                nLen = eventArgument.Length - 16;
                nPageIndex = Int32.Parse(eventArgument.Substring(16, nLen));
                // Both bounds are checked here; the client sends the typed page minus one,
                // so typing 0 arrives as -1.
                if (nPageIndex >= 0 && nPageIndex < this.PageCount) {
                    GoToAppointmentPage(nPageIndex);
                }
                return;
            }

            // 单击一行的响应事件
            try {
                // A row click sends the item's index within Items. Text that is not a number
                // becomes -1, which the range check below rejects.
                nCurrentIndex = Int32.Parse(eventArgument);
            } catch {
                nCurrentIndex = -1;
            }

            // Rejects indexes outside the currently rendered items, for example a stale index
            // after a rebind.
            if ((nCurrentIndex < 0) || (nCurrentIndex >= Items.Count)) {
                return;
            }
                        
            // The event arguments carry the row index in nParm. That same value becomes the
            // selection and is passed to the Click handlers.
            TORRETOEventArgs e = new TORRETOEventArgs("", nCurrentIndex);

            // 数据网格设置当前行
            SelectedIndex = e.nParm;

            // 将光标定位到数据行
            this.ParentPage.CallScriptDirect(this.ClientID + "_setFocus", "document.all('" + this.ClientID + "').rows[" + (nCurrentIndex + 1).ToString() + "].cells(0).focus()");

            // 触发OnClick事件            
            _clickHandler(this, e);
        }

        /// <summary>
        /// On postback, once data rows exist or an earlier binding is recorded, the hidden
        /// selection field is re-created so that SelectedIndex and SelectedRow can find it during
        /// event handling.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            if (this.Items.Count > 0 || this._isBinded) {
                if (this._isClientSelect == true) {
                    CreateSelectedRow();
                }
            }
        }
        
        // 单击一行的响应事件

        private void OnClick(object sender, TORRETOEventArgs e) {

        }

        /// <summary>
        /// 加载保存的ViewState数据
        /// </summary>
        /// <param name="savedState"></param>
        protected override void LoadViewState(object savedState) {
            // The slot order must match SaveViewState exactly: index 0 is the base state and
            // indexes 1 to 14 are this class's fields.
            object[] objStates;

            // A null state means nothing was saved, so every field keeps its constructor or markup
            // value.
            if (savedState != null) {
                objStates = savedState as object[];
                // Each slot is checked for null on its own, so a missing entry leaves only that
                // field unchanged.
                if (objStates[0] != null) {
                    base.LoadViewState(objStates[0]);
                }

                if (objStates[1] != null) {
                    _isBinded = (bool)objStates[1];
                }

                if (objStates[2] != null) {
                    _sColumnsType = (string)objStates[2];
                }

                if (objStates[3] != null) {
                    _isAutoPostBack = (bool)objStates[3];
                }

                if (objStates[4] != null) {
                    _isClientSelect = (bool)objStates[4];
                }

                if (objStates[5] != null) {
                    _isClientSort = (bool)objStates[5];
                }

                if (objStates[6] != null) {
                    _sHighLightColor = (string)objStates[6];
                }

                if (objStates[7] != null) {
                    _isHighLight = (bool)objStates[7];
                }

                if (objStates[8] != null) {
                    _nItemShowLength = (int)objStates[8];
                }

                if (objStates[9] != null) {
                    _sServerSelectColor = (string)objStates[9];
                }

                if (objStates[10] != null) {
                    _isNeedPreviousNextPagesUI = (bool)objStates[10];
                }

                if (objStates[11] != null) {
                    _isNeedNumericPagesUI = (bool)objStates[11];
                }

                if (objStates[12] != null) {
                    _isNeedRowCountInformationUI = (bool)objStates[12];
                }

                if (objStates[13] != null) {
                    _isNeedCurrentPageInformationUI = (bool)objStates[13];
                }

                if (objStates[14] != null) {
                    _nRowCount = (int)objStates[14];
                }
            }
        }

        /// <summary>
        /// 保存控件数据到ViewState
        /// </summary>
        /// <returns></returns>
        protected override object SaveViewState() {
            // The base DataGrid state is wrapped in slot 0 so that this class's fields can travel
            // in the same view-state entry.
            object objState = base.SaveViewState();

            // A field added to this array needs the same index here and in LoadViewState.
            // Otherwise the casts there would read the wrong slot.
            object[] objStates = new object[15];

            objStates[0] = objState;
            objStates[1] = _isBinded;
            objStates[2] = _sColumnsType;
            objStates[3] = _isAutoPostBack;
            objStates[4] = _isClientSelect;
            objStates[5] = _isClientSort;
            objStates[6] = _sHighLightColor;
            objStates[7] = _isHighLight;
            objStates[8] = _nItemShowLength;
            objStates[9] = _sServerSelectColor;
            objStates[10] = _isNeedPreviousNextPagesUI;
            objStates[11] = _isNeedNumericPagesUI;
            objStates[12] = _isNeedRowCountInformationUI;
            objStates[13] = _isNeedCurrentPageInformationUI;
            objStates[14] = _nRowCount;

            return objStates;

        }

        // 绑定数据
        public override void DataBind() {
            // Binds through the base grid. For DataView, DataTable or DataSet sources it also
            // clamps the page index, records the row count, builds the client sort types and
            // restores the selection.
            DataView oView = null;
            int nSelIndex = 0;
            int nCurrentPageIndex = 0;
            int i;
            string sType = string.Empty;
            string sDataField = string.Empty;

            // Reset first, so a source this class does not recognise leaves the grid marked as not
            // bound.
            this._isBinded = false;
            // The selection is read before binding and written back at the end. With client
            // selection, this round-trips the hidden field's value across the rebuild.
            nSelIndex = this.SelectedIndex;

            // Sources other than DataView, DataTable or DataSet give null. They are bound by the
            // base grid only, with the row count set to zero and no page clamping.
            oView = GetDataSourceDataView();
            if (oView == null)
            {
                base.DataBind();
                this._nRowCount = 0;
                return;
            }

            // 当前页超出数据范围时，转到最后一页
            if ((!this.AllowCustomPaging) && this.AllowPaging && (this.PageSize * (this.CurrentPageIndex + 1) > oView.Count))
            {
                // Moves to the last page that has rows. With PageSize 18, index 3 and 40 rows, 72
                // > 40, so the index becomes Ceiling(40/18) - 1 = 2. With 60 rows the result is 3
                // again, so a partly filled last page is kept.
                nCurrentPageIndex = Convert.ToInt32(Math.Ceiling((double)oView.Count / (double)PageSize)) - 1;
                if (nCurrentPageIndex < 0)
                {
                    nCurrentPageIndex = 0;
                }

                // With zero rows the computed index is -1, which the check above has already
                // raised to page 0.
                CurrentPageIndex = nCurrentPageIndex;
            }

            this._isBinded = true;
            // Counts the rows of the underlying table, not the rows the view shows. A RowFilter on
            // a DataView therefore does not reduce the displayed total.
            this._nRowCount = oView.Table.Rows.Count;

            // The page index is already clamped at this point, so the base grid binds a page that
            // exists.
            base.DataBind();

            // Keeps the restored selection within the items now rendered. With no items it becomes
            // -1.
            if (nSelIndex >= Items.Count)
            {
                nSelIndex = Items.Count - 1;
            }

            // The hidden field is added again after the base binding so the SelectedIndex
            // assignment at the end has a field to write to.
            if (this._isClientSelect == true)
            {
                if (this.Items.Count > 0 || this._isBinded)
                {
                    CreateSelectedRow();
                }
            }

            // 设置列类型
            if (this._isClientSort == true)
            {
                try
                {
                    // Rebuilt from scratch on every binding, so column visibility changes are
                    // picked up.
                    this._sColumnsType = string.Empty;
                    // 循环所有列
                    for (i = 0; i < this.Columns.Count; i++)
                    {
                        // 只处理可见列
                        if (Columns[i].Visible == false)
                        {
                            continue;
                        }

                        // The column type is found from its lower-cased full type name. Any type
                        // name that contains "boundcolumn" is treated as a BoundColumn.
                        sType = ((object)this.Columns[i]).GetType().ToString().ToLower();
                        // 非绑定列
                        if (sType.IndexOf("boundcolumn") < 0)
                        {
                            // Template, button and other non-bound columns are marked -1.
                            _sColumnsType += "-1,";
                            continue;
                        }

                        // 绑定列
                        sDataField = ((BoundColumn)this.Columns[i]).DataField;
                        // A bound column without a data field is given the type "1".
                        if (sDataField == "")
                        {
                            _sColumnsType += "1,";
                            continue;
                        }

                        // String and DateTime fields get "0". Every other field type, such as
                        // numbers, gets "1". The lookup uses the view's underlying table.
                        if (oView.Table.Columns[sDataField].DataType == typeof(string) || oView.Table.Columns[sDataField].DataType == typeof(DateTime))
                        {
                            _sColumnsType += "0,";
                        }
                        else
                        {
                            _sColumnsType += "1,";
                        }
                    }

                    // 去掉末尾的逗号
                    if (this._sColumnsType.Length > 0)
                    {
                        // Drops the trailing comma left by the loop, so "0,1,-1," becomes
                        // "0,1,-1". An exception inside the loop goes to the empty catch and
                        // leaves the string as built so far.
                        this._sColumnsType = this._sColumnsType.Substring(0, this._sColumnsType.Length - 1);
                    }
                }
                catch
                {
                }
            }

            // With client selection this writes the hidden field. Otherwise it sets the base
            // grid's SelectedIndex.
            this.SelectedIndex = nSelIndex;
        }

        /// <summary>
        /// Runs on every request before rendering and sets the cursor, the row-click behaviour, the
        /// SelectedRow attribute and the sort set-up.
        /// </summary>
        protected override void OnPreRender(EventArgs e) {
            // 鼠标形状
            this.Style["CURSOR"] = TypeDescriptor.GetConverter(this._cursorType).ConvertToString(this._cursorType);

            // 改变选中的行
            if (this._isClientSelect == true) {
                // With client selection, clicking a row runs ClientSelectRow in the browser. The
                // hidden field and the InitSelectRow call are added only when rows or a recorded
                // binding exist.
                this.Attributes["onclick"] = "ClientSelectRow(this)";

                if (this.Items.Count > 0 || this._isBinded) {
                    CreateSelectedRow();

                    if (this.Visible == true) {
                        this.ParentPage.CallScriptDirect(this.ClientID + "InitSelectRow", "InitSelectRow(" + this.ClientID + ")");
                    }
                }
            } else if (this._isAutoPostBack == true) {
                // Without client selection, a row click posts back through SelectRow and reaches
                // RaisePostBackEvent with the row index.
                this.Attributes["onclick"] = "SelectRow(this)";
            } else {
                // With neither mode on, any earlier onclick attribute is removed so a row click
                // does nothing.
                this.Attributes.Remove("onclick");
            }

            // 是否客户端刷新表格的当前行
            this.Attributes.Add("SelectedRow", SelectedIndex.ToString());
            
            // 设置排序类型
            if (this._isClientSort == true && this.Visible == true) {
                this.ParentPage.CallScriptDirect(this.ClientID + "_SetDataGridSort", "SetDataGridSort(document.all('" + this.ClientID + "'), '" + this._sColumnsType + "')");
            }

            base.OnPreRender(e);
        }

        // OnClick事件注册
        public event TORRETOEventHandler Click
        {
            // The accessors are synchronized, so adding and removing Click handlers lock on the
            // control instance.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _clickHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]

            remove {
                _clickHandler -= value;
            }
        }

        // 创建下方可选择附加信息控件
        private void CreateAdditionalInformation(TableCell cell) {
            // 创建表格
            Table oTable = new Table();

            // 初始化表格
            oTable.Font.Name = this.Font.Name;
            oTable.Font.Size = this.Font.Size;
            oTable.BorderStyle = this.BorderStyle;
            oTable.BorderWidth = Unit.Parse("0");
            oTable.BorderColor = this.BorderColor;
            // The pager content is one full-width table row. Cells are added in a fixed order:
            // previous/next links, go-to-page box, row count, then current page. Each appears only
            // if its flag is set.
            oTable.Width = Unit.Parse("100%");
            // Takes the pager style's background colour so the inner table matches the pager row.
            oTable.BackColor = base.PagerStyle.BackColor;
            oTable.ForeColor = this.ForeColor;

            // 创建表格行
            TableRow oRow = new TableRow();

            // 添加行到表格
            oTable.Rows.Add(oRow);

            // 判断是否需要上下翻页的控件
              if (this._isNeedPreviousNextPagesUI == true) {
                // 创建单元格
                TableCell oCell = new TableCell();
                // 创建应用界面
                BuildPreviousNextPagesUI(oCell);
                // 添加到行
                oRow.Cells.Add(oCell);
            }

            // 判断是否需要转到某一页的控件
              if (this._isNeedNumericPagesUI == true) {
                // 创建单元格
                TableCell oCell = new TableCell();
                // 创建应用界面
                BuildNumericPagesUI(oCell);
                // 添加到行
                oRow.Cells.Add(oCell);
            }

            // 判断是否需要总行数信息的控件
              if (this._isNeedRowCountInformationUI == true) {
                //创建单元格
                TableCell oCell = new TableCell();
                // 创建应用界面
                BuildRowCountInformationUI(oCell);
                // 添加到行
                oRow.Cells.Add(oCell);
            }

            // 判断是否需要当前页信息的控件
              if (this._isNeedCurrentPageInformationUI == true) {
                // 创建单元格
                TableCell oCell = new TableCell();
                // 创建应用界面
                BuildCurrentPageInformationUI(oCell);
                // 添加到行
                oRow.Cells.Add(oCell);
            }

            // 添加表格到父控件
            cell.Controls.Add(oTable);
        }

        // 创建上下页的按钮
        private void BuildPreviousNextPagesUI(TableCell cell) {
            // The four flags decide which links are enabled. Disabled LinkButtons render without a
            // postback.
            bool isEnabled = false;
            bool isEnabled1 = false;
            bool isEnabled2 = false;

            // 判断是否有效
            isEnabled = ((this.CurrentPageIndex >= 0) && !(this.CurrentPageIndex > this.PageCount - 1));
            // isEnabled1 allows First and Previous, isEnabled2 allows Next and Last. With one page
            // both are false, so all four links are disabled.
            isEnabled1 = (this.CurrentPageIndex > 0);
            isEnabled2 = (this.CurrentPageIndex < this.PageCount - 1);

            // 首页按钮
            LinkButton hlFirstPage = new LinkButton();
            hlFirstPage.ID = "First";
            hlFirstPage.CommandName = "FirstPAGE";
            hlFirstPage.Font.Name = "webdings";
            hlFirstPage.Font.Size = FontUnit.Small;
            hlFirstPage.ForeColor = this.ForeColor;
            hlFirstPage.ToolTip = "转到第一页";
            // The link texts are drawn in the webdings font, and the tooltips give their meaning.
            hlFirstPage.Text = "9";
            // The CommandName values here are the strings OnItemCommand switches on, so both must
            // change together.
            hlFirstPage.Enabled = isEnabled && isEnabled1;
            cell.Controls.Add(hlFirstPage);

            cell.Controls.Add(new LiteralControl(" "));

            // 上一页按钮
            LinkButton hlPreviousPage = new LinkButton();
            hlPreviousPage.ID = "Previous";
            hlPreviousPage.CommandName = "PreviousPAGE";
            hlPreviousPage.Font.Name = "webdings";
            hlPreviousPage.Font.Size = FontUnit.Small;
            hlPreviousPage.ForeColor = this.ForeColor;
            hlPreviousPage.ToolTip = "转到前一页";
            hlPreviousPage.Text = "7";
            hlPreviousPage.Enabled = isEnabled && isEnabled1;
            cell.Controls.Add(hlPreviousPage);

            cell.Controls.Add(new LiteralControl(" "));

            // 下一页按钮
            LinkButton hlNextPage = new LinkButton();
            hlNextPage.ID = "Next";
            hlNextPage.CommandName = "NextPAGE";
            hlNextPage.Font.Name = "webdings";
            hlNextPage.Font.Size = FontUnit.Small;
            hlNextPage.ForeColor = this.ForeColor;
            hlNextPage.ToolTip = "转到下一页";
            hlNextPage.Text = "8";
            hlNextPage.Enabled = isEnabled && isEnabled2;
            cell.Controls.Add(hlNextPage);

            cell.Controls.Add(new LiteralControl(" "));
            
            // 尾页按钮
            LinkButton hlLastPage = new LinkButton();
            hlLastPage.ID = "Last";
            hlLastPage.CommandName = "LastPAGE";
            hlLastPage.Font.Name = "webdings";
            hlLastPage.Font.Size = FontUnit.Small;
            hlLastPage.ForeColor = this.ForeColor;
            hlLastPage.ToolTip = "转到最后一页";
            hlLastPage.Text = ":";
            hlLastPage.Enabled = isEnabled && isEnabled2;
            cell.Controls.Add(hlLastPage);
        }

        /// <summary>
        /// Builds the label "转到", a text box and the label "页", so the user can type a page number
        /// and jump to it.
        /// </summary>
        private void BuildNumericPagesUI(TableCell cell) {
            // 创建输入框
            TORRETOTextBox iPageInput = new TORRETOTextBox();
            // 创建输入框的标题
            TORRETOLabel lGoTo = new TORRETOLabel();
            TORRETOLabel lPage = new TORRETOLabel();
            lGoTo.Text = "转到";
            lPage.Text = "页";

            // 设置输入框
            iPageInput.ID = "TORRETOPageInput";
            // The box does not post back by itself. The script calls below start the page change.
            iPageInput.AutoPostBack = false;
            iPageInput.EnableViewState = true;

            iPageInput.Font.Name = this.Font.Name;
            iPageInput.Width = new Unit("40px");
            iPageInput.ForeColor = this.ForeColor;

            iPageInput.IsAddButton = false;
            iPageInput.InputType = enumInputType.Other;
            // 输入或选择
            iPageInput.Attributes.Add("onchange", "JScript:ChangeDataGridPageIndex('"+ this.ID + "', parseInt(this.value, 10) - 1);");
            iPageInput.Attributes.Add("onkeypress", "JScript:ChangeDataGridPageIndex('"+ this.ID + "', parseInt(this.value, 10) - 1);");
            // The box is cleared on focus, so each visit starts with an empty input.
            iPageInput.Attributes.Add("onfocus","JScript:this.value='';");

            // 添加控件
            cell.Controls.Add(lGoTo);
            cell.Controls.Add(iPageInput);
            cell.Controls.Add(lPage);
        }

        /// <summary>
        /// Shows _nRowCount as saved at the last binding, which counts the underlying table's rows.
        /// </summary>
        private void BuildRowCountInformationUI(TableCell cell) {
            TORRETOLabel lblTotal = new TORRETOLabel();
            lblTotal.Text = "共有<font color = '#ff0000'>" + this._nRowCount.ToString() + "</font>条记录";
            cell.Controls.Add(lblTotal);
        }

        private void BuildCurrentPageInformationUI(TableCell cell) {
            // 判断是否有效
            if (this.CurrentPageIndex >= 0 && this.CurrentPageIndex < this.PageCount) {
                TORRETOLabel lblPageIndex = new TORRETOLabel();
                // Shown as one-based. Index 2 of 5 pages gives "第3页/共5页". Nothing is added when
                // the index is out of range.
                lblPageIndex.Text = "第<font color = '#ff0000'>" + (this.CurrentPageIndex + 1).ToString() + "</font>页/共<font color = '#ff0000'>" + this.PageCount.ToString() + "</font>页";
                cell.Controls.Add(lblPageIndex);
            }
        }

        // 换页
        private void GoToAppointmentPage(int nPageIndex) {
            // The single path for every page change, used by the pager commands and by the
            // go-to-page postback.
            TORRETOPage oPage = null;

            oPage = this.ParentPage;

            // Must be set before the page rebinds, so DataBind and the base grid use the new
            // index.
            this.CurrentPageIndex = nPageIndex;

            // The hosting page rebinds the grid here. DataBind may then lower CurrentPageIndex if
            // the data has shrunk.
            oPage.DataGridBind();
            // PageIndexChanged is raised after the rebind, with the requested index rather than
            // any clamped one.
            base.OnPageIndexChanged(new DataGridPageChangedEventArgs(this, nPageIndex));
            
        }

        // 获取表格数据，用于客户端的排序
        protected DataView GetDataSourceDataView() {
            // Wraps the data source in a DataView so DataBind can count rows and read column
            // types.
            DataView oDataView = null;
            string sType = string.Empty;

            if (base.DataSource == null) {
                return null;
            }

            // The lower-cased full type name, for example "system.data.dataview", contains the key
            // at a positive index, which the checks below rely on.
            sType = base.DataSource.GetType().ToString().ToLower();

            // DataView型
            if (sType.IndexOf("dataview") > 0) {
                try {
                    oDataView = (DataView)base.DataSource;
                }
                catch {
                    oDataView = null;
                }
            }
            // DataTable型
            else if (sType.IndexOf("datatable") > 0) {
                try {
                    DataTable oTable = (DataTable)base.DataSource;
                    // A DataTable is wrapped in a new default view with no filter or sort.
                    oDataView = new DataView(oTable);
                }
                catch {
                    oDataView = null;
                }
            }
            // DataSet型
            else if (sType.IndexOf("dataset") > 0) {
                try {
                    DataSet oDataSet = (DataSet)base.DataSource;
                    // A DataSet is treated by its first table only.
                    oDataView = new DataView(oDataSet.Tables[0]);
                }
                catch {
                    oDataView = null;
                }
            } else {
                // Any other source, such as a list or an array, gives null, and DataBind then
                // skips its extra steps.
                oDataView = null;
            }

            return oDataView;
        }

        // 保存当前行的行号
        protected HtmlInputHidden CreateSelectedRow() {
            // Finds or creates the hidden field, so calling it more than once per request adds no
            // duplicates.
            HtmlInputHidden oRowNo = (HtmlInputHidden)FindControl(this.sSelectedRowID);

            // Created on demand, because DataBind, OnLoad and OnPreRender each call this method at
            // different stages.
            if (oRowNo == null) {
                oRowNo = new HtmlInputHidden();
                oRowNo.ID = this.sSelectedRowID;
                this.Controls.Add(oRowNo);
            }

            return oRowNo;
        }

        /// <summary>
        /// Asks the hosting page to focus this grid. Any exception is swallowed, so the call never
        /// fails the request.
        /// </summary>
        public void SetFocus() {
            try {
                this.ParentPage.SetFocus(this);
            } catch {
            }
        }

        /// <summary>
        /// Returns the DataTable behind the data source, using the same type-name checks as
        /// GetDataSourceDataView.
        /// </summary>
        public DataTable GetDataTableSource() {
            string sType = string.Empty;

            if (base.DataSource == null) {
                return null;
            }

            sType = base.DataSource.GetType().ToString().ToLower();

            // DataView型
            if (sType.IndexOf("dataview") > 0) {
                // For a DataView this is the whole underlying table, regardless of the view's
                // filter.
                return ((DataView)base.DataSource).Table;
            }
            // DataTable型
            else if (sType.IndexOf("datatable") > 0) {
                return (DataTable)base.DataSource;
            }
            // DataSet型
            else if (sType.IndexOf("dataset") > 0) {
                return ((DataSet)base.DataSource).Tables[0];
            }

            // Null when there is no data source or its type is not recognised.
            return null;
        }
        /// <summary>
        /// Prints every row by rebinding without paging, passes the grid to TORRETOPrint, and
        /// afterwards restores paging and binds again.
        /// </summary>
        public void Print(string sTitle) {
            string sOldData = string.Empty;
            bool isAllowPaging = false;

            TORRETOPage oPage = null;
            TORRETOPrint oPrint = null;

            oPage = this.ParentPage;
            oPrint = new TORRETOPrint();

            // The original setting is kept, so paging is restored afterwards only if it was on.
            isAllowPaging = this.AllowPaging;
            // 非分页情况
            if (isAllowPaging) {
                // Paging is turned off and the page rebinds so the grid holds every row before
                // printing.
                this.AllowPaging = false;
                oPage.DataGridBind();
            }

            oPrint.Title = sTitle;
            // The grid is passed to TORRETOPrint here, while it still holds all rows.
            sOldData = oPrint.PrintDataGrid(this);
            oPage.PrintData = sOldData;
            // The printed result is stored on the page as PrintData, and the client function
            // OBJPrint is then called.
            oPage.CallScriptFunction("OBJPrint");

            // 还原
            if (isAllowPaging) {
                // Paging is restored and the grid bound again, so the current page is displayed as
                // before printing.
                this.AllowPaging = true;
                oPage.DataGridBind();
            }
        }

        /// <summary>
        /// 所属页面
        /// </summary>
        [BrowsableAttribute(false)]
        protected TORRETOPage ParentPage {
            get {
                // Throws InvalidCastException when the hosting page is not a TORRETOPage; the
                // control requires such a page.
                return (TORRETOPage)this.Page;
            }
        }

        /// <summary>
        /// 当鼠标指针不爱匹配到当前元素上时显示的光标类型。
        /// </summary>
        [DescriptionAttribute("鼠标指针"), CategoryAttribute("Mouse")]
        public enumPageCursors CursorType {
            // Read by OnPreRender, which writes the enum's name into the CSS cursor style.
            get {
                return this._cursorType;
            }
            set {
                this._cursorType = value;
            }
        }

        /// <summary>
        /// DataGridIsBinded
        /// </summary>
        [DescriptionAttribute("数据是否已绑定"), BrowsableAttribute(false), CategoryAttribute("Customer")]
        public bool IsBinded {
            // True only after a DataBind that recognised its data source. The value is restored
            // from view state on postbacks.
            get {
                return this._isBinded;
            }
        }

        /// <summary>
        /// DataGridIsClientSelect
        /// </summary>
        [DescriptionAttribute("是否客户端选择")]
        public bool IsClientSelect {
            get { return this._isClientSelect; }
            set { this._isClientSelect = value; }
        }

        /// <summary>
        /// DataGridIsClientSort
        /// </summary>
        [DescriptionAttribute("是否客户端排序")]
        public bool IsClientSort {
            get { return this._isClientSort; }
            set { this._isClientSort = value; }
        }

        /// <summary>
        /// DataGridIsAutoPostBack
        /// </summary>
        [DescriptionAttribute("是否自动回发")]
        public bool IsAutoPostBack
        {
            get { return this._isAutoPostBack; }
            set { this._isAutoPostBack = value; }
        }

        /// <summary>
        /// Current DataGridRow
        /// </summary>
        [DescriptionAttribute("当前行"), BrowsableAttribute(false), CategoryAttribute("Customer")]
        public int SelectedRow
        {
            // With client selection the index is read from the hidden field. Otherwise it comes
            // from SelectedIndex. A missing field or unparsable text gives -1.
            get {
                int nSelectedRow = -1;

                nSelectedRow = this.SelectedIndex;
                if (this._isClientSelect) {
                    try {
                        HtmlInputHidden oRowNo = (HtmlInputHidden)FindControl(this.sSelectedRowID);
                        nSelectedRow = Int32.Parse(oRowNo.Value);
                    } catch {
                        nSelectedRow = -1;
                    }
                }

                return nSelectedRow;
            }
        }

        /// <summary>
        /// Get or set the index of the selected item in the DataGrid control.
        /// </summary>
        [DescriptionAttribute("当前选定项的索引")]
        public override int SelectedIndex {
            // With client selection the hidden field is the only store, so reading before
            // CreateSelectedRow, or before any value is set, gives -1.
            get {
                int nRowNumber = -1;

                if (this._isClientSelect)
                {
                    try
                    {
                        HtmlInputHidden oRowNo = (HtmlInputHidden)FindControl(this.sSelectedRowID);
                        nRowNumber = Int32.Parse(oRowNo.Value);
                    }
                    catch
                    {
                        nRowNumber = -1;
                    }
                }
                else
                {
                    // With server-side selection the base DataGrid keeps the index in its own
                    // state.
                    nRowNumber = base.SelectedIndex;
                }

                return nRowNumber;
            }
            // With client selection, a missing hidden field makes FindControl return null and the
            // catch drops the value silently. Callers should run CreateSelectedRow first.
            set {
                if (this._isClientSelect) {
                    try {
                        HtmlInputHidden oRowNo = (HtmlInputHidden)FindControl(this.sSelectedRowID);
                        oRowNo.Value = value.ToString();
                    } catch {
                    }

                } else {
                    base.SelectedIndex = value;
                }
            }
        }

        /// <summary>
        /// Get the selected item in the DataGrid control.
        /// </summary>
        [DescriptionAttribute("当前选定项")]
        public override DataGridItem SelectedItem {
            // Follows the overridden SelectedIndex, so with client selection the item comes from
            // the hidden field's index.
            get {
                if (this.SelectedIndex >= 0) {
                    return Items[this.SelectedIndex];
                } else {
                    return null;
                }

            }
        }

        /// <summary>
        /// RowCount
        /// </summary>        
        [BrowsableAttribute(false), DefaultValue(0)]
        public int RowCount {
            // Read-only. It is zero when the data source is unrecognised or nothing has been
            // bound.
            get { return this._nRowCount; }
        }

        /// <summary>
        /// 服务器端选择时被选择行的颜色
        /// </summary>
        [DescriptionAttribute("服务器端选择时被选择行的颜色")]
        public string ServerSelectColor
        {
            // Assigned as a colour name to SelectedItemStyle.BackColor in OnInit, under the
            // highlight-colour check there.
            get{ return this._sServerSelectColor; }
            set{ this._sServerSelectColor = value; }
        }

        /// <summary>
        /// 高亮显示行的颜色
        /// </summary>
        [DescriptionAttribute("高亮显示行的颜色")]
        public string HighLightColor
        {
            // Read by OnItemDataBound when it builds each row's onmouseover handler.
            get { return this._sHighLightColor; }
            set { this._sHighLightColor = value; }
        }

        /// <summary>
        /// 当鼠标移动到行上时是否高亮显示
        /// </summary>
        [DescriptionAttribute("当鼠标移动到行上时是否高亮显示"), BindableAttribute(true), DefaultValue(true)]
        public bool IsHighLight
        {
            // Controls both the grid's colour attributes in OnInit and the per-row mouse handlers
            // in OnItemDataBound.
            get { return this._isHighLight; }
            set { this._isHighLight = value; }
        }

        /// <summary>
        /// 是否需要上下翻页的控件
        /// </summary>
        [DescriptionAttribute("当DataGrid为分页模式时，是否需要上下翻页的控件")]
        [DefaultValue(true)]
        public bool IsNeedPreviousNextPagesUI
        {
            // If this and the other three pager flags are all false, OnItemCreated sets this one
            // back to true.
            get { return this._isNeedPreviousNextPagesUI; }
            set { this._isNeedPreviousNextPagesUI = value; }
        }

        /// <summary>
        /// 是否需要转到某一页的控件
        /// </summary>
        [DescriptionAttribute("当DataGrid为分页模式时，是否需要转到某一页的控件")]
        [DefaultValue(true)]
        public bool IsNeedNumericPagesUI
        {
            get { return this._isNeedNumericPagesUI; }
            set { this._isNeedNumericPagesUI = value; }
        }

        /// <summary>
        /// 是否需要总行数信息的控件
        /// </summary>
        [DescriptionAttribute("当DataGrid为分页模式时，是否需要总行数信息的控件"), DefaultValue(true)]
        public bool IsNeedRowCountInformationUI
        {
            get { return this._isNeedRowCountInformationUI; }
            set { this._isNeedRowCountInformationUI = value; }
        }

        /// <summary>
        /// 是否需要当前页信息的控件
        /// </summary>
        [DescriptionAttribute("当DataGrid为分页模式时，是否需要当前页信息的控件"), DefaultValue(true)]
        public bool IsNeedCurrentPageInformationUI
        {
            get { return this._isNeedCurrentPageInformationUI; }
            set { this._isNeedCurrentPageInformationUI = value; }
        }

        /// <summary>
        /// 一个单元格显示的字数
        /// </summary>
        [DescriptionAttribute("设置DataGrid一个单元格显示的字数，超过的字符用...代替(只对页脚文本中有'reduce'标识的列有效)"),DefaultValue(0),BindableAttribute(true)]
        public int ItemShowLength
        {
            // Applies only to columns whose FooterText contains "reduce". A value of 0 shows the
            // full text.
            get { return this._nItemShowLength; }
            set { this._nItemShowLength = value; }
        }
    }
}
