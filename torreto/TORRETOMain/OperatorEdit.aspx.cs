/*
 * Backs the operator add, edit and view form, using the same pattern as the employee edit page. On
 * the first request, InitPage fills the function-right check list and picks the add or edit layout
 * from OpenType. SetEditUI loads an st_OperatorInfo, resolves the employee and owner names, and
 * locks some fields for the operator "Admin". TORRETOButtonOk1_Click collects the form into an
 * st_OperatorInfo, keeps the stored password when an edit leaves it blank, saves through
 * SetOperatorInfo, and either returns to OperatorList.aspx or clears the form.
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
    /// OperatorEdit 的摘要说明。
    /// </summary>
    public class OperatorEdit : TORRETOEditPage
    {
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonOk TORRETOButtonOk1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonBack TORRETOButtonBack1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBox cb_Continue;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_RecordTime;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_RecordTime;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Owner;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Owner;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_EmployeeID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxPassword tb_Password;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Password;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Memo;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxMultiLine tb_Memo;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_EmployeeID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBox cb_ActiveFlag;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_FunctionRight;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBoxList cbl_FunctionRight;


        //声明物件
        private COperatorOperate OperatorOperate;


        /// <summary>
        /// 打开Page时执行的动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Rebuilt on each request so that handlers running on postbacks have a live helper.
            OperatorOperate = new COperatorOperate(ConnectString,ConnectType,DbmsType);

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
            // The check list is filled before the mode switch so that SetCheckBoxListState in
            // SetEditUI has items to apply the stored rights to.
            string lsOperatorID = string.Empty;

            //初始化功能权限
            OperatorOperate.SetSimpleDataToCheckBoxList("FunctionRight", cbl_FunctionRight);

            // The mode rules match the employee page: "edit" and "view" load the record named by
            // asID, and anything else falls back to add.
            switch (OpenType.ToLower())
            {
                case "add":
                    SetAddUI();
                    break;
                case "edit":
                case "view":
                    lsOperatorID = GetParam("asID");
                    SetEditUI(lsOperatorID);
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
            // Add mode starts with a blank ID and password, no employee, and the active flag
            // checked. The employee box keeps its ID in Code and the name in Text.
            tb_ID.Text = string.Empty;
            tb_Password.Text = string.Empty;
            tb_EmployeeID.Text = string.Empty;
            tb_EmployeeID.Code = string.Empty;
            cb_ActiveFlag.Checked = true;
            tb_Memo.Text = string.Empty;

            tb_Owner.Code = TORRETOAppInfo.EmployeeID;
            tb_Owner.Text = TORRETOAppInfo.EmployeeName;

            tb_RecordTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 设置成修改时的界面
        /// </summary>
        /// <param name="sOperatorID"></param> 
        public void SetEditUI(string sOperatorID)
        {
            string lsEmployeeName = string.Empty;
            st_OperatorInfo lstOperator = new st_OperatorInfo();

            // On a failed lookup the fields stay as they were and LastError is shown.
            if ( OperatorOperate.GetOperatorInfoByID(sOperatorID, ref lstOperator) == true )
            {
                tb_ID.Text = lstOperator.sID;
                tb_EmployeeID.Code = lstOperator.sEmployeeID;

                // lsEmployeeName is reused for the owner lookup below. Each box's Text is set only
                // when its own lookup succeeds, so a failed lookup leaves the code with the
                // previous text.
                if ( OperatorOperate.GetEmployeeNameByID(lstOperator.sEmployeeID, ref lsEmployeeName) == true )
                {
                    tb_EmployeeID.Text = lsEmployeeName;
                }

                cb_ActiveFlag.Value = lstOperator.sActiveFlag;
                OperatorOperate.SetCheckBoxListState(cbl_FunctionRight, lstOperator.sFunctionRight);
                tb_Memo.Text = lstOperator.sMemo;

                tb_Owner.Code = lstOperator.sOwnerID;
                if ( OperatorOperate.GetEmployeeNameByID(lstOperator.sOwnerID, ref lsEmployeeName) == true )
                {
                    tb_Owner.Text = lsEmployeeName;
                }

                tb_RecordTime.Text = lstOperator.sRecordTime;
                // Calls the client-side SetPasswordText function with an empty-string literal; the
                // code here never puts the stored password into the box.
                CallScriptFunction("SetPasswordText", "''");

                //管理员不能更改权限
                if ( "Admin" == lstOperator.sID )
                {
                    cbl_FunctionRight.Enabled = false;
                    tb_EmployeeID.Enabled = false;
                    cb_ActiveFlag.Enabled = false;
                }
            }
            else
            {
                MessageBox(OperatorOperate.LastError);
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

            st_OperatorInfo lstOperator = new st_OperatorInfo();
            lstOperator.sID = tb_ID.Value;
            lstOperator.sPassword = tb_Password.Value;
            //修改时密码为空则保留原密码
            if ( (lstOperator.sPassword + string.Empty).Length == 0 && "edit" == OpenType.ToLower() )
            {
                st_OperatorInfo lstStoredOperator = new st_OperatorInfo();
                if ( OperatorOperate.GetOperatorInfoByID(lstOperator.sID, ref lstStoredOperator) == true )
                {
                    lstOperator.sPassword = lstStoredOperator.sPassword;
                }
            }
            lstOperator.sEmployeeID = tb_EmployeeID.Code;
            lstOperator.sActiveFlag = cb_ActiveFlag.Value;
            lstOperator.sMemo = tb_Memo.Value;
            lstOperator.sOwnerID = tb_Owner.Code;
            lstOperator.sRecordTime = tb_RecordTime.Value;
            // The selected rights are read back as a single value from the check list, the
            // counterpart of SetCheckBoxListState in SetEditUI.
            lstOperator.sFunctionRight = OperatorOperate.GetCheckBoxListSelectedValue(cbl_FunctionRight); ;

            lbReturn = OperatorOperate.SetOperatorInfo(lstOperator, OpenType);

            if (lbReturn == false)
            {
                MessageBox(OperatorOperate.LastError);
            }
            else
            {
                // As on the employee page, "0" returns to OperatorList.aspx with SQLFilter as
                // asSql, and any other value clears the form through SetAddUI.
                if ("0" == cb_Continue.Value)
                {
                    SetParam("asSql", SQLFilter);
                    Transfer("OperatorList.aspx");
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
            // Only edit mode calls CheckInOperator, with the ID from the ID box's Text; add and
            // view make no such call.
            if ("edit" == OpenType.ToLower())
            {
                OperatorOperate.CheckInOperator(tb_ID.Text);
            }
        }

        /// <summary>
        /// InitializeComponent wires the OK, back and Load handlers before base.OnInit runs.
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
            this.TORRETOButtonOk1.Click += new System.EventHandler(this.TORRETOButtonOk1_Click);
            this.TORRETOButtonBack1.Click += new System.EventHandler(this.TORRETOButtonBack1_Click);
            
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
