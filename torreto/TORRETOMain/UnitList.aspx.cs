/*
 * Lists the units of measure in a grid and starts add, edit, view and delete from it. DataGridBind
 * joins the page's base SQL filter with the query held in the hidden tb_QueryFilterString field.
 * It remembers that query in SQLQueryStr, so later binds with no new query still apply it.
 * ItemDataBound turns type codes and stored IDs into readable text row by row. Edit locks the
 * chosen record through CheckOutUnit before it opens UnitEdit.aspx, view opens it without a lock,
 * and delete removes it and binds the grid again.
 */
namespace torreto.TORRETOMain
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using torreto.IxveTia;
	using torreto.IxveTia.Data;
	using torreto.IxveTia.Web.UI;
	using torreto.IxveTia.Web.UI.WebControl;

	public class UnitList : torreto.IxveTia.Web.UI.TORRETOListPage
	{
        #region 定义Web服务控件变量
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonAdd TORRETOButtonAdd1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonEdit TORRETOButtonEdit1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonView TORRETOButtonView1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQuery TORRETOButtonQuery1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonDelete TORRETOButtonDelete1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonPrint TORRETOButtonPrint1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden tb_QueryFilterString;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid dg_UnitList;
        #endregion

        #region 定义页面的变量
        private CUnitOperate UnitOperate;
        #endregion

        #region Web 窗体页面加载控制
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面

            // 数据对象实例化
            UnitOperate = new CUnitOperate(base.ConnectString, base.ConnectType, base.DbmsType);

            // 首次运行
            if (!IsPostBack)
            {
                // 设置DataGrid第七列的输出格式
                BoundColumn col1;
                // Column index 6 is the grid's seventh column; it gets the application's decimal
                // format, for example "{0:" + DecimalFormat + "}" becomes a number pattern applied
                // to each value.
                col1 = (BoundColumn)this.dg_UnitList.Columns[6];
                col1.DataFormatString = "{0:" + TORRETOAppInfo.DecimalFormat + "}";

                // 设置打印标题
                this.PageTitle = TORRETOLabelTitle1.Text;

                // Bound only on the first request; later binds come from a query change or a
                // delete, and the grid keeps its rows in view state in between.
                this.DataGridBind();
            }
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 表单设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dg_UnitList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_UnitList_ItemDataBound);
            this.TORRETOButtonEdit1.Click += new System.EventHandler(this.TORRETOButtonEdit1_Click);
            this.TORRETOButtonView1.Click += new System.EventHandler(this.TORRETOButtonView1_Click);
            this.TORRETOButtonDelete1.Click += new System.EventHandler(this.TORRETOButtonDelete1_Click);
            this.tb_QueryFilterString.ServerChange += new System.EventHandler(this.tb_QueryFilterString_ServerChange);

            base.DataGridOfPage = this.dg_UnitList;
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        #endregion

        #region 函数

        /// <summary>
        /// DataGrid绑定
        /// </summary>
        public override void DataGridBind()
        {
            string filterSQL = string.Empty;
            string queryFilterSQL = string.Empty;
            string queryFilterStr = string.Empty;
            DataTable dtTemp = null;

            queryFilterStr = tb_QueryFilterString.Value;
            // The raw text from the hidden field is turned into a SQL condition by the data
            // object.
            queryFilterSQL = UnitOperate.GetQueryFilterString(queryFilterStr);

            //设置综合filter字符串
            if (null != base.SQLFilter && String.Empty != base.SQLFilter)
            {
                filterSQL = base.SQLFilter;
            }
            // A new query replaces the remembered one. With SQLFilter "A" and query "B" the filter
            // is "A and B", and "B" is stored. If a later bind has no query and SQLQueryStr is
            // "B", it again gives "A and B". If all three are empty, the filter is empty.
            if (null != queryFilterSQL && String.Empty != queryFilterSQL)
            {
                if (String.Empty != filterSQL)
                {
                    filterSQL += " and ";
                }
                filterSQL += queryFilterSQL;
                base.SQLQueryStr = queryFilterSQL;
            }
            else if (null != base.SQLQueryStr && String.Empty != base.SQLQueryStr)
            {
                if (String.Empty != filterSQL)
                {
                    filterSQL += " and ";
                }
                filterSQL += base.SQLQueryStr;
            }

            //取数据
            if (UnitOperate.GetUnitRecordSet(filterSQL, ref dtTemp))
            {
                this.dg_UnitList.DataSource = dtTemp;
                this.dg_UnitList.DataBind();
            }
            else
            {
                // If the read fails, the grid keeps its previous data and the error is shown.
                this.MessageBox(UnitOperate.LastError);
            }
        }
        #endregion

        #region 事件
        private void dg_UnitList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string dataValue = string.Empty;
            string tempValue = string.Empty;
            string nameValue = string.Empty;

            // Header, footer and separator rows have index -1 and hold no data, so they are
            // skipped.
            if (e.Item.ItemIndex == -1)
                return;

            dataValue = e.Item.Cells[2].Text;
            // Type codes 0, 1 and 2 are the same ones UnitEdit uses, shown as their labels; any
            // other value shows as a blank cell.
            if ("0" == dataValue)
            {
                e.Item.Cells[2].Text = "基本";
            }
            else if ("1" == dataValue)
            {
                e.Item.Cells[2].Text = "组合";
            }
            else if ("2" == dataValue)
            {
                e.Item.Cells[2].Text = "换算";
            }
            else
            {
                e.Item.Cells[2].Text = "&nbsp;";
            }

            //取单位名
            tempValue = e.Item.Cells[3].Text;
            // A bound cell with no value renders as "&nbsp;", so empty references skip the lookup;
            // if a lookup fails, the raw ID stays in the cell.
            if ("&nbsp;" != tempValue && UnitOperate.GetUnitNameByID(tempValue, ref nameValue))
            {
                e.Item.Cells[3].Text = nameValue;
            }

            tempValue = e.Item.Cells[5].Text;
            if ("&nbsp;" != tempValue && UnitOperate.GetUnitNameByID(tempValue, ref nameValue))
            {
                e.Item.Cells[5].Text = nameValue;
            }

            // Cells 3, 5 and 7 hold unit IDs that become unit names, and cell 8 holds the owner's
            // employee ID, which becomes a name.
            tempValue = e.Item.Cells[7].Text;
            if ("&nbsp;" != tempValue && UnitOperate.GetUnitNameByID(tempValue, ref nameValue))
            {
                e.Item.Cells[7].Text = nameValue;
            }

            //取所有人名
            tempValue = e.Item.Cells[8].Text;
            if ("&nbsp;" != tempValue && UnitOperate.GetEmployeeNameByID(tempValue, ref nameValue))
            {
                e.Item.Cells[8].Text = nameValue;
            }
        }

        private void TORRETOButtonEdit1_Click(object sender, System.EventArgs e)
        {
            int row = -1;
            string sID = string.Empty;
            bool ret = false;

            row = dg_UnitList.SelectedIndex;
            if (row == -1)
            {
                this.MessageBox("请选择要修改的计量单位记录");
            }
            else
            {
                // Cell 0 of the selected row holds the unit ID.
                sID = dg_UnitList.Items[row].Cells[0].Text;
                // The record is checked out before the edit page opens; if that fails, the user
                // stays on the list with the error, and UnitEdit's Back button checks the record
                // in again.
                ret = UnitOperate.CheckOutUnit(sID);
                if (!ret)
                {
                    this.MessageBox(UnitOperate.LastError);
                }
                else
                {
                    this.SetParam("asID", sID);
                    this.Transfer("UnitEdit.aspx");
                }
            }
        }

        private void TORRETOButtonView1_Click(object sender, System.EventArgs e)
        {
            int row = -1;
            string sID = string.Empty;

            row = this.dg_UnitList.SelectedIndex;
            if (row == -1)
            {
                this.MessageBox("请选择要查看的计量单位记录");
            }
            else
            {
                sID = dg_UnitList.Items[row].Cells[0].Text;
                // Viewing passes the ID without taking a lock.
                this.SetParam("asID", sID);
                this.Transfer("UnitEdit.aspx");
            }
        }

        private void TORRETOButtonDelete1_Click(object sender, System.EventArgs e)
        {
            int row = -1;
            string sID = string.Empty;
            bool ret = false;

            row = this.dg_UnitList.SelectedIndex;
            if (row == -1)
            {
                this.MessageBox("请选择要删除的计量单位记录");
            }
            else
            {
                sID = dg_UnitList.Items[row].Cells[0].Text;
                //删除动作
                ret = UnitOperate.DeleteUnit(sID);
                if (!ret)
                {
                    this.MessageBox(UnitOperate.LastError);
                }
                else
                {
                    // After a delete the grid is bound again with the same filters, so the deleted
                    // row disappears.
                    this.DataGridBind();
                }
            }
        }

        private void tb_QueryFilterString_ServerChange(object sender, System.EventArgs e)
        {
            // A change to the hidden query field on postback starts a new bind, which also stores
            // the new query in SQLQueryStr.
            this.DataGridBind();
        }

        #endregion
    }
}
