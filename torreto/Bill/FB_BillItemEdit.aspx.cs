/*
 * Runs the add, edit and view form for one goods line of a bill, identified by bill ID, goods ID
 * and record time. Each request creates a CBillOperate and reads the owning bill ID from asBillID.
 * The first load sets the title and packaging list, then either clears the form for that bill or
 * loads the stored line. Cost figures and the picture preview come from the goods record, both on
 * load and when the cost button posts back. Only the line's own fields are collected into
 * st_BillItemInfo and saved with SaveBillItemInfo.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto;
using torreto.IxveTia;
using torreto.IxveTia.Web.UI;
using torreto.Bill;
using torreto.MMSBase;

namespace torreto.Bill
{
    public class FB_BillItemEdit : TORRETOEditPage
    {
        //控件部分设置
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonOk TORRETOButtonOk1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonBack TORRETOButtonBack1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Memo;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxMultiLine tb_Memo;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Owner;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Owner;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_RecordTime;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_RecordTime;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_BillID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_BillID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_GoodsID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_GoodsID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_GoodsName;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_GoodsName;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Num;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Num;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Price;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Price;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_OutFactoryCost;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_OutFactoryCost;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_MarketCost;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_MarketCost;
        /// <summary>
        /// After a successful save, a Value of "0" returns to the back page; any other value clears
        /// the form for another line on the same bill.
        /// </summary>
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBox cb_Continue;

        //业务规则对象
        private CBillOperate BillOperate;
        /// <summary>
        /// Server-side button that refreshes the cost boxes and the picture preview for the goods
        /// ID currently chosen.
        /// </summary>
        protected HtmlInputButton bt_getgoodscost;
        /// <summary>
        /// Owning bill ID. Page_Load reads it from asBillID on every request, and the title and the
        /// add form use it.
        /// </summary>
        private string sBillID;

        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PackagingType;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBoxList cbl_PackagingType;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PicturePreView;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOImage img_PicturePreView;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_NumUnit;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PriceUnit;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_NumUnit;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_PriceUnit;
        

        /// <summary>
        /// 页面装载，首次装载时调用初始化页面。
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //实例化一个订单操作对象
            BillOperate = new CBillOperate(ConnectString, ConnectType, DbmsType);

            // Read before the IsPostBack check so the field is also set on postbacks, not only on
            // the first load.
            sBillID = GetParam("asBillID");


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
            // All three handlers, including the cost button's ServerClick, are wired before
            // base.OnInit runs.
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
            this.bt_getgoodscost.ServerClick += new System.EventHandler(this.bt_getgoodscost_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// 初始化页面：设置标题与包装方式列表，并按打开方式设置页面状态。
        /// </summary>
        private void InitPage()
        {
            // Both keys stay empty in add mode; together with the bill ID, they identify the line
            // in edit and view.
            string sGoodsID = string.Empty;
            string sRecordTime = string.Empty;

            //设置图片预览区为空图片
            img_PicturePreView.ImageUrl = "~/Data/Picture/default.bmp";  

            // The title names the bill only when a non-empty bill ID was passed; otherwise the
            // title text is left unchanged.
            if( string.Empty != sBillID )
            {
                TORRETOLabelTitle1.Text = "订单" + sBillID + "的款式维护";
            }

            //实例复选框列表内容

            BillOperate.SetSimpleDataToCheckBoxList("GoodsPackagingType", cbl_PackagingType);

            // Edit and view share one path, and this page disables nothing extra in view mode. An
            // unrecognised OpenType opens the page in add mode.
            switch( OpenType.ToLower() )
            {
                case "add":
                    //设置新增状态UI
                    SetAddUI(sBillID);
                    break;
                case "edit":
                case "view":
                    //取得关键字
                    sGoodsID = GetParam("asGoodsID");
                    sRecordTime = GetParam("asRecordTime");
                    //设置修改状态UI
                    SetEditUI(sBillID,sGoodsID,sRecordTime);
                    break;
                default:
                    //默认是新增状态UI
                    SetAddUI(sBillID);
                    break;
            }
        }
        /// <summary>
        /// 设置新增状态UI
        /// </summary>
        public void SetAddUI(string sBillID)
        {
           
            // The bill ID comes from the parameter, not from the cleared field, so each new line
            // stays attached to the same bill.
            tb_BillID.Text = sBillID;
            this.tb_GoodsID.Code = string.Empty;
            this.tb_GoodsID.Text = string.Empty;
            this.tb_GoodsName.Text = string.Empty;
            this.tb_Num.Text = string.Empty;
            this.tb_Price.Text = string.Empty;


            // The cost boxes are display-only: they are cleared here and refilled from the goods
            // record, but never copied into the saved line.
            this.tb_OutFactoryCost.Text = string.Empty;
            this.tb_MarketCost.Text = string.Empty;
            BillOperate.SetCheckBoxListState(cbl_PackagingType, "");
            this.tb_Memo.Text = string.Empty;
            tb_Owner.Code = TORRETOAppInfo.EmployeeID;
            this.tb_Owner.Text = TORRETOAppInfo.EmployeeName;
            // A new line is owned by the signed-in employee and stamped with the current server
            // time, in year-month-day form with a 24-hour clock.
            this.tb_RecordTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        /// <summary>
        /// 设置修改状态UI
        /// </summary>
        /// <param >传入的修改对象关键字</param>
        public void SetEditUI(string sID, string sGoodsID, string sRecordTime)
        {
            
            // sName is used first for the goods name and then for the owner's name; each is read
            // only after its own lookup succeeds.
            string sName = string.Empty;
            string sOCVal = string.Empty;
            string sMCVal = string.Empty;
            string sPicUrl = string.Empty;

            //定义订单款式信息结构
            st_BillItemInfo st_BillItemInfo = new st_BillItemInfo();
            //取得订单款式信息，如果成功，则填充页面
            if (BillOperate.GetBillItemInfoByID(sID,sGoodsID,sRecordTime, ref st_BillItemInfo))
            {
                this.tb_BillID.Text = sID;
                // Both Code and Text hold the goods ID; the readable name goes into the separate
                // tb_GoodsName box.
                this.tb_GoodsID.Code = sGoodsID;
                this.tb_GoodsID.Text = sGoodsID;
                if (BillOperate.GetGoodsNameByID(sGoodsID, ref sName))
                    this.tb_GoodsName.Text = sName;
                this.tb_Num.Text = st_BillItemInfo.sNum;
                this.tb_Price.Text = st_BillItemInfo.sPrice;
                // Costs are looked up from the goods record by goods ID rather than taken from the
                // stored line.
                if (BillOperate.GetGoodsCostByID(sGoodsID, ref sOCVal, ref sMCVal))
                {
                    this.tb_OutFactoryCost.Text = sOCVal;
                    this.tb_MarketCost.Text = sMCVal;
                }
                BillOperate.SetCheckBoxListState(cbl_PackagingType, st_BillItemInfo.sPackagingType);
                this.tb_Memo.Text = st_BillItemInfo.sMemo;
                if (BillOperate.GetEmployeeNameByID(st_BillItemInfo.sOwnerID, ref sName))
                {
                    tb_Owner.Code = st_BillItemInfo.sOwnerID;
                    this.tb_Owner.Text = sName;
                }
                // The stored record time, which is part of the line's key, is shown and posted
                // back unchanged.
                this.tb_RecordTime.Text = st_BillItemInfo.sRecordTime;
            }
            else
            {
                // On failure, LastError is shown and the fields keep whatever they held before.
                MessageBox(BillOperate.LastError);
            }

            // The picture lookup runs even when loading the line failed, using the goods ID from
            // the request. The default image stays unless a non-empty URL is found.
            if (BillOperate.GetGoodsPictureUrlByID(sGoodsID, ref sPicUrl))
            {
                if (sPicUrl != null && string.Empty != sPicUrl)
                    img_PicturePreView.ImageUrl = sPicUrl;
            }
        }
        #region 事件处理

        private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
        {
            string sBackPage = string.Empty;
            //跳转的后退页面
            bool bProcessSucceed = false;		//false = Fail


            //定义订单款式信息结构并赋值
            st_BillItemInfo st_bi = new st_BillItemInfo();
            // Only these fields are saved; the goods name, cost boxes and picture preview are not
            // part of st_BillItemInfo.
            st_bi.sBillID = this.tb_BillID.Value;
            // The goods ID is taken from the help box's Code, not its displayed text.
            st_bi.sGoodsID = this.tb_GoodsID.Code;
            st_bi.sNum = this.tb_Num.Value;
            st_bi.sPrice = this.tb_Price.Value;
            st_bi.sPackagingType = BillOperate.GetCheckBoxListSelectedValue(cbl_PackagingType);
            st_bi.sMemo = tb_Memo.Value;
            st_bi.sOwnerID = tb_Owner.Code;
            st_bi.sRecordTime = tb_RecordTime.Value;

            //保存订单款式信息

            bProcessSucceed = BillOperate.SaveBillItemInfo(st_bi, OpenType);

            // A false result from SaveBillItemInfo is reported through LastError, and the form is
            // left as posted.
            if (!bProcessSucceed)
            {
                MessageBox(BillOperate.LastError);
            }
            else
            {
                //若选定连续录入标记，则刷新，否则，回退
                if( "0" == cb_Continue.Value )
                {
                    // Before returning, asOpenType is set to "add", the list filter is stored in
                    // asSql, and asBillID is written again. The bill ID therefore remains a
                    // parameter for the page named by asBackPage.
                    SetParam("asOpenType", "add");
                    //设置查询过滤条件
                    SetParam("asSql", SQLFilter);
                    //再次设置订单ID
                    SetParam("asBillID", GetParam("asBillID"));
                    //获得 跳转的后退页面 地址
                    sBackPage = GetParam("asBackPage");
                    //后退
                    Transfer(sBackPage);
                }
                else
                {
                    // The bill ID for the next line is taken from the shown text box, which
                    // SetAddUI filled from the parameter.
                    SetAddUI(tb_BillID.Text);
                }
            }
        }
        private void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
        {
            // Back only writes asBillID again from its current value. Unlike the bill page, no
            // check-in is made here.
            SetParam("asBillID", GetParam("asBillID"));
        }

        #endregion

        private void bt_getgoodscost_ServerClick(object sender, System.EventArgs e)
        {
            string goodsid=string.Empty;
            string ocs=string.Empty;
            string mcs=string.Empty;
            string sPicUrl=string.Empty;

            // Uses the ID held in the help box's Code as posted with this click.
            goodsid=this.tb_GoodsID.Code;

            // When the lookup fails, the costs are blanked so that figures from a previously
            // chosen goods item do not remain.
            if (BillOperate.GetGoodsCostByID(goodsid, ref ocs, ref mcs))
            {
                this.tb_OutFactoryCost.Text=ocs;
                this.tb_MarketCost.Text=mcs;
            }
            else
            {
                this.tb_OutFactoryCost.Text="";
                this.tb_MarketCost.Text="";
            }

            // Unlike the costs, the preview is not reset when no picture is found; it changes only
            // for a non-empty URL.
            if (BillOperate.GetGoodsPictureUrlByID(goodsid, ref sPicUrl))
            {
                if (sPicUrl != null && string.Empty != sPicUrl)
                {
                    
                    img_PicturePreView.ImageUrl = sPicUrl;
                }
            }
        }

    }
}
