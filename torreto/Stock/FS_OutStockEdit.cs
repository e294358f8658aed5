/*
 * Handles adding, editing and viewing a single out-stock record. Every request builds a fresh
 * COutStockOperate in Page_Load, and all handlers use it for their database lookups and saves. On
 * the first request, InitPage fills the unit combo box and then either prepares a blank record
 * with a new ID or loads the record named by asID. The OK handler copies the form into
 * st_OutStockInfo and checks that the units are related before saving. The Back handler runs
 * CheckInOutStock for edited records, which releases the CheckOutOutStock that the list page's
 * Edit button performs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web;
using torreto.IxveTia.Web.UI;
using torreto.IxveTia.Web.UI.WebControl;

using torreto.MMSBase;
using torreto.Stock;

namespace torreto.Stock
{
	/// <summary>
	/// FS_OutStockEdit 的摘要说明。
	/// </summary>
	public class FS_OutStockEdit : TORRETOEditPage 
	{
		protected TORRETOLabelTitle TORRETOLabelTitle1;
		protected TORRETOButtonOk TORRETOButtonOk1;
		protected TORRETOButtonBack TORRETOButtonBack1;
		protected TORRETOLabel lb_ID;
		protected TORRETOTextBox tb_ID;
		protected TORRETOLabel lb_OMID;
		protected TORRETOLabel lb_Memo;
		protected TORRETOTextBoxMultiLine tb_Memo;
		protected TORRETOLabel lb_Owner;
		protected TORRETOTextBox tb_Owner;
		protected TORRETOLabel lb_RecordTime;
		protected TORRETOTextBox tb_RecordTime;
		protected TORRETOCheckBox cb_Continue;
		protected TORRETOTextBoxHelp tb_OMID;
		protected TORRETOLabel lb_OutNum;
		protected TORRETOLabel lb_OutDate;
		protected TORRETOLabel lb_OutEmployeeID;
		protected TORRETOTextBoxHelp tb_OutEmployeeID;
		protected TORRETOTextBox tb_OutDate;
		protected TORRETOTextBox tb_OutNum;
		protected TORRETOLabel lb_NowNum;
		protected TORRETOTextBox tb_NowNum;
		protected HtmlInputButton bt_getnowstocknum;
		protected TORRETOLabel lb_OutNumUnit;
		protected TORRETOLabel lb_NowNumUnit;
		protected TORRETOComboBox ddl_OutNumUnit;
		protected TORRETOTextBox tb_NowNumUnit;

		/// <summary>
		/// Built again on every request in Page_Load; the click handlers run after Load and depend
		/// on it being set.
		/// </summary>
		COutStockOperate OutStockOperate;

		#region constructure
		#endregion
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			OutStockOperate = new COutStockOperate(this.ConnectString, this.ConnectType, this.DbmsType);

			// Runs only on the first request, so InitPage does not overwrite values the user has
			// posted back.
			if(!IsPostBack)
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
			this.bt_getnowstocknum.ServerClick += new System.EventHandler(this.bt_getnowstocknum_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void InitPage()
		{
			string sSql = string.Empty;
			string sID = string.Empty;

			//初始化原材料计量单位下拉框
			sSql = "select szID, szName from tblUnit where szUnitType <> '1' and szBaseUnit not in (select szID from tblUnit where szUnitType = '1')";
			// Fills the unit list with units whose szUnitType is not '1' and whose base unit is
			// not a type-'1' unit; this must run before the switch so SetEditUI can select the
			// saved unit in ddl_OutNumUnit.
			OutStockOperate.SetTableDataToComboBox("", "szID", "szName", "", sSql, ddl_OutNumUnit);

			// Any OpenType other than edit or view, including an empty or unknown one, is treated
			// as add.
			switch(this.OpenType.ToLower())
			{
				case "add":
					SetAddUI();
					break;
				case "edit":
				case "view":
					// asID is set by the list page's Edit and View buttons before they transfer
					// here.
					sID = this.GetParam("asID");
					SetEditUI(sID);
					break;
				default:
					SetAddUI();
					break;
			}
		}

		/// <summary>
		/// Also called after a successful save when the user keeps entering records, so every field
		/// is reset here, not just the ID.
		/// </summary>
		public void SetAddUI()
		{
			string sID = string.Empty;

			// If no next ID can be produced, the error is shown and tb_ID is switched to OnlyAdd
			// input with focus, so the user can type the ID.
			if(OutStockOperate.GetMaxID(ref sID))
			{
				this.tb_ID.Text = sID;
				this.tb_OutNum.SetFocus();
			}
			else
			{
				this.MessageBox(OutStockOperate.LastError);
				this.tb_ID.InputType = enumInputType.OnlyAdd;
				this.tb_ID.SetFocus();
			}

			tb_OMID.Code = string.Empty;
			tb_OMID.Text = string.Empty;
			tb_OutNum.Text = string.Empty;
			tb_OutEmployeeID.Code = string.Empty;
			tb_OutEmployeeID.Text = string.Empty;
			tb_OutDate.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
			tb_Memo.Text = string.Empty;
			tb_Owner.Code = TORRETOAppInfo.EmployeeID;
			tb_Owner.Text = TORRETOAppInfo.EmployeeName;
			tb_RecordTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}

		/// <summary>
		/// Fields are filled only when the record is found; on failure the error is shown and the
		/// fields keep their current values.
		/// </summary>
		public void SetEditUI(string sID)
		{
			string sEmployeeName = string.Empty;
			st_OutStockInfo stOutStockInfo = new st_OutStockInfo();
		
			//获取单据信息
			if(OutStockOperate.GetOutStockInfoByID(sID, ref stOutStockInfo))
			{
				this.tb_ID.Text = stOutStockInfo.sID;
				tb_OMID.Code = stOutStockInfo.sOMID;
				tb_OMID.Text = stOutStockInfo.sOMName;
				tb_OutNum.Text = stOutStockInfo.sOutNum;
				ddl_OutNumUnit.Value = stOutStockInfo.sOutNumUnit;
				// sEmployeeName is reused for both lookups; a failed lookup leaves that employee
				// field as it was.
				if(OutStockOperate.GetEmployeeNameByID(stOutStockInfo.sOutEmployeeID, ref sEmployeeName))
				{
					tb_OutEmployeeID.Code = stOutStockInfo.sOutEmployeeID;
					tb_OutEmployeeID.Text = sEmployeeName;
				}
				tb_OutDate.Text = stOutStockInfo.sOutDate;
				tb_Memo.Text = stOutStockInfo.sMemo;
				if(OutStockOperate.GetEmployeeNameByID(stOutStockInfo.sOwnerID, ref sEmployeeName))
				{
					tb_Owner.Code = stOutStockInfo.sOwnerID;
					tb_Owner.Text = sEmployeeName;
				}
				tb_RecordTime.Text = stOutStockInfo.sRecordTime;
			}
			else
			{
				this.MessageBox(OutStockOperate.LastError);
			}
		}

		/// <summary>
		/// The checks run in a fixed order, and any failure shows a message and returns before
		/// SaveOutStockInfo. Nothing is written unless all three unit lookups succeed and the units
		/// are related.
		/// </summary>
		private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
		{
			string sURL = string.Empty;
			string sSpecUnit = string.Empty;
			string sOutNumStockUnit = string.Empty;
			bool bRet = false;

			st_OutStockInfo stOutStockInfo = new st_OutStockInfo();

			DataTable dtOutNum = null;
			DataTable dtSpecUnit = null;
			DataTable dtOutNumStockUnit = null;

			stOutStockInfo.sID					= this.tb_ID.Value;
			stOutStockInfo.sOMID				= this.tb_OMID.Code;
			stOutStockInfo.sOMName				= this.tb_OMID.Value;
			stOutStockInfo.sOutNum				= this.tb_OutNum.Value;
			stOutStockInfo.sOutNumUnit			= this.ddl_OutNumUnit.Value;
			stOutStockInfo.sOutEmployeeID		= this.tb_OutEmployeeID.Code;
			stOutStockInfo.sOutDate				= this.tb_OutDate.Value;
			stOutStockInfo.sMemo				= this.tb_Memo.Value;
			stOutStockInfo.sOwnerID				= this.tb_Owner.Code;
			stOutStockInfo.sRecordTime			= this.tb_RecordTime.Value;

			//获取原材料规格计量单位
			bRet = OutStockOperate.GetOMSpecUnit(stOutStockInfo.sOMID, ref sSpecUnit);
			// The spec unit and stock unit are looked up by tb_OMID.Code, so an empty material
			// code stops the save here if the lookup fails.
			if(!bRet)
			{
				MessageBox(OutStockOperate.LastError);
				return;
			}

			//获取原材料物流单位
			bRet = OutStockOperate.GetOMStockUnit(stOutStockInfo.sOMID, ref sOutNumStockUnit);
			if(!bRet)
			{
				MessageBox(OutStockOperate.LastError);
				return;
			}

			//获取数量单位和标准单位的所有关联
			bRet = OutStockOperate.GetUnitRelationByID(stOutStockInfo.sOutNumUnit, ref dtOutNum);
			if(!bRet)
			{
				MessageBox(OutStockOperate.LastError);
				return;
			}

			//获取规格单位和标准单位的所有关联
			bRet = OutStockOperate.GetUnitRelationByID(sSpecUnit, ref dtSpecUnit);
			if(!bRet)
			{
				MessageBox(OutStockOperate.LastError);
				return;
			}

			// Loads the relations of the material's stock unit as well, so IsUnitHaveRelation can
			// compare all three tables.
			bRet = OutStockOperate.GetUnitRelationByID(sOutNumStockUnit, ref dtOutNumStockUnit);
			if(!bRet)
			{
				MessageBox(OutStockOperate.LastError);
				return;
			}

			//判断出库数量单位、规格单位和标准单位是否有关联可循
			bRet = OutStockOperate.IsUnitHaveRelation(dtOutNum, dtSpecUnit, dtOutNumStockUnit);
			if(!bRet)
			{
				MessageBox("出库数量单位、原材料规格单位和标准单位必须要有关联");
				return;
			}

			//根据单据信息保存单据信息
			bRet = OutStockOperate.SaveOutStockInfo(stOutStockInfo, this.OpenType);

			// OpenType is passed to the save along with the record.
			if(!bRet)
			{
				MessageBox(OutStockOperate.LastError);
			}
			else
			{
				// When cb_Continue's value is "0", the current SQLFilter is passed back as asSql
				// and the page transfers to asBackPage; otherwise the form is reset for another
				// new record.
				if("0" == this.cb_Continue.Value)
				{
					this.SetParam("asSql", this.SQLFilter);
					sURL = this.GetParam("asBackPage");

					this.Transfer(sURL);
				}
				else
				{
					SetAddUI();
				}
			}
		}

		/// <summary>
		/// Only edit mode checked the record out in the list page, so only edit mode checks it back
		/// in here.
		/// </summary>
		private void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
		{

			if("edit" == this.OpenType.ToLower())
			{
				//若取消 则变更相关表的状态
				//缓存状态 -> 未缓存状态
				OutStockOperate.CheckInOutStock(this.tb_ID.Text);

			}

		}

		/// <summary>
		/// Each lookup is independent and fails silently. A failure leaves tb_NowNum or
		/// tb_NowNumUnit unchanged, and the unit name is fetched only after the stock unit ID is
		/// found.
		/// </summary>
		private void bt_getnowstocknum_ServerClick(object sender, System.EventArgs e)
		{
			bool bRet = false;
			string sID = string.Empty;
			string sNowStockNum = string.Empty;
			string sNowStockUnitID = string.Empty;
			string sNowStockUnitName = string.Empty;

			sID = this.tb_OMID.Code;

			//获取现有库存量
			bRet = OutStockOperate.GetNowStockNumByID(sID, ref sNowStockNum);
			if(bRet)
			{
				this.tb_NowNum.Text = sNowStockNum;
			}

			//获取原材料物流单位
			bRet = OutStockOperate.GetOMStockUnit(sID, ref sNowStockUnitID);
			if(bRet)
			{
				//获取单位名称
				bRet = OutStockOperate.GetUnitNameByID(sNowStockUnitID, ref sNowStockUnitName);
				if(bRet)
				{
					this.tb_NowNumUnit.Text = sNowStockUnitName;
				}
			}

			//初始化出库数量
			this.tb_OutNum.Text = string.Empty;
			// The out quantity is cleared whatever the lookups return, so it is entered against
			// the freshly shown stock figure.
			this.tb_OutNum.SetFocus();
		}
	}
}
