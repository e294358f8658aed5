/*
 * Lists current stock by material and fills in derived text row by row. The first request sets the
 * quantity format of column 2, copies the title and binds. DataGridBind merges SQLFilter, the
 * hidden filter field and the remembered SQLQueryStr the same way the stock-in list does.
 * ItemDataBound then rewrites the quantity cell, puts the stock unit's name in column 3 and
 * replaces the employee ID in column 4 with a name. Changes to the hidden filter field rebind.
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
	/// FS_NowStockList 的摘要说明。
	/// </summary>
	public class FS_NowStockList : torreto.IxveTia.Web.UI.TORRETOListPage
	{
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonPrint TORRETOButtonPrint1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid dg_NowStockList;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQuery TORRETOButtonQuery1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden tb_QueryFilterString;

		private CNowStockOperate NowStockOperate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			BoundColumn objBoundColumn = null;
			// Created before the IsPostBack test because ItemDataBound and the filter rebind run
			// on postbacks too.
			NowStockOperate = new CNowStockOperate(ConnectString, ConnectType, DbmsType);
			
			if (!IsPostBack)	
			{
				// 根据当前数量类型设定库存数量列的显示格式
				objBoundColumn = (BoundColumn)dg_NowStockList.Columns[2];
				objBoundColumn.DataFormatString = "{0:" + TORRETOAppInfo.QuantityFormat + "}";
				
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
			this.dg_NowStockList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_NowStockList_ItemDataBound);
			this.tb_QueryFilterString.ServerChange += new System.EventHandler(this.tb_QueryFilterString_ServerChange);
			DataGridOfPage = this.dg_NowStockList;
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		public override void DataGridBind()
		{
			string strQuery = string.Empty;
			string strCurQuery = string.Empty;
			string strQueryFilterString = string.Empty;
			DataTable tbNowStock = null;
			
			// 取得当前页面的查询条件字符串
			strQueryFilterString = this.tb_QueryFilterString.Value;
			strCurQuery = this.NowStockOperate.GetQueryFilterString(strQueryFilterString);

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

			if (this.NowStockOperate.GetNowStockRecordSet(strQuery, ref tbNowStock))
			{
				this.dg_NowStockList.DataSource = tbNowStock;
				this.dg_NowStockList.DataBind(); 
			}
			else
			{
				MessageBox(this.NowStockOperate.LastError);
			}
		}

		// 逐行设置库存数量列表的显示内容
		private void dg_NowStockList_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			double dTotle = 0;
			double dUsed = 0;
			double dToUse = 0;
			double dMayBeOccupy = 0;
			
			string strMayBeOccupy = string.Empty;
			string strUsed = string.Empty;
			string strTotle = string.Empty;
			string strText = string.Empty;
			string sID = string.Empty;
			string sUnit = string.Empty;
			
			// 数据项
			if (-1 == e.Item.ItemIndex)
			{
				return;
			}
			
			// 物料的ID
			sID = e.Item.Cells[0].Text;
			
			// 库存数量为空时，取得当前库存数量并加标记显示
			strText = e.Item.Cells[2].Text;
			if ("&nbsp;"== strText)
			{
				// When the quantity cell is empty, the current stock for the row's ID is fetched
				// and shown with a "**" prefix. The string-to-quantity round trip applies the
				// configured quantity formatting.
				if (this.NowStockOperate.GetNowStockNumByID(sID, ref strMayBeOccupy))
				{
					e.Item.Cells[2].Text = "**    " + TORRETODataConvert.QuantityToString(TORRETODataConvert.StringToQuantity(strMayBeOccupy));
				}
			}
			// 显示实际占用的物料数
			else
			{
				// 取得商品可能占用的库存
				strMayBeOccupy = e.Item.Cells[5].Text;
				// Column 5 holds another ID. Its stock (strTotle) is multiplied by the row
				// material's need (strUsed). Example: a total of 4 and a need of 2.5 give dToUse
				// 10, so a cell reading "25" becomes "*(10 + 15) 25". If any lookup fails, the
				// cell keeps its value.
				if ("&nbsp;" != strMayBeOccupy && this.NowStockOperate.GetNowStockNumByID(strMayBeOccupy, ref strTotle) 
					&& this.NowStockOperate.GetMaterialNeedNumByID(sID, ref strUsed))
				{
					dTotle = TORRETODataConvert.StringToQuantity(strTotle);
					dUsed = TORRETODataConvert.StringToQuantity(strUsed);
					dMayBeOccupy = TORRETODataConvert.StringToQuantity(strText);
					dToUse = dTotle * dUsed;
					e.Item.Cells[2].Text = "*(" + TORRETODataConvert.QuantityToString(dToUse) 
						+ " + " + TORRETODataConvert.QuantityToString((dMayBeOccupy - dToUse)) + ") " + strText;
				}
			}
			
			// 显示库存数量对应的单位
			sID = e.Item.Cells[0].Text;
			if ("&nbsp;" != sID 
				&& NowStockOperate.GetOMStockUnit(sID, ref strTotle) 
				&& NowStockOperate.GetUnitNameByID(strTotle, ref strText)
				)
			{
				e.Item.Cells[3].Text = strText;
			}
			
			// 显示库管员的姓名
			sUnit = e.Item.Cells[4].Text;
			// The employee ID is replaced with a name only when the cell is not empty and the
			// lookup succeeds.
			if ("&nbsp;" != sUnit && this.NowStockOperate.GetEmployeeNameByID(sUnit, ref strText))
			{
				e.Item.Cells[4].Text = strText;
			}
		}
		/// <summary>
		/// Fires on a postback where the hidden field's posted value changed, so a new filter is
		/// applied immediately.
		/// </summary>
		private void tb_QueryFilterString_ServerChange(object sender, System.EventArgs e)
		{
			DataGridBind();
		}
	}
}
