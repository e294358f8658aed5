/*
 * Edits a single goods record: ID, name, picture, memo, owner and record time. The mode comes from
 * OpenType: add, edit, copy or view. On the first request InitPage picks the mode and fills the
 * controls either with defaults (the current employee and the current time) or with a record
 * fetched through CGoodsOperate by the "asID" parameter. On postback, the OK handler packs the
 * posted values into st_GoodsInfo and hands them, along with the file input, to SaveGoodsInfo. It
 * then either transfers to the page named by "asBackPage" or clears the form for another entry.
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

    public class FG_GoodsEdit : TORRETOEditPage
    {
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1; 
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonOk TORRETOButtonOk1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonBack TORRETOButtonBack1;

        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ID; 
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ID;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Name; 
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Name;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Memo; 
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxMultiLine tb_Memo;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Owner; 
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Owner;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_RecordTime; 
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_RecordTime;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBox cb_Continue;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Picture;
        protected System.Web.UI.HtmlControls.HtmlInputFile objPicture;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PicturePreView;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOImage img_PicturePreView;

        // Global Member
        private CGoodsOperate GoodsOperate = null;
         
        // Event
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Built on every request, postbacks included, because the OK and Back handlers run on
            // postback and do all their database work through this field.
            GoodsOperate = new CGoodsOperate(this.ConnectString, this.ConnectType, this.DbmsType);

            // Controls are filled only on the first request, so on postback the values the user
            // typed reach the OK handler unchanged.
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
            string sID       = string.Empty; // 记录ID

            // 设置图片路径初始值
            this.img_PicturePreView.ImageUrl = "~/Data/Picture/default.bmp";
            
            // Lower-casing lets "Edit" and "edit" match; any value outside the four cases falls
            // through to an empty add form.
            switch(this.OpenType.ToLower())
            {
                case "add":
                    this.SetAddUI();
                    break;
                case "edit":
                    sID = this.GetParam("asID");
                    this.SetEditUI(sID);
                    break;
                case "copy":
                    sID = this.GetParam("asID");
                    this.SetCopyUI(sID);
                    break;
                case "view":
                    sID = this.GetParam("asID");
                    this.SetEditUI(sID);
                    // View reuses the edit filling and only disables the file input here; the text
                    // boxes are left as SetEditUI sets them.
                    this.objPicture.Disabled = true; 
                    break;
                default:
                    this.SetAddUI();
                    break;
            }
        }

        public void SetAddUI() 
        {
            this.tb_ID.Text          = string.Empty; 
            this.tb_Name.Text        = string.Empty; 
            this.tb_Memo.Text        = string.Empty; 
            // Code carries the employee ID that the OK handler saves, while Text shows the name.
            this.tb_Owner.Code       = TORRETOAppInfo.EmployeeID;
            this.tb_Owner.Text       = TORRETOAppInfo.EmployeeName; 
            // Year-first, 24-hour format, so a quarter past two in the afternoon is written as
            // 14:15:00.
            this.tb_RecordTime.Text  = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); 
            
            this.tb_ID.SetFocus();

            return;
        }

        public void SetEditUI(string sID) 
        {
            string          sOwnerName   = string.Empty;
            
            st_GoodsInfo    stGoodsInfo  = new st_GoodsInfo();

            // On a failed lookup the error is shown and the controls keep the defaults InitPage
            // set, including the default picture.
            if (false == GoodsOperate.GetGoodsInfoByID(sID, ref stGoodsInfo))
            {
                this.MessageBox(GoodsOperate.LastError);
                return;
            }

            this.tb_ID.Text          = stGoodsInfo.sID;          
            this.tb_Name.Text        = stGoodsInfo.sName;        
            if (null != stGoodsInfo.sPictureUrl && string.Empty != stGoodsInfo.sPictureUrl)
            {
                this.img_PicturePreView.ImageUrl = stGoodsInfo.sPictureUrl; 
            }
            this.tb_Memo.Text        = stGoodsInfo.sMemo;        
            // If the owner name cannot be found, tb_Owner is left empty rather than showing a bare
            // ID.
            if (true == GoodsOperate.GetEmployeeNameByID(stGoodsInfo.sOwnerID, ref sOwnerName))
            {
                this.tb_Owner.Code = stGoodsInfo.sOwnerID;
                this.tb_Owner.Text = sOwnerName;
            }
            this.tb_RecordTime.Text  = stGoodsInfo.sRecordTime;  

            return;
        }

        /// <summary>
        /// Fills the form like SetEditUI, including the stored ID, but resets owner and record time
        /// to the current employee and now.
        /// </summary>
        public void SetCopyUI(string sID) 
        {
            st_GoodsInfo    stGoodsInfo  = new st_GoodsInfo();

            if (false == GoodsOperate.GetGoodsInfoByID(sID, ref stGoodsInfo))
            {
                this.MessageBox(GoodsOperate.LastError);
                return;
            }

            this.tb_ID.Text          = stGoodsInfo.sID;          
            this.tb_Name.Text        = stGoodsInfo.sName;        
            if (null != stGoodsInfo.sPictureUrl && string.Empty != stGoodsInfo.sPictureUrl)
            {
                this.img_PicturePreView.ImageUrl = stGoodsInfo.sPictureUrl; 
            }
            this.tb_Memo.Text        = stGoodsInfo.sMemo;        
            this.tb_Owner.Code       = TORRETOAppInfo.EmployeeID;
            this.tb_Owner.Text       = TORRETOAppInfo.EmployeeName; 
            this.tb_RecordTime.Text  = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); 

            return;
        }

        private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
        {
            string        sID              = string.Empty; // 记录ID
            string        sBackPage        = string.Empty; // 暂存返回页面
            bool          bResult          = false;        // 处理结果
            st_GoodsInfo  stGoodsInfo      = new st_GoodsInfo();

            // The ID the page was opened with is passed separately from the possibly edited tb_ID
            // value, together with OpenType, so SaveGoodsInfo receives both.
            sID = this.GetParam("asID");
            stGoodsInfo.sID                = this.tb_ID.Value;
            stGoodsInfo.sName              = this.tb_Name.Value;
            // HtmlInputFile.Value is the file name as the browser reports it; the control itself
            // is also passed to SaveGoodsInfo below.
            stGoodsInfo.sPictureUrl        = this.objPicture.Value;
            stGoodsInfo.sMemo              = this.tb_Memo.Value;
            stGoodsInfo.sOwnerID           = this.tb_Owner.Code;
            stGoodsInfo.sRecordTime        = this.tb_RecordTime.Value;

            bResult = GoodsOperate.SaveGoodsInfo(this, this.objPicture, stGoodsInfo, sID, this.OpenType);
            if (false == bResult)
            {
                this.MessageBox(GoodsOperate.LastError);
                return;
            }
           
            // A checkbox value of "0" returns to the calling page; any other value keeps the user
            // here with a fresh add form while OpenType stays as it was.
            if ("0" == this.cb_Continue.Value)
            {
                // The current filter is stored under "asSql" before leaving, so it travels with
                // the transfer.
                this.SetParam("asSql",this.SQLFilter);
                sBackPage = this.GetParam("asBackPage");
                this.Transfer(sBackPage);
            }
            else
            {
                this.SetAddUI();
            }
        }

        private void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
        {
            // Only edit mode checks the record in, using the ID shown in tb_ID; in other modes
            // this handler does nothing.
            if ("edit" == this.OpenType.ToLower())
            {
                GoodsOperate.CheckInGoods(this.tb_ID.Text);
            }
        }
    }
}
