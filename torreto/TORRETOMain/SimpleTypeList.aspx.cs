/*
 * Lists simple type records in a grid and starts their editing, viewing, deletion and data
 * maintenance. Page_Load creates the CSimpleTypeOperate object on every request, ahead of the
 * postback handlers that use it, and binds the grid on the first request. DataGridBind merges the
 * page's condition with the quick-query condition. ItemDataBound swaps module and owner IDs for
 * names and the default flag for 是 or 否. Each row action takes the type ID from cell 0 of the
 * selected row, and the data-maintenance button opens SimpleDataList.aspx filtered to that type.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.TORRETOMain
{
	/// <summary>
	///		SimpleTypeList 的摘要说明。
	/// </summary>
	public class SimpleTypeList : TORRETOListPage
    {
        // 自定义操作类
        private CSimpleTypeOperate SimpleTypeOperate;

        // 控件变量定义
        protected System.Web.UI.HtmlControls.HtmlInputHidden tb_QueryFilterString;
        protected TORRETOButtonAdd TORRETOButtonAdd1;
        protected TORRETOButtonEdit TORRETOButtonEdit1;
        protected TORRETOButtonView TORRETOButtonView1;
        protected TORRETOButtonDelete TORRETOButtonDelete1;
        protected TORRETOButtonQuery TORRETOButtonQuery1;
        protected TORRETOButtonExit TORRETOButtonExit1;
        protected TORRETOLabelTitle TORRETOLabelTitle1;
        protected TORRETODataGrid dg_SimpleTypeList;
        protected TORRETOButtonDataSet TORRETOButtonDataSet1;
        protected TORRETOButtonPrint TORRETOButtonPrint1;
		
        /// <summary>
        /// 页面初始化
        /// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            // 初始化数据操作类
            SimpleTypeOperate = new CSimpleTypeOperate (ConnectString, ConnectType, DbmsType);

            // 重置页面标题
            if(!IsPostBack)
            {
                this.PageTitle = ((Label)TORRETOLabelTitle1).Text;
                // The first bind happens only on the initial request. Postbacks keep the grid's
                // items from view state until a handler rebinds.
                this.DataGridBind ();
            }
		}

		#region Web Form 设计器生成的代码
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
			this.dg_SimpleTypeList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_SimpleTypeList_ItemDataBound);
			this.TORRETOButtonEdit1.Click += new System.EventHandler(this.TORRETOButtonEdit1_Click);
			this.TORRETOButtonView1.Click += new System.EventHandler(this.TORRETOButtonView1_Click);
			this.TORRETOButtonDelete1.Click += new System.EventHandler(this.TORRETOButtonDelete1_Click);
			this.TORRETOButtonDataSet1.Click += new System.EventHandler(this.TORRETOButtonDataSet1_Click);
			this.tb_QueryFilterString.ServerChange += new System.EventHandler(this.tb_QueryFilterString_ServerChange);
			this.DataGridOfPage = dg_SimpleTypeList;
			this.WindowTitle="简单数据类型列表";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        /// <summary>
        /// 数据表格数据绑定
        /// </summary>
        public override void DataGridBind()
        {
            /*-----------------------------------------------*/
            // 获得查询条件
            /*-----------------------------------------------*/
            string sSqlFilter = string.Empty;
            string sSqlQueryStr = string.Empty;
            string sQueryFilterString = string.Empty;
            DataTable theDataTable = null;

            // 获取客户端快速查询控件条件
            sQueryFilterString = ((HtmlInputControl)tb_QueryFilterString).Value;
            // The hidden field's text is turned into a condition by the operate class. An empty or
            // null result means there is no new quick query this time.
            sSqlQueryStr = SimpleTypeOperate.GetQueryFilterString(sQueryFilterString);

            // 取得页面传来的初始快速查询条件
            if(null != this.SQLFilter && string.Empty != this.SQLFilter)
            {
                sSqlFilter = this.SQLFilter;
            }

            // 查询结果合并
            if(null != sSqlQueryStr && string.Empty != sSqlQueryStr)
            {
                if(string.Empty != sSqlFilter)
                {
                    sSqlFilter += " and ";
                }
                // For example, page condition A plus quick query B becomes "A and B". Without A it
                // is just B, with no leading "and".
                sSqlFilter += sSqlQueryStr;

                // 保存SQL 查询条件
                this.SQLQueryStr = sSqlQueryStr;
            }
            else if(null != this.SQLQueryStr && string.Empty != this.SQLQueryStr)
            {
                // Without a new quick query, the saved one is applied again, so rebinding after a
                // delete keeps the user's query.
                if(string.Empty != sSqlFilter)
                {
                    sSqlFilter += " and ";
                }
                sSqlFilter += this.SQLQueryStr;
            }
            
            /*-----------------------------------------------*/
            // 取得数据集合
            /*-----------------------------------------------*/
            if(!SimpleTypeOperate.GetSimpleTypeRecordSet (sSqlFilter, ref theDataTable))
            {
                // On failure the message is shown and the grid keeps the items it already had.
                this.MessageBox(SimpleTypeOperate.LastError);
            }
            else
            {
                // 数据表格数据绑定
                dg_SimpleTypeList.DataSource = theDataTable;
                dg_SimpleTypeList.DataBind ();
            }
        }

        /// <summary>
        /// 用户数据集合数据表格数据项绑定
        /// </summary>
        private void dg_SimpleTypeList_ItemDataBound(object sender,System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            /*-----------------------------------------------*/
            // 列表中某些字段的特殊处理
            /*-----------------------------------------------*/

            string szModule = string.Empty;
            string szOwnerID = string.Empty;

            string szModuleName = string.Empty;
            string szOwnerName = string.Empty;

            // 标题行不做处理
            if (-1 == e.Item.ItemIndex)
            {
                // Header and footer items carry ItemIndex -1 and hold no data.
                return;
            }

            // 模块编号转换为模块名称
            szModule = ((System.Web.UI.WebControls.TableRow)(e.Item)).Cells[2].Text;
            // Cell 2 holds the module ID, which is looked up in the "module" simple data category,
            // the same one the edit and query pages load into their module combo boxes. Cells
            // rendered as "&nbsp;" and failed lookups keep the original text.
            if( "&nbsp;" != szModule &&  
                true == SimpleTypeOperate.GetSimpleDataNameByID("module",szModule, ref szModuleName))
            {
                ((System.Web.UI.WebControls.TableRow)(e.Item)).Cells[2].Text = szModuleName;
            }

            // 客户默认标记为“是”或“否”
            if("1" == e.Item.Cells[3].Text)
            {
                // Cell 3 holds the default flag: "1" shows as 是 and "0" as 否. The delete handler
                // tests the translated text.
                e.Item.Cells[3].Text = "是";
            }
            if("0" == e.Item.Cells[3].Text)
            {
                e.Item.Cells[3].Text = "否";
            }

            // 根据系统账号取员工姓名
            szOwnerID = e.Item.Cells[4].Text;
            // Blank owner cells render as "&nbsp;" and are skipped. A failed lookup leaves the ID
            // in cell 4.
            if("&nbsp;" != szOwnerID && 
               true == SimpleTypeOperate.GetEmployeeNameByID(szOwnerID, ref szOwnerName))
            {
                e.Item.Cells[4].Text = szOwnerName;
            }
        }
        
        #region "相关事件处理"

        /// <summary>
        /// 单击“修改”按钮事件处理函数
        /// </summary>
        private void TORRETOButtonEdit1_Click(object sender, System.EventArgs e)
        {
            int iRow = -1;

            string szSimpleTypeID = string.Empty;
            bool bCheckOut = false;

            /*-----------------------------------------------*/
            // 列表中选中一行
            /*-----------------------------------------------*/

            iRow = dg_SimpleTypeList.SelectedIndex;
            if (-1 == iRow)
            {
                this.MessageBox("请选择要修改的简单数据类型记录");
                return;
            }
            // SelectedIndex is -1 with no selection. Otherwise cell 0 of the selected item holds
            // the type ID.
            szSimpleTypeID = dg_SimpleTypeList.Items[iRow].Cells[0].Text;

            /*-----------------------------------------------*/
            // 修改简单数据类型数据记录
            /*-----------------------------------------------*/

            // 对数据记录检出
            bCheckOut = SimpleTypeOperate.CheckOutSimpleType(szSimpleTypeID);
            // The record is checked out before the transfer, and SimpleTypeEdit's Back button
            // checks it in again. If check-out fails, LastError is shown and the page stays.
            if(true != bCheckOut)
            {
                this.MessageBox(SimpleTypeOperate.LastError);
                return;
            }

            // 修改简单数据类型记录
            this.SetParam("asID", szSimpleTypeID);
            this.Transfer("SimpleTypeEdit.aspx");
        }

        /// <summary>
        /// 单击“查看”按钮事件处理函数
        /// </summary>
        private void TORRETOButtonView1_Click(object sender, System.EventArgs e)
        {
            int iRow = -1;

            string szSimpleTypeID = string.Empty;

            /*-----------------------------------------------*/
            // 列表中选中一行
            /*-----------------------------------------------*/

            iRow = dg_SimpleTypeList.SelectedIndex;
            if(-1 == iRow)
            {
                this.MessageBox("请选择要查看的简单数据类型记录");
                return;
            }
            szSimpleTypeID = dg_SimpleTypeList.Items[iRow].Cells[0].Text;

            // 查看简单数据类型记录
            this.SetParam("asID", szSimpleTypeID);
            // View goes to the same edit page with asID but skips check-out.
            this.Transfer("SimpleTypeEdit.aspx");
        }

        /// <summary>
        /// 单击“删除”按钮事件处理函数
        /// </summary>
        private void TORRETOButtonDelete1_Click(object sender, System.EventArgs e)
        {
            int iRow = -1;
            string szSimpleTypeID = string.Empty;
            string szDefaultFlag = string.Empty;
            bool bSuccess = false;

            /*-----------------------------------------------*/
            // 判断简单数据类型信息列表中是否选择一行
            /*-----------------------------------------------*/

            iRow = dg_SimpleTypeList.SelectedIndex;
            if (-1 == iRow)
            {
                this.MessageBox("请选择要删除的简单数据类型记录");
                return;
            }
            szSimpleTypeID = dg_SimpleTypeList.Items[iRow].Cells[0].Text;
            // Reads the already translated flag, so a row whose flag was "1" now reads 是 and is
            // refused below.
            szDefaultFlag = dg_SimpleTypeList.Items[iRow].Cells[3].Text;

            // 客户化数据中缺省数据类型的简单数据信息不允许删除
            if ("是" == szDefaultFlag)
            {
                this.MessageBox("系统默认的简单数据类型，不允许删除");
                return;
            }

            /*-----------------------------------------------*/
            // 删除简单数据类型记录，并刷新列表
            /*-----------------------------------------------*/
            bSuccess = SimpleTypeOperate.DeleteSimpleType(szSimpleTypeID);
            // On success the grid is rebound, which drops the deleted row and keeps the saved
            // quick query.
            if (true != bSuccess)
            {
                this.MessageBox(SimpleTypeOperate.LastError);
                return;
            }

            // 重新绑定数据表格
            this.DataGridBind();
        }

        #endregion

        #region "页面超链接传参处理事件"

        /// <summary>
        /// 改变快速查询控件事件
        /// </summary>
        private void tb_QueryFilterString_ServerChange(object sender, System.EventArgs e)
        {
            // Raised on postback when the hidden quick-query value changed.
            this.DataGridBind();
        }

        /// <summary>
        /// 简单数据类型数据维护
        /// </summary>
        private void TORRETOButtonDataSet1_Click(object sender, System.EventArgs e)
        {
            int iRow = -1;
            string szSimpleTypeID = string.Empty;

            /*-----------------------------------------------*/
            // 列表中选中一行
            /*-----------------------------------------------*/

            iRow = dg_SimpleTypeList.SelectedIndex;
            if(-1 == iRow)
            {
                this.MessageBox("请选择要进行数据维护的简单数据类型记录");
                return;
            }
            // Like the other row actions, this takes the type ID from cell 0 of the selected row.
            szSimpleTypeID = dg_SimpleTypeList.Items[iRow].Cells[0].Text;

            /*--------------------------------------------------*/
            // 简单数据类型数据维护
            /*--------------------------------------------------*/
            this.SetParam("asTypeID", szSimpleTypeID);
            this.SetParam ("asOpenType", "list");							// 设置列表打开来源
            // Single quotes in the ID are doubled so the ID stays inside the SQL string literal.
            // For example, an ID O'K becomes szTypeID='O''K'.
            this.SetParam ("asSql", "szTypeID='" + szSimpleTypeID.Replace("'", "''") + "'");	// 初始化SQL查询条件
            // Opened with OpenWebForm rather than Transfer. SimpleDataList's Add button falls back
            // to the asTypeID set here when its grid is empty.
            this.OpenWebForm("SimpleDataList.aspx");
        }
        
        #endregion
    }
}
