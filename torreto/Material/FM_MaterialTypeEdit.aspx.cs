/*
 * Runs the page that adds, edits or views one material type record through a CMaterialTypeOperate
 * object that is rebuilt on every request. On the first request InitPage reads OpenType: add mode
 * asks for the next ID and clears the fields, and edit or view mode loads the record named by the
 * asID parameter. The OK handler copies the form into an st_MaterialTypeInfo and saves it with the
 * current OpenType. It then either transfers back to the asBackPage page or resets the form for
 * another entry. In edit mode the Back handler checks the record back in, matching the check-out
 * the list page makes before opening it.
 */
namespace torreto.Material
{
    using System;
    using torreto.IxveTia;
    using torreto.IxveTia.Data;
    using torreto.IxveTia.Web;
    using torreto.IxveTia.Web.UI;
    using torreto.IxveTia.Web.UI.WebControl;

    /// <summary>
    /// FM_MaterialTypeEdit - 材料类型编辑原文件
    ///
    /// 功能描述:
    /// 材料类型编辑原文件。
    /// </summary>
    public class FM_MaterialTypeEdit : TORRETOEditPage
    {
        protected TORRETOLabelTitle TORRETOLabelTitle1;
        protected TORRETOButtonOk TORRETOButtonOk1;
        protected TORRETOButtonBack TORRETOButtonBack1;
        protected TORRETOLabel lb_ID;
        protected TORRETOTextBox tb_ID;
        protected TORRETOLabel lb_Name;
        protected TORRETOTextBox tb_Name;
        protected TORRETOLabel lb_Sequence;
        protected TORRETOTextBox tb_Sequence;
        protected TORRETOLabel lb_Memo;
        protected TORRETOTextBoxMultiLine tb_Memo;
        protected TORRETOLabel lb_Owner;
        protected TORRETOTextBox tb_Owner;
        protected TORRETOLabel lb_RecordTime;
        protected TORRETOTextBox tb_RecordTime;
        protected TORRETOCheckBox cb_Continue;
        protected TORRETOCheckBox cb_IsMetal;
        /// <summary>
        /// Data-access helper for every read and write on this page; its LastError text is what the
        /// page shows whenever a call returns false.
        /// </summary>
        private CMaterialTypeOperate MaterialTypeOperate;

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.TORRETOButtonOk1.Click += new System.EventHandler(this.TORRETOButtonOk1_Click);
            this.TORRETOButtonBack1.Click += new System.EventHandler(this.TORRETOButtonBack1_Click);
        }

        #endregion

        /// <summary>
        /// 页面加载事件处理，对界面进行必要的初始化设置。
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Created on every request, postbacks included, because page fields do not survive
            // between requests and the click handlers that run after Load need it.
            this.MaterialTypeOperate = new CMaterialTypeOperate(this.ConnectString, this.ConnectType, this.DbmsType);

