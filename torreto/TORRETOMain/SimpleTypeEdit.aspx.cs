/*
 * Adds, edits or shows one simple type record. Page_Load creates the CSimpleTypeOperate object on
 * each request, and on the first request only, InitPage fills the module list and picks the add or
 * load path from OpenType. The OK button packs the control values into an st_SimpleTypeInfo, saves
 * it with the current OpenType, then either returns to SimpleTypeList.aspx or clears the form for
 * another entry. Back checks the record in again when editing, which pairs with the check-out
 * SimpleTypeList performs before transferring here.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using torreto.IxveTia;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.TORRETOMain
{
	/// <summary>
	///		SimpleTypeEdit 的摘要说明。
	/// </summary>
	public class SimpleTypeEdit :TORRETOEditPage
	{
        // 自定义操作类
        private CSimpleTypeOperate SimpleTypeOperate;

        // 控件变量定义
        protected TORRETOLabel lb_TypeID;
        protected TORRETOTextBox tb_TypeID;
        protected TORRETOLabel lb_Name;
        protected TORRETOLabel lb_Module;
        protected TORRETOComboBox ddl_Module;
        protected TORRETOLabel lb_Memo;
        protected TORRETOButtonOk TORRETOButtonOk1;
        protected TORRETOButtonBack TORRETOButtonBack1;
        protected TORRETOLabelTitle TORRETOLabelTitle1;
        /// <summary>
        /// Owner box: Code holds the employee ID that gets saved, and Text holds the name shown.
        /// </summary>
        protected TORRETOTextBox tb_Owner;
        protected TORRETOLabel lb_Owner;
        protected TORRETOTextBox tb_RecordTime;
        protected TORRETOLabel lb_RecordTime;
        protected TORRETOCheckBox cb_Continue;
        protected TORRETOTextBox tb_Name;
        protected TORRETOTextBoxMultiLine tb_Memo;
		
        /// <summary>
        /// 页面初始化
        /// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            // 初始化数据操作类
            SimpleTypeOperate = new CSimpleTypeOperate (ConnectString, ConnectType, DbmsType);

            // 首次加载时初始化页面
            if(!IsPostBack)
            {
                InitPage();
            }
		}

		#region Web Form 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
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
			this.WindowTitle="简单数据类型维护";
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        #region "页面显示操作函数"

        /// <summary>
        /// 页面初始化函数
        /// </summary>
        private void InitPage()
        {
            string szSimpleTypeID = string.Empty;
            
            // 模块分类转换
            SimpleTypeOperate.SetSimpleDataToComboBox("module",  ddl_Module);
            
            // Compared in lower case, so "Edit" and "EDIT" both load the record. Any mode other
            // than edit or view shows the blank add form.
            switch(this.OpenType.ToLower())
            {
                case  "add":
                     this.SetAddUI();
                    break;
                case  "edit":
                case  "view":
                     szSimpleTypeID = this.GetParam("asID");
                     this.SetEditUI(szSimpleTypeID);
                    break;
                default:
                     this.SetAddUI();
                    break;
            }
        }

        /// <summary>
        /// 简单数据类型新增界面显示
        /// </summary>
        public void SetAddUI()
        {
            tb_TypeID.Text = String.Empty;
            tb_Name.Text = String.Empty;

            ddl_Module.Value = String.Empty;
            tb_Memo.Text = String.Empty;
            
            // New records default to the current employee as owner.
            tb_Owner.Code = TORRETOAppInfo.EmployeeID;
            tb_Owner.Text = TORRETOAppInfo.EmployeeName;
            
            // Stamped with the current server time in 24-hour form, 19 characters long.
            tb_RecordTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 简单数据类型修改或查看界面显示
        /// </summary>
        public void SetEditUI(string sSimpleTypeID)
        {
            string szEmployeeName = string.Empty;
            st_SimpleTypeInfo stSimpleTypeInfo = new st_SimpleTypeInfo ();

            // 取简单数据类型信息
            if(true == SimpleTypeOperate.GetSimpleTypeInfoByID (sSimpleTypeID, ref stSimpleTypeInfo))
            {
                tb_TypeID.Text = stSimpleTypeInfo.sTypeID;
                tb_Name.Text = stSimpleTypeInfo.sName;

                ddl_Module.Value = stSimpleTypeInfo.sModule;

                tb_Memo.Text = stSimpleTypeInfo.sMemo;

                // 取员工姓名
                if ("系统" == stSimpleTypeInfo.sOwnerID)
                {
                    tb_Owner.Code = "系统";
                    tb_Owner.Text = "系统";
                }
                else if (true == SimpleTypeOperate.GetEmployeeNameByID(stSimpleTypeInfo.sOwnerID, ref szEmployeeName))
                {
                    tb_Owner.Code = stSimpleTypeInfo.sOwnerID;
                    tb_Owner.Text = szEmployeeName;
                }

                tb_RecordTime.Text = stSimpleTypeInfo.sRecordTime;

                // ID为主键，不允许修改
                tb_TypeID.Enabled = false;
            }
            else
            {
                // On failure the fields stay as they were, which is blank on a first load.
                this.MessageBox(SimpleTypeOperate.LastError);
            }
        }
        #endregion

        #region "相关事件处理"

        /// <summary>
        /// 单击“确认”按钮事件处理函数
        /// </summary>
        private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
        {
            bool bSuccess = false;
            
            st_SimpleTypeInfo stSimpleTypeInfo = new st_SimpleTypeInfo ();
            
            stSimpleTypeInfo.sTypeID = tb_TypeID.Value;
            stSimpleTypeInfo.sName = tb_Name.Value;

            stSimpleTypeInfo.sModule = ddl_Module.Value;

            // Records saved here always get flag "0". SimpleTypeList shows that as 否, so its
            // delete guard lets them be deleted.
            stSimpleTypeInfo.sDefaultFlag = "0";
            stSimpleTypeInfo.sMemo = tb_Memo.Value;
 
            stSimpleTypeInfo.sOwnerID = tb_Owner.Code;

            stSimpleTypeInfo.sRecordTime = tb_RecordTime.Value;

            // 保存数据
            bSuccess = SimpleTypeOperate.SetSimpleTypeInfo(stSimpleTypeInfo, this.OpenType);
            // After a failed save the form stays filled, and the page neither leaves nor resets.
            if (false == bSuccess)
            {
                this.MessageBox(SimpleTypeOperate.LastError);
                return;
            }

            // 继续录入或返回简单数据类型列表
            if ("0" == cb_Continue.Value)
            {
                this.SetParam("asSql", this.SQLFilter);
                this.Transfer("SimpleTypeList.aspx");
            }
            else
            {
                SetAddUI();
            }
        }
        
        /// <summary>
        /// 单击“返回”按钮事件处理函数
        /// </summary>
        public void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
        {
            // 编辑时，需要进行数据一致性维护
            if("edit" == this.OpenType.ToLower())
            {
                // Only the list's Edit button checks a record out, so view and add have nothing to
                // check in. The ID is read from the TypeID box, which is disabled after loading.
                SimpleTypeOperate.CheckInSimpleType(tb_TypeID.Text);
            }
        }
        #endregion
    }
}
