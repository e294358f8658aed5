/*
 * Lists the material lines of one goods item in a DataGrid and dispatches add, edit, view, delete
 * and exit actions. On the first request it sets numeric formats on fixed column positions, titles
 * the page with the goods ID from "asGoodsID", and binds rows from GetGoodsItemRecordSet using
 * SQLFilter. While each row is bound, it replaces IDs with names and builds a size text from two
 * numeric cells. Edit and view pass the selected row's ID and the goods ID to
 * FG_GoodsItemEdit.aspx. Delete removes the selected line and rebinds. Exit checks the goods in
 * unless the page was opened for viewing.
 */
namespace torreto.Goods
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using torreto.IxveTia;
    using torreto.IxveTia.Web;
    using torreto.IxveTia.Web.UI;
    using torreto.IxveTia.Web.UI.WebControl;

    public class FG_GoodsItemList : TORRETOListPage
    {
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1; 
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonAdd TORRETOButtonAdd1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonEdit TORRETOButtonEdit1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonView TORRETOButtonView1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonDelete TORRETOButtonDelete1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid dg_GoodsItemList;

        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonPrint TORRETOButtonPrint1;

        // Global Member
        private CGoodsItemOperate GoodsItemOperate = null;


        // Event
        private void Page_Load(object sender, System.EventArgs e)
        {
            string              sGoodsID        = string.Empty; // 款式ID
            BoundColumn         bcQuantity      = null;         // 数字列

            // Recreated on every request since the button handlers and DataGridBind run on
            // postback.
            this.GoodsItemOperate = new CGoodsItemOperate(this.ConnectString, this.ConnectType, this.DbmsType);

            if (false == this.IsPostBack)
            {
                // 初始化数字列的格式
                bcQuantity = (System.Web.UI.WebControls.BoundColumn)this.dg_GoodsItemList.Columns[7];
                bcQuantity.DataFormatString = "{0:" + TORRETOAppInfo.NumericFormat + "}";
                bcQuantity = (System.Web.UI.WebControls.BoundColumn)this.dg_GoodsItemList.Columns[8];
                bcQuantity.DataFormatString = "{0:" + TORRETOAppInfo.NumericFormat + "}";
                bcQuantity = (System.Web.UI.WebControls.BoundColumn)this.dg_GoodsItemList.Columns[9];
                bcQuantity.DataFormatString = "{0:" + TORRETOAppInfo.QuantityFormat + "}";
                bcQuantity = (System.Web.UI.WebControls.BoundColumn)this.dg_GoodsItemList.Columns[5];
                bcQuantity.DataFormatString = "{0:" + TORRETOAppInfo.IntQuantityFormat + "}";
                bcQuantity = (System.Web.UI.WebControls.BoundColumn)this.dg_GoodsItemList.Columns[6];
                bcQuantity.DataFormatString = "{0:" + TORRETOAppInfo.QuantityFormat + "}";
				
                sGoodsID = this.GetParam("asGoodsID");
                // Without a goods ID the designer title stays and also becomes PageTitle below.
                if ("" != sGoodsID)
                {
                    this.TORRETOLabelTitle1.Text = "款式" + sGoodsID + "的材料列表";
                }

                this.PageTitle = this.TORRETOLabelTitle1.Text;
				this.DataGridBind();
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.TORRETOButtonAdd1.Click += new System.EventHandler(this.TORRETOButtonAdd1_Click);
            this.TORRETOButtonEdit1.Click += new System.EventHandler(this.TORRETOButtonEdit1_Click);
            this.TORRETOButtonView1.Click += new System.EventHandler(this.TORRETOButtonView1_Click);
            this.TORRETOButtonDelete1.Click += new System.EventHandler(this.TORRETOButtonDelete1_Click);
            this.TORRETOButtonExit1.Click += new System.EventHandler(this.TORRETOButtonExit1_Click);
            this.dg_GoodsItemList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_GoodsItemList_ItemDataBound);
            this.DataGridOfPage = this.dg_GoodsItemList;
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// 将查询结果显示在DataGrid中
        /// </summary>
        public override void DataGridBind()
        {
            // An empty filter is passed when SQLFilter is null or empty, so GetGoodsItemRecordSet
            // receives a string in either case.
            string      sGoodsItemSQLFilter  = string.Empty;    // 查询条件
            DataTable   dtGoodsItem          = null;            // 款式材料信息
      
            // 查询条件
            if (null != this.SQLFilter && "" != this.SQLFilter)
                sGoodsItemSQLFilter = this.SQLFilter;
				
            // 查询款式材料信息
            if (true == this.GoodsItemOperate.GetGoodsItemRecordSet(sGoodsItemSQLFilter, ref dtGoodsItem))
            {
                // Rebinding here raises ItemDataBound for each row, which rewrites the name and
                // size cells.
                this.dg_GoodsItemList.DataSource = dtGoodsItem;
                this.dg_GoodsItemList.DataBind();
            }
            else
            {
                // On failure the grid keeps whatever it last showed.
                this.MessageBox(this.GoodsItemOperate.LastError);
                return;
            }
        }

        private void dg_GoodsItemList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string sOriginalID      = string.Empty; // 材料ID
            string sName            = string.Empty; // 材料名称/单位名称

            // ItemIndex is -1 for header, footer and pager rows, which have no data cells to
            // rewrite.
            if (e.Item.ItemIndex == -1) //说明数据项不是DataItem就返回
                return;

            // Cell 3 holds a material ID that is swapped for its name when the lookup succeeds;
            // otherwise the ID stays.
            sOriginalID = ((TableRow)e.Item).Cells[3].Text;
            if (true == this.GoodsItemOperate.GetMaterialNameByID(sOriginalID,ref sName))
            {
                ((TableRow)e.Item).Cells[3].Text = sName; 
            }

            // Cell 11 holds the unit ID. With cells 7 "1.20" and 8 "3.00" (already formatted) and
            // unit "m", cell 4 becomes "1.20*3.00(m)" and cell 6 gets "m" appended. An empty or
            // missing unit gives "1.20*3.00".
            if (true == this.GoodsItemOperate.GetUnitNameByID(((TableRow)e.Item).Cells[11].Text,ref sName))
            {
				if (null != sName && "" != sName)
					((TableRow)e.Item).Cells[4].Text = ((TableRow)e.Item).Cells[7].Text + "*" + ((TableRow)e.Item).Cells[8].Text + "(" + sName + ")";
				else
					((TableRow)e.Item).Cells[4].Text = ((TableRow)e.Item).Cells[7].Text + "*" + ((TableRow)e.Item).Cells[8].Text;
                ((TableRow)e.Item).Cells[6].Text = ((TableRow)e.Item).Cells[6].Text + sName;
            }
			else
				((TableRow)e.Item).Cells[4].Text = ((TableRow)e.Item).Cells[7].Text + "*" + ((TableRow)e.Item).Cells[8].Text;
        }

        /// <summary>
        /// Passes the goods ID on for the add page, taken from hidden cell 10 of the first row when
        /// rows exist, else from the incoming parameter.
        /// </summary>
        private void TORRETOButtonAdd1_Click(object sender, System.EventArgs e)
        {
            string sGoodsID = string.Empty; // 款式ID

            // When the button reports that execution should not continue, the goods ID is not
            // stored.
            if (false == this.TORRETOButtonAdd1.IsContinueExecute)
            {
                return;
            }
            if (0 < this.dg_GoodsItemList.Items.Count)
                sGoodsID = this.dg_GoodsItemList.Items[0].Cells[10].Text;
            else
                sGoodsID = this.GetParam("asGoodsID");

            this.SetParam("asGoodsID",sGoodsID);
        }

        /// <summary>
        /// SelectedIndex is -1 when no row is selected; the ID is read from cell 0 of the selected
        /// row.
        /// </summary>
        private void TORRETOButtonEdit1_Click(object sender, System.EventArgs e)
        {
			int		iIndex = -1;		// 选择项索引
			string	sID    = ""; // ID

			// 判断选择
			iIndex = this.dg_GoodsItemList.SelectedIndex;
			if (-1 == iIndex)
			{
				this.MessageBox("请选择要修改的款式材料记录");
				return;
			}

			// 取得选择记录
			sID = this.dg_GoodsItemList.Items[iIndex].Cells[0].Text;			

			// 传递参数
			this.SetParam("asID",sID);
			// The goods ID is forwarded so the edit page can title itself and the way back can
			// rebuild this list.
			this.SetParam("asGoodsID",this.GetParam("asGoodsID"));
			// 打开修改页面
			this.Transfer("FG_GoodsItemEdit.aspx");
        }

        private void TORRETOButtonView1_Click(object sender, System.EventArgs e)
        {
			int		iIndex = -1;		// 选择项索引
			string	sID    = ""; // ID

			iIndex = this.dg_GoodsItemList.SelectedIndex;
			if (-1 == iIndex)
			{
				this.MessageBox("请选择要查看的款式材料记录");
				return;
			}

			// 取得选择记录
			sID = this.dg_GoodsItemList.Items[iIndex].Cells[0].Text;			

			// 传递参数
			this.SetParam("asID",sID);
			this.SetParam("asGoodsID",this.GetParam("asGoodsID"));
			// 打开查看页面
			this.Transfer("FG_GoodsItemEdit.aspx");
        }

        /// <summary>
        /// The line is deleted by the ID in cell 0 of the selected row, and the grid is rebound
        /// only after a successful delete.
        /// </summary>
        private void TORRETOButtonDelete1_Click(object sender, System.EventArgs e)
        {
			int		iIndex    = -1;		    // 选择项索引
			string	sID       = string.Empty; // ID
            bool    bResult   = false;        // 处理结果

			// 判断选择
			iIndex = this.dg_GoodsItemList.SelectedIndex;
			if (-1 == iIndex)
			{
				this.MessageBox("请选择要删除的款式材料记录");
				return;
			}

			// 取得选择记录
			sID = this.dg_GoodsItemList.Items[iIndex].Cells[0].Text;			
            bResult = this.GoodsItemOperate.DeleteGoodsItem(sID);
            if (false == bResult)
            {
                this.MessageBox(this.GoodsItemOperate.LastError);
                return;
            }

            // 刷新DataGrid视图
			this.DataGridBind();
        }

        /// <summary>
        /// In view mode exit does nothing extra; otherwise the goods is checked in using the ID
        /// from the first row's cell 10, or from the parameter when the grid is empty.
        /// </summary>
        private void TORRETOButtonExit1_Click(object sender, System.EventArgs e)
        {
            string sGoodsID = string.Empty; // 款式ID

            switch (this.OpenType.ToLower())
            {
                case "view":
                    break;
                default:
                    if (0 < this.dg_GoodsItemList.Items.Count)
                        sGoodsID = this.dg_GoodsItemList.Items[0].Cells[10].Text;
                    else
                        sGoodsID = this.GetParam("asGoodsID");
            
                    GoodsItemOperate.CheckInGoods(sGoodsID);
                    break;
            }
        }
    }
}
