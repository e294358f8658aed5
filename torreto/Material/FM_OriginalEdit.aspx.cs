/*
 * Runs the page that adds, edits or views a raw material record, including a picture upload and
 * four unit choices. InitPage sets the default preview image and fills the unit combo boxes, then
 * follows OpenType the same way the material type page does. The collect-stat checkbox drives
 * EnableControls, which turns the spec, price and unit inputs on and marks them required, or
 * clears and disables them. On save, the price must have a unit. When collect-stat is ticked, the
 * chosen units must also be related, checked through unit relation tables from COriginalOperate,
 * before SaveOriginalInfo stores the record and the uploaded file.
 */
namespace torreto.Material
{
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using torreto.IxveTia;
    using torreto.IxveTia.Data;
    using torreto.IxveTia.Web;
    using torreto.IxveTia.Web.UI;
    using torreto.IxveTia.Web.UI.WebControl;

    /// <summary>
    /// FM_OriginalEdit - 原料编辑原文件
    ///
    /// 功能描述:
    /// 原料编辑原文件。
    /// </summary>
    public class FM_OriginalEdit : TORRETOEditPage
    {
        protected TORRETOButtonOk TORRETOButtonOk1;
        protected TORRETOButtonBack TORRETOButtonBack1;
        protected TORRETOLabel lb_ID;
        protected TORRETOTextBox tb_ID;
        protected TORRETOLabel TORRETOLabel1;
        protected TORRETOTextBox TORRETOTextBox1;
        protected TORRETOLabel TORRETOLabel2;
        protected TORRETOLabel TORRETOLabel3;
        protected TORRETOLabel TORRETOLabel4;
        protected TORRETOLabel TORRETOLabel5;
        protected TORRETOTextBox TORRETOTextBox2;
        protected TORRETOTextBox TORRETOTextBox3;
        protected TORRETOTextBox TORRETOTextBox4;
        protected TORRETOTextBox TORRETOTextBox5;
        protected TORRETOCheckBox TORRETOCheckBox1;
        protected TORRETOLabel TORRETOLabel6;
        protected TORRETOLabel lb_Owner;
        protected TORRETOTextBox tb_Owner;
        protected TORRETOLabel lb_RecordTime;
        protected TORRETOTextBox tb_RecordTime;
        protected TORRETOCheckBox cb_Continue;
        protected TORRETOTextBoxMultiLine tb_Memo;
        protected TORRETOLabelTitle TORRETOLabelTitle1;
        protected TORRETOLabel lb_Name;
        protected TORRETOTextBox tb_Name;
        protected TORRETOLabel lb_Price;
        protected TORRETOTextBox tb_Price;
        protected TORRETOCheckBox cb_IsCollectStat;
        protected TORRETOLabel lb_Memo;
        protected TORRETOLabel lb_Picture;
        /// <summary>
        /// File input for the picture; its posted file goes to the save call together with the
        /// page.
        /// </summary>
        protected HtmlInputFile objPicture;
        protected TORRETOLabel lb_PicturePreView;
        protected TORRETOImage img_PicturePreView;
        protected TORRETOLabel lb_Spec;
        protected TORRETOTextBox tb_Spec;
        /// <summary>
        /// The four unit combo boxes are filled by FillComboBoxData: spec and price share one unit
        /// list, and standard and fetch units share the other.
        /// </summary>
        protected TORRETOComboBox ddl_SpecUnit;
        protected TORRETOComboBox ddl_PriceUnit;
        protected TORRETOComboBox ddl_StandardUnit;
        protected TORRETOLabel lb_SpecUnit;
        protected TORRETOLabel lb_PriceUnit;
        protected TORRETOLabel lb_StandardUnit;
        protected TORRETOLabel lb_FetchUnit;
        protected TORRETOComboBox ddl_FetchUnit;
        /// <summary>
        /// Data-access helper for this page; rebuilt per request, with errors reported through
        /// LastError.
        /// </summary>
        private COriginalOperate OriginalOperate;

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
            this.cb_IsCollectStat.CheckedChanged += new System.EventHandler(this.cb_IsCollectStat_CheckedChanged);
        }

        #endregion

        /// <summary>
        /// 页面加载事件处理，对界面进行必要的初始化设置。
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Created before the postback check because the OK, Back and checkbox handlers all use
            // it.
            this.OriginalOperate = new COriginalOperate(this.ConnectString, this.ConnectType, this.DbmsType);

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

