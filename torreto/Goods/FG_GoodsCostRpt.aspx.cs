/*
 * Builds a read-only cost report for one goods item by adding rows to a server-side HTML table. On
 * each page load the page creates the cost data object, reads the item ID, and draws the report.
 * GetCostData fetches a header record and three detail tables in a fixed order and stops at the
 * first failure; DrawRpt then shows the operate object's LastError and closes the form instead of
 * drawing. Otherwise the report has four sections on a nine-column grid: eight formatted header
 * money figures, then material, assistant and machining lists. Each list ends with a total row
 * that sums its own line amounts. Names for codes, units and types are looked up row by row
 * through the same operate object.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto.IxveTia.Data;
using torreto.IxveTia.Web.UI.WebControl;
using torreto.MMSBase;

namespace torreto.Goods
{
	/// <summary>
	/// Summary description for FG_GoodsCostRpt.
	/// </summary>
	public class FG_GoodsCostRpt : torreto.IxveTia.Web.UI.TORRETOListPage
	{
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonPrint TORRETOButtonPrint1;
		//------------------------------------------------------------
		// declare, define, initialize class members
		//------------------------------------------------------------
		private CGoodsCostOperate GoodsCostOperate;
		//------------------------------------------------------------
		// controls declare
		//------------------------------------------------------------
		protected System.Web.UI.HtmlControls.HtmlTable tbl_CostRpt;
		//------------------------------------------------------------
		// variables declare
		//------------------------------------------------------------
		private string sGoodsID;

		/// <summary>
		/// Runs on every load with no postback check, so the table is rebuilt from the database
		/// each time; rows added in code to tbl_CostRpt are not restored by the page on their own.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// create DLL object
			GoodsCostOperate = new CGoodsCostOperate(ConnectString,ConnectType,DbmsType);
			// The operate object and sGoodsID must both be set before DrawRpt, because every fetch
			// and every per-row name lookup in DrawRpt and GetCostData goes through them; the ID
			// is read through GetParam under the key asGoodsID.
			sGoodsID = GetParam("asGoodsID");

			DrawRpt();
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event here; without this call the
		/// page would render an empty table.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		/// <summary>
		/// Get Goods Cost data
		/// </summary>
		private bool GetCostData(ref st_GoodsCostInfo stGoodsCost,ref DataTable dtGoodsItemCost,
								 ref DataTable dtAssistantCost,ref DataTable dtMachiningCost)
		{
			// Chains five calls that each return a bool and returns false at the first one that
			// fails, so later ref outputs keep whatever the caller passed in (null for the three
			// tables from DrawRpt).
			bool isRet=false;

			// The existence check runs first, so an item with no cost record fails before the
			// header or any detail table is read.
			isRet=GoodsCostOperate.IsHaveCost(sGoodsID);
			if(!isRet)
			{
				return false;
			}
			//Header		
			isRet=GoodsCostOperate.GetGoodsCostInfoByID(sGoodsID,ref stGoodsCost);
			if(!isRet)
			{
				return false;
			}
			//Goods Item Cost
			isRet=GoodsCostOperate.GetGoodsItemCostList(sGoodsID,ref dtGoodsItemCost);
			if(!isRet)
			{
				return false;
			}
			//Assistant Cost
			isRet=GoodsCostOperate.GetAssistantCostList(sGoodsID,ref dtAssistantCost);
			if(!isRet)
			{
				return false;
			}
			//Machining Cost
			isRet=GoodsCostOperate.GetMachiningCostList(sGoodsID,ref dtMachiningCost);
			if(!isRet)
			{
				return false;
			}
			// Reached only when all five calls succeeded, which is what lets DrawRpt read all
			// three tables without further checks.
			return true;
		}	

		/// <summary>
		/// Draw Report
		/// </summary>
		private void DrawRpt()
		{
			//variables declare
			int iRow;
			// dTotalCost is shared by the three detail sections and is set back to zero before
			// each loop, so each total row covers only its own section.
			int iCount=0;
			double dLineCost=0.0;
			double dTotalCost=0.0;
			bool isRet=false;
			string sFeild=string.Empty;
			string sName=string.Empty;
			string sTemp=string.Empty;
			// The tables stay null unless GetCostData fills them; the early return on failure
			// keeps the drawing code from reaching Rows.Count on a null table.
			DataTable dtGoodsItemCost=null;
			DataTable dtAssistantCost=null;
			DataTable dtMachiningCost=null;
			st_GoodsCostInfo stGoodsCost;
			HtmlTableRow rowRpt=null;
			HtmlTableCell celRpt=null;
			stGoodsCost=new st_GoodsCostInfo();

			//Get Cost Data			
			isRet=GetCostData(ref stGoodsCost,ref dtGoodsItemCost,ref dtAssistantCost,ref dtMachiningCost);
			if(!isRet)
			{
				// LastError comes from the operate object, so the message is whatever the failing
				// call left there; the return stops a partial report from being drawn after the
				// form is told to close.
				MessageBox(GoodsCostOperate.LastError);
				CloseWebForm();
				return;
			}			

			//Total Property
			stGoodsCost.sMarketCost	= TORRETODataConvert.MoneyToString(TORRETODataConvert.StringToDouble(stGoodsCost.sMarketCost),true);
			// Each header figure is parsed to a double and written back in place as money text, so
			// from here on the struct fields hold display strings, not raw values.
			stGoodsCost.sOutFactoryCost = TORRETODataConvert.MoneyToString(TORRETODataConvert.StringToDouble(stGoodsCost.sOutFactoryCost),true);
			stGoodsCost.sAllCost	= TORRETODataConvert.MoneyToString(TORRETODataConvert.StringToDouble(stGoodsCost.sAllCost),true);						
			stGoodsCost.sFactory	= TORRETODataConvert.MoneyToString(TORRETODataConvert.StringToDouble(stGoodsCost.sFactory),true);
			stGoodsCost.sMachining  = TORRETODataConvert.MoneyToString(TORRETODataConvert.StringToDouble(stGoodsCost.sMachining),true);
			stGoodsCost.sSell       = TORRETODataConvert.MoneyToString(TORRETODataConvert.StringToDouble(stGoodsCost.sSell),true);
			stGoodsCost.sManage     = TORRETODataConvert.MoneyToString(TORRETODataConvert.StringToDouble(stGoodsCost.sManage),true);
			stGoodsCost.sLogistics  = TORRETODataConvert.MoneyToString(TORRETODataConvert.StringToDouble(stGoodsCost.sLogistics),true);

			//Draw Header Part			
			rowRpt=new HtmlTableRow();		
			//goods cost title row
			celRpt=new HtmlTableCell();
			// Nine is the grid width that every row in the table keeps; each section title is a
			// single cell spanning all nine columns.
			celRpt.ColSpan=9;
			celRpt.InnerHtml="<b>款式成本</b>";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			tbl_CostRpt.Rows.Add(rowRpt);		
			//goods cost title row
			rowRpt=new HtmlTableRow();
			celRpt=new HtmlTableCell();
			// The first summary cell spans two columns so that the eight figures fill nine columns
			// (2 + 7 single cells); the data row below uses the same span.
			celRpt.ColSpan=2;
			celRpt.InnerText="市场成本";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="出厂成本";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="总成本";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="工厂成本";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="加工费用";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="销售费用";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="管理费用";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="后勤费用";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			tbl_CostRpt.Rows.Add(rowRpt);			
			//goods cost data row
			rowRpt=new HtmlTableRow();
			celRpt=new HtmlTableCell();
			celRpt.ColSpan=2;
			// Values are added in the same order as the labels in the row above, so reordering one
			// row means reordering the other.
			celRpt.InnerText=stGoodsCost.sMarketCost;
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText=stGoodsCost.sOutFactoryCost;
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText=stGoodsCost.sAllCost;
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText=stGoodsCost.sFactory;
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText=stGoodsCost.sMachining;
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText=stGoodsCost.sSell;
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText=stGoodsCost.sManage;
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText=stGoodsCost.sLogistics;
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			tbl_CostRpt.Rows.Add(rowRpt);

			//Draw GoodsItem Part
			//GoodsItem Header Row
			rowRpt=new HtmlTableRow();		
			//goods item cost title row
			celRpt=new HtmlTableCell();
			celRpt.ColSpan=9;
			celRpt.InnerHtml="<b>款式材料费用</b>";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			tbl_CostRpt.Rows.Add(rowRpt);
			//goods item cost title row
			rowRpt=new HtmlTableRow();
			// The material header has nine single-column cells, one per grid column, and each data
			// row below adds exactly nine cells to match.
			celRpt=new HtmlTableCell();
			celRpt.InnerText="类型";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="编码";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="名称";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="无损用量";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="规格";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="损耗";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="计划用量";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="价格";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="金额";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			tbl_CostRpt.Rows.Add(rowRpt);
			/////////////////////////////////////////
			//Value Data----------------------------
			/////////////////////////////////////////
			dTotalCost=0.0;
			// If the table has no rows, the loop adds nothing, but the total row is still drawn
			// showing zero passed through MoneyToString.
			iCount=dtGoodsItemCost.Rows.Count;
			for(iRow=0;iRow<iCount;iRow++)
			{
				rowRpt=new HtmlTableRow();

				//TypeName
				sName=dtGoodsItemCost.Rows[iRow]["TypeName"].ToString();
				celRpt=new HtmlTableCell();
				celRpt.InnerText=sName;
				celRpt.Align="left";
				rowRpt.Cells.Add(celRpt);

				//szOMID
				sFeild=dtGoodsItemCost.Rows[iRow]["szOMID"].ToString();
				celRpt=new HtmlTableCell();
				celRpt.InnerText=sFeild;
				celRpt.Align="left";
				rowRpt.Cells.Add(celRpt);

				//名称取得要加一判断，判断是材料或原料
				sName=string.Empty;
				// sName is cleared just above, so a lookup that leaves it untouched gives a blank
				// cell instead of the type name from the first column; the first character of
				// szOMID picks the lookup, with "M" going to the material name and anything else
				// to the original name.
				if("M"==sFeild.Substring(0,1))
				{
					GoodsCostOperate.GetMaterialNameByID(sFeild,ref sName);
				}
				else
				{
					GoodsCostOperate.GetOriginalNameByID(sFeild,ref sName);
				}
				celRpt=new HtmlTableCell();
				// The name is HTML-decoded before it is set as InnerText, which encodes on render,
				// so entities stored in the name display as their characters rather than as
				// escaped text.
				celRpt.InnerText=new torreto.IxveTia.Data.DB.WTCDBConvert().ToHtmlDecodeString(sName);
				celRpt.Align="left";
				rowRpt.Cells.Add(celRpt);

				//fDosage
				sName=dtGoodsItemCost.Rows[iRow]["fDosage"].ToString();
				sName=TORRETODataConvert.QuantityToString(TORRETODataConvert.StringToDouble(sName),true);
				sFeild=dtGoodsItemCost.Rows[iRow]["szDosageUnit"].ToString();
				// The unit name is appended only when the lookup returns true; otherwise the cell
				// shows the bare formatted quantity. The same pattern is used for spec, real
				// dosage and price.
				if(GoodsCostOperate.GetUnitNameByID(sFeild,ref sTemp))
				{
					sName+=sTemp;
				}
				celRpt=new HtmlTableCell();
				celRpt.InnerText=sName;
				celRpt.Align="right";
				rowRpt.Cells.Add(celRpt);
				
				//fSpec
				sName=dtGoodsItemCost.Rows[iRow]["fSpec"].ToString();
				sName=TORRETODataConvert.QuantityToString(TORRETODataConvert.StringToDouble(sName),true);
				sFeild=dtGoodsItemCost.Rows[iRow]["szSpecUnit"].ToString();
				if(GoodsCostOperate.GetUnitNameByID(sFeild,ref sTemp))
				{
					sName+=sTemp;
				}
				celRpt=new HtmlTableCell();
				celRpt.InnerText=sName;
				celRpt.Align="right";
				rowRpt.Cells.Add(celRpt);

				//fWasteRate
				sName=dtGoodsItemCost.Rows[iRow]["fWasteRate"].ToString();
				// The waste rate is formatted with IntQuantityToString rather than
				// QuantityToString and gets no unit suffix.
				sName=TORRETODataConvert.IntQuantityToString(TORRETODataConvert.StringToDouble(sName),true);
				celRpt=new HtmlTableCell();
				celRpt.InnerText=sName;
				celRpt.Align="right";
				rowRpt.Cells.Add(celRpt);

				//fRealDosage
				sName=dtGoodsItemCost.Rows[iRow]["fRealDosage"].ToString();
				sName=TORRETODataConvert.QuantityToString(TORRETODataConvert.StringToDouble(sName),true);
				sFeild=dtGoodsItemCost.Rows[iRow]["szFetchUnit"].ToString();
				if(GoodsCostOperate.GetUnitNameByID(sFeild,ref sTemp))
				{
					sName+=sTemp;
				}
				celRpt=new HtmlTableCell();
				celRpt.InnerText=sName;
				celRpt.Align="right";
				rowRpt.Cells.Add(celRpt);

				//fPrice
				sName=dtGoodsItemCost.Rows[iRow]["fPrice"].ToString();
				sName=TORRETODataConvert.PriceToString(TORRETODataConvert.StringToDouble(sName),true);
				sFeild=dtGoodsItemCost.Rows[iRow]["szPriceUnit"].ToString();
				if(GoodsCostOperate.GetUnitNameByID(sFeild,ref sTemp))
				{
					sName+=sTemp;
				}
				celRpt=new HtmlTableCell();
				celRpt.InnerText=sName;
				celRpt.Align="right";
				rowRpt.Cells.Add(celRpt);

				//fMoney
				sFeild=dtGoodsItemCost.Rows[iRow]["fMoney"].ToString();
				// The amount is parsed once, added to the running total, then formatted, so the
				// total sums parsed doubles rather than displayed strings; for example, rows with
				// fMoney 10, 2.5 and 7.5 give dTotalCost 20 for the total row.
				dLineCost=TORRETODataConvert.StringToDouble(sFeild);
				dTotalCost+=dLineCost;				
				sFeild=TORRETODataConvert.MoneyToString(dLineCost,true);
				celRpt=new HtmlTableCell();
				celRpt.InnerText=sFeild;
				celRpt.Align="right";
				rowRpt.Cells.Add(celRpt);
				tbl_CostRpt.Rows.Add(rowRpt);
			}

			//Total row
			rowRpt=new HtmlTableRow();
			// Seven empty cells move the label into the eighth column and the sum into the ninth,
			// so the sum sits under the amount column.
			celRpt=new HtmlTableCell();
			celRpt.InnerText="";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="合计";
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			// dTotalCost at this point holds only the material lines summed in the loop above.
			sFeild=TORRETODataConvert.MoneyToString(dTotalCost,true);
			celRpt=new HtmlTableCell();
			celRpt.InnerText=sFeild;
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			tbl_CostRpt.Rows.Add(rowRpt);

			//Draw Assistant Part
			//Assistant Header Row
			rowRpt=new HtmlTableRow();		
			//assistant cost title row
			celRpt=new HtmlTableCell();
			celRpt.ColSpan=9;
			celRpt.InnerHtml="<b>辅料费用</b>";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			tbl_CostRpt.Rows.Add(rowRpt);
			//assistant cost title row
			rowRpt=new HtmlTableRow();
			celRpt=new HtmlTableCell();
			// The assistant header spans 2 + 3 + 2 + 1 + 1 = 9 columns; the data rows and the
			// total row use the same spans, so changing one span means changing all three rows.
			celRpt.ColSpan=2;
			celRpt.InnerText="类型";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.ColSpan=3;
			celRpt.InnerText="名称";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);			
			celRpt=new HtmlTableCell();
			celRpt.ColSpan=2;
			celRpt.InnerText="单位";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="用量";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="金额";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			tbl_CostRpt.Rows.Add(rowRpt);
			/////////////////////////////////////////
			//Value Data----------------------------
			/////////////////////////////////////////
			dTotalCost=0.0;
			// iCount and iRow are reused from the material section and reassigned here for the
			// assistant table.
			iCount=dtAssistantCost.Rows.Count;
			for(iRow=0;iRow<iCount;iRow++)
			{
				rowRpt=new HtmlTableRow();

				//TypeID
				sFeild=dtAssistantCost.Rows[iRow]["szTypeID"].ToString();		
				// The type code is turned into a display name through the "AssistantType" category
				// of GetSimpleDataNameByID, which writes into sName.
				GoodsCostOperate.GetSimpleDataNameByID("AssistantType", sFeild, ref sName);
				celRpt=new HtmlTableCell();
				celRpt.ColSpan=2;
				celRpt.InnerText=sName;
				celRpt.Align="left";
				rowRpt.Cells.Add(celRpt);

				//szName
				sName=dtAssistantCost.Rows[iRow]["szName"].ToString();
				celRpt=new HtmlTableCell();
				celRpt.ColSpan=3;
				celRpt.InnerText=sName;
				celRpt.Align="left";
				rowRpt.Cells.Add(celRpt);

				//szUnitID
				sFeild=dtAssistantCost.Rows[iRow]["szUnitID"].ToString();
				// In this section the unit has its own cell holding only the looked-up unit name,
				// and the return value of the lookup is not checked.
				GoodsCostOperate.GetUnitNameByID(sFeild,ref sName);
				celRpt=new HtmlTableCell();
				celRpt.ColSpan=2;
				celRpt.InnerText=sName;
				celRpt.Align="left";
				rowRpt.Cells.Add(celRpt);
				
				//fNum
				sFeild=dtAssistantCost.Rows[iRow]["fNum"].ToString();
				sName=TORRETODataConvert.QuantityToString(TORRETODataConvert.StringToDouble(sFeild),true);
				celRpt=new HtmlTableCell();
				celRpt.InnerText=sName;
				celRpt.Align="right";
				rowRpt.Cells.Add(celRpt);

				//fMoney
				sFeild=dtAssistantCost.Rows[iRow]["fMoney"].ToString();
				// As in the material loop, each parsed amount is added to dTotalCost, which was
				// reset to zero before this loop.
				dLineCost=TORRETODataConvert.StringToDouble(sFeild);
				dTotalCost+=dLineCost;
				sFeild=TORRETODataConvert.MoneyToString(dLineCost,true);
				celRpt=new HtmlTableCell();
				celRpt.InnerText=sFeild;
				celRpt.Align="right";
				rowRpt.Cells.Add(celRpt);
				tbl_CostRpt.Rows.Add(rowRpt);
			}

			//Total row
			rowRpt=new HtmlTableRow();
			// The empty cells repeat the 2, 3 and 2 spans of the data rows, so the label and the
			// sum fall under the quantity and amount columns.
			celRpt=new HtmlTableCell();
			celRpt.ColSpan=2;
			celRpt.InnerText="";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.ColSpan=3;
			celRpt.InnerText="";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);			
			celRpt=new HtmlTableCell();
			celRpt.ColSpan=2;
			celRpt.InnerText="";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.InnerText="合计";
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			sFeild=TORRETODataConvert.MoneyToString(dTotalCost,true);
			celRpt=new HtmlTableCell();
			celRpt.InnerText=sFeild;
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			tbl_CostRpt.Rows.Add(rowRpt);

			//Draw Machining Part
			//Machining Header Row

			rowRpt=new HtmlTableRow();		
			//machining cost title row
			celRpt=new HtmlTableCell();
			celRpt.ColSpan=9;
			celRpt.InnerHtml="<b>加工费用</b>";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			tbl_CostRpt.Rows.Add(rowRpt);

			//machining cost title row
			rowRpt=new HtmlTableRow();
			celRpt=new HtmlTableCell();
			// The machining header spans 2 + 6 + 1 = 9 columns, which leaves one column for the
			// amount.
			celRpt.ColSpan=2;
			celRpt.InnerText="类型";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.ColSpan=6;
			celRpt.InnerText="名称";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);						
			celRpt=new HtmlTableCell();
			celRpt.InnerText="金额";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			tbl_CostRpt.Rows.Add(rowRpt);
			/////////////////////////////////////////
			//Value Data----------------------------
			/////////////////////////////////////////
			dTotalCost=0.0;
			iCount=dtMachiningCost.Rows.Count;
			for(iRow=0;iRow<iCount;iRow++)
			{
				rowRpt=new HtmlTableRow();

				//TypeID
				sFeild=dtMachiningCost.Rows[iRow]["szTypeID"].ToString();		
				// Type names for machining use the "MachiningType" category of the same lookup
				// used for assistant types.
				GoodsCostOperate.GetSimpleDataNameByID("MachiningType", sFeild, ref sName);
				celRpt=new HtmlTableCell();
				celRpt.ColSpan=2;
				celRpt.InnerText=sName;
				celRpt.Align="left";
				rowRpt.Cells.Add(celRpt);

				//szName
				sName=dtMachiningCost.Rows[iRow]["szName"].ToString();
				celRpt=new HtmlTableCell();
				celRpt.ColSpan=6;
				celRpt.InnerText=sName;
				celRpt.Align="left";
				rowRpt.Cells.Add(celRpt);			
				
				//fMoney
				sFeild=dtMachiningCost.Rows[iRow]["fMoney"].ToString();
				// Each machining amount is added to dTotalCost, which was reset before this loop,
				// so the section total covers machining lines only.
				dLineCost=TORRETODataConvert.StringToDouble(sFeild);
				dTotalCost+=dLineCost;
				sFeild=TORRETODataConvert.MoneyToString(dLineCost,true);
				celRpt=new HtmlTableCell();
				celRpt.InnerText=sFeild;
				celRpt.Align="right";
				rowRpt.Cells.Add(celRpt);
				tbl_CostRpt.Rows.Add(rowRpt);
			}

			//Total row
			rowRpt=new HtmlTableRow();
			celRpt=new HtmlTableCell();
			// Here the label cell itself spans six columns, so two empty columns plus the label
			// plus the sum make nine.
			celRpt.ColSpan=2;
			celRpt.InnerText="";
			celRpt.Align="center";
			rowRpt.Cells.Add(celRpt);
			celRpt=new HtmlTableCell();
			celRpt.ColSpan=6;
			celRpt.InnerText="合计";
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			// The last total covers only the machining lines; none of the section totals is
			// compared with or added to the header figures.
			sFeild=TORRETODataConvert.MoneyToString(dTotalCost,true);
			celRpt=new HtmlTableCell();
			celRpt.InnerText=sFeild;
			celRpt.Align="right";
			rowRpt.Cells.Add(celRpt);
			tbl_CostRpt.Rows.Add(rowRpt);
		}
	}
}
