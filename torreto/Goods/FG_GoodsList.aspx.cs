/*
 * Lists goods records in a grid and sends the selected row to the goods edit page or the
 * material-item list. Each request builds a CGoodsOperate from the page's connection settings.
 * DataGridBind loads rows through it, filtered by SQLFilter plus the query from the hidden field,
 * and ItemDataBound replaces the employee ID in the fourth cell with a name. Every button handler
 * takes the record ID from the first cell of the selected row, so a row must be selected first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto;
using torreto.IxveTia;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;
using torreto.IxveTia.Data;

namespace torreto.Goods
{
	/// <summary>
	/// FG_GoodsList 的摘要说明。
	/// </summary>
	public class FG_GoodsList : TORRETOListPage
	{
		protected TORRETOLabelTitle TORRETOLabelTitle1;
		protected TORRETOButtonAdd TORRETOButtonAdd1;
		protected TORRETOButtonEdit TORRETOButtonEdit1;
		protected TORRETOButtonView TORRETOButtonView1;
		protected TORRETOButtonDelete TORRETOButtonDelete1;
		protected TORRETOButtonQuery TORRETOButtonQuery1;
		protected TORRETOButtonExit TORRETOButtonExit1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden tb_QueryFilterString;
		protected TORRETODataGrid dg_GoodsList;
		protected TORRETOButtonDataSet TORRETOButtonDataSet1;
		protected TORRETOButtonCost TORRETOButtonCost1;
		protected System.Web.UI.HtmlControls.HtmlInputButton bt_refurbish;
		protected TORRETOButtonPrint TORRETOButtonPrint1;
		protected TORRETOButtonCopy TORRETOButtonCopy1;
		
		/// <summary>
		/// Created again in every Page_Load, which runs before postback click and change handlers,
		/// so those handlers can always use it.
		/// </summary>
		CGoodsOperate GoodsOperate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			GoodsOperate = new CGoodsOperate(this.ConnectString,this.ConnectType,this.DbmsType);
			
			// The grid is bound only on the first load; on postbacks it is rebound only where a
			// handler calls DataGridBind.
			if(!this.IsPostBack)
			{
				this.PageTitle = TORRETOLabelTitle1.Text;
				this.DataGridBind();
			}
		}

		#region Web 窗体设计器生成的代码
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
			// 初始化全局变量
			this.TORRETOButtonEdit1.Click += new System.EventHandler(this.TORRETOButtonEdit1_Click);
			this.TORRETOButtonView1.Click += new System.EventHandler(this.TORRETOButtonView1_Click);
			this.TORRETOButtonDelete1.Click += new System.EventHandler(this.TORRETOButtonDelete1_Click);
			this.TORRETOButtonDataSet1.Click += new System.EventHandler(this.TORRETOButtonDataSet1_Click);
			this.TORRETOButtonCopy1.Click += new System.EventHandler(this.TORRETOButtonCopy1_Click);
			this.dg_GoodsList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_GoodsList_ItemDataBound);
			this.tb_QueryFilterString.ServerChange += new System.EventHandler(this.tb_QueryFilterString_ServerChange);
			this.DataGridOfPage = this.dg_GoodsList;	
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		#region DataGrid
		public override void DataGridBind()
		{
			string sFilter = string.Empty;		//过滤条件
			string sQueryString = string.Empty;
			string sQueryFilterString = string.Empty;
			DataTable objDataTable = null;

			sQueryString = this.tb_QueryFilterString.Value;
			sQueryFilterString =  GoodsOperate.GetQueryFilterString(sQueryString);

			// The filter is SQLFilter, then " and ", then the query part; e.g. SQLFilter "a=1" and
			// query "b=2" give "a=1 and b=2", and either part alone is used as it is.
			if(null != this.SQLFilter && string.Empty != this.SQLFilter)
			{
				sFilter = this.SQLFilter;
			}	
			if(null != sQueryFilterString && string.Empty != sQueryFilterString)
			{
				if(sFilter != string.Empty)	sFilter += " and ";
				sFilter += sQueryFilterString;
				// A non-empty query is stored in SQLQueryStr, so a later bind whose hidden field
				// yields no filter reuses it through the else branch.
				this.SQLQueryStr = sQueryFilterString;
			}
			else if(null != this.SQLQueryStr && string.Empty != this.SQLQueryStr)
			{
				if(sFilter != string.Empty)	sFilter += " and ";
				sFilter += this.SQLQueryStr;
			}

			// If loading fails, the grid keeps its previous rows and only LastError is shown.
			if(GoodsOperate.GetGoodsRecordSet(sFilter,ref objDataTable))
			{
				this.dg_GoodsList.DataSource = objDataTable;
				this.dg_GoodsList.DataBind();
				return;
			}
			
			this.MessageBox(GoodsOperate.LastError);
		}

		private void dg_GoodsList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string sEmployeeID = string.Empty;
			string sEmployeeName = string.Empty;

			// Header, footer and pager items have ItemIndex -1 and carry no data.
			if(e.Item.ItemIndex == -1)
			{	
				return;
			}

			sEmployeeID = e.Item.Cells[3].Text;
			// The grid renders an empty cell as &nbsp;, so blank IDs are skipped; if the name
			// lookup fails, the ID text stays in the cell.
			if("&nbsp;" != sEmployeeID)
			{
				if (GoodsOperate.GetEmployeeNameByID(sEmployeeID,ref sEmployeeName))
				{
					e.Item.Cells[3].Text = sEmployeeName;
				}
			}
		}
		#endregion

		#region Button 事件处理程序EDIT
		private void TORRETOButtonEdit1_Click(object sender, System.EventArgs e)
		{
			int iSelect = -1;
			string sID = string.Empty;
			bool bResult = false;

			// SelectedIndex is -1 when no row is selected.
			iSelect = this.dg_GoodsList.SelectedIndex;
			if(-1==iSelect)
			{
				this.MessageBox("请选择要修改的款式记录");
				return;
			}

			sID = this.dg_GoodsList.Items[iSelect].Cells[0].Text;	
			// The edit page opens only when CheckOutGoods returns true; on false its LastError is
			// shown and the list stays.
			bResult = GoodsOperate.CheckOutGoods(sID);
			
			if(false == bResult)
			{
				this.MessageBox(GoodsOperate.LastError);
				return;
			}
			else
			{
				this.SetParam("asID",sID);
				this.Transfer("FG_GoodsEdit.aspx");
			}
		}
		#endregion

		#region Button 事件处理程序View
		private void TORRETOButtonView1_Click(object sender, System.EventArgs e)
		{
			int iSelect = -1;
			string sID = string.Empty;

			iSelect = this.dg_GoodsList.SelectedIndex;
			if(-1==iSelect)
			{
				this.MessageBox("请选择要查看的款式记录");
				return;
			}

			// Unlike edit, there is no CheckOutGoods call, so viewing opens even when editing
			// would be refused.
			sID = this.dg_GoodsList.Items[iSelect].Cells[0].Text;												

			this.SetParam("asID",sID);
			this.Transfer("FG_GoodsEdit.aspx");
		}
		#endregion

		#region Button 事件处理程序Delete
		private void TORRETOButtonDelete1_Click(object sender, System.EventArgs e)
		{
			int iSelect = -1;
			string sID = string.Empty;
			bool bResult = false;

			iSelect = this.dg_GoodsList.SelectedIndex;
			if(-1==iSelect)
			{
				this.MessageBox("请选择要删除的款式记录");
				return;
			}

			sID = this.dg_GoodsList.Items[iSelect].Cells[0].Text;		

			bResult = GoodsOperate.DeleteGoods(sID);
			if(false==bResult)
			{
				this.MessageBox(GoodsOperate.LastError);
				return;
			}
			
			// Rebinding removes the deleted row from the grid; a failed delete returns earlier and
			// leaves the grid unchanged.
			this.DataGridBind();//绑定DataGrid对象
		}
		#endregion

		#region Button 事件处理程序Copy
		private void TORRETOButtonCopy1_Click(object sender, System.EventArgs e)
		{
			int iSelect = -1;
			string sID = string.Empty;
			
			// Returns at once when the copy button reports that execution should not continue.
			if(false == this.TORRETOButtonCopy1.IsContinueExecute)
				return;

			iSelect = this.dg_GoodsList.SelectedIndex;
			if(-1==iSelect)
			{
				this.MessageBox("请选择要复制的款式记录");
				return;
			}

			sID = this.dg_GoodsList.Items[iSelect].Cells[0].Text;		

			this.SetParam("asID",sID);
			this.Transfer("FG_GoodsEdit.aspx");
		}
		#endregion

		private void tb_QueryFilterString_ServerChange(object sender, System.EventArgs e)
		{
			// ServerChange fires on a postback in which the hidden field's value changed, so a new
			// query string reloads the grid.
			DataGridBind();//绑定DataGrid对象
		}

		#region Button 事件处理程序DataSet
		private void TORRETOButtonDataSet1_Click(object sender, System.EventArgs e)
		{
			int iSelect = -1;
			string sID = string.Empty;
			bool bResult = false;

			iSelect = this.dg_GoodsList.SelectedIndex;
			if(-1==iSelect)
			{
				this.MessageBox("请选择要进行材料设置的款式记录");
				return;
			}

			sID = this.dg_GoodsList.Items[iSelect].Cells[0].Text;	
			bResult = GoodsOperate.CheckOutGoods(sID);
			
			// Both branches pass the same goods ID and filter; only asOpenType differs: "view"
			// when CheckOutGoods fails and "add" when it succeeds.
			if(false == bResult)
			{
				this.MessageBox(GoodsOperate.LastError + "，只能以查看的方式打开");
				this.SetParam("asGoodsID",sID);
				this.SetParam("asOpenType","view");
				// Single quotes are doubled for the SQL literal; e.g. ID O'K becomes
				// szGoodsID='O''K'.
				this.SetParam("asSql","szGoodsID='" + sID.Replace("'","''") + "'");
				this.OpenWebForm("FG_GoodsItemList.aspx");
				return;
			}
			else
			{					
				this.SetParam("asGoodsID",sID);
				this.SetParam("asOpenType","add");
				this.SetParam("asSql","szGoodsID='" + sID.Replace("'","''") + "'");
				this.OpenWebForm("FG_GoodsItemList.aspx");
			}
		}
		#endregion
	}
}
