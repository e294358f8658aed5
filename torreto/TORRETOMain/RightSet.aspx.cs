/*
 * Lets a user tick which rights an operator holds and save them. Page_Load reads the operator ID
 * from asID, creates COperatorOperate and loads that operator's current rights into
 * dtOperatorRight on every request, before any handler runs. On the first request it turns paging
 * off and binds the full rights list. Row binding ticks each right found in dtOperatorRight, and
 * OK sends every row's checkbox state in one save call. Exit checks the rights back in unless the
 * page was opened for viewing.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing.Printing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;
using torreto.IxveTia;

namespace torreto.TORRETOMain
{
	/// <summary>
	/// RightSet 的摘要说明。
	/// </summary>
	public class RightSet :TORRETOListPage
	{
		protected TORRETOButtonOk TORRETOButtonOk1;
		protected TORRETOButtonQuery TORRETOButtonQuery1;
		protected TORRETOButtonExit TORRETOButtonExit1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden tb_QueryFilterString;
		protected TORRETOLabelTitle TORRETOLabelTitle1;
		protected TORRETODataGrid dg_RightList;
		
		/// <summary>
		/// Refilled from asID in Page_Load on each request, because page fields do not survive a
		/// postback.
		/// </summary>
		private string sOperatorID=string.Empty;
		private COperatorOperate OperatorOperate=null;
		//用于设置的基础数据
		private DataTable dtOperatorRight=null;
		protected TORRETOButton TORRETOButtonSelectAll;
		protected TORRETOButtonPrint TORRETOButtonPrint1;

		private void Page_Load(object sender, System.EventArgs e)
		{ 
			//设置用户ID
			this.sOperatorID=this.GetParam("asID");
            //-------------初始化操作员的数据处理对象------------------
            OperatorOperate = new COperatorOperate(this.ConnectString,this.ConnectType,this.DbmsType);

			//------------读取该操作人已有的权限------------------------	
			OperatorOperate.GetOperatorRightRecodeSet(this.sOperatorID,ref this.dtOperatorRight);
			if(false==this.IsPostBack) //判断是否是第一次被捕叫
			{ 
				//设置Form的标题
				this.PageTitle=this.TORRETOLabelTitle1.Text;				
				//window模式不允许分页
				this.dg_RightList.AllowPaging=false;
				//绑定值				
				this.DataGridBind();
			}
		}

		
		#region Web 窗体设计器生成的代码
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
			this.TORRETOButtonOk1.Click += new System.EventHandler(this.TORRETOButtonOk1_Click);
			this.TORRETOButtonExit1.Click += new System.EventHandler(this.TORRETOButtonExit1_Click);
			this.TORRETOButtonSelectAll.Click += new System.EventHandler(this.TORRETOButtonSelectAll_Click);
			this.dg_RightList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_RightList_ItemDataBound);
			this.tb_QueryFilterString.ServerChange += new System.EventHandler(this.tb_QueryFilterString_ServerChange);
			this.DataGridOfPage = this.dg_RightList;
			this.IsNeedRightControl = false;
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		public override void DataGridBind()
		{
			string sFilterString=string.Empty;
			string sQueryString=string.Empty;
			string sQueryFilterString=string.Empty;
			DataTable dt=null;
			//--------构造查询条件------------------------		
			sQueryFilterString=this.tb_QueryFilterString.Value;
			// Unlike the operator list, this method does not store the query in SQLQueryStr. A
			// later rebind without a new query therefore uses SQLFilter alone.
			sQueryString=OperatorOperate.GetRightQueryFilterString( sQueryFilterString);
			if(null!=this.SQLFilter && string.Empty!=this.SQLFilter)
			{
				sFilterString=this.SQLFilter;
			}
			if(null!=sQueryString && string.Empty!=sQueryString)
			{
				if(string.Empty!=sFilterString)
				{
					sFilterString=sFilterString+" and ";
				}
				sFilterString=sFilterString+sQueryString;
			}
			//------------根据查询条件获取列表页面的数据集----------
			if(OperatorOperate.GetRightRecordSet(sFilterString,ref dt))
			{
				this.dg_RightList.DataSource = dt;
				this.dg_RightList.DataBind();
			}
			else
			{
				this.MessageBox(OperatorOperate.LastError);
			}
		}

		private void dg_RightList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string sRightID=string.Empty;
			string sSimpleDataID=string.Empty;
			string sSimpleDataName=string.Empty;
			DataRow[] drs=null;

			//DataGrid的itemIndex是从0开始的
			if(e.Item.ItemIndex==-1)return;
			
			//---------设置选中值----------------------
			sRightID=e.Item.Cells[1].Text;
			// Single quotes in the ID are doubled so the DataTable.Select expression stays valid;
			// for example ab'c becomes 'ab''c'.
			drs=this.dtOperatorRight.Select("szRightID='"+sRightID.Replace("'","''")+"'");
			if(0<drs.Length)
			{
				//--------绑选中内容----------------------
				try
				{
					// The checkbox is expected as the second control of the first cell. Any cast
					// or index failure is swallowed, and the box stays unticked.
					TORRETOCheckBox cb=(TORRETOCheckBox)e.Item.Cells[0].Controls[1];			
					cb.Checked=true;
				}
				catch
				{}
			}

			//-----------转换类型代码--------------------
			sSimpleDataID=e.Item.Cells[3].Text;			
			if("&nbsp;"!=sSimpleDataID)
			{
				// Column 3 holds a code of the "module" simple-data type. It is replaced by its
				// name when the lookup succeeds.
				if(OperatorOperate.GetSimpleDataNameByID("module",sSimpleDataID,ref sSimpleDataName))
				{
					e.Item.Cells[3].Text=sSimpleDataName;
				}
			}
		}

		//---------------------------------------------------------------------------
		//列表页面向查询事件处理函数
		//函数功能说明：
		//		用户输入查询条件，用查询过滤串绑定列表
		//--------------------------------------------------------------------------
		private void tb_QueryFilterString_ServerChange(object sender, System.EventArgs e)
		{
			this.DataGridBind();
		}

		private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
		{
			// Each row with a checkbox becomes an entry flagged "1" or "0", so unticked rights are
			// sent too. All entries share one owner (the logged-in employee) and one timestamp
			// taken before the loop. SetOperatorRightInfo receives the whole list together with
			// the operator ID.
			int i=0;
			int j=0;
			bool bResult=false;
			//选择的标志
			string sSelectedFlag=string.Empty;
			//操作员权限编号
			string sRightID=string.Empty;
			//录入人编号
			string sOwnerID=string.Empty;
			//录入日期
			string sRecordTime=string.Empty;
			ArrayList arl=null;
			st_OperatorRightInfo ori=new st_OperatorRightInfo();
			TORRETOCheckBox cb=null;
			//--------初始化-------------------
			arl=new ArrayList();
			sOwnerID=TORRETOAppInfo.EmployeeID;
			sRecordTime=System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			//----------获取权限列表------------			
			j=this.dg_RightList.Items.Count;
			for(i=0;i<j;i++)
			{
				//-------获取编号-------------------
				sRightID=this.dg_RightList.Items[i].Cells[1].Text;				
				//------------判断是否设置进入权限------------
				cb=(TORRETOCheckBox)this.dg_RightList.Items[i].Cells[0].Controls[1];
				if(null!=cb)
				{
					if(cb.Checked)
					{
						sSelectedFlag="1";
					}
					else
					{
						sSelectedFlag="0";
					}
					//--------给存储结构赋------------------
					ori.sSelectedFlag=sSelectedFlag;
					ori.sOperatorID=this.sOperatorID;
					ori.sRightID=sRightID;
					ori.sOwnerID=sOwnerID;
					ori.sRecordTime=sRecordTime;
					//--------添加到集合中-------------
					arl.Add(ori);
				}
			}
			//--------设置权限-----------------
			bResult=OperatorOperate.SetOperatorRightInfo(arl,this.sOperatorID);
			if(false==bResult)
			{
				this.MessageBox(OperatorOperate.LastError);
				return;
			}
			//--------设置权限-----------------
			this.MessageBox("权限设置成功。");
		}

		private void TORRETOButtonSelectAll_Click(object sender, System.EventArgs e)
		{
			// The button's own text holds the toggle state. When it reads "全选" (select all), every
			// box is ticked and the text becomes "全不选" (select none). Any other text clears every
			// box and sets the text back to "全选".
			int i=0;
			int j=0;
			bool bChecked=false;
			TORRETOCheckBox cb=null;
			//-------------根据显示进行全选或全不选---------------
			if("全选"==this.TORRETOButtonSelectAll.Text)
			{				
				bChecked=true;
				this.TORRETOButtonSelectAll.Text="全不选";
			}
			else
			{
				bChecked=false;
				this.TORRETOButtonSelectAll.Text="全选";
			}
			//--------------设置Checked属性--------------			
			j=this.dg_RightList.Items.Count;
			for(i=0;i<j;i++)
			{
				cb=(TORRETOCheckBox)this.dg_RightList.Items[i].Cells[0].Controls[1];
				if(null!=cb)
				{
					cb.Checked=bChecked; 
				}
			}
		}

		private void TORRETOButtonExit1_Click(object sender, System.EventArgs e)
		{
			//检入操作员权限(如果是浏览状态就不检入)
			if("view"!=this.OpenType.ToLower())
			{
				// The OpenType test ignores case. OperatorList opens this page as "add" only after
				// a successful CheckOutRight, and that is the case where the rights are checked
				// back in here.
				OperatorOperate.CheckInRight(this.sOperatorID);
			}
		}
	}
}
