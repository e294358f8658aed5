/*
 * Builds a material requirement report: MRP rows fetched through CBillMPSOperate are bound once on
 * first load, and each data row is filled in as it binds. Cells 0 and 2 hold IDs that are swapped
 * for looked-up names, cell 3 gets current stock converted to the fetch unit, and cell 4 gets the
 * sum of every column from 5 onward. Rows whose converted stock is below that sum are flagged.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
// Out torreto Library namespace
using torreto;
using torreto.IxveTia;
using torreto.IxveTia.Web;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;
using torreto.Bill;
using torreto.MMSBase;

namespace torreto.Bill
{
	/// <summary>
	/// Function: 物料需求报表处理
	/// </summary>
	public class FB_BillMRP : TORRETOListPage
	{
		protected TORRETOLabelTitle       TORRETOLabelTitle1;
		protected TORRETOButtonExit       TORRETOButtonExit1;
		protected TORRETODataGrid         dg_MRPList;
		protected TORRETOButtonPrint      TORRETOButtonPrint1;
		#region "定义页面常量"
		/// <summary>
		/// Created anew on every request in Page_Load, before any binding, because both
		/// DataGridBind and the ItemDataBound handler call through it.
		/// </summary>
		private CBillMPSOperate       BillMPSOperate = null;		// 物料需求计划处理类
		#endregion
		#region "页面装入及初始化 OnInit()"
		private void Page_Load(System.Object sender, System.EventArgs e)
		{
			BillMPSOperate = new CBillMPSOperate( this.ConnectString, this.ConnectType, this.DbmsType );
			// Paging is turned off so the whole MRP result renders as one list.
			if( !IsPostBack ) {
				// 不能分页
				this.dg_MRPList.AllowPaging = false;
				this.DataGridBind();
			}
		}
		#endregion
		#region "Web 窗体设计器生成的代码"
		protected override void OnInit(EventArgs e)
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
			this.dg_MRPList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_MRPList_ItemDataBound);
			this.DataGridOfPage = this.dg_MRPList;
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region "数据表格绑定 DataGridBind()"
		public override void DataGridBind()
		{
			int          liColumnCount = 0;
			string       lsColumnCount = String.Empty;
			DataTable    ldtRecord     = null;

			// The column count from the asColumnCount parameter is passed to GetMRPRecordSet; on
			// failure the grid stays unbound and LastError is shown.
			lsColumnCount = GetParam( "asColumnCount" );
			liColumnCount = torreto.IxveTia.Data.TORRETODataConvert.StringToInt( lsColumnCount );
			if( !this.BillMPSOperate.GetMRPRecordSet( liColumnCount, ref ldtRecord ) ) {
				this.MessageBox( this.BillMPSOperate.LastError );
				return;
			}
			this.dg_MRPList.DataSource = ldtRecord;
            this.dg_MRPList.DataBind();
		}
		#endregion 
		#region "DataGrid - dg_MRPList 事件处理程序 ItemDataBound() "
		private void dg_MRPList_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			int			 i                = 0;
			int			 liColumnCount    = 0;
			double		 ldMaterialSum    = 0;
			double       ldMaterialStock  = 0;
			double		 ldMaterialStockS = 0;
			bool         lbRet            = false;
			string       lsID             = string.Empty;
			string       lsName           = string.Empty;
			string       lsSum            = string.Empty;
			string       lsType           = string.Empty;
			string       lsNowStockNum    = string.Empty;
			string       lsStockUnit      = string.Empty;
			string       lsFetchUnit      = string.Empty;

			liColumnCount = e.Item.Cells.Count;
			e.Item.Cells[0].HorizontalAlign = HorizontalAlign.Left;
			e.Item.Cells[1].HorizontalAlign = HorizontalAlign.Left;
			// The alignment above reaches every item, header included; header and footer items
			// have ItemIndex -1 and stop here.
			if( e.Item.ItemIndex <= -1 ) {
				return;
			}
			// 名字
			lsID   = e.Item.Cells[0].Text;
			// An empty bound field renders as "&nbsp;", so that text means the ID is missing.
			if( "&nbsp;" != lsID ) {
				// The first character picks the lookup: M for material names, C for
				// GetOriginalNameByID names; IDs "0" and "1" get fixed captions instead, and a
				// failed lookup leaves cell 1 as bound.
				lsType = lsID.Substring( 0, 1 );
				if( "M" == lsType ) {
					lbRet = this.BillMPSOperate.GetMaterialNameByID( lsID, ref lsName );
					if( lbRet ) {
						e.Item.Cells[1].Text = lsName;
					}
				} else if( "C" == lsType ) {
					lbRet = this.BillMPSOperate.GetOriginalNameByID( lsID, ref lsName );
					if( lbRet ) {
						e.Item.Cells[1].Text = lsName;
					}
				} else if( "0" == lsID ) {
					e.Item.Cells[1].Text = "款号";
				} else if( "1" == lsID ) {
					e.Item.Cells[1].Text = "数量";
				}
			}

			// A row with ID "0" only gets its caption: no unit, stock, total or flag.
			if( "0" == lsID ) {
				return;
			}
			// 单位
			lsID = e.Item.Cells[2].Text;
			if( "&nbsp;" != lsID ) {
				lbRet = this.BillMPSOperate.GetUnitNameByID( lsID, ref lsName );
				if( lbRet ) {
					e.Item.Cells[2].Text = lsName;
				}
			}

			// 领料数
			ldMaterialStockS = 0;
			// The row at ItemIndex 1 gets no stock figure; for others, if any of the four lookups
			// fails, cell 3 keeps its bound text and ldMaterialStockS stays 0.
			if( 1 != e.Item.ItemIndex ) {
				lsID   = e.Item.Cells[0].Text;
				if( "&nbsp;" != lsID ) {
					lbRet = this.BillMPSOperate.GetNowStockNumByID( lsID, ref lsNowStockNum );
					if( lbRet ) {
						ldMaterialStock = torreto.IxveTia.Data.TORRETODataConvert.StringToQuantity( lsNowStockNum );
						lbRet = this.BillMPSOperate.GetOMStockUnit( lsID, ref lsStockUnit );
						if( lbRet ) {
							lbRet = this.BillMPSOperate.GetOMFetchUnit( lsID, ref lsFetchUnit );
							if( lbRet ) {
								lbRet = this.BillMPSOperate.GetUnitConversionOMNum( lsID, ldMaterialStock, lsStockUnit, lsFetchUnit, ref ldMaterialStockS);
								if( lbRet ) {
									lsName = torreto.IxveTia.Data.TORRETODataConvert.QuantityToString( ldMaterialStockS, true );
									e.Item.Cells[3].Text = lsName;
								}
							}
						}
					}
				}
			}

			ldMaterialSum = 0;
			// Cells "2", "3" and "5" in columns 5 onward give a total of 10 for cell 4.
			for( i = 5; i < liColumnCount; i++ ) {
				lsSum	  = e.Item.Cells[i].Text;
				ldMaterialSum += torreto.IxveTia.Data.TORRETODataConvert.StringToQuantity( lsSum );
			}
			
			lsType = lsID.Substring( 0, 1 );
			// Row 1 shows its total as an integer quantity, the others in the regular quantity
			// format.
			if( 1 == e.Item.ItemIndex ) {
				e.Item.Cells[4].Text = torreto.IxveTia.Data.TORRETODataConvert.IntQuantityToString( ldMaterialSum );
			} else {
				e.Item.Cells[4].Text = torreto.IxveTia.Data.TORRETODataConvert.QuantityToString( ldMaterialSum );
			}
			
			if( 1 != e.Item.ItemIndex ) {
				// Converted stock 8 against a total of 10 appends " *"; because a failed stock
				// lookup leaves 0, any positive total is flagged then.
				if( ldMaterialStockS < ldMaterialSum ) {
					e.Item.Cells[1].Text = e.Item.Cells[1].Text + " *";
					e.Item.Cells[1].ToolTip = "'*'号表示该原材料的物料需求大于库存量";
				}

			}
		}
        #endregion
	}
} 
