/*
 * Provides lookups and unit-aware calculations for goods, material types and materials over the
 * inherited database connection. Each lookup builds one SQL statement with SqlConvert.ToSqlString,
 * runs it through Sqlca, returns a bool and hands the value back in a ref parameter; most of them
 * copy Sqlca.LastError into LastError on failure. The calculation methods share one pattern.
 * GetUnitConversionByID turns each unit into a standard unit ID and a factor, GetUnitSplit breaks
 * compound spec and price units into numerator and denominator, and a formula is chosen by which
 * standard unit IDs match. IDs beginning with "C" or "M" select tblOriginal or tblMaterial.
 */
using System.Data;
using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.MMSBase
{
    public class MMSBiz : TORRETOBiz
    {
        /// <summary>
        /// App-relative ("~/") folder paths for stored pictures, one per kind of item.
        /// </summary>
        protected const string USER_GOODS_PICTURE_URL				= "~/Data/Picture/Goods/";
        protected const string USER_MATERIAL_PICTURE_URL			= "~/Data/Picture/Material/";
        protected const string USER_ORIGINAL_PICTURE_URL			= "~/Data/Picture/Original/";
        protected const string USER_BUSCARD_PICTURE_URL				= "~/Data/Picture/BusCard/";

		//======================================================
		//构造函数
		//======================================================
		public MMSBiz(
            string          sConnectString, 
            enumConnectType ConnectType, 
            enumDbmsType    DbmsType)
            : base(sConnectString, ConnectType, DbmsType)
        {
            return;
		}

		//==================================
		#region 原材料类型
		public bool GetMaterialTypeNameByID(string sID, ref string sName)
		{
			string sSql = string.Empty;

			// Only the first column of the result is read, so a second row with the same szID
			// would not be seen.
			sSql = "select szName from tblMaterialType where szID = "+ SqlConvert.ToSqlString(sID);
			if(!Sqlca.GetString(sSql, ref sName))
			{
				LastError = Sqlca.LastError;
				return false;
			}

			return true;
		}

		public void SetMaterialTypeToComboBox(TORRETOComboBox cComboBox)
		{
			// Binds tblMaterialType's szID and szName columns to the given combo box through the
			// inherited helper.
			SetTableDataToComboBox("tblMaterialType", "szID", "szName", "", "", 
				cComboBox);
		}
		#endregion

		//==================================
		#region 货物
		public bool GetGoodsNameByID(string sGoodsID, ref string sGoodsName)
		{
			string sSql = string.Empty;

			sSql = "select szName from tblGoods where szID = "+ SqlConvert.ToSqlString(sGoodsID);
			if(!Sqlca.GetString(sSql, ref sGoodsName))
			{
				LastError = Sqlca.LastError;
				return false;
			}

			return true;
		}

		public bool GetGoodsPictureUrlByID(string sGoodsID, ref string sPictureUrl)
		{
			string sSql = string.Empty;

			sSql = "select szPictureUrl from tblGoods where szID = "+ SqlConvert.ToSqlString(sGoodsID);
			if(!Sqlca.GetString(sSql, ref sPictureUrl))
			{
				LastError = Sqlca.LastError;
				return false;
			}

			return true;
		}
		#endregion

		//==================================
		#region 原材料
		public bool GetOriginalNameByID(string sID, ref string sName)
		{
			string sSql = string.Empty;

			sSql = "select szName from tblOriginal where szID = "+ SqlConvert.ToSqlString(sID);
			if(!Sqlca.GetString(sSql, ref sName))
			{
				LastError = Sqlca.LastError;
				return false;
			}

			return true;
		}
		public bool GetMaterialNameByID(string sID, ref string sName)
		{
			string sSql = string.Empty;

			sSql = "select szName from tblMaterial where szID = "+ SqlConvert.ToSqlString(sID);
			if(!Sqlca.GetString(sSql, ref sName))
			{
				LastError = Sqlca.LastError;
				return false;
			}

			return true;
		}

		public bool GetOriginalPriceByID(string sID, ref string sPrice)
		{
			string sSql = string.Empty;

			// The price comes back as text, so any numeric parsing is left to the caller.
			sSql = "select fPrice from tblOriginal where szID = "+ SqlConvert.ToSqlString(sID);
			if(!Sqlca.GetString(sSql, ref sPrice))
			{
				LastError = Sqlca.LastError;
				return false;
			}

			return true;
		}
		public bool GetMaterialPriceByID(string sID, ref string sPrice)
		{
			string sSql = string.Empty;

			sSql = "select fPrice from tblMaterial where szID = "+ SqlConvert.ToSqlString(sID);
			if(!Sqlca.GetString(sSql, ref sPrice))
			{
				LastError = Sqlca.LastError;
				return false;
			}

			return true;
		}

		public bool GetMaterialNeedNumByID(string sID, ref string sNeedNum)
		{
			string sSql = string.Empty;

			// fNeedNum is also the divisor used in GetNowStockNumByID when a material's stock is
			// derived from its child materials.
			sSql = "select fNeedNum from tblMaterial where szID = "+ SqlConvert.ToSqlString(sID);
			if(!Sqlca.GetString(sSql, ref sNeedNum))
			{
				LastError = Sqlca.LastError;
				return false;
			}

			return true;
		}

		public bool IsMetalType(string sMaterialTypeID, ref bool bIsMetal)
		{
			bool     blSucceed           = false;
			string   sMaterialTypeIDStr  = "";
			string   sIsMetal            = "";
			string   sSql                = "";

			sMaterialTypeIDStr = SqlConvert.ToSqlString(sMaterialTypeID);
			sSql =       "select szIsMetal from tblMaterialType ";
			sSql = sSql + "where szID = " + sMaterialTypeIDStr;
						
			blSucceed = Sqlca.GetString(sSql, ref sIsMetal);
			if(!blSucceed)
			{	
				LastError = Sqlca.LastError;
				return false;
			}
			// Only the exact text "1" counts as metal; an empty value or any other value sets
			// bIsMetal to false.
			if("1" == sIsMetal)
			{
				bIsMetal = true;
			}
			else
			{
				bIsMetal = false;
			}
	
			return true;
		}
		#endregion

		//==================================
		#region 计算
		public bool GetRealDosage(double dDosage, string sDosageUnit, 
			double dSpec, string sSpecUnit, double dWasteRate, string sFetchUnit, ref double dRealDosage)
		{
			bool blSucceed = false;
			string sUnitID = "";
			string sDosageUnitID = "";
			string sSpecNumUnitID = "";
			string sSpecDenomUnitID = "";
			string sSpecNumStandUnitID = "";
			string sSpecDenomStandUnitID = "";
			string sFetchUnitID = "";
			double dCharacterRate = 0;
			double dCharacterRateNum = 0;
			double dCharacterRateDenom = 0;
			double dStandRealDosageRate = 0;
			double dStandDosde = 0;
			double dStandDosdeRealRate = 0;
			// Zeroed first, so every false return below leaves the output at 0.
			dRealDosage = 0;
			
			//消耗值转具体的值
			blSucceed = GetUnitConversionByID(sDosageUnit, ref sDosageUnitID, ref dCharacterRate);
			// As these methods use the lookup, multiplying a value by the returned factor
			// expresses it in the returned standard unit.
			if(false == blSucceed)
			{
				return false;
			}

			//消耗值换算到规格值，先确保单位相等
			blSucceed = GetUnitSplit(sSpecUnit, ref sSpecNumUnitID, ref sUnitID, ref sSpecDenomUnitID);
			if(false == blSucceed)
			{
				return false;
			}
			// Only a spec unit whose middle part is "/" (an amount per unit) is accepted;
			// otherwise the method returns false without setting LastError.
			if("/" != sUnitID)
			{
				return false;
			}

			blSucceed = GetUnitConversionByID(sSpecNumUnitID, ref sSpecNumStandUnitID, ref dCharacterRateNum);
			if(false == blSucceed)
			{
				return false;
			}
			blSucceed = GetUnitConversionByID(sSpecDenomUnitID, ref sSpecDenomStandUnitID, ref dCharacterRateDenom);
			if(false == blSucceed)
			{
				return false;
			}
			// The fetch unit's factor is kept for the last step, where the standard-unit result is
			// divided by it.
			blSucceed = GetUnitConversionByID(sFetchUnit, ref sFetchUnitID, ref dStandRealDosageRate);
			if(false == blSucceed)
			{
				return false;
			}
			
			// Dosage in its standard unit; for example, 2 with a factor of 1000 gives 2000.
			dStandDosde = dDosage * dCharacterRate;

			//规格单位是小单位时定量是小单位时，规格值除以比率，规格单位是大单位是，规格值乘以比率，但需要单位一致，废品率用的是最大最小单位
			dCharacterRate = dSpec * dCharacterRateNum / dCharacterRateDenom;
			// dCharacterRate now holds the spec in standard units, e.g. spec 5 with factors 1000
			// and 1 gives 5000. When dosage and fetch share a standard unit the spec is not
			// needed; a waste rate of 105 turns 2000 into 2100.
			if(sDosageUnitID == sFetchUnitID)
			{
				dStandDosdeRealRate = dStandDosde * (dWasteRate / 100);
			}
			else if(sDosageUnitID == sSpecNumStandUnitID && sFetchUnitID == sSpecDenomStandUnitID)
			{
				// Dosage is in the spec's numerator unit and fetch is in its denominator unit, so
				// dividing by the spec converts it: 2000 / 5000 = 0.4 before the waste rate.
				dStandDosdeRealRate = (dStandDosde / dCharacterRate) * (dWasteRate / 100);
			}
			else if(sDosageUnitID == sSpecDenomStandUnitID && sFetchUnitID == sSpecNumStandUnitID)
			{
				// The reverse pairing, so the spec multiplies instead of divides.
				dStandDosdeRealRate = (dStandDosde * dCharacterRate) * (dWasteRate / 100);
			}
			else
			{
				// The dosage, fetch and spec units do not line up in any of the supported ways.
				return false;
			}

			//转换成领取单位的值
			dCharacterRate = dStandDosdeRealRate / dStandRealDosageRate;
			
			// The standard-unit result divided by the fetch factor; for example, 2100 / 1000 gives
			// 2.1.
			dRealDosage = dCharacterRate;

			return true;
		}

		public bool GetRealMoney(double dRealDosage, string sFetchUnit, 
			double dSpec, string sSpecUnit, double dPrice, string sPriceUnit, ref double dRealMoney)
		{
			bool blSucceed = false;
			string sPriceUnitID = "";
			string sPriceDenomUnitID = "";		
			string sSpecNumUnitID = "";
			string sSpecDenomUnitID = "";	
			string sSpecNumStandUnitID = "";
			string sSpecDenomStandUnitID = "";
			string sUnitID = "";
			string sFetchUnitID = "";
			double dPriceRateNum = 0;
			double dPriceRateDenom = 0;
			double dPriceRate = 0;
			double dSpecRateNum = 0;
			double dSpecRateDenom = 0;
			double dSpecRate = 0;
			double dDosageRate = 0;
			double dDosage = 0;
			double dMoney = 0;
			// Zeroed first, so every false return leaves the output at 0.
			dRealMoney = 0;

			//用量转到最大/最小单位
			blSucceed = GetUnitConversionByID(sFetchUnit, ref sFetchUnitID, ref dDosageRate);
			if(false == blSucceed)
			{
				return false;
			}

			//规格转单位，先确保单位相等，之后转到最大/最小单位
			blSucceed = GetUnitSplit(sSpecUnit, ref sSpecNumUnitID, ref sUnitID, ref sSpecDenomUnitID);
			if(false == blSucceed)
			{
				return false;
			}
			if("/" != sUnitID)
			{
				return false;
			}
			blSucceed = GetUnitConversionByID(sSpecNumUnitID, ref sSpecNumStandUnitID, ref dSpecRateNum);
			if(false == blSucceed)
			{
				return false;
			}
			blSucceed = GetUnitConversionByID(sSpecDenomUnitID, ref sSpecDenomStandUnitID, ref dSpecRateDenom);
			if(false == blSucceed)
			{
				return false;
			}

			//价格转单位，先确保单位相等，之后转到最大/最小单位
			blSucceed = GetUnitSplit(sPriceUnit, ref sPriceUnitID, ref sUnitID, ref sPriceDenomUnitID);
			if(false == blSucceed)
			{
				return false;
			}
			if("/" != sUnitID)
			{
				return false;
			}
			// sUnitID is reused only as a throwaway output here. sPriceUnitID and
			// sPriceDenomUnitID therefore keep the IDs from the split rather than standard IDs,
			// and the comparisons below use those.
			blSucceed = GetUnitConversionByID(sPriceUnitID, ref sUnitID, ref dPriceRateNum);
			if(false == blSucceed)
			{
				return false;
			}
			blSucceed = GetUnitConversionByID(sPriceDenomUnitID, ref sUnitID, ref dPriceRateDenom);
			if(false == blSucceed)
			{
				return false;
			}

			//根据单位的相等性求得用量
			dDosage = dRealDosage * dDosageRate;
			// Dosage, spec and price are each scaled by their factors; the price becomes an amount
			// per price-denominator unit.
			dSpecRate = dSpec * dSpecRateNum / dSpecRateDenom;
			dPriceRate = dPrice * dPriceRateNum / dPriceRateDenom;
			// The fetch unit is the unit the price is quoted per, so the two multiply: 4 at 2.5
			// gives 10.
			if(sFetchUnitID == sPriceDenomUnitID)
			{
				dMoney = dDosage * dPriceRate;
			}
			else if(sFetchUnitID == sPriceUnitID)
			{
				// The fetch unit matches the price's numerator unit instead, so the dosage is
				// divided by the price.
				dMoney = dDosage / dPriceRate;
			}
			else if(sFetchUnitID == sSpecNumStandUnitID && sPriceDenomUnitID == sSpecDenomStandUnitID)
			{
				// Otherwise the spec bridges the units: dividing by it moves the dosage from the
				// spec's numerator unit to its denominator unit, and then the price applies.
				dMoney = (dDosage / dSpecRate) * dPriceRate;
			}
			else if(sFetchUnitID == sSpecNumStandUnitID && sPriceUnitID == sSpecDenomStandUnitID)
			{
				dMoney = (dDosage / dSpecRate) / dPriceRate;
			}
			else if(sFetchUnitID == sSpecDenomStandUnitID && sPriceDenomUnitID == sSpecNumStandUnitID)
			{
				// Dosage in the spec's denominator unit is multiplied by the spec to reach its
				// numerator unit before the price applies.
				dMoney = (dDosage * dSpecRate) * dPriceRate;
			}
			else if(sFetchUnitID == sSpecDenomStandUnitID && sPriceUnitID == sSpecNumStandUnitID)
			{
				dMoney = (dDosage * dSpecRate) / dPriceRate;
			}
			else
			{
				// No direct or spec-based link between the fetch unit and the price unit exists.
				return false;
			}

			dRealMoney = dMoney;

			return true;
		}

		public bool GetMoney(double dNum, string sNumUnit, double dPrice, 
			string sPriceUnit, double dSpec, string sSpecUnit, ref double dMoney)
		{
			bool blSucceed = false;
			bool blHaveSpec = false;
			string sNumUnitID = "";
			string sPriceUnitID = "";
			string sPriceDenomUnitID = "";		
			string sSpecNumUnitID = "";
			string sSpecDenomUnitID = "";	
			string sSpecNumStandUnitID = "";
			string sSpecDenomStandUnitID = "";
			string sUnitID = "";
			double dNumRate = 0;
			double dPriceRateNum = 0;
			double dPriceRateDenom = 0;
			double dPriceRate = 0;
			double dSpecRateNum = 0;
			double dSpecRateDenom = 0;
			double dSpecRate = 0;
			double dInputNum = 0;
			dMoney = 0;

			// A zero quantity or price, or a null or empty unit, is rejected with a message in
			// LastError; the spec is optional and checked separately.
			if((0 == dNum) || (0 == dPrice ) || (null == sNumUnit) ||
				(string.Empty == sNumUnit) || (null == sPriceUnit) ||
				(string.Empty == sPriceUnit))
			{
				LastError = "数量、价格及其单位值非法";
				return false;
			}

			//数量单位换算到最大/最小单位
			blSucceed = GetUnitConversionByID(sNumUnit, ref sNumUnitID, ref dNumRate);
			if(false == blSucceed)
			{
				return false;
			}

			//价格单位换算到最大/最小单位
			blSucceed = GetUnitSplit(sPriceUnit, ref sPriceUnitID, ref sUnitID, ref sPriceDenomUnitID);
			if(false == blSucceed)
			{
				return false;
			}
			if("/" != sUnitID)
			{
				return false;
			}

			blSucceed = GetUnitConversionByID(sPriceUnitID, ref sUnitID, ref dPriceRateNum);
			if(false == blSucceed)
			{
				return false;
			}
			blSucceed = GetUnitConversionByID(sPriceDenomUnitID, ref sUnitID, ref dPriceRateDenom);
			if(false == blSucceed)
			{
				return false;
			}
			
			//规格不为空，则规格转为最大/最小单位
			if((0 != dSpec) && (null != sSpecUnit) && (string.Empty != sSpecUnit))
			{
				// The spec is used only when both its value and its unit are set. Without it, only
				// the two direct matches against the price unit can succeed.
				blHaveSpec = true;
				blSucceed = GetUnitSplit(sSpecUnit, ref sSpecNumUnitID, ref sUnitID, ref sSpecDenomUnitID);
				if(false == blSucceed)
				{
					return false;
				}
				if("/" != sUnitID)
				{
					return false;
				}
				blSucceed = GetUnitConversionByID(sSpecNumUnitID, ref sSpecNumStandUnitID, ref dSpecRateNum);
				if(false == blSucceed)
				{
					return false;
				}
				blSucceed = GetUnitConversionByID(sSpecDenomUnitID, ref sSpecDenomStandUnitID, ref dSpecRateDenom);
				if(false == blSucceed)
				{
					return false;
				}
			}
			else
			{
				blHaveSpec = false;
			}

			//求得相应的比率
			dInputNum = dNum * dNumRate;
			dPriceRate = dPrice * dPriceRateNum / dPriceRateDenom;
			if(blHaveSpec)
			{
				dSpecRate = dSpec * dSpecRateNum / dSpecRateDenom;
			}
			
			//求解
			if(sNumUnitID == sPriceDenomUnitID)
			{
				// The quantity unit is the unit the price is quoted per, so 3 at 10 gives 30.
				dMoney = dInputNum * dPriceRate;
			}
			else if(sNumUnitID == sPriceUnitID)
			{
				// The quantity unit is the price's numerator unit, so it is divided by the price.
				dMoney = dInputNum / dPriceRate;
			}
			else if(blHaveSpec)
			{
				// Same four spec-bridged formulas as in GetRealMoney, reached only when a spec was
				// supplied.
				if(sNumUnitID == sSpecNumStandUnitID && sPriceDenomUnitID == sSpecDenomStandUnitID)
				{
					dMoney = (dInputNum / dSpecRate) * dPriceRate;
				}
				else if(sNumUnitID == sSpecNumStandUnitID && sPriceUnitID == sSpecDenomStandUnitID)
				{
					dMoney = (dInputNum / dSpecRate) / dPriceRate;
				}
				else if(sNumUnitID == sSpecDenomStandUnitID && sPriceDenomUnitID == sSpecNumStandUnitID)
				{
					dMoney = (dInputNum * dSpecRate) * dPriceRate;
				}
				else if(sNumUnitID == sSpecDenomStandUnitID && sPriceUnitID == sSpecNumStandUnitID)
				{
					dMoney = (dInputNum * dSpecRate) / dPriceRate;
				}
				else
				{
					// With a spec, none of the unit pairings match, so the method returns false
					// without setting LastError.
					return false;
				}
			}
			else
			{
				// Without a spec, only the direct price-unit matches are possible.
				return false;
			}

			return true;
		}

		public bool GetUnitConversionOMNum(string sOMID, double dNum, string sUnit,
			string sResultUnit, ref double dResultNum)
		{
			bool blSucceed = false;
			string sSpec = "";
			string sSpecUnit = "";
			string sSpecNumUnitID = "";
			string sUnitID = "";
			string sSpecDenomUnitID = "";	
			string sSpecNumStandUnitID = "";
			string sSpecDenomStandUnitID = "";
			string sUnitConversionUnitID = "";
			string sResultUnitID = "";
			string sSql = "";
			double dUnitConversionRate = 0;
			double dResultRate = 0;
			double dSpecRateNum = 0;
			double dSpecRateDenom = 0;
			double dCharacterRate = 0;
			double dCharacter = 0;
			DataTable rs = null;
			blSucceed = GetUnitConversionByID(sUnit, ref sUnitConversionUnitID, ref dUnitConversionRate);
			if(false == blSucceed)
			{
				return false;
			}
			blSucceed = GetUnitConversionByID(sResultUnit, ref sResultUnitID, ref dResultRate);
			if(false == blSucceed)
			{
				return false;
			}
			// When both units share a standard unit, no spec is needed: 2 at factor 1000 into a
			// unit of factor 1 gives 2000.
			if(sUnitConversionUnitID == sResultUnitID)
			{
				dResultNum = dNum * dUnitConversionRate / dResultRate;
				return true;
			}
			// The first character of the ID picks the table, so an empty sOMID makes Substring
			// throw.
			if("C" == sOMID.Substring(0,1))
			{
				sSql =       "select fSpec, szSpecUnit from tblOriginal ";
				sSql = sSql + "where szID = " + SqlConvert.ToSqlString(sOMID);
			}
			else if ("M" == sOMID.Substring(0,1))
			{
				sSql =       "select fSpec, szSpecUnit from tblMaterial ";
				sSql = sSql + "where szID = " + SqlConvert.ToSqlString(sOMID);
			}
			else
			{
				LastError = "不是原材料编码";
				return false;
			}
			blSucceed = Sqlca.GetDataTable(sSql, ref rs);
			if(false == blSucceed)
			{
				LastError = Sqlca.LastError;
				return false;
			}
			// When no row matches, the spec stays 0 and its unit stays empty, and those values are
			// what get split below.
			if(rs.Rows.Count > 0)
			{
				sSpec = rs.Rows[0]["fSpec"].ToString();
				dCharacter = TORRETODataConvert.StringToQuantity(sSpec);
				sSpecUnit = rs.Rows[0]["szSpecUnit"].ToString();
			}
			blSucceed = GetUnitSplit(sSpecUnit, ref sSpecNumUnitID, ref sUnitID, ref sSpecDenomUnitID);
			if(false == blSucceed)
			{
				return false;
			}
			blSucceed = GetUnitConversionByID(sSpecNumUnitID, ref sSpecNumStandUnitID, ref dSpecRateNum);
			if(false == blSucceed)
			{
				return false;
			}
			blSucceed = GetUnitConversionByID(sSpecDenomUnitID, ref sSpecDenomStandUnitID, ref dSpecRateDenom);
			if(false == blSucceed)
			{
				return false;
			}
			// The spec expressed per standard denominator unit, e.g. 5 with factors 1000 and 1
			// gives 5000.
			dCharacterRate = dCharacter * dSpecRateNum / dSpecRateDenom;
			if(sUnitConversionUnitID == sSpecNumStandUnitID && sResultUnitID == sSpecDenomStandUnitID)
			{
				// The source is in the spec's numerator unit and the result is in its denominator
				// unit. 2000 standard units / 5000 gives 0.4, which is then divided by the result
				// unit's factor.
				dResultNum = (dNum * dUnitConversionRate) / dCharacterRate / dResultRate;
			}
			else if(sUnitConversionUnitID == sSpecDenomStandUnitID && sResultUnitID == sSpecNumStandUnitID)
			{
				// The opposite direction multiplies by the spec instead.
				dResultNum = (dNum * dUnitConversionRate) * dCharacterRate / dResultRate;
			}
			else
			{
				LastError = "要换算的单位及原材料的规格单位间没有关联";
				return false;
			}

			return true;
		}

		public bool GetOMStockUnit(string sOMID, ref string sStockUnit)
		{
			string sSql = string.Empty;
			string sStockUnitRet = string.Empty;
			// Any ID not starting with "M" is looked up in tblOriginal.
			if("M" == sOMID.Substring(0, 1))
			{
				sSql = "select szStandardUnit from tblMaterial where szID = "+ SqlConvert.ToSqlString(sOMID);
			}
			else
			{
				sSql = "select szStandardUnit from tblOriginal where szID = "+ SqlConvert.ToSqlString(sOMID);
			}

			// sStockUnit is written only when the query succeeds; on false it keeps the caller's
			// value.
			if(Sqlca.GetString(sSql, ref sStockUnitRet))
			{
				sStockUnit = sStockUnitRet;
				return true;
			}
			else
				return false;
		}
		public bool GetOMFetchUnit(string sOMID, ref string sFetchUnit)
		{
			string sSql = string.Empty;
			string sFetchUnitRet = string.Empty;
			// Same table choice as GetOMStockUnit: "M" selects tblMaterial and anything else
			// selects tblOriginal.
			if("M" == sOMID.Substring(0, 1))
			{
				sSql = "select szFetchUnit from tblMaterial where szID = "+ SqlConvert.ToSqlString(sOMID);
			}
			else
			{
				sSql = "select szFetchUnit from tblOriginal where szID = "+ SqlConvert.ToSqlString(sOMID);
			}

			if(Sqlca.GetString(sSql, ref sFetchUnitRet))
			{
				sFetchUnit = sFetchUnitRet;
				return true;
			}
			else
				return false;
		}
		public bool GetOMSpecUnit(string sOMID, ref string sSpecUnit)
		{
			string sSql = string.Empty;
			string sSpecUnitRet = string.Empty;
			// Same table choice by the first character of the ID; sSpecUnit changes only on
			// success.
			if("M" == sOMID.Substring(0, 1))
			{
				sSql = "select szSpecUnit from tblMaterial where szID = "+ SqlConvert.ToSqlString(sOMID);
			}
			else
			{
				sSql = "select szSpecUnit from tblOriginal where szID = "+ SqlConvert.ToSqlString(sOMID);
			}

			if(Sqlca.GetString(sSql, ref sSpecUnitRet))
			{
				sSpecUnit = sSpecUnitRet;
				return true;
			}
			else
				return false;
		}

		public bool GetNowStockNumByID(string sOMID, ref string sNowStockNum)
		{
			bool blSucceed = false;
			string sSql = string.Empty;
			string sIsCanSplit = string.Empty;
			string sNowStockNumRet = string.Empty;
			// Originals read their own row in tblStockNow directly.
			if("C" == sOMID.Substring(0, 1))
			{
				sSql = "select fStockNum from tblStockNow where szOMID = "+ SqlConvert.ToSqlString(sOMID);
			}
			else if("M" == sOMID.Substring(0, 1))
			{
				// For materials, the flag decides whether stock is stored directly or derived from
				// child materials.
				sSql = "select szIsCanSplit from tblMaterial where szID = "+ SqlConvert.ToSqlString(sOMID);
				blSucceed = Sqlca.GetString(sSql, ref sIsCanSplit);
				if(!blSucceed)
				{
					LastError = Sqlca.LastError;
					return false;
				}

				if("1" == sIsCanSplit)
				{
					// A splittable material's stock is the smallest whole number of sets its
					// children can supply. For example, children with stock 10 needing 3 and stock
					// 7 needing 2 give floor values 3 and 3, so the result is 3. Access needs int
					// because it lacks floor.
					sSql = "select min(" + (enumDbmsType.Access == SqlConvert.DbmsType ? "int" : "floor") + "(tblStockNow.fStockNum/tblMaterial.fNeedNum)) as fStockNum ";
					sSql = sSql + "from tblStockNow, tblMaterial where ";
					sSql = sSql + "tblMaterial.szParentMaterialID = " + SqlConvert.ToSqlString(sOMID) + " and ";
					sSql = sSql + "tblMaterial.szID = tblStockNow.szOMID and ";
					// Children with a null or zero need are left out, so the division never uses
					// them.
					sSql = sSql + "tblMaterial.fNeedNum is not null and ";
					sSql = sSql + "tblMaterial.fNeedNum <> 0";
				}
				else
				{
					sSql = "select fStockNum from tblStockNow where szOMID = "+ SqlConvert.ToSqlString(sOMID);
				}
			}
			blSucceed = Sqlca.GetString(sSql, ref sNowStockNumRet);
			if(!blSucceed)
			{
				LastError = Sqlca.LastError;
				return false;
			}
			// An empty result is reported as "0" rather than as an empty string.
			if(string.Empty == sNowStockNumRet)
			{
				sNowStockNumRet = "0";
			}

			sNowStockNum = sNowStockNumRet;
			return true;
		}
		#endregion
	}
}
