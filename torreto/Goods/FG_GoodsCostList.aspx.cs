/*
 * Lists goods in a grid with columns 3 to 5 shown as money, and opens the selected row either for
 * viewing in FG_GoodsEdit.aspx or in FG_GoodsCostSet.aspx for costing. DataGridBind joins the base
 * SQLFilter with a condition derived from the hidden tb_QueryFilterString field, and keeps that
 * condition in SQLQueryStr for later binds. A change to the hidden field or a click on
 * bt_refurbish posts back and rebinds. The ItemDataBound handler turns the employee ID in cell 6
 * into a name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web;
using torreto.IxveTia.Web.UI;

namespace torreto.Goods
{
	/// <summary>
	/// FG_GoodsCostList 的摘要描述。
	/// </summary>
	public class FG_GoodsCostList : torreto.IxveTia.Web.UI.TORRETOListPage
	{
		/// <summary>
		/// 設計器支援所需的變數。
		/// </summary>
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonView TORRETOButtonView1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQuery TORRETOButtonQuery1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;

		/// <summary>
		/// Rebuilt in Page_Load on every request before any handler uses it.
		/// </summary>
		CGoodsOperate GoodsOperate=null;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonCost TORRETOButtonCost1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid dg_GoodsList;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonPrint TORRETOButtonPrint1;
		/// <summary>
		/// Holds the raw query filter text; GetQueryFilterString turns it into a condition, and a
		/// server-side change to its value triggers a rebind.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden tb_QueryFilterString;
		/// <summary>
		/// Posting back through this button only rebinds the grid with the current filters.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputButton bt_refurbish;

		private void Page_Load(object sender, System.EventArgs e)
		{
			BoundColumn BDPriceColumn=null;

			GoodsOperate=new CGoodsOperate(ConnectString,ConnectType,DbmsType);

			if(!IsPostBack)
			{
				//DataGrid的列进行处理
				BDPriceColumn=(BoundColumn)dg_GoodsList.Columns[3];
				// Columns 3, 4 and 5 get a format built from MoneyFormat; if MoneyFormat were
				// "N2", the string would be "{0:N2}". The casts require those columns to be
				// BoundColumns.
				BDPriceColumn.DataFormatString="{0:"+TORRETOAppInfo.MoneyFormat+"}";
				BDPriceColumn=(BoundColumn)dg_GoodsList.Columns[4];
				BDPriceColumn.DataFormatString="{0:"+TORRETOAppInfo.MoneyFormat+"}";
				BDPriceColumn=(BoundColumn)dg_GoodsList.Columns[5];
				BDPriceColumn.DataFormatString="{0:"+TORRETOAppInfo.MoneyFormat+"}";
				
				base.PageTitle=TORRETOLabelTitle1.Text;
				DataGridBind();
			}
		}

		#region Web Form 設計工具產生的程式碼
		override protected void OnInit(EventArgs e)
		{
			//
			// 做 ASP.NET Web Form 設計工具等所需的初始化動作。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 設計器支援所需的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.TORRETOButtonView1.Click += new System.EventHandler(this.TORRETOButtonView1_Click);
			this.TORRETOButtonCost1.Click += new System.EventHandler(this.TORRETOButtonCost1_Click);
			this.dg_GoodsList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_GoodsList_ItemDataBound);
			this.tb_QueryFilterString.ServerChange += new System.EventHandler(this.tb_QueryFilterString_ServerChange);
			this.bt_refurbish.ServerClick += new System.EventHandler(this.bt_refurbish_ServerClick);
			this.DataGridOfPage = this.dg_GoodsList;
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

 #region DataGridBind
		/***************************/
		/// <summary> 
		///		用类CGoodsOperate来绑定DataGrid
		/// </summary> 
		/// <returns>void</returns> 
		/***************************/
		public override void DataGridBind() 
		{
			string strSQLQueryFilter=string.Empty;
			string strSQLOrder =string.Empty;

			string strQueryFilterString=string.Empty;
			DataTable dtTemp=null;

			//获得查询过滤字符串
			strQueryFilterString=tb_QueryFilterString.Value;
			// The derived condition may be empty, which selects the SQLQueryStr branch below.
			strSQLQueryFilter=GoodsOperate.GetQueryFilterString(strQueryFilterString);

			//设定SQLOrder字符串值
			if((SQLFilter!=null)&&(string.Empty!=SQLFilter))
			{
				// A null or empty SQLFilter leaves the string empty, so no leading " and " is
				// added.
				strSQLOrder =SQLFilter;
			}

			//设定SQLQueryStr字符串值
			if((strSQLQueryFilter!=null)&&(string.Empty!=strSQLQueryFilter)) 
			{
				if(string.Empty!=strSQLOrder)
				{
					strSQLOrder+=" and ";	
				} 
				strSQLOrder+=strSQLQueryFilter;	

				// Example: SQLFilter "A" and a new condition "B" give "A and B", and "B" is saved
				// in SQLQueryStr; a later bind whose condition comes back empty takes the else
				// branch and again sends "A and B". With no SQLFilter, the result is just "B".
				SQLQueryStr=strSQLQueryFilter;		
			} 
			else if((SQLQueryStr!=null)&&(string.Empty!=SQLQueryStr))
			{
				if(string.Empty!=strSQLOrder)
				{
					strSQLOrder+=" and ";	
				} 
				strSQLOrder+=SQLQueryStr;		
			}
			
			//从款式档案用类获得款式信息
			if(GoodsOperate.GetGoodsRecordSet(strSQLOrder,ref dtTemp))
			{
				dg_GoodsList.DataSource=dtTemp;
				dg_GoodsList.DataBind();
			}
			else
			{
				MessageBox(GoodsOperate.LastError);
			}
		}
 #endregion
		
 #region dg_GoodsList_ItemDataBound
		/***************************/
		/// <summary> 
		///		DataGrid项绑定时，改写录入人员编号为名称
		/// </summary> 
		/// <returns>void</returns> 
		/***************************/
		private void dg_GoodsList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string sValue=string.Empty;
			string strName=string.Empty;
	
			// Header and footer rows have ItemIndex -1 and are skipped.
			if(e.Item.ItemIndex==-1) return;

			//录入人员编号
			sValue=e.Item.Cells[6].Text;
			// Empty cells render as "&nbsp;" and are not looked up; a failed lookup leaves the ID
			// in the cell.
			if(("&nbsp;"!=sValue)&&
				GoodsOperate.GetEmployeeNameByID(sValue,ref strName))
			{
				e.Item.Cells[6].Text=strName;
			}
		}
 #endregion
		
 #region TORRETOButtonView_Click
		/***************************/
		/// <summary> 
		///		查看按钮事件，获得当前WTCDataGrid的选定行，传递各个数值，播放查看WebForm
		/// </summary> 
		/// <returns>void</returns> 
		/***************************/
		private void TORRETOButtonView1_Click(object sender, System.EventArgs e)
		{
			int iSelectedRowIndex=-1;

			string sID=string.Empty;

			//获得当前选定行
			iSelectedRowIndex=dg_GoodsList.SelectedIndex;
			if(-1==iSelectedRowIndex)
			{
				MessageBox("请选择要查看的款式记录");
				return;
			}
 
			// In this grid the goods ID is in cell 0.
			sID=dg_GoodsList.Items[iSelectedRowIndex].Cells[0].Text;
				
			//传递参数给款式编辑WebFrom页
			SetParam("asID",sID);
			
			//提交性转入修改WebFrom页
			Transfer("FG_GoodsEdit.aspx");
		}

		/***************************/
		/// <summary> 
		///		成本按钮事件，获得当前WTCDataGrid的选定行，传递各个数值，打开成本设置WebForm
		/// </summary> 
		/// <returns>void</returns> 
		/***************************/
		private void TORRETOButtonCost1_Click(object sender, System.EventArgs e)
		{
			int iSelectedRowIndex=-1;

			string sID=string.Empty;
			bool bReturn=false;


			//获得当前选定行
			iSelectedRowIndex=dg_GoodsList.SelectedIndex;
			if(-1==iSelectedRowIndex)
			{
				MessageBox("请选择要设置成本的款式记录");
				return;
			}
 
			sID=dg_GoodsList.Items[iSelectedRowIndex].Cells[0].Text;

			//检出此记录
			bReturn=GoodsOperate.CheckOutGoods(sID);
			if(!bReturn)
			{
				MessageBox(GoodsOperate.LastError+"，只能以查看的方式打开");

				//传递参数给款式成本设置WebFrom页
				SetParam("asID",sID);
				SetParam("asOpenType","view");
				OpenWebForm("FG_GoodsCostSet.aspx");
			}
			else
			{
				//传递参数给款式成本设置WebFrom页
				SetParam("asID",sID);
				SetParam("asOpenType","add");
				OpenWebForm("FG_GoodsCostSet.aspx");
			}	
		}
 #endregion

		/***************************/
		/// <summary> 
		///		刷新按钮，设定datagrid的DataBind()方法
		/// </summary> 
		/// <returns>void</returns> 
		/***************************/
		private void bt_refurbish_ServerClick(object sender, System.EventArgs e)
		{
			// Rebinds with the current SQLFilter and query filter.
			DataGridBind();
		}

		/***************************/
		/// <summary> 
		///		查询条件改变时，设定datagrid的DataBind()方法
		/// </summary> 
		/// <returns>void</returns> 
		/***************************/
		private void tb_QueryFilterString_ServerChange(object sender, System.EventArgs e)
		{
			// Fires on a postback whose hidden-field value differs from the previous one, and
			// rebinds so the new condition takes effect.
			DataGridBind();
		}
	}
}
