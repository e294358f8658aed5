/*
 * Backs the employee add, edit and view form. Page_Load builds a CEmployeeOperate on every
 * request, and on the first request only, InitPage fills the department list and picks the add or
 * edit layout from OpenType. SetAddUI and SetEditUI fill the form controls. TORRETOButtonOk1_Click
 * reads them back into an st_EmployeeInfo, saves it, and then either returns to EmployeeList.aspx
 * or clears the form for another entry. In edit mode the back button checks the record in again,
 * matching the CheckOutEmployee call that EmployeeList makes before it opens a record for editing.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto.IxveTia;
using torreto.IxveTia.Web.UI;


namespace torreto.TORRETOMain
{
    /// <summary>
    /// 员工维护的类
    /// </summary>
    public class EmployeeEdit :TORRETOEditPage
    {
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonBack TORRETOButtonBack1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonOk TORRETOButtonOk1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_name;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_sex;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Birthday;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_IDCard;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_IDCard;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Tel;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Tel;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_sex;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Email;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Email;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_JoinCompanyDate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_DepartmentID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Address;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Memo;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_DepartmentID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Name;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxMultiLine tb_Memo;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Address;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Owner;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Owner;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBox cb_Continue;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Birthday;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_JoinCompanyDate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_RecordTime;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_RecordTime;

        /// <summary>
        /// ASP.NET creates a new page object for each request, so this helper is rebuilt in
        /// Page_Load each time. The click handlers run after Load and rely on it being set there.
        /// </summary>
        private CEmployeeOperate EmployeeOperate;

        /// <summary>
        /// 打开Page时执行的动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            EmployeeOperate = new CEmployeeOperate(ConnectString,ConnectType,DbmsType);

            // Setup runs only on the first request. On a postback the controls hold what the user
            // typed, and running InitPage again would overwrite it before the click handler reads
            // the values.
            if ( IsPostBack == false )
            {
                InitPage();
            }
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitPage()
        {
            string lsEmployeeID = string.Empty;

            //初始化部门列表
            EmployeeOperate.SetSimpleDataToComboBox("Department", ddl_DepartmentID);

            // OpenType is lowered, so "Edit" and "edit" match alike. "edit" and "view" both load
            // the record named by the asID parameter, and any other value falls back to the add
            // layout.
            switch (OpenType.ToLower())
            {
                case "add":
                    SetAddUI();
                    break;
                case "edit":
                case "view":
                    lsEmployeeID = GetParam("asID");
                    SetEditUI(lsEmployeeID);
                    break;
                default:
                    SetAddUI();
                    break;
            }
        }

        /// <summary>
        /// 设置为增加时的界面
        /// </summary>
        public void SetAddUI()
        {
            string lsMaxID = string.Empty;

            // GetMaxID reports success through its return value and fills lsMaxID by reference. On
            // success the ID is prefilled and focus goes to the name box; on failure the ID box is
            // cleared and focused so the user can type an ID.
            if ( EmployeeOperate.GetMaxID(ref lsMaxID) == true )
            {
                tb_ID.Text = lsMaxID;
                tb_Name.SetFocus();
            }
            else
            {
                tb_ID.Text = string.Empty;
                tb_ID.SetFocus();
            }

            tb_Name.Text = string.Empty;
            ddl_sex.Value = string.Empty;
            tb_Tel.Text = string.Empty;
            tb_Email.Text = string.Empty;
            tb_Birthday.Text = string.Empty;
            tb_IDCard.Text = string.Empty;
            tb_JoinCompanyDate.Text = string.Empty;
            ddl_DepartmentID.Value = string.Empty;
            tb_Address.Text = string.Empty;
            tb_Memo.Text = string.Empty;

            // The new record's owner is the logged-in employee. The owner box keeps the ID that
            // gets saved in Code and only the displayed name in Text.
            tb_Owner.Code = TORRETOAppInfo.EmployeeID;
            tb_Owner.Text = TORRETOAppInfo.EmployeeName;

            // The record time is stamped from the server clock in 24-hour "yyyy-MM-dd HH:mm:ss"
            // form. The OK handler saves whatever the box holds at that point.
            tb_RecordTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 设置成修改时的界面
        /// </summary>
        /// <param name="sEmployeeID"></param> 
        public void SetEditUI(string sEmployeeID)
        {
            string lsEmployeeName = string.Empty;
            st_EmployeeInfo lstEmployee = new st_EmployeeInfo();

            // The record is looked up by the asID value. On failure the fields stay as they were
            // and only LastError is shown.
            if ( EmployeeOperate.GetEmployeeInfoByID(sEmployeeID, ref lstEmployee) == true )
            {
                tb_ID.Text = lstEmployee.sID;
                tb_Name.Text = lstEmployee.sName;
                ddl_sex.Value = lstEmployee.sSex;
                tb_Tel.Text = lstEmployee.sTel;
                tb_Email.Text = lstEmployee.sEmail;
                tb_Birthday.Text = lstEmployee.sBirthday;
                tb_IDCard.Text = lstEmployee.sIDCard;
                tb_JoinCompanyDate.Text = lstEmployee.sJoinCompanyDate;
                ddl_DepartmentID.Value = lstEmployee.sDepartmentID;
                tb_Address.Text = lstEmployee.sAddress;
                tb_Memo.Text = lstEmployee.sMemo;

                // The owner box is set only when the owner ID resolves to a name; otherwise it
                // keeps its previous code and text.
                if ( EmployeeOperate.GetEmployeeNameByID(lstEmployee.sOwnerID, ref lsEmployeeName) == true )
                {
                    tb_Owner.Code = lstEmployee.sOwnerID;
                    tb_Owner.Text = lsEmployeeName;
                }

                tb_RecordTime.Text = lstEmployee.sRecordTime;
            }
            else
            {
                MessageBox(EmployeeOperate.LastError);
            }
        }


        /// <summary>
        /// 点击确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
        {
            bool lbReturn = false;

            st_EmployeeInfo lstEmployee = new st_EmployeeInfo();
            // Values rather than Text are read back here, and the owner comes from its Code, so
            // the saved owner is an ID and not the displayed name.
            lstEmployee.sID = tb_ID.Value;
            lstEmployee.sName = tb_Name.Value;
            lstEmployee.sSex = ddl_sex.Value;
            lstEmployee.sTel = tb_Tel.Value;
            lstEmployee.sEmail = tb_Email.Value;
            lstEmployee.sBirthday = tb_Birthday.Value;
            lstEmployee.sIDCard = tb_IDCard.Value;
            lstEmployee.sJoinCompanyDate = tb_JoinCompanyDate.Value;
            lstEmployee.sDepartmentID = ddl_DepartmentID.Value;
            lstEmployee.sAddress = tb_Address.Value;
            lstEmployee.sMemo = tb_Memo.Value;
            lstEmployee.sOwnerID = tb_Owner.Code;
            lstEmployee.sRecordTime = tb_RecordTime.Value;

            // OpenType is passed with the record, so the same call serves add and edit. A false
            // result leaves the form as typed and shows LastError.
            lbReturn = EmployeeOperate.SetEmployeeInfo(lstEmployee, OpenType);

            if (lbReturn == false)
            {
                MessageBox(EmployeeOperate.LastError);
            }
            else
            {
                // When the continue box reads "0", the page returns to the list and hands
                // SQLFilter back as asSql. Any other value resets the form through SetAddUI, which
                // also fetches a fresh maximum ID for the next entry.
                if ("0" == cb_Continue.Value)
                {
                    SetParam("asSql", SQLFilter);
                    Transfer("EmployeeList.aspx");
                }
                else
                {
                    SetAddUI();
                }
            }
        }


        /// <summary>
        /// 点击返回按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
        {
            // Only edit mode checks the record back in, because EmployeeList calls
            // CheckOutEmployee before editing but not before viewing. The ID is taken from the ID
            // box's Text.
            if ("edit" == OpenType.ToLower())
            {
                EmployeeOperate.CheckInEmployee(tb_ID.Text);
            }
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the click and Load handlers and the
        /// window title are in place before the base page initialises.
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
            this.TORRETOButtonBack1.Click += new System.EventHandler(this.TORRETOButtonBack1_Click);
            this.TORRETOButtonOk1.Click += new System.EventHandler(this.TORRETOButtonOk1_Click);

            WindowTitle = "员工维护";

            this.Load += new System.EventHandler(this.Page_Load);
        }

    }
}
