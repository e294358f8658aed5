/*
 * Employee query dialog, a modal page whose controls take an ID, a name, sex, a department, and
 * begin and end values for birthday and join date. Page_Load builds a CEmployeeOperate on every
 * request, postbacks included, and fills the department drop-down from it. The class wires only
 * the Load handler and sets the window title.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto.IxveTia.Web.UI;

namespace torreto.TORRETOMain
{
    /// <summary>
    /// 员工查询的类
    /// </summary>
    public class EmployeeQuery : TORRETOModalPage
    {
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_name;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_sex;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_sex;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_DepartmentID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_DepartmentID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_JoinCompanyDateEnd;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_BirthdayEnd;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_JoinCompanyDateEnd;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_BirthdayEnd;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_JoinCompanyDateBegin;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_JoinCompanyDateBegin;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_BirthdayBegin;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_BirthdayBegin;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQueryCancel TORRETOButtonQueryCancel1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQueryOk TORRETOButtonQueryOk1;

        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Name;

        /// <summary>
        /// Created afresh in Page_Load. Unlike the edit page, the department list here is refilled
        /// on postbacks as well, so its items are rebuilt on every request.
        /// </summary>
        private CEmployeeOperate EmployeeOperate;

        /// <summary>
        /// 打开Page时执行的动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 初始化数据操作类
            EmployeeOperate = new CEmployeeOperate(ConnectString, ConnectType, DbmsType);

            // 部门下拉框
            EmployeeOperate.SetSimpleDataToComboBox("Department", ddl_DepartmentID);
        }


        /// <summary>
        /// InitializeComponent sets the window title and hooks Page_Load before base.OnInit runs.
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
            WindowTitle = "员工查询";
            this.Load += new System.EventHandler(this.Page_Load);
        }

    }
}
