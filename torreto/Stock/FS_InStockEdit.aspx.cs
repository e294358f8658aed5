/*
 * Drives the add, edit and view form for one stock-in record. Page_Load creates a CInStockOperate
 * on every request. On the first request only, InitPage fills the position combo and two unit
 * combos, then uses OpenType to pick the add state (fresh ID, cleared fields) or the edit/view
 * state (fields loaded by the asID parameter). The OK click copies the form into an st_InStockInfo
 * and checks the price unit. It then loads a unit-relation table for the quantity unit, the price
 * unit and the material's base unit, and saves only if IsUnitHaveRelation accepts all three. Back
 * in edit mode hands the record back through CheckInInStock.
 */
using System;
using torreto.IxveTia;
using torreto.IxveTia.Data;

namespace torreto.Stock
{
	public class FS_InStockEdit : torreto.IxveTia.Web.UI.TORRETOEditPage
	{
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
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBox cb_Continue;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_OMID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PositionID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_InNum;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_InNum;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_PositionID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_InPrice;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_InPrice;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_InEmployeeID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_InDate;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_InEmployeeID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_InDate;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_OMID;
		
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ManufacturerName;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ManufacturerName;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_QADate;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_QADate;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_QAID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_QAID;
  		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_InNumUnit;
 		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_InPriceUnit;		
 		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_InNumUnit;
 		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_InPriceUnit;
		
		/// <summary>
		/// Built anew in every Page_Load. Each call returns a bool, and on false the handlers show
		/// its LastError.
		/// </summary>
		private CInStockOperate InStockOperate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Created outside the IsPostBack test because the button handlers run on postbacks and
			// use it too.
			InStockOperate = new CInStockOperate(ConnectString, ConnectType, DbmsType);
			
			// InitPage runs only on the first request, because its SetAddUI call issues a new ID
			// and clears the fields, which would wipe what the user typed before a postback.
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
		
		private void InitPage()
		{
			string sID = string.Empty;
			string strSQL = string.Empty;
			
			// 初始化放置位置下拉
			InStockOperate.SetSimpleDataToComboBox("StockPosition", this.ddl_PositionID);
			
			// 初始化数量的单位下拉
			strSQL = "select szID, szName from " + "tblUnit" 
				+ " where " + "szUnitType" + " <> '1'" + " and " + "szBaseUnit" + " not in (" 
				+ "select szID from " + "tblUnit" + " where " + "szUnitType" + " = '1'" + ")";
			// Quantity units are rows whose szUnitType is not '1' and whose base unit is not a
			// type-'1' unit. The price query below takes the opposite condition, so apart from
			// rows with NULL in the compared columns, each unit lands in exactly one combo.
			InStockOperate.SetTableDataToComboBox("", "szID", "szName", "", strSQL, this.ddl_InNumUnit);
			
			// 初始化配置的单位下拉
			strSQL = "select szID, szName from " + "tblUnit" 
				+ " where " + "szUnitType" + " = '1'" + " or " + "szBaseUnit" + " in (" 
				+ "select szID from " + "tblUnit" + " where " + "szUnitType" + " = '1'" + ")";
			InStockOperate.SetTableDataToComboBox("", "szID", "szName", "", strSQL, this.ddl_InPriceUnit);

			// Lowercasing lets "Edit" or "VIEW" match. Any other value, including an empty one,
			// falls through to the add state.
			switch (this.OpenType.ToLower())	{
				case "add":
					SetAddUI();
					break;
				case "edit":
				case "view":
					// 获得要查看的或修改的入库单信息
					sID = GetParam("asID");
					SetEditUI(sID);
					break;
				default:
					SetAddUI();
					break;
			}
		}
		
