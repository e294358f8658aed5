/*
 * Backs the page that adds, edits or views one unit of measure through a CUnitOperate built on
 * each request. On a first request InitPage picks the add or edit layout from OpenType. SetAddUI
 * or SetEditUI fills the form, and both end in DisplayControls, which shows the fields that suit
 * the unit type. The OK button gathers the form into an st_UnitInfo, checks the fields that the
 * type requires and saves it. It then returns to the back page or resets for another add. The Back
 * button checks the record in again in edit mode, which pairs with the CheckOutUnit call that
 * UnitList makes before it opens the edit page.
 */
namespace torreto.TORRETOMain
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using torreto.IxveTia;
	using torreto.IxveTia.Data;
	using torreto.IxveTia.Web.UI;
	using torreto.IxveTia.Web.UI.WebControl;

	public class UnitEdit : torreto.IxveTia.Web.UI.TORRETOEditPage
	{
		#region 定义Web服务控件变量
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Name;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Name;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Memo;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxMultiLine tb_Memo;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Owner;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Owner;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_RecordTime;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_RecordTime;
		/// <summary>
		/// Checked or not, it decides where the OK button goes after a save: a value of "0" returns
		/// to the back page, and anything else keeps the user here with an empty add form.
		/// </summary>
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBox cb_Continue;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonOk TORRETOButtonOk1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ConversionNum;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ConversionNum;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_BaseUnit;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_BaseUnit;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonBack TORRETOButtonBack1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_SplitUnit1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_SplitUnit2;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_SplitOperator;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_SplitUnit1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_SplitUnit2;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_SplitOperator;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_UnitType;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_UnitType;
		#endregion

		#region 定义页面的变量
		/// <summary>
		/// Used for every database call on this page; it is rebuilt in Page_Load because a new page
		/// object handles each request.
		/// </summary>
		private CUnitOperate UnitOperate;
		#endregion

		#region Web 窗体页面加载控制
		/// <summary>
		/// UnitOperate is created before the IsPostBack check because the button and combo
		/// handlers, which run on postbacks, use it too.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			UnitOperate = new CUnitOperate(base.ConnectString, base.ConnectType, base.DbmsType);
			if (!IsPostBack)
			{
				// Only on the first request; postbacks keep the control values from view state, so
				// the form is not reloaded over what the user typed.
				this.InitPage();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 表单设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so that the Load handler is attached before the base
			// class goes on to raise Load.
			base.OnInit(e);
		}
		
		///<summary>
		///设计器支持所需的方法 - 不要使用代码编辑器修改
		///此方法的内容。
		///</summary>
		private void InitializeComponent()
		{
			this.ddl_UnitType.DataChanged += new System.EventHandler(this.ddl_UnitType_DataChanged);
			this.TORRETOButtonOk1.Click += new System.EventHandler(this.TORRETOButtonOk1_Click);
			this.TORRETOButtonBack1.Click += new System.EventHandler(this.TORRETOButtonBack1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#endregion

		#region 函数
		private void InitPage()
		{
			string ID = string.Empty;
			// OpenType is lowercased, so "Edit" and "edit" both match; an unknown or empty mode
			// falls back to the add layout.
			switch (base.OpenType.ToLower())
			{
				case "add":
					this.SetAddUI();
					break;
				case "edit":
				// View shares the edit path and loads the record named by the asID parameter; the
				// lock release on Back is limited to "edit".
				case "view":
					ID = base.GetParam("asID");
					this.SetEditUI(ID);
					break;
				default:
					this.SetAddUI();
					break;
			}
		}

		/// <summary>
		/// 添加时界面初始化
		/// </summary>
		public void SetAddUI()
		{
			// GetMaxID fills this with the ID offered for the new record.
			string sMaxID = string.Empty;

			//取得最大ID
			if (UnitOperate.GetMaxID(ref sMaxID))
			{
				this.tb_ID.Text = sMaxID;
				this.tb_Name.SetFocus();
			}
			else
			{
				// If no ID can be produced, the error is shown and tb_ID's input type is changed
				// and focused, and the form is still cleared below.
				this.MessageBox(UnitOperate.LastError);
				this.tb_ID.InputType = enumInputType.NotInput;
				this.tb_ID.SetFocus();
			}
			//清界面内容
			this.tb_Name.Text = string.Empty;
			this.tb_ConversionNum.Text = string.Empty;
			this.tb_BaseUnit.Text = string.Empty;
			this.tb_SplitUnit1.Code = string.Empty;
			this.tb_SplitUnit1.Text = string.Empty;
			this.tb_SplitUnit2.Code = string.Empty;
			this.tb_SplitUnit2.Text = string.Empty;
			this.ddl_SplitOperator.Value = string.Empty;
			this.tb_Memo.Text = string.Empty;
			// A new record starts owned by the signed-in employee, with its code kept in Code and
			// the display name in Text.
			this.tb_Owner.Code = TORRETOAppInfo.EmployeeID;
			this.tb_Owner.Text = TORRETOAppInfo.EmployeeName;
			// Record time is the server's local time in 24-hour form with seconds.
			this.tb_RecordTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            
			// Uses whatever type the combo holds right now, so the visible fields match it even
			// when it kept its value from a previous add.
			this.DisplayControls(this.ddl_UnitType.Value);
		}
		/// <summary>
		/// 编辑时界面初始化
		/// </summary>
		public void SetEditUI(string sID)
		{
			// One buffer is reused for every name lookup below; it is read only when a lookup
			// succeeds, so a failed lookup leaves that control as it was.
			string unitName = string.Empty;
			st_UnitInfo stUnitInfo = new st_UnitInfo();

			if (UnitOperate.GetUnitInfoByID(sID, ref stUnitInfo))
			{
				this.tb_ID.Text = stUnitInfo.sID;
				this.tb_Name.Text = stUnitInfo.sName;
				this.ddl_UnitType.Value = stUnitInfo.sUnitType;
				this.tb_ConversionNum.Text = stUnitInfo.sConversionNum;
				// Stored unit references are IDs; each one is turned into a name for display,
				// while the ID is kept in Code so that a save writes the ID back.
				if (UnitOperate.GetUnitNameByID(stUnitInfo.sBaseUnit, ref unitName))
				{
					this.tb_BaseUnit.Code = stUnitInfo.sBaseUnit;
					this.tb_BaseUnit.Text = unitName;
				}
				if (UnitOperate.GetUnitNameByID(stUnitInfo.sSplitUnit1, ref unitName))
				{
					this.tb_SplitUnit1.Code = stUnitInfo.sSplitUnit1;
					this.tb_SplitUnit1.Text = unitName;
				}
				if (UnitOperate.GetUnitNameByID(stUnitInfo.sSplitUnit2, ref unitName))
				{
					this.tb_SplitUnit2.Code = stUnitInfo.sSplitUnit2;
					this.tb_SplitUnit2.Text = unitName;
				}
				this.ddl_SplitOperator.Value = stUnitInfo.sSplitOperator;
				this.tb_Memo.Text = stUnitInfo.sMemo;
				if (UnitOperate.GetEmployeeNameByID(stUnitInfo.sOwnerID, ref unitName))
				{
					this.tb_Owner.Code = stUnitInfo.sOwnerID;
					this.tb_Owner.Text = unitName;
				}
                this.tb_RecordTime.Text = stUnitInfo.sRecordTime;
                
				// This runs after the values are loaded, so it clears the fields of the other
				// type: for type "1" it empties the conversion fields and sets the operator to
				// "/", and for type "2" it empties the split units and operator.
				this.DisplayControls(this.ddl_UnitType.Value);
			}
			else
			{
				// If the record can't be read, the form stays as it was and only the error is
				// shown.
				this.MessageBox(UnitOperate.LastError);
			}
		}
		#endregion

		#region 事件
		/// <summary>
		/// 确定键事件
		/// </summary>
		private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
		{
			string transferPage = string.Empty;
			bool ret = false;
			st_UnitInfo stUnitInfo = new st_UnitInfo();
			
			/*
			 * 取界面内容
			 */
			stUnitInfo.sID = this.tb_ID.Value;
			stUnitInfo.sName = this.tb_Name.Value;
			stUnitInfo.sUnitType = this.ddl_UnitType.Value;
			stUnitInfo.sConversionNum = this.tb_ConversionNum.Value;
			stUnitInfo.sBaseUnit = this.tb_BaseUnit.Code;
			stUnitInfo.sSplitUnit1 = this.tb_SplitUnit1.Code;
			stUnitInfo.sSplitOperator = this.ddl_SplitOperator.Value;
			stUnitInfo.sSplitUnit2 = this.tb_SplitUnit2.Code;
            stUnitInfo.sMemo = this.tb_Memo.Value;
			stUnitInfo.sOwnerID = this.tb_Owner.Code;
			stUnitInfo.sRecordTime = this.tb_RecordTime.Value;
            
			// The check depends on the type: type "2" needs a conversion number and a base unit,
			// type "1" needs both split units and an operator, and any other type is saved with no
			// extra check.
			if ("2" == stUnitInfo.sUnitType) //换算单位
			{
				if (string.Empty == stUnitInfo.sConversionNum || string.Empty == stUnitInfo.sBaseUnit)
				{
					this.MessageBox("换算单位必须设置'换算数量'和'基本单位'");
					return;
				}
			}
			else if ("1" == stUnitInfo.sUnitType)  //组合单位
			{
				if ("" == stUnitInfo.sSplitUnit1 || ""== stUnitInfo.sSplitUnit2 || ""== stUnitInfo.sSplitOperator)
				{
					this.MessageBox("组合单位必须设置'组合单位'和'操作符'");
					return;
				}
			}
     
			//1 保存操作
			ret = UnitOperate.SaveUnitInfo(stUnitInfo, base.OpenType);
			if (!ret)
			{
				this.MessageBox(UnitOperate.LastError);
				return;
			}
            
			/*
			 * 2 判断如何跳转界面 'cb_Continue'
			 */
			if ("0" == cb_Continue.Value)
			{
				// The current list filter is passed back as asSql before the transfer, so the list
				// page can reload with the same rows.
				this.SetParam("asSql", base.SQLFilter);
				transferPage = this.GetParam("asBackPage");
				this.Transfer(transferPage);
			}
			else
			{
				// After a save in continue mode, the form is reset and a new ID is fetched for the
				// next record.
				this.SetAddUI();
			}
        }
        /// <summary>
		/// 后退键事件
		/// </summary>
        private void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
        {
            // Only edit mode took a lock through CheckOutUnit on the list page, so only edit mode
            // releases it; view and add leave it alone.
            if ("edit" == base.OpenType.ToLower())  //OpenType="Edit" 离开时需置状态
            {
                UnitOperate.CheckInUnit(this.tb_ID.Text);
            }
        }

		#region ComboBox
		/// <summary>
		/// 计量单位类型改变事件
		/// </summary>
		private void ddl_UnitType_DataChanged(object sender, System.EventArgs e)
		{
			// It runs again on each type change, which also empties the fields that the newly
			// chosen type hides.
			this.DisplayControls(ddl_UnitType.Value);
		}
		#endregion
		#endregion
        /// <summary>
        /// Type "1" shows the split units and operator as required and fixes the operator at "/" in
        /// a disabled combo. Type "2" shows the conversion number and base unit as required. Any
        /// other value shows the split fields disabled and optional. In every case the values of
        /// the hidden fields are cleared, so a save never carries data from another type.
        /// </summary>
        public void DisplayControls(string szUnitType)
        {
            if ("1" == szUnitType) //组合单位
            {
                this.tb_ConversionNum.Text = "";
                this.tb_BaseUnit.Code = "";
                this.tb_BaseUnit.Text = "";
                this.lb_SplitUnit1.Visible = true;
                this.tb_SplitUnit1.Visible = true;
                this.lb_SplitOperator.Visible = true;
                this.ddl_SplitOperator.Visible = true;
                this.lb_SplitUnit2.Visible = true;
                this.tb_SplitUnit2.Visible = true;
                this.lb_ConversionNum.Visible = false;
                this.tb_ConversionNum.Visible = false;
                this.lb_BaseUnit.Visible = false;
                this.tb_BaseUnit.Visible = false;
                this.tb_SplitUnit1.Enabled = true;
                this.ddl_SplitOperator.Enabled = false;
                this.ddl_SplitOperator.Value = "/";
                this.tb_SplitUnit2.Enabled = true;
                this.lb_SplitUnit1.IsMustInput = true;
                this.tb_SplitUnit1.IsMustInput = true;
                this.lb_SplitOperator.IsMustInput = true;
                this.ddl_SplitOperator.IsMustInput = true;
                this.lb_SplitUnit2.IsMustInput = true;
                this.tb_SplitUnit2.IsMustInput = true;
                this.lb_ConversionNum.IsMustInput = false;
                this.tb_ConversionNum.IsMustInput = false;
                this.lb_BaseUnit.IsMustInput = false;
                this.tb_BaseUnit.IsMustInput = false;
            }
            else if ("2" == szUnitType)  //换算单位
            {
                this.tb_SplitUnit1.Code = "";
                this.tb_SplitUnit1.Text = "";
                this.ddl_SplitOperator.Value = "";
                this.tb_SplitUnit2.Code = "";
                this.tb_SplitUnit2.Text = "";
                this.lb_SplitUnit1.Visible = false;
                this.tb_SplitUnit1.Visible = false;
                this.lb_SplitOperator.Visible = false;
                this.ddl_SplitOperator.Visible = false;
                this.lb_SplitUnit2.Visible = false;
                this.tb_SplitUnit2.Visible = false;
                this.lb_ConversionNum.Visible = true;
                this.tb_ConversionNum.Visible = true;
                this.lb_BaseUnit.Visible = true;
                this.tb_BaseUnit.Visible = true;
                this.lb_SplitUnit1.IsMustInput = false;
                this.tb_SplitUnit1.IsMustInput = false;
                this.lb_SplitOperator.IsMustInput = false;
                this.ddl_SplitOperator.IsMustInput = false;
                this.lb_SplitUnit2.IsMustInput = false;
                this.tb_SplitUnit2.IsMustInput = false;
                this.lb_ConversionNum.IsMustInput = true;
                this.tb_ConversionNum.IsMustInput = true;
                this.lb_BaseUnit.IsMustInput = true;
                this.tb_BaseUnit.IsMustInput = true;
            }
            else  //基本单位
            {
                this.tb_SplitUnit1.Code = "";
                this.tb_SplitUnit1.Text = "";
                this.ddl_SplitOperator.Value = "";
                this.tb_SplitUnit2.Code = "";
                this.tb_SplitUnit2.Text = "";
                this.tb_ConversionNum.Text = "";
                this.tb_BaseUnit.Code = "";
                this.tb_BaseUnit.Text = "";

                this.lb_SplitUnit1.Visible = true;
                this.tb_SplitUnit1.Visible = true;
                this.lb_SplitOperator.Visible = true;
                this.ddl_SplitOperator.Visible = true;
                this.lb_SplitUnit2.Visible = true;
                this.tb_SplitUnit2.Visible = true;
                this.lb_ConversionNum.Visible = false;
                this.tb_ConversionNum.Visible = false;
                this.lb_BaseUnit.Visible = false;
                this.tb_BaseUnit.Visible = false;
                // For a basic unit the split fields stay visible but can't be edited and have just
                // been emptied.
                this.tb_SplitUnit1.Enabled = false;
                this.ddl_SplitOperator.Enabled = false;
                this.tb_SplitUnit2.Enabled = false;
                this.lb_SplitUnit1.IsMustInput = false;
                this.tb_SplitUnit1.IsMustInput = false;
                this.lb_SplitOperator.IsMustInput = false;
                this.ddl_SplitOperator.IsMustInput = false;
                this.lb_SplitUnit2.IsMustInput = false;
                this.tb_SplitUnit2.IsMustInput = false;
                this.lb_ConversionNum.IsMustInput = false;
                this.tb_ConversionNum.IsMustInput = false;
                this.lb_BaseUnit.IsMustInput = false;
                this.tb_BaseUnit.IsMustInput = false;
            }
        }
    }
}
