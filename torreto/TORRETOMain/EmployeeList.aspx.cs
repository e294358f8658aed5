/*
 * Lists employees in a data grid and starts the edit, view and delete actions. DataGridBind builds
 * one filter string from the page's SQLFilter, the hidden query field and the last stored query,
 * then loads the matching rows and binds them. ItemDataBound then replaces department and owner
 * IDs with names, row by row. The edit button checks a record out before transferring to
 * EmployeeEdit.aspx with its ID in asID; view transfers without a check-out, and delete removes
 * the selected row and rebinds.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto.IxveTia;
using torreto.TORRETOMain;
using torreto.IxveTia.Web.UI;


namespace torreto.TORRETOMain
{
	/// <summary>
	/// 员工列表的窗体动作的类
	/// </summary>
	public class EmployeeList : TORRETOListPage
	{
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonAdd TORRETOButtonAdd1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonDelete TORRETOButtonDelete1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonEdit TORRETOButtonEdit1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonView TORRETOButtonView1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQuery TORRETOButtonQuery1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden tb_QueryFilterString;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid dg_EmployeeList;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonPrint TORRETOButtonPrint1;

        //声明物件
        private CEmployeeOperate EmployeeOperate;


		/// <summary>
		/// 打开Page时执行的动作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Rebuilt on each request so that grid events and button clicks on postbacks have a
            // live helper.
            EmployeeOperate = new CEmployeeOperate(ConnectString,ConnectType,DbmsType);

            if ( IsPostBack == false )
            {
                // Copies the title label's text into the base page's PageTitle, once, on the first
                // request, together with the first bind.
                PageTitle = TORRETOLabelTitle1.Text;
                DataGridBind();
            }
        }


        /// <summary>
        /// 绑定DataGrid的动作
        /// </summary>
        public override void DataGridBind()
        {
            string lsFilterString = String.Empty;
            string lsQueryFilter = String.Empty;
            string lsFilterStringFromTransfer = String.Empty;
            System.Data.DataTable ltDataTable = null;

            //获取查询条件的字符串
            lsFilterStringFromTransfer = tb_QueryFilterString.Value;
            
            //初始化SQL查询条件的字符串
            lsQueryFilter = EmployeeOperate.GetQueryFilterString(lsFilterStringFromTransfer);

            //组合最终的查询过滤条件
            if ( SQLFilter != null && string.Empty != SQLFilter )
            {
                lsFilterString = SQLFilter;
            }

            // The pieces are joined with " and ". For example, with SQLFilter "A" and a new
            // condition "C", the filter becomes "A and C" and "C" is stored in SQLQueryStr. On a
            // later bind with no new condition, the stored "C" is reused, giving "A and C" again.
            // A new condition therefore replaces the stored one rather than adding to it.
            if ( lsQueryFilter != null && string.Empty != lsQueryFilter )
            {
                if ( string.Empty != lsFilterString )
                {
                    lsFilterString += " and ";
                }
                lsFilterString += lsQueryFilter;
                SQLQueryStr = lsQueryFilter;
            }        
            else if ( SQLQueryStr != null && string.Empty != SQLQueryStr )
            {
                if ( string.Empty != lsFilterString )
                {
                    lsFilterString += " and ";
                }
                lsFilterString += SQLQueryStr;
            }

            // An empty filter string is passed as is. On failure the grid keeps its previous data
            // and LastError is shown.
            if ( EmployeeOperate.GetEmployeeRecordSet(lsFilterString, ref ltDataTable) == true )
            {
                dg_EmployeeList.DataSource = ltDataTable;
                dg_EmployeeList.DataBind();
            }
            else
            {
                MessageBox(EmployeeOperate.LastError);
            }
        }


        /// <summary>
		/// 当对每一说明Item绑定事件发生时更改的动作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dg_EmployeeList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string lsDepartmentID = string.Empty;
			string lsDepartmentName = string.Empty;
			
			string lsOwnerID = string.Empty;
			string lsOwnerName = String.Empty;

			//如果是表头的话就直接返回，不予理会
			if ( e.Item.ItemIndex == -1 )
			{
				return;
			}
			
			// An empty bound cell renders as "&nbsp;", so that text means there is no ID, and a
			// failed lookup leaves the ID visible. Column 6 holds the department and column 8 the
			// owner, and both indexes must follow the grid's column layout.
			lsDepartmentID = e.Item.Cells[6].Text;
			if ( "&nbsp;" != lsDepartmentID )
			{
				if ( EmployeeOperate.GetSimpleDataNameByID("Department", lsDepartmentID, ref lsDepartmentName) == true )
				{
					e.Item.Cells[6].Text = lsDepartmentName;
				}
			}
			
			lsOwnerID = e.Item.Cells[8].Text;
			if ( "&nbsp;" != lsOwnerID ) 
			{
				if ( EmployeeOperate.GetEmployeeNameByID(lsOwnerID, ref lsOwnerName) == true )
				{
					e.Item.Cells[8].Text = lsOwnerName;
				}
			}
		}

        /// <summary>
        /// 当点击编辑按钮时执行的动作。双击资料表格时执行同样的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TORRETOButtonEdit1_Click(object sender, System.EventArgs e)
        {
            int liIndex = -1;
            string lsEmployeeID = String.Empty;
            bool lsReturn = false;

            liIndex = dg_EmployeeList.SelectedIndex;

            // SelectedIndex is -1 when no row is selected. The employee ID is read from column 0
            // of the selected row.
            if (liIndex == -1)
            {
                MessageBox("请选择要修改的员工记录");
                return;
            }

            //取得被选中的项目
            lsEmployeeID = dg_EmployeeList.Items[liIndex].Cells[0].Text;
            
            // If the check-out fails, the page stays where it is and shows LastError. On success
            // the ID is sent as asID, and the edit page's back button checks it in again in edit
            // mode.
            lsReturn = EmployeeOperate.CheckOutEmployee(lsEmployeeID);

            if ( lsReturn == false)
            {
                MessageBox(EmployeeOperate.LastError);
                return;
            }

            //传递模块号
            SetParam("asID", lsEmployeeID);
            Transfer("EmployeeEdit.aspx");
        }
        
        /// <summary>
        /// 当点击查看按钮时执行的动作。双击资料表格时执行同样的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TORRETOButtonView1_Click(object sender, System.EventArgs e)
        {
            int liIndex = -1;
            string lsEmployeeID = String.Empty;

            liIndex = dg_EmployeeList.SelectedIndex;

            if (liIndex == -1)
            {
                MessageBox("请选择要查看的员工记录");
                return;
            }

            //取得被选中的项目
            lsEmployeeID = dg_EmployeeList.Items[liIndex].Cells[0].Text;

            //传递模块号
            SetParam("asID", lsEmployeeID);
            Transfer("EmployeeEdit.aspx");
        }


        /// <summary>
        /// 删除员工
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TORRETOButtonDelete1_Click(object sender, System.EventArgs e)
        {
            int liIndex = -1;
            string lsEmployeeID = String.Empty;
            bool lbReturn = false;
            
            liIndex = dg_EmployeeList.SelectedIndex;

            if (liIndex == -1)
            {
                MessageBox("请选择要删除的员工记录");
                return;
            }

            //取得被选中的项目
            lsEmployeeID = dg_EmployeeList.Items[liIndex].Cells[0].Text;
            
            // The ID "00000000" is refused with a message before DeleteEmployee is ever called.
            if ( "00000000" == lsEmployeeID ) 
            {
                MessageBox("系统默认的员工，不能删除");
                return;
            }

            lbReturn = EmployeeOperate.DeleteEmployee(lsEmployeeID);

            if (lbReturn == false)
            {
                MessageBox(EmployeeOperate.LastError);
                return;
            }

            // Rebinding uses the same filter pieces, so the list shows the remaining rows under
            // the current query.
            DataGridBind();
        }


        /// <summary>
        /// 服务器控件的值发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tb_QueryFilterString_ServerChange(object sender, System.EventArgs e)
        {
            // ServerChange fires on a postback when the hidden field's posted value differs from
            // the one it held before, so a new query string triggers a rebind.
            DataGridBind();
        }


		/// <summary>
		/// InitializeComponent runs before base.OnInit. It wires the grid and button events, hands
		/// dg_EmployeeList to the base page as DataGridOfPage and sets the window title.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.dg_EmployeeList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_EmployeeList_ItemDataBound);
            this.TORRETOButtonDelete1.Click += new System.EventHandler(this.TORRETOButtonDelete1_Click);
            this.TORRETOButtonEdit1.Click += new System.EventHandler(this.TORRETOButtonEdit1_Click);
            this.TORRETOButtonView1.Click += new System.EventHandler(this.TORRETOButtonView1_Click);
            this.tb_QueryFilterString.ServerChange += new System.EventHandler(this.tb_QueryFilterString_ServerChange);

            DataGridOfPage = dg_EmployeeList;
            WindowTitle = "员工列表";

            this.Load += new System.EventHandler(this.Page_Load);
		}

    }
}