		/// <summary>
		/// 设计用于“添加记录”操作时的用户界面状态
		/// </summary>
		public void SetAddUI()
		{
			// GetMaxID fills this through ref. If it fails, the ID box is made non-input and the
			// fields below are still cleared.
			string sID = string.Empty;
			
			// 获得新生成的入库单记录ID号，失败时设置为只读
			if (this.InStockOperate.GetMaxID(ref sID))
			{
				this.tb_ID.Text = sID;
				this.tb_InNum.SetFocus();
			}
			else
			{
				MessageBox(this.InStockOperate.LastError);
				this.tb_ID.InputType = torreto.IxveTia.Data.enumInputType.NotInput;
				this.tb_ID.SetFocus();
			}
			
			// 清除其他项
			this.tb_OMID.Code = string.Empty;
			this.tb_OMID.Text = string.Empty;
			this.ddl_PositionID.Value = string.Empty;
			this.tb_InNum.Text = string.Empty;
			this.tb_InPrice.Text = string.Empty;
			this.tb_ManufacturerName.Text = string.Empty;
			this.tb_InEmployeeID.Code = string.Empty;
			this.tb_InEmployeeID.Text = string.Empty;
			// Both dates default to today as "yyyy-MM-dd". The record time below adds "HH:mm:ss".
			this.tb_InDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
			this.tb_QADate.Text = DateTime.Now.ToString("yyyy-MM-dd");
			this.tb_QAID.Code = string.Empty;
			this.tb_QAID.Text = string.Empty;
			this.tb_Memo.Text = string.Empty;
			
			// 当前操作员为该记录的责任人
			this.tb_Owner.Code = TORRETOAppInfo.EmployeeID;
			this.tb_Owner.Text = TORRETOAppInfo.EmployeeName;
			this.tb_RecordTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}
		
