/*
 * Runs the add, edit and view form for a single bill record. Every request builds a CBillOperate
 * from the page's connection settings. Only the first load fills the selection lists and then, by
 * OpenType, either clears the form with the signed-in employee as owner or loads the stored bill
 * named by the asID parameter. The OK handler gathers every field into an st_BillInfo and passes
 * it to SaveBillInfo, together with the page and the picture upload control. After a successful
 * save it either returns to the page in asBackPage or clears the form for another entry. The back
 * handler checks the bill in again when the page was opened for editing.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto;
using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web.UI;
using torreto.Bill;

namespace torreto.Bill
{
    public class FB_BillEdit : TORRETOEditPage
    {
        //控件部分设置
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonOk TORRETOButtonOk1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonBack TORRETOButtonBack1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Memo;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxMultiLine tb_Memo;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Owner;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Owner;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_RecordTime;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_RecordTime;
        /// <summary>
        /// Continue-entry switch. After a successful save, its Value decides between returning to
        /// the back page ("0") and clearing the form for another bill.
        /// </summary>
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBox cb_Continue;

        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Picture;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Sales;
        /// <summary>
        /// Help-style box that holds the salesperson's employee ID in Code and the display name in
        /// Text; only Code is collected on save.
        /// </summary>
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_Sales;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PickupType;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_PickupType;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PreShouGoodsDate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_PreShouGoodsDate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PrePayDate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_PrePayDate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PayType;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_PayType;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PayCondition;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_PayCondition;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Earnest;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Earnest;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_FaGoodsAddr;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_FaGoodsAddr;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_State;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_State;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Custom;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Custom;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ShouGoodsAddr;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ShouGoodsAddr;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ShouGoodsMan;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ShouGoodsMan;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ShouGoodsManTel;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ShouGoodsManTel;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_TotalMoney;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_TotalMoney;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_FaGoodsDate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PackagingType;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_FaGoodsDate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ShouGoodsDate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ShouGoodsDate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PayDate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_PayDate;

        /// <summary>
        /// Packaging types are multi-select. The selection travels as one string:
        /// GetCheckBoxListSelectedValue builds it and SetCheckBoxListState restores it.
        /// </summary>
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBoxList cbl_PackagingType;


        /// <summary>
        /// Picture upload input. Its Value and the control itself are both handed to SaveBillInfo,
        /// and it is disabled in view mode.
        /// </summary>
        protected HtmlInputFile objPicture ;
        protected HtmlGenericControl div_image;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOImage img_PicturePreView;

        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQuery TORRETOButtonQuery1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_QAID;
        /// <summary>
        /// Quality inspector picker: Code holds the employee ID that is saved, and Text holds the
        /// looked-up name.
        /// </summary>
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_QAID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_QAData;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_QAData;
        
        //业务规则对象
        private CBillOperate BillOperate;

        /// <summary>
        /// 页面装载，首次装载时调用初始化页面。
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //实例化一个订单操作对象
            BillOperate = new CBillOperate(ConnectString, ConnectType, DbmsType);


            // BillOperate is created on every request, postbacks included, because the click
            // handlers use it. Only the first request runs InitPage, since refilling on a postback
            // would overwrite the values the user just posted.
            if (!IsPostBack)
            {
                InitPage();
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are wired before base.OnInit, so they are attached before the page raises
            // Load and the postback click events.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.TORRETOButtonOk1.Click += new System.EventHandler(this.TORRETOButtonOk1_Click);
            this.TORRETOButtonBack1.Click += new System.EventHandler(this.TORRETOButtonBack1_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// 初始化页面：填充下拉列表框，并按打开方式设置页面状态。
        /// </summary>
        private void InitPage()
        {
            // Stays empty in add mode; edit and view read it from the asID parameter.
            string sID = string.Empty;

            //实例下拉列表框内容
            BillOperate.SetSimpleDataToComboBox("PickupType", ddl_PickupType);
            // The list items are loaded before the mode switch so that the Value assignments made
            // later by SetAddUI or SetEditUI have items to select from.
            BillOperate.SetSimpleDataToComboBox("PayType", ddl_PayType);
            BillOperate.SetSimpleDataToComboBox("BillState", ddl_State);
            BillOperate.SetSimpleDataToCheckBoxList("BillPackagingType", cbl_PackagingType); 
            //设置图片预览区为空图片
            img_PicturePreView.ImageUrl = "~/Data/Picture/default.bmp"; 
            // The image container starts hidden. The preview shows the default picture until
            // SetEditUI finds a stored URL.
            div_image.Style.Add("visibility","hidden");

            // OpenType is compared in lower case, so "Edit" or "VIEW" also match. Any other value,
            // including an empty one, falls to the default branch and opens the page in add mode.
            switch( OpenType.ToLower() )
            {
                case "add":
                    //设置新增状态UI
                    SetAddUI();
                    break;
                case "edit":
                    //取得关键字
                    sID = GetParam("asID");
                    //设置修改状态UI
                    SetEditUI(sID);
                    break;
                // View loads the record exactly as edit does; the only extra step taken here is
                // disabling the picture upload.
                case "view":
                    //取得关键字
                    sID = GetParam("asID");
                    //设置修改状态UI
                    SetEditUI(sID);
                    //让图片上传失效
                    objPicture.Disabled=true;
                    break;
                default:
                    //默认是新增状态UI
                    SetAddUI();
                    break;
            }
        }
        /// <summary>
        /// 设置新增状态UI
        /// </summary>
        public void SetAddUI()
        {
            // Clears both Code and Text of the help boxes along with every other field, so a form
            // reused after a continuous-entry save carries nothing over from the previous bill.
            this.tb_ID.Text = string.Empty;
            this.tb_Sales.Code = string.Empty;
            this.tb_Sales.Text = string.Empty;
            this.ddl_PickupType.Value = string.Empty;
            this.tb_PreShouGoodsDate.Text = string.Empty;
            this.tb_PrePayDate.Text = string.Empty;
            this.ddl_PayType.Value = string.Empty;
            this.tb_PayCondition.Text = string.Empty;
            this.tb_Earnest.Text = string.Empty;
            this.tb_FaGoodsAddr.Text = string.Empty;
            this.ddl_State.Value = string.Empty;
            this.tb_Custom.Text = string.Empty;
            this.tb_ShouGoodsMan.Text = string.Empty;
            this.tb_ShouGoodsManTel.Text = string.Empty;
            this.tb_ShouGoodsAddr.Text = string.Empty;
            this.tb_TotalMoney.Text = string.Empty;
            // An empty state string leaves no packaging type checked.
            BillOperate.SetCheckBoxListState(cbl_PackagingType, "");
            this.tb_FaGoodsDate.Text = string.Empty;
            this.tb_ShouGoodsDate.Text = string.Empty;
            this.tb_PayDate.Text = string.Empty;
            this.tb_QAID.Text = string.Empty;
            this.tb_QAID.Code = string.Empty;
            this.tb_QAData.Text = string.Empty;
            this.tb_Memo.Text = string.Empty;
            // A new bill is owned by the signed-in employee from TORRETOAppInfo, with both ID and
            // name filled in.
            tb_Owner.Code = TORRETOAppInfo.EmployeeID;
            this.tb_Owner.Text = TORRETOAppInfo.EmployeeName;
            // The pattern is year-month-day with a 24-hour clock and seconds. This text is posted
            // back unchanged and saved as sRecordTime.
            this.tb_RecordTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            // Focus goes to the bill number, the first field the user fills in.
            this.tb_ID.SetFocus();

            
        }
        /// <summary>
        /// 设置修改状态UI
        /// </summary>
        /// <param >传入的修改对象关键字</param>
        public void SetEditUI(string sID)
        {
            
            // One name buffer is reused for the salesperson, QA and owner lookups; each result is
            // read only when its own lookup reports success.
            string sEmployeeName = string.Empty;
            //定义订单信息结构
            st_BillInfo st_BillInfo = new st_BillInfo();
            //取得订单信息，如果成功，则填充页面
            if (BillOperate.GetBillInfoByID(sID, ref st_BillInfo))
            {

                // Fields are copied only when GetBillInfoByID succeeds. On failure, the form keeps
                // its previous content and LastError is shown instead.
                this.tb_ID.Text = st_BillInfo.sID;
                // The sales ID goes into Code even if the name lookup then fails, so it is still
                // saved back; only the displayed name stays unset.
                this.tb_Sales.Code = st_BillInfo.sSales;
                if (BillOperate.GetEmployeeNameByID(st_BillInfo.sSales, ref sEmployeeName))
                    this.tb_Sales.Text = sEmployeeName;
                this.ddl_PickupType.Value = st_BillInfo.sPickupType;
                this.tb_PreShouGoodsDate.Text = st_BillInfo.sPreShouGoodsDate;
                this.tb_PrePayDate.Text = st_BillInfo.sPrePayDate;
                this.ddl_PayType.Value = st_BillInfo.sPayType;
                this.tb_PayCondition.Text = st_BillInfo.sPayCondition;
                this.tb_Earnest.Text = st_BillInfo.sEarnest;
                this.tb_FaGoodsAddr.Text = st_BillInfo.sFaGoodsAddr;
                this.ddl_State.Value = st_BillInfo.sState;
                this.tb_Custom.Text = st_BillInfo.sCustom;
                this.tb_ShouGoodsMan.Text = st_BillInfo.sShouGoodsMan;
                this.tb_ShouGoodsManTel.Text = st_BillInfo.sShouGoodsManTel;
                this.tb_ShouGoodsAddr.Text = st_BillInfo.sShouGoodsAddr;
                this.tb_TotalMoney.Text = st_BillInfo.sTotalMoney;

                BillOperate.SetCheckBoxListState(cbl_PackagingType, st_BillInfo.sPackagingType);
                this.tb_FaGoodsDate.Text = st_BillInfo.sFaGoodsDate;
                this.tb_ShouGoodsDate.Text = st_BillInfo.sShouGoodsDate;
                this.tb_PayDate.Text = st_BillInfo.sPayDate;
                // Unlike the salesperson, the QA ID is set only together with a found name. An
                // unknown ID therefore leaves both parts of the picker untouched, and the owner
                // below follows the same rule.
                if (BillOperate.GetEmployeeNameByID(st_BillInfo.sQAID, ref sEmployeeName))
                {
                    this.tb_QAID.Code = st_BillInfo.sQAID;
                    this.tb_QAID.Text = sEmployeeName;
                }
                string sDate = string.Empty;
                // The stored QA date is converted into the text-box date format; if the conversion
                // fails, the box is left as it was.
                if (TORRETODataConvert.DtStringToTbdtString(st_BillInfo.sQADate, ref sDate))
                {
                    this.tb_QAData.Text = sDate;
                }
                //绑定数据
                if (st_BillInfo.sCardPictureUrl != null && string.Empty != st_BillInfo.sCardPictureUrl)
                {
                    // Only a non-null, non-empty stored URL replaces the default preview image set
                    // in InitPage.
                    img_PicturePreView.ImageUrl = st_BillInfo.sCardPictureUrl;
                }
                //绑定数据
                this.tb_Memo.Text = st_BillInfo.sMemo;
                if (BillOperate.GetEmployeeNameByID(st_BillInfo.sOwnerID, ref sEmployeeName))
                {
                    tb_Owner.Code = st_BillInfo.sOwnerID;
                    this.tb_Owner.Text = sEmployeeName;
                }
                // Shows the bill's stored record time rather than the current time, so that stored
                // stamp is what gets posted back on save.
                this.tb_RecordTime.Text = st_BillInfo.sRecordTime;
            }
            else
            {
                // LastError carries the reason the lookup failed.
                MessageBox(BillOperate.LastError);
            }
        }
        #region 事件处理

        private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
        {
            string sBackPage = string.Empty;
            //跳转的后退页面
            bool bProcessSucceed = false;		//false = Fail

            //定义订单信息结构并赋值
            st_BillInfo st_bi = new st_BillInfo();
            // Values are read from the posted controls. Help boxes contribute their Code (the ID),
            // never the displayed name.
            st_bi.sID = this.tb_ID.Value;
            st_bi.sSales = this.tb_Sales.Code;
            st_bi.sPickupType = this.ddl_PickupType.Value;
            st_bi.sPreShouGoodsDate = this.tb_PreShouGoodsDate.Value;
            st_bi.sPrePayDate = this.tb_PrePayDate.Value;
            st_bi.sPayType = this.ddl_PayType.Value;
            st_bi.sPayCondition = this.tb_PayCondition.Value;
            st_bi.sEarnest = this.tb_Earnest.Value;
            st_bi.sFaGoodsAddr = this.tb_FaGoodsAddr.Value;
            st_bi.sState = this.ddl_State.Value;
            st_bi.sCustom = this.tb_Custom.Value;
            st_bi.sShouGoodsMan = this.tb_ShouGoodsMan.Value;
            st_bi.sShouGoodsManTel = this.tb_ShouGoodsManTel.Value;
            st_bi.sShouGoodsAddr = this.tb_ShouGoodsAddr.Value;
            st_bi.sTotalMoney = this.tb_TotalMoney.Value;
            // Converts the checked packaging types back into the single string format that
            // SetCheckBoxListState reads.
            st_bi.sPackagingType = BillOperate.GetCheckBoxListSelectedValue(cbl_PackagingType);
            st_bi.sFaGoodsDate = this.tb_FaGoodsDate.Value;
            st_bi.sShouGoodsDate = this.tb_ShouGoodsDate.Value;
            st_bi.sPayDate = this.tb_PayDate.Value;
            st_bi.sQAID = this.tb_QAID.Code;
            st_bi.sQADate = this.tb_QAData.Value;
            // The file input's Value is stored as the picture URL, and the input control itself is
            // also passed to SaveBillInfo.
            st_bi.sCardPictureUrl = this.objPicture.Value;
            st_bi.sMemo = tb_Memo.Value;
            st_bi.sOwnerID = tb_Owner.Code;
            st_bi.sRecordTime = tb_RecordTime.Value;

            //保存订单信息

            bProcessSucceed = BillOperate.SaveBillInfo(this, objPicture, st_bi, OpenType);

            // OpenType is passed to the save so it matches the mode the page was opened in, and a
            // false result is reported through LastError. On success with a continue Value of "0",
            // the current list filter is stored in asSql before transferring to the page named by
            // asBackPage.
            if (!bProcessSucceed)
            {
                MessageBox(BillOperate.LastError);
            }
            else
            {
                //若选定连续录入标记，则刷新，否则，回退
                if( "0" == cb_Continue.Value )
                {
                    //设置查询过滤条件
                   SetParam("asSql", SQLFilter);
                    //获得 跳转的后退页面 地址
                   sBackPage = GetParam("asBackPage");
                    //后退
                    Transfer(sBackPage);
                }
                else
                {
                    // Any continue Value other than "0" keeps the user on this page with a cleared
                    // form, owned by the signed-in employee, ready for the next bill.
                    SetAddUI();
                }
            }
        }
        /// <summary>
        /// Only in edit mode does leaving call CheckInBill, using the bill number currently shown
        /// in tb_ID; add and view modes skip it.
        /// </summary>
        private void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
        {
             if ("edit" == OpenType.ToLower())
            {
                BillOperate.CheckInBill(tb_ID.Text);
            }
        }
        #endregion
    }
}
