/*
 * Shows the login form for the database setup pages and checks the entered ID and password through
 * CDBSetOperate.CheckDBSetLoginID. On success it fills the session and moves to FDB_Main.aspx. On
 * failure it shows a message and puts the cursor back in the user ID box. The operator object is
 * created in Page_Load, which ASP.NET runs before the OK button's click handler on a postback, so
 * the handler can use it.
 */
#region ÃüÃû¿Õ¼äµÄÒýÓÃ
using System;
using System.Web.UI.WebControls;
using torreto.IxveTia;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;
using torreto.DBSet;
#endregion
/// <summary>
/// <b>¹¦ÄÜËµÃ÷ : </b>Login.aspx ÀàÎÄ¼þ£¬ <br></br>
///                  <br></br>
/// <b>Õ¾µãÃû : </b>COM_Frame<br></br>
/// </summary>
namespace torreto.DBSet
{
    public class FDB_Login : TORRETOPage
    {
        #region Webform Designer generated code
        protected TORRETOLabel lb_UserID;
        protected TORRETOButtonOk TORRETOButtonOk1;
        protected TORRETOButtonExit TORRETOButtonExit1;
        protected TORRETOLabel lb_Password;
        protected TORRETOTextBox tb_UserID;
        protected TORRETOTextBoxPassword tb_Password;
        protected TORRETOLabel TORRETOLabel2;
        protected TORRETOLabel TORRETOLabel1;
        /// <summary>
        /// Created again on every request in Page_Load; no instance is kept between postbacks.
        /// </summary>
        private CDBSetOperate DBSetOperate;

        #region Webform Create
        private void Page_Load(object sender, System.EventArgs e)
        {
            DBSetOperate = new CDBSetOperate();

            if (!IsPostBack)
            {
                tb_UserID.SetFocus();
            }
        }

        #endregion
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: ¸Ãµ÷ÓÃÊÇ ASP.NET Web ´°Ì¬Éè¼ÆÆ÷ËùÐèµÄ¡£
            //
            InitializeComponent();
            // InitializeComponent attaches Page_Load to Load before base.OnInit runs, so the
            // handler is in place before the Load event is raised.
            base.OnInit(e);
        }

        /// <summary>
        /// Éè¼ÆÆ÷Ö§³Ö½á¹¹ - ²»Òª º»¸Ä
        /// ÓÃ Web ´°Ì¬Éè¼ÆÆ÷±à¼­Æ÷½øÐÐÐÞ¸Ä¡£
        /// </summary>
        private void InitializeComponent()
        {
            this.TORRETOButtonOk1.Click += new System.EventHandler(this.TORRETOButtonOk1_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
        {
            string sLoginID = string.Empty;
            string sPassword = string.Empty;

            sLoginID = this.tb_UserID.Text;
            sPassword = this.tb_Password.Text;

            if (DBSetOperate.CheckDBSetLoginID(sLoginID, sPassword))
            {
                this.Page.Session["LoginID"] = sLoginID;
                // The employee and department keys are set to empty strings, not left unset, so
                // values from an earlier login in the same session are overwritten.
                this.Page.Session["EmployeeID"] = "";
                this.Page.Session["EmployeeName"] = "";
                this.Page.Session["DepartmentID"] = "";
                this.Page.Session["DepartmentName"] = "";
                this.Transfer("FDB_Main.aspx");
                // Stops the failure message below from running if Transfer returns to this method.
                return;
            }
            this.MessageBox("用户名密码不正确");
            this.tb_UserID.SetFocus();
        }

    }
}
