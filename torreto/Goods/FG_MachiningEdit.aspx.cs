/*
 * Edits a machining record in add, edit or view mode, chosen by OpenType, and saves it through
 * CMachiningOperate. Page_Load creates the operate object on every request and calls InitPage only
 * on the first load. InitPage fills the type combo before SetAddUI or SetEditUI runs. OK saves
 * using the current OpenType, then either returns to the back page or resets the form for another
 * add. Back checks the record in, but only in edit mode.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto;
using torreto.IxveTia;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;
using torreto.IxveTia.Data;

namespace torreto.Goods
{
	/// <summary>
	/// FG_MachiningEdit 的摘要说明。
	/// </summary>
	public class FG_MachiningEdit : TORRETOEditPage
	{
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonOk TORRETOButtonOk1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonBack TORRETOButtonBack1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Name;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Name;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Memo;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxMultiLine tb_Memo;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Owner;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Owner;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_RecordTime;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_RecordTime;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBox cb_Continue;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Type;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_Type;

		CMachiningOperate MachiningOperate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			MachiningOperate = new CMachiningOperate(this.ConnectString,this.ConnectType,this.DbmsType);
			if(!this.IsPostBack)
			{
				InitPage();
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
			this.TORRETOButtonOk1.Click += new System.EventHandler(this.TORRETOButtonOk1_Click);
			this.TORRETOButtonBack1.Click += new System.EventHandler(this.TORRETOButtonBack1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region OpenType为Add时，前台数据显示
		/// <summary>
		/// 初始化页面的类型，进行相应的事件处理
		/// </summary>
		private void InitPage()
		{
			string sID = string.Empty;

			// The combo is filled first so that the ddl_Type.Value set in SetEditUI can match a
			// loaded option.
			MachiningOperate.SetSimpleDataToComboBox("MachiningType",ddl_Type);

			switch(OpenType.ToLower())
			{
				case "add":
					this.SetAddUI();			//初始化增加界面
					break;
				case "edit":
				case "view":
					sID = this.GetParam("asID");
					this.SetEditUI(sID);		//初始化修改界面
					break;
				// Any OpenType that is not recognised opens the add UI.
				default:
					this.SetAddUI();			//初始化增加界面
					break;
			}							
		}

		/// <summary>
		/// 初始化增加界面
		/// </summary>
		public void SetAddUI()				//初始化增加界面
		{
			string sID = string.Empty;

			// On success the proposed ID is filled in and the name box gets focus; on failure the
			// error is shown and the ID box gets input type OnlyAdd and the focus.
			if(MachiningOperate.GetMaxID(ref sID))
			{
				this.tb_ID.Text = sID;
				tb_Name.SetFocus();
			}
			else
			{
				MessageBox(MachiningOperate.LastError);
				tb_ID.InputType = enumInputType.OnlyAdd;
				tb_ID.SetFocus();
			}

			tb_Name.Text = string.Empty;
			ddl_Type.Value = string.Empty;
			tb_Memo.Text = string.Empty;
			
			tb_Owner.Code = TORRETOAppInfo.EmployeeID;			//获取用户
			tb_Owner.Text = TORRETOAppInfo.EmployeeName;

			// Timestamp in year-month-day order with a 24-hour clock.
			tb_RecordTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}

		/// <summary>
		/// 初始化修改界面
		/// </summary>
		/// <param name="sID"></param>
		public void SetEditUI(string sID)
		{
			string sItemText = string.Empty;
			st_MachiningInfo MachiningInfo = new st_MachiningInfo();

			if (MachiningOperate.GetMachiningInfoByID(sID,ref MachiningInfo))
			{
				this.tb_ID.Text = MachiningInfo.sID;
				this.tb_Name.Text = MachiningInfo.sName;
				this.ddl_Type.Value = MachiningInfo.sTypeID;
				this.tb_Memo.Text = MachiningInfo.sMemo;	//Memo
				
				//操作员
				if(MachiningOperate.GetEmployeeNameByID(MachiningInfo.sOwnerID,ref sItemText))
				{
					this.tb_Owner.Code = MachiningInfo.sOwnerID;
					this.tb_Owner.Text = sItemText;
				}
				
				this.tb_RecordTime.Text = MachiningInfo.sRecordTime;	
			}
			else
			{
				// When the record lookup fails, no field is changed.
				MessageBox(MachiningOperate.LastError);
			}
		}
		#endregion

		private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
		{
			string sFilter = string.Empty;
			bool bResult = false;		
				
			st_MachiningInfo MachiningInfo = new st_MachiningInfo();

			MachiningInfo.sID =  tb_ID.Value;
			MachiningInfo.sName = tb_Name.Value;
			MachiningInfo.sTypeID = ddl_Type.Value;
			MachiningInfo.sMemo = this.tb_Memo.Value;
			MachiningInfo.sOwnerID = tb_Owner.Code;			
			MachiningInfo.sRecordTime = tb_RecordTime.Value;		

			// OpenType is passed to the save, so one handler serves both add and edit; on failure
			// the error is shown and nothing navigates.
			bResult = MachiningOperate.SaveMachiningInfo(MachiningInfo,this.OpenType);
			if(false == bResult)
			{
				MessageBox(MachiningOperate.LastError);
				return;
			}

			// A checkbox value of "0" means return: SQLFilter is passed back as asSql and control
			// moves to the page named by asBackPage; any other value clears the form through
			// SetAddUI for another entry.
			if("0"==this.cb_Continue.Value)
			{
				this.SetParam("asSql",SQLFilter);
				sFilter = this.GetParam("asBackPage");
				this.Transfer(sFilter);
			}
			else
			{
				SetAddUI();
			}
		}

		#region Button 事件处理程序Back
		private void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
		{
			// Only edit mode checks the record in, matching the CheckOutMachining that
			// FG_MachiningList runs before opening this page to edit.
			if("edit" == this.OpenType.ToLower())
			{
				MachiningOperate.CheckInMachining(tb_ID.Text);
			}			
		}
		#endregion
	}
}
