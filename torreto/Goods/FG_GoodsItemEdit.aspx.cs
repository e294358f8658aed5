/*
 * Edits one material line of a goods item: original and material IDs, width, length, spec unit,
 * quantity, waste rate, memo, owner and time. The goods ID arrives in the "asGoodsID" parameter
 * and is shown in the title. On the first request InitPage loads the unit combo box and then
 * either prepares an add form, with a new ID from GetMaxID, or loads an existing line by "asID"
 * for edit and view. The OK handler gathers the controls into st_GoodsItemInfo, saves through
 * CGoodsItemOperate, and then either returns to "asBackPage" with the goods ID carried along or
 * starts another add for the same goods.
 */
namespace torreto.Goods
{
    using System;
    using System.ComponentModel;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using torreto.IxveTia;
    using torreto.IxveTia.Web;
    using torreto.IxveTia.Web.UI;
    using torreto.IxveTia.Web.UI.WebControl;

    public class FG_GoodsItemEdit : TORRETOEditPage
    {
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1; 
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonOk TORRETOButtonOk1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonBack TORRETOButtonBack1;

        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Memo; 
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxMultiLine tb_Memo;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Owner; 
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Owner;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_RecordTime; 
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_RecordTime;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBox cb_Continue;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_OriginalID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_OriginalID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_OriginalName;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_MaterialID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_MaterialID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_MaterialName;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_MaterialName;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Width;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Length;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Num;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Width;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Length;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Num;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_OriginalName;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_GoodsID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_GoodsID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_WasteRate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_WasteRate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_SpecUnit;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_SpecUnit;

        // Global Member
        private CGoodsItemOperate GoodsItemOperate = null;
         
        // Event
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Recreated on every request because the OK handler on postback needs it.
            GoodsItemOperate = new CGoodsItemOperate(this.ConnectString, this.ConnectType, this.DbmsType);

