/*
 * Lists operators in a grid and starts editing, viewing, deleting and rights setting from it.
 * Page_Load builds a COperatorOperate from the page's connection settings on every request,
 * because the postback handlers use it, and binds the grid on the first request. DataGridBind
 * joins the page's SQLFilter with a filter built from the hidden query field. It keeps that query
 * in SQLQueryStr so later rebinds without a new query still apply it. Row binding masks passwords
 * and shows names in place of employee codes. Each button handler takes the operator ID from the
 * first cell of the selected row.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using torreto.IxveTia;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.TORRETOMain
{
	/// <summary>
	/// OperatorList 的摘要说明。
	/// </summary>
	public class OperatorList :TORRETOListPage
	{
		protected TORRETOButtonAdd TORRETOButtonAdd1;
		protected TORRETOButtonEdit TORRETOButtonEdit1;
		protected TORRETOButtonView TORRETOButtonView1;
		protected TORRETOButtonDelete TORRETOButtonDelete1;
		protected TORRETOButtonExit TORRETOButtonExit1;
		protected TORRETOLabelTitle TORRETOLabelTitle1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden tb_QueryFilterString;
		protected TORRETODataGrid dg_OperatorList;

		/// <summary>
		/// Null until Page_Load assigns it. ASP.NET raises Load before postback events, so the
		/// handlers below always find it set.
		/// </summary>
		private COperatorOperate OperatorOperate=null;
		protected TORRETOButtonQuery TORRETOButtonQuery1;
		protected TORRETOButtonDataSet TORRETOButtonDataSet1;
		protected TORRETOButtonPrint TORRETOButtonPrint1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{ 
			OperatorOperate=new COperatorOperate(this.ConnectString,this.ConnectType,this.DbmsType);

			if(!this.IsPostBack) //判断是否是第一次被捕叫     
			{
				this.PageTitle = this.TORRETOLabelTitle1.Text;
				this.DataGridBind();
			}
		}
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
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

			this.TORRETOButtonEdit1.Click += new System.EventHandler(this.TORRETOButtonEdit1_Click);
			this.TORRETOButtonView1.Click += new System.EventHandler(this.TORRETOButtonView1_Click);
			this.TORRETOButtonDelete1.Click += new System.EventHandler(this.TORRETOButtonDelete1_Click);
			this.TORRETOButtonDataSet1.Click += new System.EventHandler(this.TORRETOButtonDataSet1_Click);			
			this.dg_OperatorList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_OperatorList_ItemDataBound);
			this.tb_QueryFilterString.ServerChange += new System.EventHandler(this.tb_QueryFilterString_ServerChange);
			this.DataGridOfPage = this.dg_OperatorList;
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		public override void DataGridBind()
		{
			string sFilterString=string.Empty;
			string sQueryString=string.Empty;
			string sQueryFilterString=string.Empty;
			DataTable dt=null;

			sQueryFilterString=this.tb_QueryFilterString.Value;
			// GetQueryFilterString turns the raw hidden-field text into a condition. An empty
			// result means no new query was submitted.
			sQueryString=OperatorOperate.GetQueryFilterString( sQueryFilterString);

			if(null!=this.SQLFilter && string.Empty!=this.SQLFilter)
			{
				sFilterString=this.SQLFilter;
			}
			// There are three cases. A new query is added to the base filter and saved in
			// SQLQueryStr. With no new query, a saved SQLQueryStr is added instead. Otherwise only
			// SQLFilter applies. Example: SQLFilter "A" and query "B" give "A and B"; with an
			// empty SQLFilter the result is just "B".
			if(null!=sQueryString && string.Empty!=sQueryString)
			{
				//过滤条件串
				if(string.Empty!=sFilterString)
				{
					sFilterString=sFilterString+" and ";
				}
				sFilterString=sFilterString+sQueryString;
				//特殊查询字符串，为实现查询的翻页时使用
				this.SQLQueryStr=sQueryString;
			}
			//记录查询后不重新获取查询串时，从页面保存字符串中获取
			else if(null!=this.SQLQueryStr && string.Empty!=this.SQLQueryStr)
			{
				if(string.Empty!=sFilterString)
				{
					sFilterString=sFilterString+" and ";
				}
				sFilterString=sFilterString+this.SQLQueryStr;
			}

			// If the fetch fails, the grid keeps its previous binding and the operator object's
			// LastError is shown.
			if(OperatorOperate.GetOperatorRecordSet(sFilterString,ref dt))
			{
				this.dg_OperatorList.DataSource = dt;
				this.dg_OperatorList.DataBind();
			}
			else
			{
				this.MessageBox(OperatorOperate.LastError);
			}
		}

		private void dg_OperatorList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{			
			//DataGrid的itemIndex是从0开始的
			if(e.Item.ItemIndex==-1)
			{
				return;
			}			
			//屏蔽密码
			e.Item.Cells[1].Text="********";
			//转换雇员代码
			string sEmployeeCode=string.Empty;
			string sEmployeeName=string.Empty;
			// The column before this one, the password, has just been replaced by eight asterisks
			// whatever its length. Column 2 holds an employee code. An empty bound cell renders as
			// "&nbsp;", so those cells skip the lookup, and a failed lookup leaves the code
			// visible.
			sEmployeeCode=e.Item.Cells[2].Text;			
			if("&nbsp;"!=sEmployeeCode)
			{
				if(this.OperatorOperate.GetEmployeeNameByID(sEmployeeCode,ref sEmployeeName))
				{
					e.Item.Cells[2].Text=sEmployeeName;
				}
			}
			//转换标志
			sEmployeeName=e.Item.Cells[3].Text;
			// Column 3 is a flag: "1" shows "是" (yes), and any other text, including an empty
			// cell, shows "否" (no). sEmployeeName is reused here only to hold the cell text.
			if("1"==sEmployeeName)
			{
				e.Item.Cells[3].Text="是";
			}
			else
			{
				e.Item.Cells[3].Text="否";
			}
			// Column 5 also holds an employee code and is converted the same way as column 2.
			sEmployeeCode=e.Item.Cells[5].Text;			
			if("&nbsp;"!=sEmployeeCode)
			{
				if(this.OperatorOperate.GetEmployeeNameByID(sEmployeeCode,ref sEmployeeName))
				{
					e.Item.Cells[5].Text=sEmployeeName;
				}
			}
		}

		/// <summary>
		/// Editing needs a selected row and a successful CheckOutOperator before the transfer to
		/// OperatorEdit.aspx with asID. If the check-out fails, LastError is shown and the page
		/// stays as it is.
		/// </summary>
		private void TORRETOButtonEdit1_Click(object sender, System.EventArgs e)
		{
			int iSelectedIndex=-1;
			string sOperatorID=string.Empty;
			bool bOperatorValid=false;
			//----------取得选择的操作员编号---------------------
			iSelectedIndex=this.dg_OperatorList.SelectedIndex;
			if(-1==iSelectedIndex)
			{
				this.MessageBox("请选择要修改的操作员记录");
				return;
			}
			sOperatorID=this.dg_OperatorList.Items[iSelectedIndex].Cells[0].Text;
			//-----------检出操作员-----------------------------
			bOperatorValid=this.OperatorOperate.CheckOutOperator(sOperatorID);
			if(false==bOperatorValid)
			{
				this.MessageBox(OperatorOperate.LastError);								
				return;
			}
			//---------设置参数-----------------------------------
 			this.SetParam("asID",sOperatorID);
			this.Transfer("OperatorEdit.aspx");
		}

		/// <summary>
		/// Viewing sends the same asID to OperatorEdit.aspx but skips the check-out step that
		/// editing requires.
		/// </summary>
		private void TORRETOButtonView1_Click(object sender, System.EventArgs e)
		{
			int iSelectedIndex=-1;
			string sOperatorID=string.Empty;
			//----------取得选择的操作员编号---------------------
			iSelectedIndex=this.dg_OperatorList.SelectedIndex;
			if(-1==iSelectedIndex)
			{
				this.MessageBox("请选择要修改的操作员记录");
				return;
			}
			sOperatorID=this.dg_OperatorList.Items[iSelectedIndex].Cells[0].Text;
			//---------设置参数-----------------------------------
 			this.SetParam("asID",sOperatorID);
			this.Transfer("OperatorEdit.aspx");
		}

		/// <summary>
		/// The ID "Admin" is refused before any delete call. After a successful delete the grid is
		/// rebound, so the removed row disappears.
		/// </summary>
		private void TORRETOButtonDelete1_Click(object sender, System.EventArgs e)
		{
			int iSelectedIndex=-1;
			string sOperatorID=string.Empty;
			bool bResult=false;
			//----------取得选择的操作员编号---------------------
			iSelectedIndex=this.dg_OperatorList.SelectedIndex;
			if(-1==iSelectedIndex)
			{
				this.MessageBox("请选择要删除的操作员记录");
				return;
			}
			sOperatorID=this.dg_OperatorList.Items[iSelectedIndex].Cells[0].Text;
			//----------如果是Admin则，不许删除-----------------
			if("Admin"==sOperatorID)
			{
				this.MessageBox("系统默认操作员,不能删除");
				return;
			}
			//-----------根据编号删除-----------------------------
			bResult=OperatorOperate.DeleteOperator(sOperatorID);
			if(false==bResult)
			{
				this.MessageBox(OperatorOperate.LastError);								
				return;
			}
			//---------绑定操作员列表-----------------------------
 			this.DataGridBind();			
		}

		//---------------------------------------------------------------------------
		//列表页面向查询事件处理函数
		//函数功能说明：
		//		用户输入查询条件，用查询过滤串绑定列表
		//--------------------------------------------------------------------------
		private void tb_QueryFilterString_ServerChange(object sender, System.EventArgs e)
		{
			// The query dialog writes its result into the hidden field. The changed value raises
			// this event, and DataGridBind reads the field again.
			this.DataGridBind();
		}

		//-------------------------------------------------------------------------
		//按钮成分被点击的事件处理函数
		//功能说明：
		//		弹出操作员权限设置页面
		//		数据权限、模板权限、文档权限、直接弹出显示界面。
		//-------------------------------------------------------------------------
		private void TORRETOButtonDataSet1_Click(object sender, System.EventArgs e)
		{
			// Three cases open RightSet.aspx with asOpenType "view": the "Admin" operator, the
			// logged-in operator's own ID (TORRETOAppInfo.LoginID), and a failed CheckOutRight.
			// Only a successful check-out opens it with "add".
			int iSelectedIndex=-1;
			bool bOperatorValid=false;
			string sOperatorID=string.Empty;
			//----------取得选择的操作员编号---------------------
			iSelectedIndex=this.dg_OperatorList.SelectedIndex;
			if(-1==iSelectedIndex)
			{
				this.MessageBox("请选择要进行权限设置的操作员记录");
				return;
			}
			sOperatorID=this.dg_OperatorList.Items[iSelectedIndex].Cells[0].Text;
			//----------如果是Admin则，只能查看-----------------
			if("Admin"==sOperatorID)
			{
				this.MessageBox("系统默认操作员，权限不能修改，只能以查看的方式打开");
				this.SetParam("asID",sOperatorID);
				this.SetParam("asOpenType","view");
				this.OpenWebForm("RightSet.aspx");
				return;
			}			
			//-----------操作员不能修改自己的权限------------------
			if(TORRETOAppInfo.LoginID==sOperatorID)
			{
				this.MessageBox("自己不能修改自己的权限，只能以查看的方式打开");
				this.SetParam("asID",sOperatorID);
				this.SetParam("asOpenType","view");
				this.OpenWebForm("RightSet.aspx");
				return ;
			}
			//-----------检出操作员权限-----------------------------
			bOperatorValid=this.OperatorOperate.CheckOutRight(sOperatorID);
			// The failure text is LastError with a note appended saying the page opens in view
			// mode only.
			if(false==bOperatorValid)
			{
				this.MessageBox(OperatorOperate.LastError+"，只能以查看的方式打开");				
				this.SetParam("asID",sOperatorID);
				this.SetParam("asOpenType","view");
				this.OpenWebForm("RightSet.aspx");
				return;
			}
			//---------设置参数并开启子窗体--------------
			this.SetParam("asID",sOperatorID);
			this.SetParam("asOpenType","add");
			this.OpenWebForm("RightSet.aspx");
		}
	}

}
