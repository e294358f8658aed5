/*
 * Lists material types in a grid and offers edit, view and delete on the selected row. Rows come
 * from CMaterialTypeOperate, limited by the page's SQLFilter when one is set. As each row is
 * bound, the metal flag column and the owner column are rewritten for display. Edit first checks
 * the record out and only then transfers to FM_MaterialTypeEdit.aspx with the row's ID in asID.
 * View transfers without a check-out, and delete removes the record and rebinds the grid.
 */
namespace torreto.Material
{
    using System;
    using System.Data;
    using torreto.IxveTia;
    using torreto.IxveTia.Data;
    using torreto.IxveTia.Web;
    using torreto.IxveTia.Web.UI;
    using torreto.IxveTia.Web.UI.WebControl;

    /// <summary>
    /// FM_MaterialTypeList - 材料类型界面原文件
    ///
    /// 功能描述:
    /// 材料类型界面原文件。
    /// </summary>
    public class FM_MaterialTypeList : TORRETOListPage
    {
        protected TORRETOLabelTitle TORRETOLabelTitle1;
        protected TORRETOButtonAdd TORRETOButtonAdd1;
        protected TORRETOButtonEdit TORRETOButtonEdit1;
        protected TORRETOButtonView TORRETOButtonView1;
        protected TORRETOButtonDelete TORRETOButtonDelete1;
        protected TORRETODataGrid dg_MaterialTypeList;
        protected TORRETOButtonExit TORRETOButtonExit1;
        protected TORRETOButtonPrint TORRETOButtonPrint1;
        /// <summary>
        /// Helper for the data calls; on any false result its LastError is shown to the user.
        /// </summary>
        private CMaterialTypeOperate MaterialTypeOperate;

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.TORRETOButtonEdit1.Click += new System.EventHandler(this.TORRETOButtonEdit1_Click);
            this.TORRETOButtonView1.Click += new System.EventHandler(this.TORRETOButtonView1_Click);
            this.TORRETOButtonDelete1.Click += new System.EventHandler(this.TORRETOButtonDelete1_Click);
            this.dg_MaterialTypeList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_MaterialTypeList_ItemDataBound);
            this.DataGridOfPage = this.dg_MaterialTypeList;
        }

        #endregion

        /// <summary>
        /// 页面加载事件处理。
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Rebuilt on every request so that postback click handlers have a live helper.
            this.MaterialTypeOperate = new CMaterialTypeOperate(this.ConnectString, this.ConnectType, this.DbmsType);

            if (!this.IsPostBack)
            {
                // The title label's text also serves as the page title.
                this.PageTitle = this.TORRETOLabelTitle1.Text;
                this.DataGridBind();
            }
        }

        /// <summary>
        /// 通用列表控件绑定数据的方法。
        /// </summary>
        public override void DataGridBind()
        {
            string sSql = string.Empty;
            DataTable dataTable = null;

            // With a null or empty filter an empty string is passed, which the helper receives as
            // "no filter".
            if ((null != this.SQLFilter) && (string.Empty != this.SQLFilter))
            {
                sSql = this.SQLFilter;
            }

            // The grid is rebound only when the read succeeds; otherwise the previous rows remain
            // and the error is shown.
            if (this.MaterialTypeOperate.GetMaterialTypeRecordSet(sSql, ref dataTable))
            {
                this.dg_MaterialTypeList.DataSource = dataTable;
                this.dg_MaterialTypeList.DataBind();
            }
            else
            {
                this.MessageBox(this.MaterialTypeOperate.LastError);
            }
        }

        /// <summary>
        /// DataGrid 用户控件中每列的元素绑定后进行的操作。
        /// </summary>
        private void dg_MaterialTypeList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string sValue = string.Empty;
            string sID = string.Empty;
            string sName = string.Empty;

            // Header and footer items have an ItemIndex of -1 and are skipped, so only data rows
            // are rewritten.
            if (-1 == e.Item.ItemIndex)
            {
                return;
            }

            // Column 3 holds the metal flag: "1" is shown as the "yes" text, and any other value
            // becomes a blank cell.
            sValue = e.Item.Cells[3].Text;
            if ("1" == sValue)
            {
                e.Item.Cells[3].Text = "是";
            }
            else
            {
                // "&nbsp;" is the markup a DataGrid puts in empty cells, so it keeps the cell
                // rendered as blank.
                e.Item.Cells[3].Text = "&nbsp;";
            }

            // Column 5 holds the owner's employee ID, which is replaced by that employee's name.
            sID = e.Item.Cells[5].Text;
            // An empty cell arrives as "&nbsp;" and is not looked up; if a lookup fails, the raw
            // ID stays visible.
            if (("&nbsp;" != sID) && (this.MaterialTypeOperate.GetEmployeeNameByID(sID, ref sName)))
            {
                e.Item.Cells[5].Text = sName;
            }
        }

        /// <summary>
        /// 修改材料类型的 Event 事件处理函数。
        /// </summary>
        private void TORRETOButtonEdit1_Click(object sender, System.EventArgs e)
        {
            int iRowIndex = -1;
            string sID = string.Empty;
            bool bResult = false;

            // SelectedIndex is -1 when no row has been selected, which is checked before the
            // selected item is read.
            iRowIndex = this.dg_MaterialTypeList.SelectedIndex;
            if (-1 == iRowIndex)
            {
                this.MessageBox("请选择要修改的材料类型记录");
                return;
            }

            // Column 0 of the selected row supplies the record ID.
            sID = this.dg_MaterialTypeList.Items[iRowIndex].Cells[0].Text;
            // If the check-out fails the edit page is never opened, and the helper's message is
            // shown instead.
            bResult = this.MaterialTypeOperate.CheckOutMaterialType(sID);
            if (!bResult)
            {
                this.MessageBox(this.MaterialTypeOperate.LastError);
                return;
            }

            // The edit page reads this asID parameter to load the record.
            this.SetParam("asID", sID);
            this.Transfer("FM_MaterialTypeEdit.aspx");
        }

        /// <summary>
        /// 查看材料类型的 Event 事件处理函数。
        /// </summary>
        private void TORRETOButtonView1_Click(object sender, System.EventArgs e)
        {
            int iRowIndex = -1;
            string sID = string.Empty;

            iRowIndex = this.dg_MaterialTypeList.SelectedIndex;
            if (-1 == iRowIndex)
            {
                this.MessageBox("请选择要查看的材料类型记录");
                return;
            }

            // Same selection and transfer as edit, but with no check-out, since the record is only
            // read.
            sID = this.dg_MaterialTypeList.Items[iRowIndex].Cells[0].Text;
            this.SetParam("asID", sID);
            this.Transfer("FM_MaterialTypeEdit.aspx");
        }

        /// <summary>
        /// 删除材料类型的 Event 事件处理函数。
        /// </summary>
        private void TORRETOButtonDelete1_Click(object sender, System.EventArgs e)
        {
            int iRowIndex = -1;
            string sID = string.Empty;
            bool bResult = false;
            
            iRowIndex = this.dg_MaterialTypeList.SelectedIndex;
            if (-1 == iRowIndex)
            {
                this.MessageBox("请选择要删除的材料类型记录");
                return;
            }

            sID = this.dg_MaterialTypeList.Items[iRowIndex].Cells[0].Text;
            // The delete is not confirmed here; a false result leaves the grid as it was and shows
            // the error.
            bResult = this.MaterialTypeOperate.DeleteMaterialType(sID);
            if (!bResult)
            {
                this.MessageBox(this.MaterialTypeOperate.LastError);
                return;
            }

            // Rebinding with the current filter drops the deleted row from view.
            this.DataGridBind();
        }
    }
}