            // Fields are filled only on the first request; on postbacks the controls keep the
            // values the user posted.
            if (!this.IsPostBack)
            {
                this.InitPage();
            }
        }

        /// <summary>
        /// 初始化界面控件信息。
        /// </summary>
        private void InitPage()
        {
            string sID = string.Empty;

            // The mode is compared in lower case, so "Edit" and "edit" behave the same.
            switch (this.OpenType.ToLower())
            {
                case "add":
                    this.SetAddUI();
                    break;
                case "edit":
                // View shares the loading path with edit; both read the record key from the asID
                // parameter.
                case "view":
                    sID = this.GetParam("asID");
                    this.SetEditUI(sID);
                    break;
                // Any unrecognised mode falls back to a blank add form.
                default:
                    this.SetAddUI();
                    break;
            }
        }

        /// <summary>
        /// 设计添加材料类型的界面。
        /// </summary>
        public void SetAddUI()
        {
            string sMaxID = string.Empty;

            // On success the proposed next ID fills the ID box and the cursor moves to the name
            // box.
            if (this.MaterialTypeOperate.GetMaxID(ref sMaxID))
            {
                this.tb_ID.Text = sMaxID;
                this.tb_Name.SetFocus();
            }
            else
            {
                this.MessageBox(this.MaterialTypeOperate.LastError);
                this.tb_ID.InputType = enumInputType.NotInput;
                this.tb_ID.SetFocus();
            }

            // These resets also run after a save with the continue box ticked, so no values from
            // the previous entry carry over.
            this.tb_Name.Text = string.Empty;
            this.tb_Sequence.Text = string.Empty;
            this.cb_IsMetal.Checked = false;
            this.tb_Memo.Text = string.Empty;
            // A new record is owned by the signed-in employee, whose ID goes in Code and whose
            // name goes in the visible text.
            this.tb_Owner.Code = TORRETOAppInfo.EmployeeID;
            this.tb_Owner.Text = TORRETOAppInfo.EmployeeName;
            // The record time is the server's current time in 24-hour form with seconds.
            this.tb_RecordTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 设计修改材料类型的界面。
        /// </summary>
        public void SetEditUI(string sID)
        {
            string sEmployeeName = string.Empty;
            st_MaterialTypeInfo MaterialTypeInfo = new st_MaterialTypeInfo();

            if (this.MaterialTypeOperate.GetMaterialTypeInfoByID(sID, ref MaterialTypeInfo))
            {
                this.tb_ID.Text = MaterialTypeInfo.sID;
                this.tb_Name.Text = MaterialTypeInfo.sName;
                this.tb_Sequence.Text = MaterialTypeInfo.sSequence;
                this.cb_IsMetal.Value = MaterialTypeInfo.sIsMetal;
                this.tb_Memo.Text = MaterialTypeInfo.sMemo;
                // Owner fields are set only when the employee name lookup succeeds; otherwise they
                // are left unchanged.
                if (this.MaterialTypeOperate.GetEmployeeNameByID(MaterialTypeInfo.sOwnerID, ref sEmployeeName))
                {
                    this.tb_Owner.Code = MaterialTypeInfo.sOwnerID;
                    this.tb_Owner.Text = sEmployeeName;
                }
                this.tb_RecordTime.Text = MaterialTypeInfo.sRecordTime;
            }
            else
            {
                // If the record cannot be read the form stays empty and only the error message is
                // shown.
                this.MessageBox(this.MaterialTypeOperate.LastError);
            }
        }

        /// <summary>
        /// 保存界面录入的信息。
        /// </summary>
        private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
        {
            string sSql = string.Empty;
            bool bResult = false;
            st_MaterialTypeInfo MaterialTypeInfo = new st_MaterialTypeInfo();

            MaterialTypeInfo.sID = this.tb_ID.Value;
            MaterialTypeInfo.sName = this.tb_Name.Value;
            MaterialTypeInfo.sSequence = this.tb_Sequence.Value;
            MaterialTypeInfo.sIsMetal = this.cb_IsMetal.Value;
            MaterialTypeInfo.sMemo = this.tb_Memo.Text;
            MaterialTypeInfo.sOwnerID = this.tb_Owner.Code;
            MaterialTypeInfo.sRecordTime = this.tb_RecordTime.Value;

            // The OpenType string is passed through so that the helper can tell an insert from an
            // update.
            bResult = this.MaterialTypeOperate.SaveMaterialTypeInfo(MaterialTypeInfo, this.OpenType);
            if (!bResult)
            {
                // On failure the user stays on the form with the entered values intact.
                this.MessageBox(this.MaterialTypeOperate.LastError);
                return;
            }

            // "0" means the continue box is unticked: go back to the calling page instead of
            // staying here.
            if ("0" == this.cb_Continue.Value)
            {
                // The current filter is handed back as asSql, so the list page can rebind with the
                // same filter it had before.
                this.SetParam("asSql", this.SQLFilter);
                sSql = this.GetParam("asBackPage");
                this.Transfer(sSql);
            }
            else
            {
                // With continue ticked the form is reset for the next new record, fetching a fresh
                // next ID.
                this.SetAddUI();
            }
        }

        /// <summary>
        /// 返回上一界面。
        /// </summary>
        private void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
        {
            if ("edit" == this.OpenType.ToLower())
            {
                // The return value is ignored; the record is checked in using whatever ID the form
                // currently shows.
                this.MaterialTypeOperate.CheckInMaterialType(this.tb_ID.Text);
            }
        }
    }
}
