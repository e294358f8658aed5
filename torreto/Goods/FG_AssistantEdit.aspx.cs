/*
 * Drives a form for adding, editing or viewing one assistant record. Page_Load creates a
 * CAssistantOperate on every request, and on the first request only, InitPage fills the type and
 * unit combo boxes and picks the add or edit layout from OpenType. The OK handler gathers the form
 * fields into an st_AssistantInfo and passes it, with OpenType, to SaveAssistantInfo. It then
 * either transfers back to the page named by the asBackPage parameter or resets the form for
 * another add. Failures from CAssistantOperate calls are shown through its LastError in a message
 * box.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;

using torreto.IxveTia;
using torreto.IxveTia.Data;

namespace torreto.Goods
{
	/// <summary>
	/// FG_AssistantEdit 的摘要描述。
	/// </summary>
	public class FG_AssistantEdit : torreto.IxveTia.Web.UI.TORRETOEditPage
	{
		/// <summary>
		/// 設計器支援所需的變數。
		/// </summary>
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonOk TORRETOButtonOk1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonBack TORRETOButtonBack1;

		/// <summary>
		/// Rebuilt in Page_Load on each request, so every handler below relies on Page_Load having
		/// run first.
		/// </summary>
		CAssistantOperate AssistantOperate=null;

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
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Unit;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_Unit;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			AssistantOperate=new CAssistantOperate(ConnectString,ConnectType,DbmsType);
				
			// After a postback, control values come from the posted form, so defaults are filled
			// on the first request only; refilling them here would overwrite the user's input
			// before the OK handler reads it.
			if(!IsPostBack)
			{
				InitPage();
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
			this.TORRETOButtonOk1.Click += new System.EventHandler(this.TORRETOButtonOk1_Click);
			this.TORRETOButtonBack1.Click += new System.EventHandler(this.TORRETOButtonBack1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/***************************/
		/// <summary> 
		///			初始化页面
		/// </summary> 
		/// <returns>void</returns> 
		/***************************/
		private void InitPage()
		{
			string sID=string.Empty;
			string sSQLStr=string.Empty;

			//快速代码设置
			AssistantOperate.SetSimpleDataToComboBox("AssistantType",ddl_Type);

			//用量单位
			sSQLStr="select szID, szName from tblUnit where szUnitType <> '1' and szBaseUnit not in (select szID from tblUnit where szUnitType = '1')";
			// The unit list holds units whose szUnitType is not '1' and whose szBaseUnit is not
			// the ID of any unit with szUnitType '1'.
			AssistantOperate.SetTableDataToComboBox("","szID","szName","",sSQLStr,ddl_Unit);

			//根据不同得打开方式，进入相应的操作界面
			switch(OpenType.ToLower())
			{
				case "add":
					SetAddUI();
					break;
				case "edit":
				case "view":
					// Edit and view share one layout; both load the record whose ID came in the
					// asID parameter.
					sID=GetParam("asID");
					SetEditUI(sID);
					break;
				// Any other OpenType, including an empty one, falls back to the add layout.
				default:
					SetAddUI();
					break;
			}
		}

 #region SetAddUI 和 SetEditUI
		/***************************/
		/// <summary> 
		///			进入添加界面
		/// </summary> 
		/// <returns>void</returns> 
		/***************************/
		public void SetAddUI()
		{
			string sID=string.Empty;
			
			//设置界面默认值
			if(AssistantOperate.GetMaxID(ref sID))
			{
				tb_ID.Text=sID;
				tb_Name.SetFocus();
			}
			else
			{
				MessageBox(AssistantOperate.LastError);
				tb_ID.InputType=enumInputType.NotInput;
				tb_ID.SetFocus();
			}
			
			// The remaining fields are reset on both branches, which also clears the previous
			// entry when the OK handler calls this again for a further add.
			tb_Name.Text=string.Empty;
			ddl_Type.Value=string.Empty;
			ddl_Unit.Value=string.Empty;
			tb_Memo.Text=string.Empty;
			tb_Owner.Code=TORRETOAppInfo.EmployeeID;
			tb_Owner.Text=TORRETOAppInfo.EmployeeName;
			// Stamped with the server's local time in year-month-day, 24-hour form.
			tb_RecordTime.Text=System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}
		
		/***************************/
		/// <summary> 
		///			据指定的辅料信息编号，生成指定的界面
		/// </summary> 
		/// <param name="sID"></param> 
		/// <returns>void</returns> 
		/***************************/
		public void SetEditUI(string sID)
		{
			string strValue=string.Empty;
			st_AssistantInfo AssistantInfo;
			AssistantInfo=new st_AssistantInfo();
							
			//设置界面默认值
			if(AssistantOperate.GetAssistantInfoByID(sID,ref AssistantInfo))
			{
				tb_ID.Text=AssistantInfo.sID;
				tb_Name.Text=AssistantInfo.sName;
				ddl_Type.Value=AssistantInfo.sTypeID;
				ddl_Unit.Value=AssistantInfo.sUnitID;
				tb_Memo.Text=AssistantInfo.sMemo;

				// The owner box is filled only when the employee lookup succeeds; otherwise it
				// keeps what it held.
				if(AssistantOperate.GetEmployeeNameByID(AssistantInfo.sOwnerID,ref strValue))
				{
					tb_Owner.Code=AssistantInfo.sOwnerID;
					tb_Owner.Text=strValue;
				}

				tb_RecordTime.Text=AssistantInfo.sRecordTime;
			}
			else
			{
				// When the record cannot be read, the fields are left untouched and only the error
				// is shown.
				MessageBox(AssistantOperate.LastError);
			}
		}
 #endregion

		/***************************/
		/// <summary> 
		///			快捷菜单的OK事件
		/// </summary> 
		/// <returns>void</returns> 
		/***************************/
		private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
		{
			string sGoBackPage=string.Empty;
			bool bReturn=false;
			st_AssistantInfo AssistantInfo;
			AssistantInfo=new st_AssistantInfo();

			AssistantInfo.sID=tb_ID.Value;
			AssistantInfo.sName=tb_Name.Value;
			AssistantInfo.sTypeID=ddl_Type.Value;
			AssistantInfo.sUnitID=ddl_Unit.Value;
			AssistantInfo.sMemo=tb_Memo.Value;
			AssistantInfo.sOwnerID=tb_Owner.Code;
			AssistantInfo.sRecordTime=tb_RecordTime.Value;

			// OpenType is passed unchanged, so the save sees the same mode the page was opened in;
			// on failure the handler stops and leaves the form as entered.
			bReturn=AssistantOperate.SaveAssistantInfo(AssistantInfo,OpenType);
			if(!bReturn)
			{
				MessageBox(AssistantOperate.LastError);
				return;
			}
			
			// When the continue box's Value is "0", the current SQLFilter is stored as asSql
			// before transferring to the page named in asBackPage; any other value keeps the user
			// here with a fresh add form.
			if(cb_Continue.Value=="0")
			{
				SetParam("asSql",this.SQLFilter);
				//获得原先访问的页面
				sGoBackPage=this.GetParam("asBackPage");
				//提交性转入Back辅料信息页
				this.Transfer(sGoBackPage);
			}
			else
			{
				SetAddUI();
			}
		}

		/***************************/
		/// <summary> 
		///			返回按钮
		/// </summary> 
		/// <param name="sender"></param>
		/// <param name="e"></param>   
		/// <returns>void</returns> 
		/***************************/
		private void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
		{
			if("edit"==OpenType.ToLower())
			{
				// Releases the record that the list page's Edit button checked out; add and view
				// never check one out, so nothing is released for them.
				AssistantOperate.CheckInAssistant(tb_ID.Text);
			}
		}
	}
}
