/*
 * Serves a modal lookup page that runs a query and shows its rows in a grid for the user to pick
 * from. Page_Load creates the database and conversion helpers on every request. On first load it
 * binds the grid and chooses single or multiple selection from asMultiSelect; later edits to the
 * filter box rebind through DataGridBind. DataGridBind closes the page unless the session holds a
 * key built from the request parameters, then runs asSqlString as given or builds a select over
 * asTableName. Each bound data row gets a checkbox click handler and a code attribute taken from
 * its second cell.
 */
namespace torreto.RaldeDex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using torreto.IxveTia.Web.UI.WebControl;
	using torreto.IxveTia.Data.DB;


	/// <summary>
	/// ModalHelpPage 的摘要说明。
	/// 查询帮助页
	/// 根据所传入的查询SQL语名得到查询数据
	/// 为了安全起见，在传入SQL语句时，不能使用查询条件
	/// 查询条件通过asFilterSqlString来传递
	/// 这样可以较少SQL语句在URI中传递的可能性
	/// </summary>
	public class TORRETOHelp : torreto.IxveTia.Web.UI.TORRETOModalPage
	{
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel      TORRETOLabel1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox    tb_FilterValue;
		/// <summary>
		/// Created anew in Page_Load on each request; DataGridBind relies on it, so it must exist
		/// before any rebind.
		/// </summary>
		private   torreto.IxveTia.Data.DB.TORRETODatabase DbOperator;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid TORRETODataGrid1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQueryCancel TORRETOButtonQueryCancel1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQueryOk TORRETOButtonQueryOk1;
		private torreto.IxveTia.Data.DB.WTCDBConvert DbConvert;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			string szParam = string.Empty;
	
			// Built before the postback check because tb_FilterValue_TextChanged, raised after
			// Load on postbacks, calls DataGridBind, which uses both objects.
			this.DbOperator = new torreto.IxveTia.Data.DB.TORRETODatabase(this.ConnectString, this.ConnectType);
			this.DbConvert = new torreto.IxveTia.Data.DB.WTCDBConvert(this.DbmsType);

			if( !IsPostBack )
			{
				this.DataGridBind();
				szParam = this.GetParam("asMultiSelect");
				// Any value other than exactly "true", including a missing one, gives single
				// selection: checkbox column 0 is hidden and a double-click on the grid calls
				// OkQuery.
				if("true" != szParam)
				{
					this.TORRETODataGrid1.Columns[0].Visible = false;
					this.TORRETODataGrid1.IsClientSelect = true;
					this.TORRETODataGrid1.Attributes["ondblclick"] = "OkQuery()";
				}
				else
				{
					this.TORRETODataGrid1.IsClientSelect = false;
				}
			}
		}


		protected override void OnInit(EventArgs e)
		{
			
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so the event handlers and IsNeedRightControl are set
			// before the base initialisation.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.tb_FilterValue.TextChanged += new System.EventHandler(this.tb_FilterValue_TextChanged);
			this.TORRETODataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.TORRETODataGrid1_ItemDataBound);
			//
			// 此页不需要右框架
			//
			this.IsNeedRightControl = false;
			this.Load += new System.EventHandler(this.Page_Load);
		}


		// 重载此方法是因为此页遥远其它页不同
		public override void DataGridBind()
		{
			string szSqlString		= string.Empty;
			string szFilterSqlString= string.Empty;
			string szFilterValue	= string.Empty;
			string szTableName		= string.Empty;
			string szIDField		= string.Empty;
			string szNameField		= string.Empty;
			string szSqlFilter		= string.Empty;

			bool		bError		= false;
			DataTable	pDataTable	= null;

			
			szSqlString = GetParam("asSqlString");
			szFilterValue = tb_FilterValue.Text;

			//
			// 只执行本会话的页面上帮助框(TORRETOTextBoxHelp)给出的查询
			//
			if(null == this.Session["TORRETOHelp\t" + GetParam("asTableName") + "\t" + GetParam("asIDField") + "\t" + GetParam("asNameField") + "\t" + this.SQLFilter + "\t" + szSqlString])
			{
				// Reached when the session has no entry under the key that joins "TORRETOHelp",
				// asTableName, asIDField, asNameField, SQLFilter and asSqlString with tabs; the
				// window is closed without querying.
				this.CloseWebForm();
				return;
			}

			//
			// 如果传递进来的SQL语名不为空
			// 说明不是直接查询表，而是查询SQL语句的执行结果
			// 此时只查询传递进来的SQL语句
			//
			if( null == szSqlString || string.Empty == szSqlString)
			{
				// With no SQL passed in, the query is composed from the table and field
				// parameters, and SQLFilter adds a where clause.
				szTableName = GetParam("asTableName");
				szIDField = GetParam("asIDField");
				szNameField = GetParam("asNameField");
				szSqlFilter = this.SQLFilter;

				if(null == szTableName || string.Empty == szTableName)
				{
					//
					// *** 缺省的帮助表不受此控制 ***
					// 直接关闭此web窗口
					//
					this.CloseWebForm();
					return;					
				}

				if(null == szIDField || string.Empty == szIDField)
				{
					// Missing field names fall back to szID and szName, and the select aliases
					// both columns to those names either way.
					szIDField	= "szID";
				}

				if(null == szNameField || string.Empty == szNameField)
				{
					szNameField	= "szName";
				}

				//
				// 此时从表名中查询数据
				//
				szSqlString		= "select " + szIDField + " as szID, " + szNameField + " as szName from " + szTableName;
				if( null != szSqlFilter && string.Empty != szSqlFilter )
				{
					szSqlString		+= " where " + szSqlFilter;
					// 
					// 如果输入过滤字符串
					//	
					if( null != szFilterValue && string.Empty != szFilterValue )
					{
						szFilterValue	= this.DbConvert.ToSqlString(szFilterValue);						
						// If the converted value is 'ab', inserting at index 1 and before the last
						// character gives '%ab%', so the like matches anywhere in the ID or name.
						szFilterValue	= szFilterValue.Insert(1, "%");
						szFilterValue	= szFilterValue.Insert(szFilterValue.Length - 1, "%");
						szFilterSqlString = " (" + szIDField + " like " + szFilterValue + " or " + szNameField + " like " + szFilterValue + ") ";
						// With SQLFilter present the text filter is joined by and; in the else
						// branch it starts the where clause instead.
						szSqlString		+= " and " + szFilterSqlString;
					}
				}
				else
				{
					// 
					// 如果输入过滤字符串
					//	
					if( null != szFilterValue && string.Empty != szFilterValue )
					{
						szFilterValue	= this.DbConvert.ToSqlString(szFilterValue);						
						szFilterValue	= szFilterValue.Insert(1, "%");
						szFilterValue	= szFilterValue.Insert(szFilterValue.Length - 1, "%");
						szFilterSqlString = " (" + szIDField + " like " + szFilterValue + " or " + szNameField + " like " + szFilterValue + ") ";
						szSqlString		+= " where " + szFilterSqlString;
					}
				}

				szSqlString		+= " order by " + szIDField;
			}


			// A true return is treated as success and binds the grid; false shows
			// DbOperator.LastError and leaves the grid as it was.
			bError = DbOperator.GetDataTable(szSqlString, ref pDataTable);

			if (true == bError)
			{
				this.TORRETODataGrid1.DataSource = pDataTable;
				this.TORRETODataGrid1.DataBind();
			}
			else
			{
				this.MessageBox(DbOperator.LastError);
			}
		}


		/// <summary>
		/// 插入查询值改变方法
		/// 已完成查询及查询结果再显示数据表
		/// 方法入DataGridBind
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tb_FilterValue_TextChanged(object sender, System.EventArgs e)
		{
			this.DataGridBind();
		}


		private void TORRETODataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string	szCode		= string.Empty;
			TORRETOCheckBox checkBox;

	
			// Header, footer and pager rows have ItemIndex -1 and carry no checkbox or code, so
			// they are skipped.
			if(-1 ==  e.Item.ItemIndex)
			{
				return;
			}

			checkBox = (TORRETOCheckBox)e.Item.Cells[0].FindControl("cb_Select");
			// Each click passes the row index and the checkbox client ID to the client-side
			// SetItemToHidden.
			checkBox.Attributes.Add("onclick", "SetItemToHidden(" + e.Item.ItemIndex.ToString() + ", '" + checkBox.ClientID + "')");

			szCode = e.Item.Cells[1].Text;
			// The text of the second cell is copied to a code attribute on the row element for
			// client script.
			e.Item.Attributes["code"] = szCode;
		}
	}
}
