/*
 * Lists assistant records in a grid and sends the selected row to FG_AssistantEdit.aspx for
 * editing or viewing, or deletes it. DataGridBind loads the rows through CAssistantOperate, and
 * the ItemDataBound handler then replaces the type, unit and employee IDs in cells 0, 3 and 5 with
 * their names. The Edit, View and Delete handlers each read the record ID from cell 1 of the row
 * at SelectedIndex. Edit checks the record out first, View does not, and Delete rebinds the grid
 * after a successful removal.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto.IxveTia;
using torreto.IxveTia.Data;

namespace torreto.Goods
{
	/// <summary>
	/// FG_AssistantList 的摘要描述。
	/// </summary>
	public class FG_AssistantList : torreto.IxveTia.Web.UI.TORRETOListPage
	{
        #region
         protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonAdd TORRETOButtonAdd1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonEdit TORRETOButtonEdit1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonView TORRETOButtonView1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonDelete TORRETOButtonDelete1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid dg_AssistantList;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;

        #endregion

        /// <summary>
        /// Rebuilt in Page_Load on every request, before any button handler runs.
        /// </summary>
        CAssistantOperate AssistantOperate = null;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonPrint TORRETOButtonPrint1;

        private void Page_Load(object sender, System.EventArgs e)
		{
			AssistantOperate=new CAssistantOperate(ConnectString,ConnectType,DbmsType);

			if(!IsPostBack)
			{
				// On postbacks the grid is not rebound here, so the button handlers index into the
				// rows the grid already holds.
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
        /// Registering dg_AssistantList as DataGridOfPage hands this grid to the base list page.
        /// </summary>
        private void InitializeComponent()
        {
            this.TORRETOButtonEdit1.Click += new System.EventHandler(this.TORRETOButtonEdit1_Click);
            this.TORRETOButtonView1.Click += new System.EventHandler(this.TORRETOButtonView1_Click);
            this.TORRETOButtonDelete1.Click += new System.EventHandler(this.TORRETOButtonDelete1_Click);
            this.dg_AssistantList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_AssistantList_ItemDataBound);
            this.DataGridOfPage = this.dg_AssistantList;
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

		/***************************/
		/// <summary> 
		///		用类CAssistantOperate来绑定DataGrid
		/// </summary> 
		/// <returns>void</returns> 
		/***************************/
		public override void DataGridBind()
		{
			System.Data.DataTable dtTemp=null;
            string strSQLOrder = string.Empty;

			// A null or empty SQLFilter leaves the string empty, so GetAssistantRecordSet receives
			// "" rather than null.
			if((SQLFilter!=null)&&(string.Empty!=SQLFilter))
			{
                strSQLOrder = SQLFilter;	
			}

			//从辅料档案用类获得辅料信息
			if(AssistantOperate.GetAssistantRecordSet(strSQLOrder,ref dtTemp))
			{
				dg_AssistantList.DataSource=dtTemp;
				dg_AssistantList.DataBind();	
			}
			else
			{
				MessageBox(AssistantOperate.LastError);
			}
		}

		/***************************/
		/// <summary> 
		///		DataGrid项绑定时，改写编号为名称
		/// </summary> 
		/// <returns>void</returns> 
		/***************************/
		private void dg_AssistantList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string sValue=string.Empty;
			string strName=string.Empty;
	
			// Header and footer rows have ItemIndex -1 and are skipped.
			if(e.Item.ItemIndex==-1) return;

			//辅料类别编号
			sValue=e.Item.Cells[0].Text;
			// A cell bound to an empty value renders as "&nbsp;" and is not looked up; a failed
			// lookup leaves the ID in the cell, and strName is reused across the three lookups.
			if(("&nbsp;"!=sValue)&&
				AssistantOperate.GetSimpleDataNameByID("AssistantType",sValue,ref strName))
			{
				e.Item.Cells[0].Text=strName;
			}

			//单位编号
			sValue=e.Item.Cells[3].Text;
			if(("&nbsp;"!=sValue)&&
				AssistantOperate.GetUnitNameByID(sValue,ref strName))
			{
				e.Item.Cells[3].Text=strName;
			}
		
			//录入人员编号
			sValue=e.Item.Cells[5].Text;
			if(("&nbsp;"!=sValue)&&
				AssistantOperate.GetEmployeeNameByID(sValue,ref strName))
			{
				e.Item.Cells[5].Text=strName;
			}
		}

		/***************************/
		/// <summary> 
		///		修改按钮事件，获得当前DataGrid的选定行，传递各个数值，播放修改WebForm
		/// </summary> 
		/// <returns>void</returns> 
		/***************************/
		private void TORRETOButtonEdit1_Click(object sender, System.EventArgs e)
		{
			int iSelectedRowIndex=-1;
			string sID=string.Empty;
			bool bReturn=false;

			//获得当前选定行
			iSelectedRowIndex=dg_AssistantList.SelectedIndex;
			if(-1==iSelectedRowIndex)
			{
				MessageBox("请选择要修改的辅料信息记录");
				return;
			}
			// Cell 1 holds the record ID, which is passed to the edit page as asID.
			sID=dg_AssistantList.Items[iSelectedRowIndex].Cells[1].Text;

			//检出此记录
			bReturn=AssistantOperate.CheckOutAssistant(sID);
			if(!bReturn)
			{
				MessageBox(AssistantOperate.LastError);
				return;
			}
			
			//传递参数给辅料信息编辑WebFrom页
			SetParam("asID",sID);

			//提交性转入修改WebFrom页
			Transfer("FG_AssistantEdit.aspx");
		}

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
			iSelectedRowIndex=dg_AssistantList.SelectedIndex;
			if(-1==iSelectedRowIndex)
			{
				MessageBox("请选择要查看的辅料信息记录");
				return;
			}
			// Unlike Edit, no checkout is done before opening the record.
			sID=dg_AssistantList.Items[iSelectedRowIndex].Cells[1].Text;
				
			//传递参数给辅料信息编辑WebFrom页
			SetParam("asID",sID);
			
			//提交性转入修改WebFrom页
			Transfer("FG_AssistantEdit.aspx");
		}

		/***************************/
		/// <summary> 
		///		删除按钮事件
		/// </summary> 
		/// <returns>void</returns> 
		/***************************/
		private void TORRETOButtonDelete1_Click(object sender, System.EventArgs e)
		{
			int iSelectedRowIndex=-1;
			string sID=string.Empty;

			bool bReturn=false;

			//获得当前选定行
			iSelectedRowIndex=dg_AssistantList.SelectedIndex;
			if(-1==iSelectedRowIndex)
			{
				MessageBox("请选择要删除的辅料信息记录");
				return;
			}
			sID=dg_AssistantList.Items[iSelectedRowIndex].Cells[1].Text;

			
			//从辅料档案用类删除此辅料信息
			bReturn=AssistantOperate.DeleteAssistant(sID);
			if(!bReturn)
			{
				MessageBox(AssistantOperate.LastError);
				return;
			}
			
			// Rebinding happens only after a successful delete, so the removed row disappears from
			// the grid.
			DataGridBind();
		}
	}
}
