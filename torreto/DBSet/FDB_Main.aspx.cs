/*
 * Setup page for the application's database connection. On the first load it reads server,
 * database name, user and password from TORRETO\DataSource.xml under ResourcePath, and puts the
 * one stored user into both the master and the database login fields. Create, Test and Save read
 * the same six boxes and check them the same way: server, master login ID and database name are
 * required, and a blank database login falls back to the master login and password. Create runs
 * three CDBSetOperate steps in order and stops at the first failure, showing LastError. Save tests
 * the connection before writing the file. Modify Login checks the old operator with
 * CheckDBSetLoginID and assigns the new values to TORRETOAppInfo.SDKey7 and SDKey8.
 */
#region ÃüÃû¿Õ¼äµÄÒýÓÃ
using System;
using System.Web;
using System.Web.UI.WebControls;
using torreto.IxveTia;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;
using torreto.DBSet;

#endregion

/// <summary>
/// <b>¹¦ÄÜËµÃ÷ : </b>Main.aspx  ÀàÎÄ¼þ£¬ <br></br>
///                  <br></br>
/// <b>¹¦ÄÜÏêÏ¸ : </b><br></br>
/// ÏµÍ³°²×°³õÊ¼»¯
/// <b>Õ¾µãÃû : </b>COM_Frame<br></br>
/// </summary>
namespace torreto.DBSet
{
    public class FDB_Main : TORRETOPage
    {
        #region Webform Designer generated code
        protected TORRETOLabel lb_ServerName;
        protected TORRETOTextBox tb_ServerName;
        protected TORRETOLabel lb_DataBaseName;
        protected TORRETOTextBox tb_DataBaseName;
        protected TORRETOLabel lb_MasterLoginID;
        protected TORRETOTextBox tb_MasterLoginID;
        protected TORRETOLabel lb_MasterPwd;
        protected TORRETOTextBox tb_MasterPwd;
        protected TORRETOLabel lb_DatabaseLoginID;
        protected TORRETOTextBox tb_DatabaseLoginID;
        protected TORRETOLabel lb_DatabasePwd;
        protected TORRETOTextBox tb_DatabasePwd;
        protected TORRETOButton bt_CreateDB;
        protected TORRETOButton bt_Test;
        protected TORRETOLabel lb_OldLoginID;
        protected TORRETOTextBox tb_OldLoginID;
        protected TORRETOLabel lb_OldPwd;
        protected TORRETOTextBox tb_OldPwd;
        protected TORRETOLabel lb_NewLoginID;
        protected TORRETOTextBox tb_NewLoginID;
        protected TORRETOLabel lb_NewPwd;
        protected TORRETOTextBox tb_NewPwd;
        protected TORRETOLabel lb_NewPwd1;
        protected TORRETOTextBox tb_NewPwd1;
        protected TORRETOButton bt_ModifyLogin;
        protected TORRETOLabelTitle TORRETOLabelTitle1;
        protected TORRETOButton bt_Exit;
        protected Label Label1;
        protected TORRETOButton bt_Save;
        /// <summary>
        /// Rebuilt in Page_Load on every request, so each click handler gets a fresh instance.
        /// </summary>
        private CDBSetOperate DBSetOperate;
        #region Webform Create
        private void Page_Load(object sender, System.EventArgs e)
        {
            DBSetOperate = new CDBSetOperate();


            if (!IsPostBack)
            {
                bool bRet = false;
                string sServerName = string.Empty;
                string sDataBaseName = string.Empty;
                string sUserID = string.Empty;
                string sPwd = string.Empty;
                string sPath = string.Empty;

                sPath = this.ResourcePath;

				// Plain concatenation with no separator added, so the result is only a valid path
				// if ResourcePath ends with one. For example, "C:\Res\" becomes
				// "C:\Res\TORRETO\DataSource.xml".
				sPath += @"TORRETO\DataSource.xml";

                // GetConnStr fills the four ref strings. When it returns false, the boxes keep
                // whatever the markup gave them.
                bRet = DBSetOperate.GetConnStr(ref sServerName, ref sDataBaseName, ref sUserID, ref sPwd, sPath);

                if (bRet)
                {
                    tb_ServerName.Text = sServerName;
                    tb_DataBaseName.Text = sDataBaseName;
                    tb_MasterLoginID.Text = sUserID;
                    // The file holds a single user, so it is shown as both the master login and
                    // the database login.
                    tb_DatabaseLoginID.Text = sUserID;
                    tb_MasterPwd.Text = sPwd;
                    tb_DatabasePwd.Text = sPwd;
                }
                tb_ServerName.SetFocus();
            }
        }

