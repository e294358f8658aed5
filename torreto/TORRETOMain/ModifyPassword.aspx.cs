/*
 * Lets the logged-in user change their own password. On the first request, Page_Load shows the
 * login ID and focuses the old-password box. The OK handler checks that the two new entries match,
 * loads the operator record for TORRETOAppInfo.LoginID, compares its stored password with the old
 * entry, then calls ModifyPassword, reports success and closes the form. Any failed step shows a
 * message and stops.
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
    /// 修改密码的类
    /// </summary>
    public class ModifyPassword : TORRETOEditPage
    {
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonOk TORRETOButtonOk1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxPassword tb_OldPassword;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Password;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_NewPassword1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_NewPassword2;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxPassword tb_NewPassword1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxPassword tb_NewPassword2;

        /// <summary>
        /// Rebuilt in Page_Load on every request; the OK handler runs after Load and depends on it.
        /// </summary>
        private COperatorOperate OperatorOperate;
        
        /// <summary>
        /// 打开Page时执行的动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            
            OperatorOperate = new COperatorOperate(ConnectString,ConnectType,DbmsType);

            if(IsPostBack == false)
            {
                tb_ID.Text = TORRETOAppInfo.LoginID;
                tb_OldPassword.SetFocus();
            }
        }


        /// <summary>
        /// InitializeComponent wires the OK button and Load and sets IsNeedRightControl to false,
        /// all before base.OnInit runs.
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
			IsNeedRightControl = false;
			
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// 点击确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
        {
            bool lbReturn = false;
            string lsOldPassword = string.Empty;
            string lsNewPassword1 = string.Empty;
            string lsNewPassword2 = string.Empty;

            st_OperatorInfo lstOperator = new st_OperatorInfo();

            lsOldPassword = tb_OldPassword.Text;
            lsNewPassword1 = tb_NewPassword1.Text;
            lsNewPassword2 = tb_NewPassword2.Text;

            // The match check runs first, so no record is read when the entries differ. Two empty
            // entries count as equal and go on to the next steps. On any failure, focus returns to
            // the old-password box.
            if ( lsNewPassword1 != lsNewPassword2 )
            {
                MessageBox("新密码与确认密码不一样，请重新输入。");
                tb_OldPassword.SetFocus();
                return;
            }

            // The record is read for LoginID, not for the ID box, so editing that box does not
            // change which account is affected.
            lbReturn = OperatorOperate.GetOperatorInfoByID(TORRETOAppInfo.LoginID, ref lstOperator);
            if ( lbReturn == false)
            {
                MessageBox(OperatorOperate.LastError);
                tb_OldPassword.SetFocus();
                return;
            }

            // The stored sPassword is compared with the typed old password by plain string
            // equality, so case and spaces matter.
            if ( lstOperator.sPassword != lsOldPassword )
            {
                MessageBox("旧密码输入不正确，请重新输入。");
                tb_OldPassword.SetFocus();
                return;
            }
           
            // The first new entry is saved, again keyed on LoginID; a failure shows LastError and
            // leaves the form open.
            lbReturn = OperatorOperate.ModifyPassword(TORRETOAppInfo.LoginID, lsNewPassword1);

            if ( lbReturn == false )
            {
                MessageBox(OperatorOperate.LastError);
                return;
            }
            
            MessageBox("密码修改成功。");
            CloseWebForm();
        }

    }
}
