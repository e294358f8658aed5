/*
 * Lists machining cost records in a grid and sends the selected row to FG_MachiningEdit.aspx for
 * editing or viewing, or deletes it. A CMachiningOperate built in every Page_Load supplies the
 * rows, filtered by SQLFilter alone. It also supplies the lookups in ItemDataBound that replace
 * the type ID in the first cell and the owner ID in the fifth cell with names. Handlers read the
 * record ID from the second cell of the selected row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto;
using torreto.IxveTia;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.Goods
{
	/// <summary>
	/// FG_MachiningList 的摘要说明。
	/// </summary>
	public class FG_MachiningList : TORRETOListPage
	{
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonAdd TORRETOButtonAdd1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonEdit TORRETOButtonEdit1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonView TORRETOButtonView1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonDelete TORRETOButtonDelete1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid dg_MachiningList;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;
		protected TORRETOButtonPrint TORRETOButtonPrint1;

		CMachiningOperate MachiningOperate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
			MachiningOperate = new CMachiningOperate(this.ConnectString,this.ConnectType,this.DbmsType);
			
			// The grid is bound only on the first load; after a delete, the delete handler rebinds
			// it.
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
			this.dg_MachiningList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_MachiningList_ItemDataBound);
			this.DataGridOfPage = this.dg_MachiningList;	
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region DataGrid
		public override void DataGridBind()
		{
			string sFilter = string.Empty;		//过滤条件
			DataTable objDataTable = null;

			// No query field is combined here; an empty SQLFilter passes an empty filter.
			if(null != this.SQLFilter && string.Empty != this.SQLFilter)
			{
				sFilter = SQLFilter;
			}				
			
			if(MachiningOperate.GetMachiningRecordSet(sFilter,ref objDataTable))
			{
				this.dg_MachiningList.DataSource = objDataTable;
				this.dg_MachiningList.DataBind();
				return;
			}
			
			this.MessageBox(MachiningOperate.LastError);
		}

		private void dg_MachiningList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string sItemText = string.Empty;
			string sEmployeeName = string.Empty;
			string sTypeName = string.Empty;

			// Header, footer and pager items (ItemIndex -1) carry no data.
			if(e.Item.ItemIndex == -1)
			{	
				return;
			}

			sItemText = e.Item.Cells[0].Text;
			// Blank cells render as &nbsp; and are skipped; if a lookup fails, the raw ID stays in
			// the cell.
			if("&nbsp;" != sItemText)
			{
				if(MachiningOperate.GetSimpleDataNameByID("MachiningType",sItemText,ref sTypeName))
				{
					e.Item.Cells[0].Text = sTypeName;
				}
			}
			sItemText = e.Item.Cells[4].Text;
			if("&nbsp;" != sItemText)
			{
				if (MachiningOperate.GetEmployeeNameByID(sItemText,ref sEmployeeName))
				{
					e.Item.Cells[4].Text = sEmployeeName;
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

			iSelect = dg_MachiningList.SelectedIndex;
			if(-1==iSelect)
			{
				MessageBox("请选择要修改的加工费用记录");
				return;
			}

			// The ID is in Cells[1], because the first column holds the type.
			sID = this.dg_MachiningList.Items[iSelect].Cells[1].Text;	
			// The edit page opens only after CheckOutMachining succeeds; its Back button checks
			// the record in again.
			bResult = MachiningOperate.CheckOutMachining(sID);
			
			if(false == bResult)
			{
				MessageBox(MachiningOperate.LastError);
				return;
			}
			else
			{
				this.SetParam("asID",sID);
				this.Transfer("FG_MachiningEdit.aspx");
			}
		}
		#endregion

		#region Button 事件处理程序View
		private void TORRETOButtonView1_Click(object sender, System.EventArgs e)
		{
			int iSelect = -1;
			string sID = string.Empty;

			iSelect = dg_MachiningList.SelectedIndex;
			if(-1==iSelect)
			{
				MessageBox("请选择要查看的加工费用记录");
				return;
			}

			// View opens the same page without checking the record out.
			sID = this.dg_MachiningList.Items[iSelect].Cells[1].Text;												

			this.SetParam("asID",sID);
			this.Transfer("FG_MachiningEdit.aspx");
		}
		#endregion

		#region Button 事件处理程序Delete
		private void TORRETOButtonDelete1_Click(object sender, System.EventArgs e)
		{
			int iSelect = -1;
			string sID = string.Empty;
			bool bResult = false;

			iSelect = dg_MachiningList.SelectedIndex;
			if(-1==iSelect)
			{
				MessageBox("请选择要删除的加工费用记录");
				return;
			}

			sID = this.dg_MachiningList.Items[iSelect].Cells[1].Text;		

			bResult = MachiningOperate.DeleteMachining(sID);
			if(false==bResult)
			{
				MessageBox(MachiningOperate.LastError);
				return;
			}
			
			// Rebinding removes the deleted row from the grid; a failed delete returns before this
			// point.
			this.DataGridBind();//绑定DataGrid对象
		}
		#endregion
	}
}
