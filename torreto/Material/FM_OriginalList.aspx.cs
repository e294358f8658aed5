/*
 * Lists raw-material records in a data grid and lets the user filter, edit, view or delete them.
 * Page_Load creates a COriginalOperate object on every request, and on the first load only it sets
 * column number formats and binds the grid. DataGridBind joins the page's SQLFilter with a
 * condition parsed from the hidden filter field, or with the stored SQLQueryStr, then fetches rows
 * and binds them. ItemDataBound rewrites each row's cells into display text. The button handlers
 * take the record ID from column 0 of the selected row and pass it to the business object or to
 * the edit page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using torreto.IxveTia;
using torreto.IxveTia.Web.UI;
using torreto.Material;

/// <summary>
///原料表查询
/// </summary>

namespace torreto.Material
{
	///<summary>
	///FM_OriginalList 的摘要说明。
	///</summary>
	public class FM_OriginalList : TORRETOListPage
	{
		/// <summary>
		/// 过滤条件表达式输入结果
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden tb_QueryFilterString;		

		#region ---页面关联文件定义----
		//界面文件
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonAdd TORRETOButtonAdd1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonEdit TORRETOButtonEdit1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonView TORRETOButtonView1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonDelete TORRETOButtonDelete1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQuery TORRETOButtonQuery1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid dg_OriginalList;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonPrint TORRETOButtonPrint1;	
		#endregion

		//业务对象
		private COriginalOperate OriginalOperate = null;		

		/// <summary>
		/// The business object is rebuilt on every request, postbacks included, because the click
		/// and filter handlers run after Load and call it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			BoundColumn grColumn = null;	
	
			//创建业务对象
			this.OriginalOperate = new COriginalOperate(this.ConnectString,this.ConnectType,this.DbmsType);
				
			if ( !this.IsPostBack)
			{
				//获得价格小数点精度
				grColumn = (BoundColumn)this.dg_OriginalList.Columns[2];
				// Builds a format such as "{0:N2}" from the application setting, so a price of 3.5
				// would show as "3.50" under N2.
				grColumn.DataFormatString = "{0:" + TORRETOAppInfo.PriceFormat + "}";

				//获得数量小数点精度
				grColumn = (BoundColumn)this.dg_OriginalList.Columns[3];
				grColumn.DataFormatString = "{0:" + TORRETOAppInfo.NumericFormat + "}";

				//绑定标题
				this.PageTitle = this.TORRETOLabelTitle1.Text;

				//刷新显示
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
		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.TORRETOButtonEdit1.Click += new System.EventHandler(this.TORRETOButtonEdit1_Click);
			this.TORRETOButtonView1.Click += new System.EventHandler(this.TORRETOButtonView1_Click);
			this.TORRETOButtonDelete1.Click += new System.EventHandler(this.TORRETOButtonDelete1_Click);
			this.dg_OriginalList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_OriginalList_ItemDataBound);
			//过滤条件表达式提交事件-之所以用提交事件，是为了先解析和转换过滤条件
			this.tb_QueryFilterString.ServerChange += new System.EventHandler(tb_QueryFilterString_ServerChange);

			//指定页面关联的数据网格，框架会自动处理翻页动作
			this.DataGridOfPage = this.dg_OriginalList;
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#region 数据网格绑定方法
		/// <summary>
		//数据表刷新显示方法
		/// </summary>
		public override void DataGridBind()
		{
			// The result is SQLFilter, then the new filter condition or else the stored
			// SQLQueryStr, joined with " and ".
			string SQLCondition = string.Empty;
			string SQLCondition1 = string.Empty;
			string strQueryExpression = string.Empty;
			DataTable OriginalTable = null;

			strQueryExpression = this.tb_QueryFilterString.Value;
			// Converts the user's filter expression from the hidden field into a SQL condition
			// string, which may be empty.
			SQLCondition1 = this.OriginalOperate.GetQueryFilterString(strQueryExpression);
				
			if ( null != this.SQLFilter && string.Empty != this.SQLFilter)
			{
				SQLCondition = this.SQLFilter;
			}
			// Example: SQLFilter "A=1" and new condition "B=2" give "A=1 and B=2". "B=2" is also
			// kept in SQLQueryStr so later rebinds reuse it when the converted condition is empty.
			if ( null != SQLCondition1 && string.Empty != SQLCondition1)
			{
				if ( string.Empty != SQLCondition)
				{
					SQLCondition = SQLCondition + " and ";
				}
				SQLCondition = SQLCondition + SQLCondition1;
			
				this.SQLQueryStr = SQLCondition1;
			}
			else if ( null != this.SQLQueryStr &&  string.Empty != this.SQLQueryStr)
			{
				if ( string.Empty != SQLCondition)
				{
					SQLCondition = SQLCondition + " and ";
				}
				SQLCondition = SQLCondition + this.SQLQueryStr;
			}
			
			// On failure the grid is not rebound and keeps its previous rows; only the error text
			// is shown.
			if (this.OriginalOperate.GetOriginalRecordSet(SQLCondition,ref OriginalTable) )
			{
				this.dg_OriginalList.DataSource = OriginalTable;
				this.dg_OriginalList.DataBind();
			}
			else
			{
				this.MessageBox(this.OriginalOperate.LastError);
			}	
		}
		/// <summary>
		/// 处理数据网格中的非绑定列数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dg_OriginalList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string strValue = string.Empty;
			string strID = string.Empty;
			string strName = string.Empty;
			string strUnitID = string.Empty;

			// Header and footer rows have ItemIndex -1 and carry no data to convert.
			if (e.Item.ItemIndex == -1)
			{
				return;
			}

			strValue = e.Item.Cells[2].Text;
			// An empty bound cell renders as "&nbsp;", so the unit is appended only when a value
			// is present. Example: "12.50" with unit name "kg" becomes "12.50kg", with the unit ID
			// read from column 5.
			if( "&nbsp;" != strValue)
			{
				strUnitID = e.Item.Cells[5].Text;
				if ( this.OriginalOperate.GetUnitNameByID(strUnitID,ref strName) )
				{
					strValue = strValue + strName;
					e.Item.Cells[2].Text = strValue;
				}
			}

			strValue = e.Item.Cells[3].Text;
			if( "&nbsp;" != strValue)
			{
				strUnitID = e.Item.Cells[6].Text;
				// Quantity in column 3 gets its unit name from the ID in column 6, in the same way
				// as the price.
				if ( this.OriginalOperate.GetUnitNameByID(strUnitID,ref strName) )
				{
					strValue = strValue + strName;
					e.Item.Cells[3].Text = strValue;
				}
			}

			strUnitID = e.Item.Cells[4].Text;
			if( "&nbsp;" != strID)
			{
				if ( this.OriginalOperate.GetUnitNameByID(strUnitID,ref strName) )
				{
					e.Item.Cells[4].Text = strName;
				}
			}

			strUnitID = e.Item.Cells[7].Text;
			if( "&nbsp;" != strID)
			{
				if ( this.OriginalOperate.GetUnitNameByID(strUnitID,ref strName) )
				{
					e.Item.Cells[7].Text = strName;
				}
			}

			// A flag of "1" shows as yes and "0" as no; any other value is left as it is.
			strValue = e.Item.Cells[8].Text;
			if ( "1" == strValue)
			{
				e.Item.Cells[8].Text ="是";
			}
			else if ( "0" == strValue)
			{
				e.Item.Cells[8].Text ="否";
			}
			
			//负责人处理
			strID = e.Item.Cells[9].Text;
			// Replaces the owner's employee ID with the name only when the lookup succeeds;
			// otherwise the ID stays visible.
			if( "&nbsp;" != strID)
			{
				if ( this.OriginalOperate.GetEmployeeNameByID(strID,ref strName) )
				{
					e.Item.Cells[9].Text = strName;
				}
			}
		}
		#endregion	

		#region ----控件事件处理处理----

		/// <summary>
		/// 修改原料项目
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TORRETOButtonEdit1_Click(object sender, System.EventArgs e)
		{
			int index = -1;
			string strAsID = string.Empty;
			bool isSuccess = false;
			// SelectedIndex is -1 when no grid row has been selected.
			index = this.dg_OriginalList.SelectedIndex;
			if ( -1 == index )
			{
				this.MessageBox("请选择要修改的原料记录");
				return;
			}

			strAsID = this.dg_OriginalList.Items[index].Cells[0].Text;
            // The record must be checked out before editing; if that fails, the error is shown and
            // no transfer happens.
            isSuccess = this.OriginalOperate.CheckOutOriginal(strAsID);
			if ( !isSuccess )
			{
                this.MessageBox(this.OriginalOperate.LastError);
				return;
			}

			// The view handler passes the same asID parameter to the same edit page.
			this.SetParam("asID",strAsID);
			this.Transfer("FM_OriginalEdit.aspx");
		}

		/// <summary>
		/// 查看原料项目
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TORRETOButtonView1_Click(object sender, System.EventArgs e)
		{
			int index = -1;
			string strAsID = string.Empty;
			
			index = this.dg_OriginalList.SelectedIndex;
			if ( -1 == index )
			{
				this.MessageBox("请选择要查看的原料记录");
				return;
			}

			strAsID = this.dg_OriginalList.Items[index].Cells[0].Text;
			this.SetParam("asID",strAsID);
			this.Transfer("FM_OriginalEdit.aspx");
		}

		/// <summary>
		/// 删除原料项目
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TORRETOButtonDelete1_Click(object sender, System.EventArgs e)
		{
			int index = -1;
			string strAsID = string.Empty;
			bool isSuccess = false;
			index = this.dg_OriginalList.SelectedIndex;
			if ( -1 == index )
			{
				this.MessageBox("请选择要删除的原料记录");
				return;
			}

			strAsID = this.dg_OriginalList.Items[index].Cells[0].Text;
			// On success the grid is rebound so that the removed row disappears; on failure the
			// grid is left unchanged.
			isSuccess = this.OriginalOperate.DeleteOriginal(strAsID);
			if ( !isSuccess )
			{
				this.MessageBox(this.OriginalOperate.LastError);
				return;
			}
			
			//刷新显示
			this.DataGridBind();
		}

		/// <summary>
		/// 过滤条件表达式提交事件处理过程
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tb_QueryFilterString_ServerChange(object sender, System.EventArgs e)
		{
			// ServerChange fires only when the posted hidden value differs from the previous one,
			// so the grid is re-queried only for a new filter expression.
			this.DataGridBind();
		}

		#endregion
	}
}