            // Skipping InitPage on postback keeps posted values, and keeps the ID reserved by
            // GetMaxID from being replaced.
            if (false == this.IsPostBack)
            {
                this.InitPage();
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.TORRETOButtonOk1.Click += new System.EventHandler(this.TORRETOButtonOk1_Click);
            this.TORRETOButtonBack1.Click += new System.EventHandler(this.TORRETOButtonBack1_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void InitPage()
        {
            string sID        = string.Empty; // 记录ID
            string sGoodsID   = string.Empty; // 款式ID
            string sSQL       = string.Empty; // SQL语句

            sGoodsID        = this.GetParam("asGoodsID"); // 款式ID

            // 设置单位下拉框的值
            sSQL = "select szID, szName from tblUnit where szUnitType <> '1' and szBaseUnit not in (select szID from tblUnit where szUnitType = '1')";
            // The combo is filled before the mode switch so that SetEditUI can select the stored
            // spec unit by value.
            GoodsItemOperate.SetTableDataToComboBox("", "szID", "szName", "", sSQL, this.ddl_SpecUnit);

            // With no goods ID the title keeps its designer text.
            if ("" != sGoodsID)
            {
                this.TORRETOLabelTitle1.Text = "款式" + sGoodsID + "的材料维护";
            }

            // Edit and view share the same filling; view disables nothing here.
            switch(this.OpenType.ToLower())
            {
                case "add":
                    this.SetAddUI(sGoodsID);
                    break;
                case "edit":
                case "view":
                    sID = this.GetParam("asID");
                    this.SetEditUI(sID);
                    break;
                default:
                    this.SetAddUI(sGoodsID);
                    break;
            }
        }

        public void SetAddUI(string sGoodsID) 
        {
            string  sID = string.Empty;

            // A fresh ID is fetched on each add; if that fails the error is shown and the rest of
            // the form is not cleared.
            if (true == GoodsItemOperate.GetMaxID(ref sID))
            {
                this.tb_ID.Text                  = sID;
            }
            else
            {
                this.MessageBox(GoodsItemOperate.LastError);
                return;
            }

            // The goods ID comes from the caller, so lines added here belong to the goods shown in
            // the title.
            this.tb_GoodsID.Text      = sGoodsID; 
            this.tb_OriginalID.Code   = string.Empty; 
            this.tb_OriginalID.Text   = string.Empty; 
            this.tb_OriginalName.Text = string.Empty; 
            this.tb_MaterialID.Code   = string.Empty; 
            this.tb_MaterialID.Text   = string.Empty; 
            this.tb_MaterialName.Text = string.Empty; 
            this.tb_Width.Text         = string.Empty; 
            this.tb_Length.Text        = string.Empty; 
            this.ddl_SpecUnit.Value    = string.Empty; 
            this.tb_Num.Text           = string.Empty; 
            this.tb_WasteRate.Text     = string.Empty;
            this.tb_Memo.Text          = string.Empty; 
            this.tb_Owner.Code         = TORRETOAppInfo.EmployeeID;
            this.tb_Owner.Text         = TORRETOAppInfo.EmployeeName; 
            this.tb_RecordTime.Text    = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); 

            return;
        }

        public void SetEditUI(string sID) 
        {
            string              sName           = string.Empty;
            st_GoodsItemInfo    stGoodsItemInfo = new st_GoodsItemInfo();

            if (false == GoodsItemOperate.GetGoodsItemInfoByID(sID, ref stGoodsItemInfo))
            {
                this.MessageBox(GoodsItemOperate.LastError);
                return;
            }

            this.tb_ID.Text                  = stGoodsItemInfo.sID;          
            this.tb_GoodsID.Text             = stGoodsItemInfo.sGoodsID;       
            // The help boxes get the ID both as Code, which is saved, and as Text, which is shown.
            this.tb_OriginalID.Code          = stGoodsItemInfo.sOriginalID;       
            this.tb_OriginalID.Text          = stGoodsItemInfo.sOriginalID;       
            // sName is reused for three lookups; each target control is written only when its own
            // lookup succeeds, and names are HTML-decoded before display.
            if (true == GoodsItemOperate.GetOriginalNameByID(stGoodsItemInfo.sOriginalID, ref sName))
            {
                this.tb_OriginalName.Text    = new torreto.IxveTia.Data.DB.WTCDBConvert().ToHtmlDecodeString(sName);       
            }
            this.tb_MaterialID.Code          = stGoodsItemInfo.sMaterialID;       
            this.tb_MaterialID.Text          = stGoodsItemInfo.sMaterialID;       
            if (true == GoodsItemOperate.GetMaterialNameByID(stGoodsItemInfo.sMaterialID, ref sName))
            {
                this.tb_MaterialName.Text    = new torreto.IxveTia.Data.DB.WTCDBConvert().ToHtmlDecodeString(sName);       
            }
            this.tb_Width.Text                = stGoodsItemInfo.sWidth;       
            this.tb_Length.Text               = stGoodsItemInfo.sLength;       
            // Selecting by value works only because InitPage loaded the combo first.
            this.ddl_SpecUnit.Value          = stGoodsItemInfo.sSpecUnit;       
            this.tb_Num.Text                  = stGoodsItemInfo.sNum;       
            this.tb_WasteRate.Text            = stGoodsItemInfo.sWasteRate;
            this.tb_Memo.Text                = stGoodsItemInfo.sMemo;       
            // On a failed owner lookup tb_Owner stays empty.
            if (true == GoodsItemOperate.GetEmployeeNameByID(stGoodsItemInfo.sOwnerID, ref sName))
            {
                this.tb_Owner.Code           = stGoodsItemInfo.sOwnerID;
                this.tb_Owner.Text           = sName;
            }
            this.tb_RecordTime.Text          = stGoodsItemInfo.sRecordTime;  

            return;
        }

        private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
        {
            string                sGoodsID         = string.Empty; // 款式ID
            bool                  bResult          = false;        // 处理结果
            st_GoodsItemInfo      stGoodsItemInfo  = new st_GoodsItemInfo();

            stGoodsItemInfo.sID               = this.tb_ID.Value;
            stGoodsItemInfo.sGoodsID          = this.tb_GoodsID.Value;
            // Code, not Text, is saved for both help boxes.
            stGoodsItemInfo.sOriginalID       = this.tb_OriginalID.Code;
            stGoodsItemInfo.sMaterialID       = this.tb_MaterialID.Code;
            stGoodsItemInfo.sWidth             = this.tb_Width.Value;
            stGoodsItemInfo.sLength            = this.tb_Length.Value;
            stGoodsItemInfo.sSpecUnit         = this.ddl_SpecUnit.Value;
            stGoodsItemInfo.sNum               = this.tb_Num.Value;
            // An empty waste rate is saved as "100"; any other text is passed through unchecked.
            if (string.Empty == this.tb_WasteRate.Value)
                stGoodsItemInfo.sWasteRate    = "100";
            else
                stGoodsItemInfo.sWasteRate    = this.tb_WasteRate.Value;
            stGoodsItemInfo.sMemo             = this.tb_Memo.Value;
            stGoodsItemInfo.sOwnerID          = this.tb_Owner.Code;
            stGoodsItemInfo.sRecordTime       = this.tb_RecordTime.Value;

            // OpenType decides inside SaveGoodsItemInfo how the line is stored; in add mode the ID
            // is the one GetMaxID filled.
            bResult = GoodsItemOperate.SaveGoodsItemInfo(stGoodsItemInfo, this.OpenType);
            if (false == bResult)
            {
                this.MessageBox(GoodsItemOperate.LastError);
                return;
            }
           
            // A checkbox value of "0" leaves the page; any other value stays for another add.
            if ("0" == this.cb_Continue.Value)
            {
                // The back page is told to open in add mode and to reuse the current filter.
                this.SetParam("asOpenType","add");
                this.SetParam("asSql",this.SQLFilter);
                // 增加一个参数不然款式id找不到了
                this.SetParam("asGoodsID", this.GetParam("asGoodsID"));
                // Despite its name, sGoodsID holds the back-page name read from "asBackPage" here.
                sGoodsID = this.GetParam("asBackPage");
                this.Transfer(sGoodsID);
            }
            else
            {
                // The goods ID is taken from tb_GoodsID, which holds the value just saved, and a
                // new ID is fetched for the next line.
                this.SetAddUI(this.tb_GoodsID.Text);
            }
        }

        private void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
        {
            // Re-stores "asGoodsID" so that whichever page the Back button leads to can still find
            // the goods ID.
            this.SetParam("asGoodsID",this.GetParam("asGoodsID"));
        }
    }
}
