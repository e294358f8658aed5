/*
 * Lists out-stock records in dg_OutStockList and routes to the edit page. DataGridBind builds the
 * WHERE text from SQLFilter plus either a new filter from tb_QueryFilterString or the remembered
 * SQLQueryStr. ItemDataBound then replaces unit and employee IDs with their names. Edit checks the
 * record out before transferring to FS_OutStockEdit.aspx with asID, while View transfers without
 * checking it out.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

using torreto.Stock;

namespace torreto.Stock
{
	/// <summary>
	/// FS_OutStockList 的摘要说明。
	/// </summary>
	public class FS_OutStockList : TORRETOListPage 
	{
		protected TORRETOLabelTitle TORRETOLabelTitle1;
		protected TORRETOButtonAdd TORRETOButtonAdd1;
		protected TORRETOButtonView TORRETOButtonView1;
		protected TORRETOButtonQuery TORRETOButtonQuery1;
		protected TORRETOButtonExit TORRETOButtonExit1;
		protected TORRETOButtonPrint TORRETOButtonPrint1;
		protected TORRETOButtonEdit TORRETOButtonEdit1;
		protected TORRETODataGrid dg_OutStockList;
		protected HtmlInputHidden tb_QueryFilterString;
		/// <summary>
		/// Recreated in Page_Load on every request before any handler uses it.
		/// </summary>
		COutStockOperate OutStockOperate;

		#region constructure
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			BoundColumn oBoundColumn;

			OutStockOperate = new COutStockOperate(this.ConnectString, this.ConnectType, this.DbmsType);

			if(!IsPostBack)
			{
				// 设定出库数量小数位数
				oBoundColumn = (BoundColumn)dg_OutStockList.Columns[3];
				// For example, a QuantityFormat of "N2" gives "{0:N2}" for column 3.
				oBoundColumn.DataFormatString = "{0:" + TORRETOAppInfo.QuantityFormat + "}";

				this.PageTitle = TORRETOLabelTitle1.Text;
				this.DataGridBind();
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
			this.dg_OutStockList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_OutStockList_ItemDataBound);
			this.tb_QueryFilterString.ServerChange += new System.EventHandler(this.tb_QueryFilterString_ServerChange);
			this.DataGridOfPage = this.dg_OutStockList;
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		/// <summary>
		/// Example: if SQLFilter is "A" and the filter string gives "B", the query is "A and B" and
		/// "B" is stored in SQLQueryStr. A later bind with no new filter again uses "A and B". When
		/// both are empty, an empty string is passed to GetOutStockRecordSet.
		/// </summary>
		public override void DataGridBind()
		{
			string sSql = string.Empty;
			string sWhereSql = string.Empty;
			string sQueryFilterString = string.Empty;
			DataTable dataSet = null;


			sQueryFilterString = this.tb_QueryFilterString.Value;

			sWhereSql = OutStockOperate.GetQueryFilterString(sQueryFilterString);

			if(this.SQLFilter != null && string.Empty != this.SQLFilter)
			{
				sSql = SQLFilter;
			}
			if(sWhereSql != null && string.Empty !=sWhereSql)
			{
				if(string.Empty != sSql)
				{
					sSql += " and ";
				}
				sSql += sWhereSql;

				// Remembered so that later binds without a new filter string still apply the last
				// query.
				this.SQLQueryStr = sWhereSql;
			}
			else if(this.SQLQueryStr != null && string.Empty != this.SQLQueryStr)
			{
				if(string.Empty != sSql)
				{
					sSql += " and ";
				}
				sSql += this.SQLQueryStr;
			}

			if(OutStockOperate.GetOutStockRecordSet(sSql, ref dataSet))
			{
				this.dg_OutStockList.DataSource = dataSet;
				this.dg_OutStockList.DataBind();
			}
			else
			{
				this.MessageBox(OutStockOperate.LastError);
			}
		}

		private void dg_OutStockList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
            //To index itemIndex Row code
            string tmps = string.Empty;
            //To index itemIndex Row name
            string itemName = string.Empty;

			// Header and footer rows have ItemIndex -1 and hold no data.
			if(e.Item.ItemIndex == -1)
				return;
			
			tmps=e.Item.Cells[4].Text; //计量单位
			// A DataGrid renders an empty bound cell as "&nbsp;", so that value means there is no
			// ID to look up; a cell keeps its ID when the lookup fails.
			if( "&nbsp;"!=tmps)
			{
				//生成对应的名称
				if(OutStockOperate.GetUnitNameByID(tmps, ref itemName))
					e.Item.Cells[4].Text= itemName;
			}


			// Cells 6 and 7 both hold employee IDs and are resolved the same way.
			tmps=e.Item.Cells[6].Text; //经办人
			if( "&nbsp;"!=tmps)
			{
				if(OutStockOperate.GetEmployeeNameByID(tmps, ref itemName))
					e.Item.Cells[6].Text= itemName;
			}

			tmps=e.Item.Cells[7].Text; //经办人
			if( "&nbsp;"!=tmps)
			{
				if(OutStockOperate.GetEmployeeNameByID(tmps, ref itemName))
					e.Item.Cells[7].Text= itemName;
			}
		}

		private void TORRETOButtonEdit1_Click(object sender, System.EventArgs e)
		{
			int iIndex = -1;
			string sID = string.Empty;
			bool bRet = false;

			// SelectedIndex is -1 when no row is selected.
			iIndex = this.dg_OutStockList.SelectedIndex;
			if(-1 == iIndex)
			{
				MessageBox("请选择要修改的出库单记录");
				return;
			}

			sID = dg_OutStockList.Items[iIndex].Cells[0].Text;
	
			// The record is checked out before editing; the edit page's Back button releases it
			// with CheckInOutStock. If checkout fails, no transfer happens.
			bRet = OutStockOperate.CheckOutOutStock(sID);
			if(!bRet)
			{
				this.MessageBox(OutStockOperate.LastError);
				return;
			}

			this.SetParam("asID", sID);

			this.Transfer("FS_OutStockEdit.aspx");
		}

		private void TORRETOButtonView1_Click(object sender, System.EventArgs e)
		{
			int iIndex = -1;
			string sID = string.Empty;

			iIndex = this.dg_OutStockList.SelectedIndex;
			if(-1 == iIndex)
			{
				MessageBox("请选择要查看的出库单记录");
				return;
			}

			// Unlike Edit, View does not check the record out.
			sID = dg_OutStockList.Items[iIndex].Cells[0].Text;
	
			//跳转到出库单编辑界面
			this.SetParam("asID", sID);
			this.Transfer("FS_OutStockEdit.aspx");
		}

		/// <summary>
		/// Fires when the posted hidden value differs from the previous one, so a new filter string
		/// rebinds the grid at once.
		/// </summary>
		private void tb_QueryFilterString_ServerChange(object sender, System.EventArgs e)
		{
			this.DataGridBind();
		}
	}
}