        #endregion

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: ¸Ãµ÷ÓÃÊÇ ASP.NET Web ´°Ì¬Éè¼ÆÆ÷ËùÐèµÄ¡£
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Éè¼ÆÆ÷Ö§³Ö½á¹¹ - ²»Òª º»¸Ä
        /// ÓÃ Web ´°Ì¬Éè¼ÆÆ÷±à¼­Æ÷½øÐÐÐÞ¸Ä¡£
        /// </summary>
        private void InitializeComponent()
        {
            this.bt_CreateDB.Click += new System.EventHandler(this.bt_CreateDB_Click);
            this.bt_Test.Click += new System.EventHandler(this.bt_Test_Click);
            this.bt_ModifyLogin.Click += new System.EventHandler(this.bt_ModifyLogin_Click);
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void bt_CreateDB_Click(object sender, System.EventArgs e)
        {
            bool bRet = false;

            string sServerName = string.Empty;
            string sMasterID = string.Empty;
            string sMasterPwd = string.Empty;
            string sDatabaseName = string.Empty;
            string sDatabaseID = string.Empty;
            string sDatabasePwd = string.Empty;
            string sPath=string.Empty;

            sServerName = this.tb_ServerName.Text;
            sMasterID = this.tb_MasterLoginID.Text;
            sMasterPwd = this.tb_MasterPwd.Text;
            sDatabaseName = this.tb_DataBaseName.Text;
            sDatabaseID = this.tb_DatabaseLoginID.Text;
            sDatabasePwd = this.tb_DatabasePwd.Text;
            
            // Master password, database login and database password may be empty. An empty master
            // password is accepted as is.
            if ("" == sServerName ||
                "" == sMasterID ||
                "" == sDatabaseName
                )
            {
                this.MessageBox("数据库设置参数输入不完整");
                this.tb_ServerName.SetFocus();
                return;
            }

            // The password is replaced together with the ID. For example, master "admin"/"p1", a
            // blank database ID and database password "x" become database login "admin"/"p1", and
            // the typed "x" is dropped.
            if ("" == sDatabaseID)
            {
                sDatabaseID = sMasterID;
                sDatabasePwd = sMasterPwd;
            }

            // The database itself is created with the master credentials and ApplicationDataPath,
            // not with the database login.
            bRet = DBSetOperate.CreateDB(sServerName, sMasterID, sMasterPwd, sDatabaseName, ApplicationDataPath);
            if (!bRet)
            {
                this.MessageBox(DBSetOperate.LastError);
                this.tb_DataBaseName.SetFocus();
                return;
            }

            // sPath is reset from ResourcePath rather than appended to, so the file names do not
            // pile up across steps.
            sPath = this.ResourcePath;
            sPath += "TORRETO\\Table.dat";

            // Tables are created from Table.dat before rows are inserted from TableData.dat, and
            // both steps use the database login. If either step fails, the handler returns, and
            // nothing here undoes the steps that already ran.
            bRet = DBSetOperate.CreateDBTable(sServerName, sDatabaseName, sDatabaseID, sDatabasePwd, sPath);

            if (!bRet)
            {
                this.MessageBox(DBSetOperate.LastError);
                this.tb_DataBaseName.SetFocus();
                return;
            }

            sPath = this.ResourcePath;
            sPath += "TORRETO\\TableData.dat";
            bRet = DBSetOperate.InsertDataToTable(sServerName, sDatabaseName, sDatabaseID, sDatabasePwd, sPath);
            if (!bRet)
            {
                this.MessageBox(DBSetOperate.LastError);
                this.tb_DataBaseName.SetFocus();
                return;
            }
            this.MessageBox("数据库创建成功");
        }

        private void bt_Test_Click(object sender, System.EventArgs e)
        {
            bool bRet = false;

            string sServerName = string.Empty;
            string sMasterID = string.Empty;
            string sMasterPwd = string.Empty;
            string sDatabaseName = string.Empty;
            string sDatabaseID = string.Empty;
            string sDatabasePwd = string.Empty;

            sServerName = this.tb_ServerName.Text;
            sMasterID = this.tb_MasterLoginID.Text;
            sMasterPwd = this.tb_MasterPwd.Text;
            sDatabaseName = this.tb_DataBaseName.Text;
            sDatabaseID = this.tb_DatabaseLoginID.Text;
            sDatabasePwd = this.tb_DatabasePwd.Text;
            
            if ("" == sServerName ||
                "" == sMasterID ||
                "" == sDatabaseName
                )
            {
                this.MessageBox("数据库设置参数输入不完整");
                this.tb_ServerName.SetFocus();
                return;
            }

            if ("" == sDatabaseID)
            {
                sDatabaseID = sMasterID;
                sDatabasePwd = sMasterPwd;
            }

            // Only the database login is tested here. The master credentials are checked for
            // presence but never used.
            bRet = DBSetOperate.ConnectTest(sServerName, sDatabaseName, sDatabaseID, sDatabasePwd);

            if (!bRet)
            {
                this.MessageBox(DBSetOperate.LastError);
                return;
            }
            this.MessageBox("数据库连接测试成功");

        }

        private void bt_ModifyLogin_Click(object sender, System.EventArgs e)
        {
			string sOldLoginID = string.Empty;
			string sOldPwd = string.Empty;
			string sNewLoginID = string.Empty;
			string sNewPwd = string.Empty;
			string sNewPwd1 = string.Empty;

            sOldLoginID = tb_OldLoginID.Text;
            sOldPwd = tb_OldPwd.Text;
            sNewLoginID = tb_NewLoginID.Text;
            sNewPwd = tb_NewPwd.Text;
            sNewPwd1 = tb_NewPwd1.Text;

            // The old operator is checked by the same method the login page uses.
            if (!DBSetOperate.CheckDBSetLoginID(sOldLoginID, sOldPwd))
            {
                this.MessageBox("原来的操作员和密码输入有误");
                this.tb_OldLoginID.SetFocus();
                return;
            }
            // The comparison is exact and case-sensitive. Two empty new passwords count as equal.
            if (sNewPwd != sNewPwd1)
            {
                this.MessageBox("新密码和确认新密码不相同");
                this.tb_NewPwd.SetFocus();
                return;
            }

			// The new ID and password are assigned directly. An empty new login ID is accepted.
			TORRETOAppInfo.SDKey7=sNewLoginID;
			TORRETOAppInfo.SDKey8=sNewPwd;

            this.MessageBox("操作员信息修改成功");
        }

        private void bt_Exit_Click(object sender, System.EventArgs e)
        {
            this.CloseWebForm();
        }

        private void bt_Save_Click(object sender, System.EventArgs e)
        {
            bool bRet = false;

            string sServerName = string.Empty;
            string sMasterID = string.Empty;
            string sMasterPwd = string.Empty;
            string sDatabaseName = string.Empty;
            string sDatabaseID = string.Empty;
            string sDatabasePwd = string.Empty;
            string sPath = string.Empty;

            sServerName = this.tb_ServerName.Text;
            sMasterID = this.tb_MasterLoginID.Text;
            sMasterPwd = this.tb_MasterPwd.Text;
            sDatabaseName = this.tb_DataBaseName.Text;
            sDatabaseID = this.tb_DatabaseLoginID.Text;
            sDatabasePwd = this.tb_DatabasePwd.Text;
            
            if ("" == sServerName ||
                "" == sMasterID ||
                "" == sDatabaseName
                )
            {
                this.MessageBox("数据库设置参数输入不完整");
                this.tb_ServerName.SetFocus();
                return;
            }

            if ("" == sDatabaseID)
            {
                sDatabaseID = sMasterID;
                sDatabasePwd = sMasterPwd;
            }

            sPath = this.ResourcePath;
			sPath += @"TORRETO\DataSource.xml";

            // The connection is tested first, so settings that fail to connect are never written
            // to DataSource.xml.
            bRet = DBSetOperate.ConnectTest(sServerName, sDatabaseName, sDatabaseID, sDatabasePwd);

            if (!bRet)
            {
                this.MessageBox(DBSetOperate.LastError);
                return;
            }

            // Only the database login is saved. The master credentials are not written.
            bRet = DBSetOperate.SaveConnStr(sServerName, sDatabaseName, sDatabaseID, sDatabasePwd,  sPath);
            if (!bRet)
            {
                this.MessageBox(DBSetOperate.LastError);
                return;
            }
            // The relative path is resolved against this page's location.
            this.Transfer("../../MMS/MMSLogin/MMSLogin.aspx");

        }
    }
}
