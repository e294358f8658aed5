/*
 * Adds, edits or views one simple-data record: ID, type, data ID, name, memo, owner and time.
 * Page_Load creates a CSimpleDataOperate on each request, and on the first request only InitPage
 * chooses the layout from OpenType. Edit and view load the record named by asID; add and any
 * unknown OpenType prepare a new record for type asTypeID. OK saves with the current OpenType,
 * then either returns to SimpleDataList.aspx or resets the form for another entry. Back checks an
 * edited record back in.
 */
using System;
using System.Drawing.Printing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.TORRETOMain
{
	/// <summary>
	/// SimpleDataEdit 的摘要说明。
	/// </summary>
	public class SimpleDataEdit :TORRETOEditPage
	{
		protected TORRETOButtonOk TORRETOButtonOk1;
		protected TORRETOButtonBack TORRETOButtonBack1;
		protected TORRETOLabel lb_TypeID;
		protected TORRETOLabel lb_DataID;
		protected TORRETOLabel lb_Name;
		protected TORRETOLabel lb_Memo;
		protected TORRETOCheckBox cb_Continue;
		protected TORRETOTextBox tb_TypeID;
		protected TORRETOTextBox tb_DataID;
		protected TORRETOTextBox tb_Name;
		protected TORRETOTextBoxMultiLine tb_Memo;
		protected TORRETOLabel lb_Owner;
		protected TORRETOLabel lb_RecordTime;
		protected TORRETOTextBox tb_RecordTime;
		protected TORRETOTextBox tb_Owner;
		protected TORRETOLabelTitle TORRETOLabelTitle1;
		protected TORRETOTextBox tb_ID;
		private CSimpleDataOperate SimpleDataOperate=null;
	
		private void Page_Load(object sender, System.EventArgs e)
		{ 
			//-------------初始化数据处理类-------------------
			SimpleDataOperate=new CSimpleDataOperate(this.ConnectString,this.ConnectType,this.DbmsType);
			//------------第一次调用页面时进行界面初始化---------------------
			if(!this.IsPostBack)
			{
				//----------初始化页面---------------------
				this.InitPage();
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
			this.TORRETOButtonBack1.Click += new System.EventHandler(this.TORRETOButtonBack1_Click);
			//窗体标题
			this.WindowTitle="简单数据类型数据维护";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void InitPage()
		{
			string sSimpleDataID=string.Empty;
			string sTypeID=string.Empty;
			//--------------设置页面的风格--------------------
			switch(this.OpenType.ToLower())
			{
				//-----------如果是新增----------------------------
				case "add":
					//----取得编号-----------
					sTypeID=this.GetParam("asTypeID");
					//---为新输入的记录设置各个默认的输入值---
					this.SetAddUI(sTypeID);
					break;
				//-----------如果是编辑-----------------------------
				case "edit":
				// View loads the record exactly as edit does. Any OpenType other than add, edit or
				// view reaches default and is treated as add.
				case "view":
					//----取得编号-----------
					sSimpleDataID=this.GetParam("asID");
					//---为编辑的记录设置各个默认的输入值---
					this.SetEditUI(sSimpleDataID);
					break;
					//-----------如果OpenType的值无法识别---------------
				default:
					//----取得编号-----------
					sTypeID=this.GetParam("asTypeID");
					//---为新输入的记录设置各个默认的输入值---
					this.SetAddUI(sTypeID);
					break;
			}
		}

		//-----------------------------------------------------
		//更改页面风格为新增风格
		//--------------------------------------------------------
		public void SetAddUI(string sTypeID)
		{
			// GetMaxID supplies the next record ID. If it fails, the error is shown and the ID box
			// is switched to OnlyAdd input and focused so the user types one. GetMaxDataID then
			// supplies the next data ID within the type. If that fails the method returns early,
			// so name, memo, owner and time keep their old values.
			string sDataID=string.Empty;
			//---------设置编号-------------------
			if(SimpleDataOperate.GetMaxID(ref sDataID))
			{
				this.tb_ID.Text=sDataID;
				//----------设置光标---------------
				this.tb_Name.SetFocus();
			}
			else
			{
				this.MessageBox(this.SimpleDataOperate.LastError);
				this.tb_ID.InputType=enumInputType.OnlyAdd;
				this.tb_ID.SetFocus();
			}
			//------------设置类型编号---------------
			this.tb_TypeID.Text=sTypeID;
			if(SimpleDataOperate.GetMaxDataID(sTypeID,ref sDataID))
			{
				this.tb_DataID.Text=sDataID;
			}
			else
			{
				this.MessageBox(this.SimpleDataOperate.LastError);
				return;
			}
			//------------维护人和维护时间，录入日期默认值是当前值。------------
			this.tb_Name.Text=string.Empty;
			this.tb_Memo.Text=string.Empty;
			this.tb_Owner.Code=TORRETOAppInfo.EmployeeID;
			this.tb_Owner.Text=TORRETOAppInfo.EmployeeName;	
			// Owner defaults to the logged-in employee and time to now. HH gives 24-hour time, so
			// 2 p.m. shows as 14:00:00.
			this.tb_RecordTime.Text=System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}

		//-----------------------------------------------------
		//更改页面风格为编辑风格
		//-----------------------------------------------------
		public void SetEditUI(string sSimpleDataID)
		{
			string sOwner=string.Empty;
			st_SimpleDataInfo sdi=new st_SimpleDataInfo();
			if(SimpleDataOperate.GetSimpleDataInfoByID(sSimpleDataID,ref sdi))
			{
				//-----------设置各个域的内容-------------------
				this.tb_ID.Text=sdi.sID;
				this.tb_TypeID.Text=sdi.sTypeID;
				this.tb_DataID.Text=sdi.sDataID;
				this.tb_Name.Text=sdi.sName;
				this.tb_Memo.Text=sdi.sMemo;
				// The literal owner "系统" (system) is shown as both code and text without an
				// employee lookup. For other owners, a failed lookup leaves the owner box
				// unchanged.
				if("系统"==sdi.sOwnerID)
				{
					this.tb_Owner.Code="系统";
					this.tb_Owner.Text="系统";
				}
				else
				{
					if(SimpleDataOperate.GetEmployeeNameByID(sdi.sOwnerID,ref sOwner))
					{
						this.tb_Owner.Code=sdi.sOwnerID;
						this.tb_Owner.Text=sOwner;
					}
				}
				this.tb_RecordTime.Text=sdi.sRecordTime;
			}
			else
			{
				// When the record cannot be loaded, only the error is shown, and the fields keep
				// whatever they already held.
				this.MessageBox(this.SimpleDataOperate.LastError);
			}
		}

		//-------------------------------------------------------------
		//确定按钮事件处理函数
		//描述：
		//		保存界面信息，并根据选择的继续操作进行界面处理
		//-------------------------------------------------------------
		private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
		{
			// The record is built from the boxes' Value properties, with the default flag always
			// "0" and the owner taken from the box's Code rather than its text. The same OpenType
			// that chose the layout is passed to SetSimpleDataInfo.
			bool bResult=false;
			st_SimpleDataInfo da=new st_SimpleDataInfo();
			//--------设置结构的值---------------------------
			da.sID=this.tb_ID.Value;
			da.sTypeID=this.tb_TypeID.Value;
			da.sDataID=this.tb_DataID.Value;
			da.sName=this.tb_Name.Value;
			da.sDefaultFlag="0"; //此功能只为实现默认值。
			da.sMemo=this.tb_Memo.Value;
			//----------录入人和录入时间---------------
			da.sOwnerID=this.tb_Owner.Code;
			da.sRecordTime=this.tb_RecordTime.Value;
			//--------------保存信息----------------------
			bResult=SimpleDataOperate.SetSimpleDataInfo(da,this.OpenType);
			// After a successful save, cb_Continue "0" hands SQLFilter and asTypeID on to
			// SimpleDataList.aspx. Any other value reruns SetAddUI with the type ID still in the
			// box, which gives a fresh ID and data ID for the next entry.
			if(false==bResult)
			{
				this.MessageBox(this.SimpleDataOperate.LastError);
				return;
			}
			//----------------输入完不再继续----------------
			if("0"==this.cb_Continue.Value)
			{
				//增加过滤条件
				this.SetParam("asSql",this.SQLFilter);
				//关键字参数
				this.SetParam("asTypeID",this.GetParam("asTypeID"));
				this.Transfer("SimpleDataList.aspx");
			}
			else
			{
				//----------------继续-----------------------
				this.SetAddUI(this.tb_TypeID.Text);
			}
		}

		//-------------------------------------------------------------
		//返回按钮事件处理函数
		//描述：
		//		根据打开状态设置返回后的界面
		//-------------------------------------------------------------
		public void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
		{
			//设置类型参数
			this.SetParam("asTypeID",this.GetParam("asTypeID"));
			//----------当open是edit方式时需要解除主表信息缓存占用--------
			if("edit"==this.OpenType.ToLower())
			{
				// Only edit mode checks the record in, keyed by the ID shown in tb_ID. Add and
				// view skip this call.
				this.SimpleDataOperate.CheckInSimpleData(this.tb_ID.Text);
			}
		}
	}
}