		/// <summary>
		/// 设计用于“修改记录”或“查看记录”操作时的用户界面状态
		/// </summary>
		public void SetEditUI(string sID)
		{
			string sEmployeeName = string.Empty;
			// GetInStockInfoByID fills this through ref. If it returns false, only the error is
			// shown and the fields keep their earlier content.
			st_InStockInfo stInfo = new st_InStockInfo();
			
			// 获得指定入库单记录信息，并加载到当前页面
			if (this.InStockOperate.GetInStockInfoByID(sID, ref stInfo))
			{ 
				// 填写基本信息
				this.tb_ID.Text = stInfo.sID;
				this.tb_OMID.Code = stInfo.sOMID;
				this.tb_OMID.Text = stInfo.sOMName;
				this.ddl_PositionID.Value = stInfo.sPositionID;
				this.tb_InNum.Text = stInfo.sInNum;
				this.ddl_InNumUnit.Value = stInfo.sInNumUnit;
				this.tb_InPrice.Text = stInfo.sInPrice;
				this.ddl_InPriceUnit.Value = stInfo.sInPriceUnit;
				this.tb_ManufacturerName.Text = stInfo.sManufacturerName;
				// sEmployeeName is shared by all three name lookups. A box is filled only when its
				// lookup succeeds, so after a failed lookup its Code stays whatever it was before,
				// which is empty on a first load.
				if (this.InStockOperate.GetEmployeeNameByID(stInfo.sInEmployeeID, ref sEmployeeName))
				{
					this.tb_InEmployeeID.Code = stInfo.sInEmployeeID;
					this.tb_InEmployeeID.Text = sEmployeeName;
				}
				this.tb_InDate.Text = stInfo.sInDate;
				this.tb_QADate.Text = stInfo.sQADate;
				if (this.InStockOperate.GetEmployeeNameByID(stInfo.sQAID, ref sEmployeeName))
				{
					this.tb_QAID.Code = stInfo.sQAID;
					this.tb_QAID.Text = sEmployeeName;
				}
				
				this.tb_Memo.Text = stInfo.sMemo;
				
				// 记录责任人信息
				if (this.InStockOperate.GetEmployeeNameByID(stInfo.sOwnerID, ref sEmployeeName))
				{
					this.tb_Owner.Code = stInfo.sOwnerID;
					this.tb_Owner.Text = sEmployeeName;
				}
				
				this.tb_RecordTime.Text = stInfo.sRecordTime;
			}
			else
			{
				MessageBox(this.InStockOperate.LastError);
			}
		}

		
		/// <summary>
		/// Checks run in this order, and each failure shows a message and returns before anything
		/// is saved: price unit present, price-unit relation, quantity-unit relation, material base
		/// unit, base-unit relation, combined relation, save.
		/// </summary>
		private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
		{
			string strBackPage = string.Empty;
			string strBaseUnitID = string.Empty;		// 物料基本单位
			bool bHaveRelation = false;
			
			st_InStockInfo stInfo = new st_InStockInfo();
			
			System.Data.DataTable tbUnit1 = null;		// 库存数量单位信息
			System.Data.DataTable tbUnit2 = null;		// 物料库存单位（基础单位）信息
			System.Data.DataTable tbUnit3 = null;		// 配置价格单位信息
			
			// 将界面上填写的库存入库单信息取出
			stInfo.sID = this.tb_ID.Value;
			stInfo.sOMID = this.tb_OMID.Code;
			stInfo.sOMName = this.tb_OMID.Value;
  			stInfo.sPositionID = this.ddl_PositionID.Value;
			stInfo.sInNum = this.tb_InNum.Value;
			stInfo.sInNumUnit = this.ddl_InNumUnit.Value;
			stInfo.sInPrice = this.tb_InPrice.Value;
			stInfo.sInPriceUnit = this.ddl_InPriceUnit.Value;
			stInfo.sInEmployeeID = this.tb_InEmployeeID.Code;
			stInfo.sManufacturerName = this.tb_ManufacturerName.Value;
			stInfo.sInDate = this.tb_InDate.Value;
			stInfo.sQADate = this.tb_QADate.Value;
			stInfo.sQAID = this.tb_QAID.Code;
			stInfo.sMemo = this.tb_Memo.Value;
			stInfo.sOwnerID = this.tb_Owner.Code;
			stInfo.sRecordTime = this.tb_RecordTime.Value;
			
			// 输入了价格则必须输入价格单位
			if ("" != stInfo.sInPrice && "" == stInfo.sInPriceUnit)
			{
				MessageBox("输入了价格则必须输入价格的单位");
				return;
			}
			
			// 检验入库单上输入的库存数量单位和配置价格单位与物料的基本单位有没有关联
			if ("" != stInfo.sInPrice && "" != stInfo.sInPriceUnit)
			{
				// The price unit is looked up only when both price and unit are filled. The
				// quantity unit below is always looked up, even when empty.
				bHaveRelation = this.InStockOperate.GetUnitRelationByID(stInfo.sInPriceUnit, ref tbUnit3);
				if (!bHaveRelation)
				{
					MessageBox(this.InStockOperate.LastError);
					return;
				}
			}
			bHaveRelation = this.InStockOperate.GetUnitRelationByID(stInfo.sInNumUnit, ref tbUnit1);
			if (!bHaveRelation)
			{
				MessageBox(this.InStockOperate.LastError);
				return;
			}
			// GetOMSpecUnit turns the material ID into its base unit ID, which then gets its own
			// relation table.
			bHaveRelation = this.InStockOperate.GetOMSpecUnit(stInfo.sOMID, ref strBaseUnitID);
			if (!bHaveRelation)
			{
				MessageBox(this.InStockOperate.LastError);
				return;
			}
			bHaveRelation = this.InStockOperate.GetUnitRelationByID(strBaseUnitID, ref tbUnit2);
			if (!bHaveRelation)
			{
				MessageBox(this.InStockOperate.LastError);
				return;
			}
			// 确定库存数量单位(必须要有) 和 价格单位（可以为空）与物料的基本库存单位之间有关联
			bHaveRelation = this.InStockOperate.IsUnitHaveRelation(tbUnit1, tbUnit2, tbUnit3);
			if (!bHaveRelation)
			{
				MessageBox("数量单位、价格单位和原材料的规格单位之间必须要有关联");
				return;
			}
			
			// 保存库存入库单信息
			bHaveRelation = this.InStockOperate.SaveInStockInfo(stInfo, this.OpenType);
			if (!bHaveRelation)
			{
				MessageBox(this.InStockOperate.LastError);
				return;
			}
			else
			{
				// 当“继续添加”标志为缺省时
				if ("0" == this.cb_Continue.Value)
				{
					// 设置返回列表对象查询条件
					SetParam("asSql", this.SQLFilter);
					
					// 跳转回入库单列表页面
					strBackPage = GetParam("asBackPage");
					Transfer(strBackPage);
				}
				else
				{
					SetAddUI();
				}

			}
		}
		
		private void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
		{
			// 释放修改的入库单的 RecordLock表中的 当前用户加锁 的记录
			if ("edit" == this.OpenType.ToLower())
			{					
				// The ID comes from the displayed tb_ID.Text. This pairs with the CheckOutInStock
				// call made by the list page's Edit button.
				this.InStockOperate.CheckInInStock(this.tb_ID.Text);
			}
		}

	}
}