            // Default preview image, kept for new records and for records whose stored picture URL
            // is empty.
            this.img_PicturePreView.ImageUrl = "~/Data/Picture/default.bmp";
            // The combo boxes must be filled before SetAddUI or SetEditUI sets their selected
            // values.
            this.FillComboBoxData();

            // The mode is matched case-insensitively; edit and view load the asID record, and
            // anything else gives a blank add form.
            switch (this.OpenType.ToLower())
            {
                case "add":
                    this.SetAddUI();
                    break;
                case "edit":
                case "view":
                    sID = this.GetParam("asID");
                    this.SetEditUI(sID);
                    break;
                default:
                    this.SetAddUI();
                    break;
            }
        }

        /// <summary>
        /// 设计添加原料的界面。
        /// </summary>
        public void SetAddUI()
        {
            // Unlike the material type page, no next ID is proposed; the user types the ID.
            this.tb_ID.Text = string.Empty;
            this.tb_Name.Text = string.Empty;
            this.tb_Spec.Text = string.Empty;
            this.ddl_SpecUnit.Value = string.Empty;
            this.tb_Price.Text = string.Empty;
            this.ddl_PriceUnit.Value = string.Empty;
            this.ddl_StandardUnit.Value = string.Empty;
            this.ddl_FetchUnit.Value = string.Empty;
            this.tb_Memo.Text = string.Empty;
            this.tb_Owner.Code = TORRETOAppInfo.EmployeeID;
            this.tb_Owner.Text = TORRETOAppInfo.EmployeeName;
            // The record time is the server's current time in 24-hour form with seconds.
            this.tb_RecordTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The collect-stat checkbox is not reset here, so after a save with continue the
            // previous choice stays and decides which fields are enabled and required.
            this.EnableControls(this.cb_IsCollectStat.Value);
            // Focus goes to the ID box because the ID must be entered by hand.
            this.tb_ID.SetFocus();
        }

        /// <summary>
        /// 设计修改原料的界面。
        /// </summary>
        public void SetEditUI(string sID)
        {
            string sEmployeeName = string.Empty;
            st_OriginalInfo OriginalInfo = new st_OriginalInfo();

            // All fields are filled only when the record loads; on failure just the error message
            // is shown.
            if (this.OriginalOperate.GetOriginalInfoByID(sID, ref OriginalInfo))
            {
                this.tb_ID.Text = OriginalInfo.sID;
                this.tb_Name.Text = OriginalInfo.sName;
                this.tb_Spec.Text = OriginalInfo.sSpec;
                this.ddl_SpecUnit.Value = OriginalInfo.sSpecUnit;
                this.tb_Price.Text = OriginalInfo.sPrice;
                this.ddl_PriceUnit.Value = OriginalInfo.sPriceUnit;
                this.ddl_StandardUnit.Value = OriginalInfo.sStandardUnit;
                this.ddl_FetchUnit.Value = OriginalInfo.sFetchUnit;
                // The checkbox value is set from the stored flag before EnableControls below reads
                // it back.
                this.cb_IsCollectStat.Value = OriginalInfo.sIsCollectStat;
                // The stored picture replaces the default preview only when its URL is non-empty.
                if ((null != OriginalInfo.sPictureUrl) && (string.Empty != OriginalInfo.sPictureUrl))
                {
                    this.img_PicturePreView.ImageUrl = OriginalInfo.sPictureUrl;
                }
                this.tb_Memo.Text = OriginalInfo.sMemo;
                // Owner fields change only when the employee name lookup succeeds.
                if (this.OriginalOperate.GetEmployeeNameByID(OriginalInfo.sOwnerID, ref sEmployeeName))
                {
                    this.tb_Owner.Code = OriginalInfo.sOwnerID;
                    this.tb_Owner.Text = sEmployeeName;
                }
                this.tb_RecordTime.Text = OriginalInfo.sRecordTime;
                // Called after the values are loaded, so that the enabled state and required
                // markers match the stored flag.
                this.EnableControls(this.cb_IsCollectStat.Value);
            }
            else
            {
                this.MessageBox(this.OriginalOperate.LastError);
            }
        }

        /// <summary>
        /// 保存界面录入的信息。
        /// </summary>
        private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
        {
            string sSql = string.Empty;
            bool bResult = false;
            st_OriginalInfo OriginalInfo = new st_OriginalInfo();
            DataTable dtSpecUnit = null;
            DataTable dtFetchUnit = null;
            DataTable dtStandardUnit = null;
            DataTable dtPriceUnit = null;

            // Value is used for the inputs, so disabled fields contribute whatever value they
            // currently hold, which EnableControls has cleared.
            OriginalInfo.sID = this.tb_ID.Value;
            OriginalInfo.sName = this.tb_Name.Value;
            OriginalInfo.sSpec = this.tb_Spec.Value;
            OriginalInfo.sSpecUnit = this.ddl_SpecUnit.Value;
            OriginalInfo.sPrice = this.tb_Price.Value;
            OriginalInfo.sPriceUnit = this.ddl_PriceUnit.Value;
            OriginalInfo.sStandardUnit = this.ddl_StandardUnit.Value;
            OriginalInfo.sFetchUnit = this.ddl_FetchUnit.Value;
            OriginalInfo.sIsCollectStat = this.cb_IsCollectStat.Value;
            // The file input's value is stored as the picture URL before the save call handles the
            // upload.
            OriginalInfo.sPictureUrl = this.objPicture.Value;
            OriginalInfo.sMemo = this.tb_Memo.Value;
            OriginalInfo.sOwnerID = this.tb_Owner.Code;
            OriginalInfo.sRecordTime = this.tb_RecordTime.Value;

            // A price without a price unit is rejected before any database call. A price unit
            // without a price passes this check.
            if (("" != OriginalInfo.sPrice) && ("" == OriginalInfo.sPriceUnit))
            {
                this.MessageBox("输入了价格则必须输入价格的单位");
                return;
            }

            // The unit relation checks run only when collect-stat is ticked; otherwise the record
            // is saved with no unit checks.
            if ("1" == this.cb_IsCollectStat.Value)
            {
                // Each selected unit is loaded into its own relation table, and the first failed
                // load stops the save and shows the helper's error.
                bResult = this.OriginalOperate.GetUnitRelationByID(this.ddl_StandardUnit.Value, ref dtStandardUnit);
                if (!bResult)
                {
                    this.MessageBox(this.OriginalOperate.LastError);
                    return;
                }

                bResult = this.OriginalOperate.GetUnitRelationByID(this.ddl_SpecUnit.Value, ref dtSpecUnit);
                if (!bResult)
                {
                    this.MessageBox(this.OriginalOperate.LastError);
                    return;
                }

                bResult = this.OriginalOperate.GetUnitRelationByID(this.ddl_PriceUnit.Value, ref dtPriceUnit);
                if (!bResult)
                {
                    this.MessageBox(this.OriginalOperate.LastError);
                    return;
                }

                bResult = this.OriginalOperate.GetUnitRelationByID(this.ddl_FetchUnit.Value, ref dtFetchUnit);
                if (!bResult)
                {
                    this.MessageBox(this.OriginalOperate.LastError);
                    return;
                }

                // The standard, spec and fetch units must be related to one another; the message
                // names all three.
                bResult = this.OriginalOperate.IsUnitHaveRelation(dtStandardUnit, dtSpecUnit, dtFetchUnit);
                if (!bResult)
                {
                    this.MessageBox("标准单位、领料单位和规格单位必须要有关联");
                    return;
                }

                // The same check is repeated with the price unit in place of the fetch unit, so
                // every unit is tied to the standard and spec units.
                bResult = this.OriginalOperate.IsUnitHaveRelation(dtStandardUnit, dtSpecUnit, dtPriceUnit);
                if (!bResult)
                {
                    this.MessageBox("标准单位、规格单位和价格单位必须要有关联");
                    return;
                }
            }

            // The page and the file input are passed with the record so that the helper can also
            // store the uploaded picture; OpenType tells it to insert or update.
            bResult = this.OriginalOperate.SaveOriginalInfo(this, this.objPicture, OriginalInfo, this.OpenType);
            if (!bResult)
            {
                this.MessageBox(this.OriginalOperate.LastError);
                return;
            }

            // "0" means continue is unticked: return to asBackPage, handing the current filter
            // back as asSql.
            if ("0" == this.cb_Continue.Value)
            {
                this.SetParam("asSql", this.SQLFilter);
                sSql = this.GetParam("asBackPage");
                this.Transfer(sSql);
            }
            else
            {
                // With continue ticked the form is cleared for another new record.
                this.SetAddUI();
            }
        }

        /// <summary>
        /// 返回上一界面。
        /// </summary>
        private void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
        {
            // Only edit mode checks the record back in; the return value is ignored.
            if ("edit" == this.OpenType.ToLower())
            {
                this.OriginalOperate.CheckInOriginal(this.tb_ID.Text);
            }
        }

        /// <summary>
        /// Toggling the checkbox posts back here so that the dependent fields switch on or off
        /// right away.
        /// </summary>
        private void cb_IsCollectStat_CheckedChanged(object sender, System.EventArgs e)
        {
            this.EnableControls(this.cb_IsCollectStat.Value);
        }

        /// <summary>
        /// The flag is passed as a string; only "1" counts as ticked, and every other value, empty
        /// included, takes the clear-and-disable branch.
        /// </summary>
        private void EnableControls(string sIsCollectStat)
        {
            if ("1" == sIsCollectStat)
            {
                this.tb_Spec.Enabled = true;
                this.ddl_SpecUnit.Enabled = true;
                this.tb_Price.Enabled = true;
                this.ddl_PriceUnit.Enabled = true;
                this.ddl_StandardUnit.Enabled = true;
                this.ddl_FetchUnit.Enabled = true;

                this.lb_Spec.IsMustInput = true;
                this.tb_Spec.IsMustInput = true;
                this.lb_SpecUnit.IsMustInput = true;
                this.ddl_SpecUnit.IsMustInput = true;
                this.lb_StandardUnit.IsMustInput = true;
                this.ddl_StandardUnit.IsMustInput = true;
                this.lb_FetchUnit.IsMustInput = true;
                this.ddl_FetchUnit.IsMustInput = true;
                this.lb_Price.IsMustInput = true;
                this.tb_Price.IsMustInput = true;
                this.lb_PriceUnit.IsMustInput = true;
                this.ddl_PriceUnit.IsMustInput = true;

                // The combo lists are refilled each time the fields are switched on, so they are
                // populated again after being cleared and disabled.
                this.FillComboBoxData();
            }
            else
            {
                // Values are cleared before the controls are disabled, so a later save carries
                // empty spec, price and unit values.
                this.tb_Spec.Text = "";
                this.ddl_SpecUnit.Value = "";
                this.tb_Price.Text = "";
                this.ddl_PriceUnit.Value = "";
                this.ddl_StandardUnit.Value = "";
                this.ddl_FetchUnit.Value = "";

                this.tb_Spec.Enabled = false;
                this.ddl_SpecUnit.Enabled = false;
                this.tb_Price.Enabled = false;
                this.ddl_PriceUnit.Enabled = false;
                this.ddl_StandardUnit.Enabled = false;
                this.ddl_FetchUnit.Enabled = false;

                // Required markers are removed from each label and input, so these empty fields do
                // not block the save.
                this.lb_Spec.IsMustInput = false;
                this.tb_Spec.IsMustInput = false;
                this.lb_SpecUnit.IsMustInput = false;
                this.ddl_SpecUnit.IsMustInput = false;
                this.lb_StandardUnit.IsMustInput = false;
                this.ddl_StandardUnit.IsMustInput = false;
                this.lb_FetchUnit.IsMustInput = false;
                this.ddl_FetchUnit.IsMustInput = false;
                this.lb_Price.IsMustInput = false;
                this.tb_Price.IsMustInput = false;
                this.lb_PriceUnit.IsMustInput = false;
                this.ddl_PriceUnit.IsMustInput = false;
            }
        }

        /// <summary>
        /// Builds two unit lists from tblUnit and loads each into two combo boxes, using szID as
        /// the value and szName as the text.
        /// </summary>
        private void FillComboBoxData()
        {
            string sSql = string.Empty;

            // Spec and price units: units whose type is '1', plus units whose base unit is one of
            // those.
            sSql = "select szID, szName from tblUnit "
                 + "where szUnitType = '1' or szBaseUnit in (select szID from tblUnit where szUnitType = '1')";
            this.OriginalOperate.SetTableDataToComboBox("", "szID", "szName", "", sSql, this.ddl_SpecUnit);
            this.OriginalOperate.SetTableDataToComboBox("", "szID", "szName", "", sSql, this.ddl_PriceUnit);

            // Standard and fetch units: the complement, units that are not type '1' and whose base
            // unit is not a type '1' unit.
            sSql = "select szID, szName from tblUnit "
                 + "where szUnitType <> '1' and szBaseUnit not in (select szID from tblUnit where szUnitType = '1')";
            this.OriginalOperate.SetTableDataToComboBox("", "szID", "szName", "", sSql, this.ddl_StandardUnit);
            this.OriginalOperate.SetTableDataToComboBox("", "szID", "szName", "", sSql, this.ddl_FetchUnit);
        }
    }
}
