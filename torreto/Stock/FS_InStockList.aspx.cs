/*
 * Lists stock-in records in a grid and leads to the edit page. On the first request it sets number
 * formats for two columns, copies the title and binds. DataGridBind builds one condition from
 * SQLFilter, the hidden filter field and the remembered SQLQueryStr, joined by " and ".
 * ItemDataBound swaps ID cells for names. View and Edit pass the selected row's ID as asID to
 * FS_InStockEdit.aspx, and Edit first locks the record. A change in the hidden filter field
 * rebinds the grid.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.Stock
{
	/// <summary>
	/// Summary description for FS_InStockList.
	/// </summary>
	public class FS_InStockList : torreto.IxveTia.Web.UI.TORRETOListPage
	{
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonAdd TORRETOButtonAdd1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonView TORRETOButtonView1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQuery TORRETOButtonQuery1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonPrint TORRETOButtonPrint1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid dg_InStockList;
		protected System.Web.UI.HtmlControls.HtmlInputHidden tb_QueryFilterString;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonEdit TORRETOButtonEdit1;

		/// <summary>
		/// Rebuilt on every request in Page_Load and used by binding, row formatting and the Edit
		/// lock.
		/// </summary>
		private CInStockOperate InStockOperate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			BoundColumn objBoundColumn = null;
			// Created before the IsPostBack test because postback handlers, including the filter
			// rebind, need it.
			InStockOperate = new CInStockOperate(ConnectString, ConnectType, DbmsType);
			
			if (!IsPostBack)	
			{
				// 根据当前数量类型设定入库数量列的显示格式
				objBoundColumn = (BoundColumn)dg_InStockList.Columns[3];
				objBoundColumn.DataFormatString = "{0:" + TORRETOAppInfo.QuantityFormat + "}";
				// 根据当前配置单价数据格式设定配置单价列的显示格式
				objBoundColumn = (BoundColumn)dg_InStockList.Columns[5];
				objBoundColumn.DataFormatString = "{0:" + TORRETOAppInfo.PriceFormat + "}";
        	
				PageTitle = ((Label)TORRETOLabelTitle1).Text;
        
				DataGridBind();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.TORRETOButtonView1.Click += new System.EventHandler(this.TORRETOButtonView1_Click);
			this.TORRETOButtonEdit1.Click += new System.EventHandler(this.TORRETOButtonEdit1_Click);
			this.dg_InStockList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_InStockList_ItemDataBound);
			this.tb_QueryFilterString.ServerChange += new System.EventHandler(this.tb_QueryFilterString_ServerChange);
			DataGridOfPage = this.dg_InStockList;
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		// 重载DataGridBind方法，绑定列表数据
		public override void DataGridBind()
		{
			string strQuery = string.Empty;
			string strCurQuery = string.Empty;
			string strQueryFilterString = string.Empty;
			DataTable tbInStock = null;
			
			// 取得当前页面的查询条件字符串
			strQueryFilterString = this.tb_QueryFilterString.Value;
			// GetQueryFilterString turns the hidden field's raw value into a condition, which may
			// be empty.
			strCurQuery = this.InStockOperate.GetQueryFilterString(strQueryFilterString);

			// 从session中取出的动态查询条件
			if (null != SQLFilter && string.Empty != SQLFilter)
			{
				strQuery = SQLFilter;
			}
			
			// 由页面查询条件生成新的动态查询条件
			if (null != strCurQuery && string.Empty != strCurQuery)
			{
				if (string.Empty != strQuery)
				{
					strQuery += " and ";
				}
				strQuery += strCurQuery;
				
				// 记住当前查询对象的查询条件字符串
				this.SQLQueryStr = strCurQuery;
			}
			// 无新条件时，使用成员变量中保存的查询条件
			else if (null != this.SQLQueryStr && string.Empty != this.SQLQueryStr)
			{
				if (string.Empty != strQuery)
				{
					strQuery += " and ";
				}
				strQuery += this.SQLQueryStr;
			}

			// On failure the grid keeps its previous data and only the error is shown.
			if (this.InStockOperate.GetInStockRecordSet(strQuery, ref tbInStock))
			{
				this.dg_InStockList.DataSource = tbInStock;
				this.dg_InStockList.DataBind(); 
			}
			else
			{
				MessageBox(this.InStockOperate.LastError);
			}
		}
		
		private void dg_InStockList_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			string strUnitID = string.Empty;
			string strText = string.Empty;
			
			// 数据项
			if (-1 == e.Item.ItemIndex)
			{
				return;
			}
			
			// 库存数量是否为空
			strUnitID = e.Item.Cells[4].Text;
			// An empty bound cell renders as "&nbsp;", so empty cells skip the lookup. When a
			// lookup fails, the raw ID stays in the cell.
			if ("&nbsp;" != strUnitID)
			{
				if (this.InStockOperate.GetUnitNameByID(strUnitID, ref strText))
				{
					e.Item.Cells[4].Text = strText;
				}
			}
			
			// 配置单价是否为空
			strUnitID = e.Item.Cells[6].Text;
			if ("&nbsp;" != strUnitID)
			{
				if (this.InStockOperate.GetUnitNameByID(strUnitID, ref strText))
				{
					e.Item.Cells[6].Text = strText;
				}
			}
			
			// 放置位置是否为空
			strUnitID = e.Item.Cells[7].Text;
			if ("&nbsp;" != strUnitID)
			{
				if (this.InStockOperate.GetSimpleDataNameByID("StockPosition", strUnitID, ref strText))
				{
					e.Item.Cells[7].Text = strText;
				}
			}
			
			// 入库经办人是否为空
			strUnitID = e.Item.Cells[9].Text;
			if ("&nbsp;" != strUnitID)
			{
				if (this.InStockOperate.GetEmployeeNameByID(strUnitID, ref strText))
				{
					e.Item.Cells[9].Text = strText;
				}
			}
			
			// 质检员是否为空
			strUnitID = e.Item.Cells[10].Text;
			if ("&nbsp;" != strUnitID)
			{
				if (this.InStockOperate.GetEmployeeNameByID(strUnitID, ref strText))
				{
					e.Item.Cells[10].Text = strText;
				}
			}
		}

		// 查看记录
		private void TORRETOButtonView1_Click(object sender, System.EventArgs e)
		{
			int iItemIndex = -1;					// 选中列表的行索引
			string strID = string.Empty;			// 查看的入库单的ID

			
			// 如果列表中没有选中items？
			iItemIndex = this.dg_InStockList.SelectedIndex;
			if (-1 == iItemIndex)
			{
				MessageBox("请选择要查看的入库单记录");
				return;
			}
			
			// 获得选中的入库单的ID
			strID = this.dg_InStockList.Items[iItemIndex].Cells[0].Text;
			SetParam("asID", strID);
			Transfer("FS_InStockEdit.aspx");
		}

		// 修改记录
		private void TORRETOButtonEdit1_Click(object sender, System.EventArgs e)
		{
			int iItemIndex = -1;					// 选中列表的行索引
			string strID = string.Empty;			// 修改的入库单的ID
			bool bErr = false;
			
			// 如果列表中没有选中items？
			iItemIndex = this.dg_InStockList.SelectedIndex;
			if (-1 == iItemIndex)
			{
				MessageBox("请选择要修改的入库单记录");
				return;
			}
			
			// 获得选中的入库单的ID
			strID = this.dg_InStockList.Items[iItemIndex].Cells[0].Text;
			
			// 查询当前记录是否已加锁,当前记录加锁
			bErr = this.InStockOperate.CheckOutInStock(strID);
			if (false == bErr)
			{
				MessageBox(this.InStockOperate.LastError);
				return;
			}
			
			SetParam("asID", strID);
			Transfer("FS_InStockEdit.aspx");
		}
		
		/// <summary>
		/// Fires on a postback where the hidden field's posted value has changed, so a new filter
		/// is applied at once.
		/// </summary>
		private void tb_QueryFilterString_ServerChange(object sender, System.EventArgs e)
		{
			DataGridBind();
		}
	}
}
