/*
 * Loads and saves the cost breakdown of one goods record. The breakdown has three detail parts
 * (materials, assistant items and machining steps) and one summary row in tblGoodsCost. The
 * Get...RecordSet methods build editing lists from the master tables, then lay any previously
 * saved cost rows over them, matched by key. SaveAllGoodsCost replaces every saved row for the
 * goods inside one transaction. GetGoodsCostInfoByID and the Get...CostList methods read the saved
 * rows back, and IsHaveCost reports whether a summary row exists. All SQL is built by
 * concatenation, with each value passed through SqlConvert first.
 */
namespace torreto.Goods
{
	using System;
	using System.Text;
	using System.Data;
	using System.Runtime.CompilerServices;
	using torreto.MMSBase;
	using torreto.IxveTia;
	using torreto.IxveTia.Data;

	/// <summary>
	/// Every query goes either through the inherited GetRecordSet helpers or straight through
	/// Sqlca; methods that call Sqlca themselves copy its error text into base.LastError before
	/// returning false.
	/// </summary>
	public class CGoodsCostOperate : MMSBiz
	{
		///<summary>
		///构造函数 
		///</summary>		
		public CGoodsCostOperate(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType)
			:base(sConnectString, ConnectType, DbmsType)
		{
		}	

		/// <summary>
		/// 获取某款式的用料成本
		/// </summary>
		public bool GetGoodsItemCostRecordSet(string sGoodsID, ref DataTable dtList)
		{
			// Builds the material list in two passes over the same four-table join. Rows whose
			// original has szIsCollectStat '1' are summed per original, with MaterialID left
			// blank. Rows with '0' are summed per material. The second result is appended to the
			// first, so dtList holds all collected originals before all individual materials.
			// Saved figures from tblGoodsItemCost are then laid over matching rows.
			int i, iCount = 0;
			string sTable = string.Empty;
			string sField = string.Empty;
			string sCondition = string.Empty;
			string sFieldOrder = string.Empty;
			string sGroupField = string.Empty;
			string sTempTypeID = string.Empty;
			string sTempOMID = string.Empty;
			bool bRet = false;
			DataTable dtInTpl = null;
			DataTable dtInRe = null;
			DataRow[] drRow = null;

			//取里料
			sTable = "tblMaterialType, tblOriginal, tblMaterial, tblGoodsItem";
			// Dosage sums fUnitDosage × fNum, so lines of 1.5×2 and 1.0×3 give 6. The waste rate
			// is an fNum-weighted average: fNum 2 at 0.1 and fNum 3 at 0.2 give (0.2+0.6)/5 =
			// 0.16. The empty MaterialID marks these as original-level rows for the lookup further
			// down.
			sField = "tblMaterialType.szID as TypeID, tblMaterialType.szName as TypeName, tblOriginal.szID, '' as MaterialID, tblOriginal.szName, sum(fUnitDosage * fNum) as Dosage, tblGoodsItem.szSpecUnit as DosageSpecUnit, tblOriginal.fSpec as Spec, tblOriginal.szSpecUnit as SpecUnit, tblOriginal.szPriceUnit as PriceUnit, tblOriginal.szFetchUnit as FetchUnit, sum(tblGoodsItem.fNum * tblGoodsItem.fWasteRate) / sum(tblGoodsItem.fNum) as fWasteRate, tblOriginal.fPrice";
			// Names every column of sField that is not inside a sum, plus
			// tblMaterialType.nSequence; both this list and sGroupField go to the base helper
			// along with the query.
			sFieldOrder = "tblMaterialType.szID, tblMaterialType.szName, tblMaterialType.nSequence, tblOriginal.szID, tblOriginal.szName, tblGoodsItem.szSpecUnit, tblOriginal.fSpec, tblOriginal.szSpecUnit, tblOriginal.szFetchUnit, tblOriginal.szPriceUnit, tblOriginal.fPrice";
			sGroupField = "tblMaterialType.nSequence";
			sCondition += "tblGoodsItem.szGoodsID = " + SqlConvert.ToSqlString(sGoodsID);
			sCondition += " and tblGoodsItem.szMaterialID = tblMaterial.szID";
			sCondition += " and tblGoodsItem.szOriginalID = tblOriginal.szID";
			sCondition += " and tblMaterial.szTypeID = tblMaterialType.szID";
			sCondition += " and tblOriginal.szIsCollectStat = '1'";

			bRet = base.GetRecordSet(sTable, sField, sGroupField, sCondition, sFieldOrder, ref dtList);
			if (false == bRet)
			{
				return false;
			}

			//取面料
			sTable = "tblMaterialType, tblOriginal, tblMaterial, tblGoodsItem";
			// Same aliases and column order as the first query, but spec, units, price and name
			// come from tblMaterial and MaterialID carries the material's own ID. Because the
			// names match, the rows line up when imported into dtList.
			sField = "tblMaterialType.szID as TypeID, tblMaterialType.szName as TypeName, tblOriginal.szID, tblMaterial.szID as MaterialID, tblMaterial.szName, sum(fUnitDosage * fNum) as Dosage, tblGoodsItem.szSpecUnit as DosageSpecUnit, tblMaterial.fSpec as Spec, tblMaterial.szSpecUnit as SpecUnit, tblMaterial.szPriceUnit as PriceUnit, tblMaterial.szFetchUnit as FetchUnit, sum(tblGoodsItem.fNum * tblGoodsItem.fWasteRate) / sum(tblGoodsItem.fNum) as fWasteRate,  tblMaterial.fPrice";
			sFieldOrder = "tblMaterialType.szID, tblMaterialType.szName, tblMaterialType.nSequence, tblOriginal.szID, tblMaterial.szID, tblMaterial.szName, tblGoodsItem.szSpecUnit, tblMaterial.fSpec, tblMaterial.szSpecUnit, tblMaterial.szFetchUnit, tblMaterial.szPriceUnit, tblMaterial.fPrice";
			sGroupField = "tblMaterialType.nSequence";
			// Reassigned rather than appended, which drops the first query's filter before the '0'
			// variant is built.
			sCondition = "tblGoodsItem.szGoodsID = " + SqlConvert.ToSqlString(sGoodsID);
			sCondition += " and tblGoodsItem.szMaterialID = tblMaterial.szID";
			sCondition += " and tblGoodsItem.szOriginalID = tblOriginal.szID";
			sCondition += " and tblMaterial.szTypeID = tblMaterialType.szID";
			sCondition += " and tblOriginal.szIsCollectStat = '0'";
			
			bRet = base.GetRecordSet(sTable, sField, sGroupField, sCondition, sFieldOrder, ref dtInRe);
			if (false == bRet)
			{
				return false;
			}

			// ImportRow copies each row into dtList by column name, so the merged table keeps the
			// first query's schema.
			iCount = dtInRe.Rows.Count;
			for (i = 0; i < iCount; ++i)
			{	
				dtList.ImportRow(dtInRe.Rows[i]);
			}

			//添加用量和小计列
			dtList.Columns.Add("fRealDosage", System.Type.GetType("System.Double"));
			// Both new columns start as DBNull on every row and get values only where a saved cost
			// row matches below.
			dtList.Columns.Add("fMoney", System.Type.GetType("System.Double"));

			//向当前表中添加用量和成本
			sCondition = "szGoodsID = " + SqlConvert.ToSqlString(sGoodsID);

			// Loads every saved material cost row for this goods; the Select below reads szTypeID,
			// szOMID, fRealDosage, fPrice and fMoney from it.
			bRet = base.GetRecordSet("tblGoodsItemCost", "szTypeID", sCondition, ref dtInTpl);
			if (false == bRet)
			{
				// A failed read of the saved costs is not treated as an error: the list is still
				// returned, just without saved figures and with master prices.
				return true;
			}

			iCount = dtList.Rows.Count;
			for (i = 0; i < iCount; ++i)
			{
				sTempTypeID = dtList.Rows[i]["TypeID"].ToString();
				sTempOMID = dtList.Rows[i]["MaterialID"].ToString();
				// Original-level rows have MaterialID '' from the first query, so their lookup key
				// falls back to the original's szID.
				if (string.Empty == sTempOMID)
				{
					sTempOMID = dtList.Rows[i]["szID"].ToString();
				}
				// ToSqlString is used here to quote values for the DataTable filter expression,
				// not for the database; when several saved rows match, only the first is used.
				drRow = dtInTpl.Select("szTypeID = " + SqlConvert.ToSqlString(sTempTypeID) + " and szOMID = " + SqlConvert.ToSqlString(sTempOMID));
				if (drRow.Length > 0)
				{
					dtList.Rows[i]["fRealDosage"] = drRow[0]["fRealDosage"];
					// The saved price overwrites the price read from the master table for this
					// row.
					dtList.Rows[i]["fPrice"] = drRow[0]["fPrice"];
					dtList.Rows[i]["fMoney"] = drRow[0]["fMoney"];
				}
			}

			return true;
		}

		/// <summary>
		/// 获取某款式的辅料成本
		/// </summary>
		public bool GetAssistantRecordSet(string sGoodsID, ref DataTable dtList)
		{
			// Lists every row of tblAssistant, because the condition is empty, not only the items
			// this goods uses. fNum and fMoney are added and filled from saved tblAssistantCost
			// rows where szAssistantID equals the row's szID. Items never saved for this goods
			// keep DBNull in both columns.
			int i, iCount = 0;
			bool bRet = false;
			string sTempID = string.Empty;
			string sCondition = string.Empty;
			DataTable dtInTpl = null;
			DataRow[] drRow = null;

			bRet = base.GetRecordSet("tblAssistant", "szTypeID", "", ref dtList);
			if (false == bRet)
			{
				return false;
			}

			dtList.Columns.Add("fNum", System.Type.GetType("System.Double"));
			dtList.Columns.Add("fMoney", System.Type.GetType("System.Double"));

			//向当前表中添加数量和成本
			sCondition = "szGoodsID = " + SqlConvert.ToSqlString(sGoodsID);

			bRet = base.GetRecordSet("tblAssistantCost", "szAssistantID", sCondition, ref dtInTpl);
			if (false == bRet)
			{
				// As with materials, failing to read the saved costs still returns true with the
				// bare master list.
				return true;
			}

			iCount = dtList.Rows.Count;
			for (i = 0; i < iCount; ++i)
			{
				sTempID = dtList.Rows[i]["szID"].ToString();
				drRow = dtInTpl.Select("szAssistantID = " + SqlConvert.ToSqlString(sTempID));
				if (drRow.Length > 0)
				{
					dtList.Rows[i]["fNum"] = drRow[0]["fNum"];
					dtList.Rows[i]["fMoney"] = drRow[0]["fMoney"];
				}
			}

			return true;
		}

		/// <summary>
		/// 获取某款式的加工成本
		/// </summary>
		public bool GetMachiningRecordSet(string sGoodsID, ref DataTable dtList)
		{
			// Same pattern as the assistant list: all tblMachining rows get a single fMoney
			// column, filled from saved tblMachiningCost rows matched by szMachiningID.
			int i, iCount = 0;
			bool bRet = false;
			string sTempID = string.Empty;
			string sCondition = string.Empty;
			DataTable dtInTpl = null;	
			DataRow[] drRow = null;		

			bRet = base.GetRecordSet("tblMachining", "szTypeID", "", ref dtList);
			if (false == bRet)
			{
				return false;
			}

			dtList.Columns.Add("fMoney", System.Type.GetType("System.Double"));

			//向当前表中添加数量和成本
			sCondition = "szGoodsID = " + SqlConvert.ToSqlString(sGoodsID);
			
			bRet = base.GetRecordSet("tblMachiningCost", "szMachiningID", sCondition, ref dtInTpl);
			if (false == bRet)
			{
				return true;
			}

			iCount = dtList.Rows.Count;
			for (i = 0; i < iCount; ++i)
			{
				sTempID = dtList.Rows[i]["szID"].ToString();
				// Only the first matching saved row is used if there are several for one machining
				// ID.
				drRow = dtInTpl.Select("szMachiningID = " + SqlConvert.ToSqlString(sTempID));
				if (drRow.Length > 0)
				{
					dtList.Rows[i]["fMoney"] = drRow[0]["fMoney"];
				}
			}

			return true;
		}

		
		/// <summary>
		/// 获取款式的成本
		/// </summary>
		public bool GetGoodsCostInfoByID(string sGoodsID, ref st_GoodsCostInfo stInfo)
		{
			// i receives the row count from GetDataTable. Only the first row is read, and stInfo
			// is left untouched when no row exists or the query fails.
			int i = 0;
			string sTemp = string.Empty;
			string sSql = string.Empty;
			bool bRet = false;

			DataTable dtGoodsCost = null;
			DataRow drGoodsCost = null;

			sSql = "select * from tblGoodsCost where szGoodsID = " + SqlConvert.ToSqlString(sGoodsID);

			if (Sqlca.GetDataTable(sSql, ref i, ref dtGoodsCost))
			{
				if (0 < i)
				{
					drGoodsCost = dtGoodsCost.Rows[0];
					// Every value is kept as a string and HTML-decoded, with numeric columns
					// arriving in whatever text form ToString gives them; dtRecordTime below is
					// the only field copied without decoding.
					stInfo.sGoodsID = SqlConvert.ToHtmlDecodeString(drGoodsCost["szGoodsID"].ToString());
					stInfo.sMachining = SqlConvert.ToHtmlDecodeString(drGoodsCost["fMachining"].ToString());
					stInfo.sFactory = SqlConvert.ToHtmlDecodeString(drGoodsCost["fFactory"].ToString());
					stInfo.sSell = SqlConvert.ToHtmlDecodeString(drGoodsCost["fSell"].ToString());
					stInfo.sManage = SqlConvert.ToHtmlDecodeString(drGoodsCost["fManage"].ToString());
					stInfo.sLogistics = SqlConvert.ToHtmlDecodeString(drGoodsCost["fLogistics"].ToString());
					stInfo.sAllCost = SqlConvert.ToHtmlDecodeString(drGoodsCost["fAllCost"].ToString());	
					stInfo.sOutOperator = SqlConvert.ToHtmlDecodeString(drGoodsCost["szOutOperator"].ToString());
					stInfo.sOutWarp = SqlConvert.ToHtmlDecodeString(drGoodsCost["fOutWarp"].ToString());
					stInfo.sOutFactoryCost = SqlConvert.ToHtmlDecodeString(drGoodsCost["fOutFactoryCost"].ToString());
					stInfo.sTaxOperator = SqlConvert.ToHtmlDecodeString(drGoodsCost["szTaxOperator"].ToString());
					stInfo.sTaxWarp = SqlConvert.ToHtmlDecodeString(drGoodsCost["fTaxWarp"].ToString());
					stInfo.sMarketCost = SqlConvert.ToHtmlDecodeString(drGoodsCost["fMarketCost"].ToString());
					stInfo.sOwnerID = SqlConvert.ToHtmlDecodeString(drGoodsCost["szOwnerID"].ToString());
					stInfo.sRecordTime = drGoodsCost["dtRecordTime"].ToString();
								
					bRet = true;
				}
				else
				{					
					// Separates a missing row from a query failure; for a failure, the text is
					// taken from Sqlca in the else branch below.
					base.LastError = "不存在指定的款式成本信息";
					bRet = false;
				}
			}
			else
			{
				base.LastError = Sqlca.LastError;
				bRet = false;
			}

			return bRet;
		}

		/// <summary>
		/// 保存计算成本
		/// </summary>
		public bool SaveAllGoodsCost(System.Collections.ArrayList alItemCost, System.Collections.ArrayList alAssistantCost, System.Collections.ArrayList alMachiningCost, st_GoodsCostInfo stGoodsCost)
		{
			// Replaces the whole saved cost set for one goods. It deletes the goods' rows from the
			// three detail tables and tblGoodsCost, inserts the three lists in order, inserts the
			// summary row and commits. Every failure after Open records Sqlca.LastError, rolls
			// back and closes, so the old rows are restored on any failed statement. Empty lists
			// are allowed and simply leave that detail table without rows for the goods.
			int i, iCount = 0;
			bool bRet = false;
			string sSql = string.Empty;
			string sTempID = string.Empty;

			// Converted once for the four deletes. Each detail row is inserted with its own
			// sGoodsID field instead, so callers must set those to the same ID for the rows to be
			// found and replaced by a later save.
			sTempID = SqlConvert.ToSqlString(stGoodsCost.sGoodsID);
			
			//打开数据库
			bRet = Sqlca.Open();
			if (false == bRet)
			{
				base.LastError = Sqlca.LastError;
				return false;
			}

			//打开事务
			bRet = Sqlca.BeginTransaction();
			if (false == bRet)
			{
				base.LastError = Sqlca.LastError;
				Sqlca.Close();
				return false;
			}

			// The deletes run first and inside the transaction, so saving the same goods twice
			// leaves no duplicates, and a later failure brings the old rows back.
			sSql = "delete from tblGoodsItemCost where szGoodsID = " + sTempID;
			bRet = Sqlca.ExecuteNonQuery(sSql);
			if (false == bRet)
			{
				base.LastError = Sqlca.LastError;
				Sqlca.RollbackTransaction();
				Sqlca.Close();
				return false;
			}

			sSql = "delete from tblAssistantCost where szGoodsID = " + sTempID;
			bRet = Sqlca.ExecuteNonQuery(sSql);
			if (false == bRet)
			{
				base.LastError = Sqlca.LastError;
				Sqlca.RollbackTransaction();
				Sqlca.Close();
				return false;
			}

			sSql = "delete from tblMachiningCost where szGoodsID = " + sTempID;
			bRet = Sqlca.ExecuteNonQuery(sSql);
			if (false == bRet)
			{
				base.LastError = Sqlca.LastError;
				Sqlca.RollbackTransaction();
				Sqlca.Close();
				return false;
			}

			sSql = "delete from tblGoodsCost where szGoodsID = " + sTempID;
			bRet = Sqlca.ExecuteNonQuery(sSql);
			if (false == bRet)
			{
				base.LastError = Sqlca.LastError;
				Sqlca.RollbackTransaction();
				Sqlca.Close();
				return false;
			}

			iCount = alItemCost.Count;
			for (i = 0; i < iCount; i++)
			{
				// Each field becomes a SQL literal through SqlConvert (ToSqlString for text,
				// ToSqlNumber for numbers), so the values clause adds only commas. The order of
				// appends must match the column list of the insert. Every element of alItemCost
				// must be an st_GoodsItemCostInfo for the cast to succeed.
				st_GoodsItemCostInfo stItemCost = (st_GoodsItemCostInfo)alItemCost[i];		
				stItemCost.sGoodsID = SqlConvert.ToSqlString(stItemCost.sGoodsID);
				stItemCost.sTypeID = SqlConvert.ToSqlString(stItemCost.sTypeID);
				stItemCost.sOMID = SqlConvert.ToSqlString(stItemCost.sOMID);
				stItemCost.sDosage = SqlConvert.ToSqlNumber(stItemCost.sDosage);
				stItemCost.sDosageUnit = SqlConvert.ToSqlString(stItemCost.sDosageUnit);
				stItemCost.sSpec = SqlConvert.ToSqlNumber(stItemCost.sSpec);
				stItemCost.sSpecUnit = SqlConvert.ToSqlString(stItemCost.sSpecUnit);
				stItemCost.sWasteRate = SqlConvert.ToSqlNumber(stItemCost.sWasteRate);
				stItemCost.sRealDosage = SqlConvert.ToSqlNumber(stItemCost.sRealDosage);
				stItemCost.sFetchUnit = SqlConvert.ToSqlString(stItemCost.sFetchUnit);
				stItemCost.sPrice = SqlConvert.ToSqlNumber(stItemCost.sPrice);
				stItemCost.sPriceUnit = SqlConvert.ToSqlString(stItemCost.sPriceUnit);
				stItemCost.sMoney = SqlConvert.ToSqlNumber(stItemCost.sMoney);
				// szTypeID and szOMID stored here form the key that GetGoodsItemCostRecordSet
				// later uses to match saved figures to list rows.
				sSql = "insert into tblGoodsItemCost";
				sSql += "(szGoodsID, szTypeID, szOMID, fDosage, szDosageUnit, fSpec, szSpecUnit, ";
				sSql += "fWasteRate, fRealDosage, szFetchUnit, fPrice, szPriceUnit, fMoney)";
				sSql += "values(";
				sSql += stItemCost.sGoodsID + ",";
				sSql += stItemCost.sTypeID + ",";
				sSql += stItemCost.sOMID + ",";
				sSql += stItemCost.sDosage + ",";
				sSql += stItemCost.sDosageUnit + ",";
				sSql += stItemCost.sSpec + ",";
				sSql += stItemCost.sSpecUnit + ",";
				sSql += stItemCost.sWasteRate + ",";
				sSql += stItemCost.sRealDosage + ",";
				sSql += stItemCost.sFetchUnit + ",";
				sSql += stItemCost.sPrice + ",";
				sSql += stItemCost.sPriceUnit + ",";
				sSql += stItemCost.sMoney + ")";

				bRet = Sqlca.ExecuteNonQuery(sSql);
				if (false == bRet)
				{
					base.LastError = Sqlca.LastError;
					Sqlca.RollbackTransaction();
					Sqlca.Close();
					return false;
				}
			}

			iCount = alAssistantCost.Count;
			for (i = 0; i < iCount; i++)
			{
				// Every element must be an st_AssistantCostInfo; szAssistantID is the key
				// GetAssistantRecordSet matches on.
				st_AssistantCostInfo stAssistantCost = (st_AssistantCostInfo)alAssistantCost[i];
				stAssistantCost.sGoodsID = SqlConvert.ToSqlString(stAssistantCost.sGoodsID);
				stAssistantCost.sAssistantID = SqlConvert.ToSqlString(stAssistantCost.sAssistantID);
				stAssistantCost.sNum = SqlConvert.ToSqlNumber(stAssistantCost.sNum);
				stAssistantCost.sMoney = SqlConvert.ToSqlNumber(stAssistantCost.sMoney);
				sSql = "insert into tblAssistantCost";
				sSql += "(szGoodsID, szAssistantID, fNum, fMoney)";
				sSql += "values(";
				sSql += stAssistantCost.sGoodsID + ",";
				sSql += stAssistantCost.sAssistantID + ",";
				sSql += stAssistantCost.sNum + ",";
				sSql += stAssistantCost.sMoney + ")";

				bRet = Sqlca.ExecuteNonQuery(sSql);
				if (false == bRet)
				{
					base.LastError = Sqlca.LastError;
					Sqlca.RollbackTransaction();
					Sqlca.Close();
					return false;
				}
			}

			iCount = alMachiningCost.Count;
			for (i = 0; i < iCount; i++)
			{
				// Every element must be an st_MachiningCostInfo; szMachiningID is the key
				// GetMachiningRecordSet matches on.
				st_MachiningCostInfo stMachiningCost = (st_MachiningCostInfo)alMachiningCost[i];
				stMachiningCost.sGoodsID = SqlConvert.ToSqlString(stMachiningCost.sGoodsID);
				stMachiningCost.sMachiningID = SqlConvert.ToSqlString(stMachiningCost.sMachiningID);
				stMachiningCost.sMoney = SqlConvert.ToSqlNumber(stMachiningCost.sMoney);
				sSql = "insert into tblMachiningCost";
				sSql += "(szGoodsID, szMachiningID, fMoney)";
				sSql += "values(";
				sSql += stMachiningCost.sGoodsID + ",";
				sSql += stMachiningCost.sMachiningID + ",";
				sSql += stMachiningCost.sMoney + ")";

				bRet = Sqlca.ExecuteNonQuery(sSql);
				if (false == bRet)
				{
					base.LastError = Sqlca.LastError;
					Sqlca.RollbackTransaction();
					Sqlca.Close();
					return false;
				}
			}

		// The two operator fields and the owner ID are converted as text and sRecordTime through
		// ToSqlDateTime; all other summary fields go through ToSqlNumber.
		stGoodsCost.sGoodsID = SqlConvert.ToSqlString(stGoodsCost.sGoodsID);
		stGoodsCost.sMachining = SqlConvert.ToSqlNumber(stGoodsCost.sMachining);
		stGoodsCost.sFactory = SqlConvert.ToSqlNumber(stGoodsCost.sFactory);
		stGoodsCost.sSell = SqlConvert.ToSqlNumber(stGoodsCost.sSell);
		stGoodsCost.sManage = SqlConvert.ToSqlNumber(stGoodsCost.sManage);
		stGoodsCost.sLogistics = SqlConvert.ToSqlNumber(stGoodsCost.sLogistics);
		stGoodsCost.sAllCost = SqlConvert.ToSqlNumber(stGoodsCost.sAllCost);
		stGoodsCost.sOutOperator = SqlConvert.ToSqlString(stGoodsCost.sOutOperator);
		stGoodsCost.sOutWarp = SqlConvert.ToSqlNumber(stGoodsCost.sOutWarp);
		stGoodsCost.sOutFactoryCost = SqlConvert.ToSqlNumber(stGoodsCost.sOutFactoryCost);
		stGoodsCost.sTaxOperator = SqlConvert.ToSqlString(stGoodsCost.sTaxOperator);
		stGoodsCost.sTaxWarp = SqlConvert.ToSqlNumber(stGoodsCost.sTaxWarp);
		stGoodsCost.sMarketCost = SqlConvert.ToSqlNumber(stGoodsCost.sMarketCost);
		stGoodsCost.sOwnerID = SqlConvert.ToSqlString(stGoodsCost.sOwnerID);
		stGoodsCost.sRecordTime = SqlConvert.ToSqlDateTime(stGoodsCost.sRecordTime);

			sSql = "insert into tblGoodsCost";
			sSql += "(szGoodsID, fMachining, fFactory, fSell, fManage, fLogistics,";
			sSql += "fAllCost, szOutOperator, fOutWarp, fOutFactoryCost, szTaxOperator,";
			sSql += "fTaxWarp, fMarketCost, szOwnerID, dtRecordTime)";
			sSql += "values(";
			sSql += stGoodsCost.sGoodsID + ",";
			sSql += stGoodsCost.sMachining + ",";
			sSql += stGoodsCost.sFactory + ",";
			sSql += stGoodsCost.sSell + ",";
			sSql += stGoodsCost.sManage + ",";
			sSql += stGoodsCost.sLogistics + ",";
			sSql += stGoodsCost.sAllCost + ",";
			sSql += stGoodsCost.sOutOperator + ",";
			sSql += stGoodsCost.sOutWarp + ",";
			sSql += stGoodsCost.sOutFactoryCost + ",";
			sSql += stGoodsCost.sTaxOperator + ",";
			sSql += stGoodsCost.sTaxWarp + ",";
			sSql += stGoodsCost.sMarketCost + ",";
			sSql += stGoodsCost.sOwnerID + ",";
			sSql += stGoodsCost.sRecordTime + ")";

			bRet = Sqlca.ExecuteNonQuery(sSql);
			if (false == bRet)
			{
				base.LastError = Sqlca.LastError;
				Sqlca.RollbackTransaction();
				Sqlca.Close();
				return false;
			}

			//提交事务
			bRet = Sqlca.CommitTransaction();
			// A failed commit still attempts a rollback before closing the connection.
			if (false == bRet)
			{
				base.LastError = Sqlca.LastError;
				Sqlca.RollbackTransaction();
				Sqlca.Close();
				return false;
			}
			
			// Closed on the success path as well, so every exit after a successful Open closes the
			// connection.
			Sqlca.Close();

			return true;
		}

		/// <summary>
		/// 检查指定的记录是否属于当前登陆人
		/// </summary>
		public bool CheckInGoods(string sGoodsID)
		{			
			// Delegates to the inherited CheckIn with the tblGoods table; the ownership rule
			// itself is decided there.
			return CheckIn("tblGoods", sGoodsID);
		}

		/// <summary>
		/// 检查项目中是否有计算成本
		/// </summary>
		public bool IsHaveCost(string sGoodsID)
		{
			// Counts summary rows for the goods; the count comes back as text, and only the exact
			// string "0" counts as no saved cost. A false return means either that the query
			// failed or that nothing is saved, and LastError tells which. The message says reports
			// can only be produced once the computed cost has been saved.
			bool bRet = false;
			string sSql = string.Empty;
			string sTempNum = string.Empty;
			
			sSql = "select count(*) from tblGoodsCost where szGoodsID = " + SqlConvert.ToSqlString(sGoodsID);
			bRet =  Sqlca.GetString(sSql, ref sTempNum);
			if (!bRet)
			{
				base.LastError = Sqlca.LastError;
				return false;
			}

			if (sTempNum == "0")
			{
				base.LastError = "当前款式还没有计算成本或计算成本后没有保存，只有保存计算的成本后才可以产生报表。";
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// 根据款式ID取款式用量成本信息
		/// </summary>
		public bool GetGoodsItemCostList(string sGoodsID, ref DataTable dtGoodsItemCost)
		{
			// Reads back saved material rows with their type name, passing nSequence and szOMID in
			// the order argument. A saved row whose szTypeID has no tblMaterialType entry drops
			// out of the join.
			bool bRet = false;
			string sTable = string.Empty;
			string sFiled = string.Empty;
			string sCondition = string.Empty;
			string sOrder = string.Empty;

			sTable = "tblGoodsItemCost, tblMaterialType";
			sFiled = "tblGoodsItemCost.*, tblMaterialType.szName as TypeName";
			sOrder = "tblMaterialType.nSequence, tblGoodsItemCost.szOMID";
			sCondition = "szGoodsID = " + SqlConvert.ToSqlString(sGoodsID);
			sCondition += " and tblMaterialType.szID = tblGoodsItemCost.szTypeID";

			bRet = base.GetRecordSet(sTable, sFiled, sOrder, sCondition, ref dtGoodsItemCost);

			if (false == bRet)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 根据款式ID取辅料成本信息
		/// </summary>
		public bool GetAssistantCostList(string sGoodsID, ref DataTable dtAssistantCost)
		{
			// Reads back saved assistant rows with name, unit ID and type ID from tblAssistant.
			// Saved rows whose szAssistantID has no tblAssistant entry drop out of the join.
			bool bRet = false;
			string sTable = string.Empty;
			string sFiled = string.Empty;
			string sCondition = string.Empty;
			string sOrder = string.Empty;

			sTable = "tblAssistantCost, tblAssistant";
			sFiled = "tblAssistantCost.*, tblAssistant.szName, tblAssistant.szUnitID, tblAssistant.szTypeID";
			sOrder = "tblAssistantCost.szAssistantID";
			sCondition = "szGoodsID = " + SqlConvert.ToSqlString(sGoodsID);
			sCondition += " and tblAssistantCost.szAssistantID = tblAssistant.szID";

			bRet = base.GetRecordSet(sTable, sFiled, sOrder, sCondition, ref dtAssistantCost);

			if (false == bRet)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 根据款式ID取加工成本信息
		/// </summary>
		public bool GetMachiningCostList(string sGoodsID, ref DataTable dtMachiningCost)
		{
			// Reads back saved machining rows with name and type ID from tblMachining. Saved rows
			// whose szMachiningID has no tblMachining entry drop out of the join.
			bool bRet = false;
			string sTable = string.Empty;
			string sFiled = string.Empty;
			string sCondition = string.Empty;
			string sOrder = string.Empty;

			sTable = "tblMachiningCost, tblMachining";
			sFiled = "tblMachiningCost.*, tblMachining.szName, tblMachining.szTypeID";
			sOrder = "tblMachiningCost.szMachiningID";
			sCondition = "szGoodsID = " + SqlConvert.ToSqlString(sGoodsID);
			sCondition += " and tblMachiningCost.szMachiningID = tblMachining.szID";

			bRet = base.GetRecordSet(sTable, sFiled, sOrder, sCondition, ref dtMachiningCost);

			if (false == bRet)
			{
				return false;
			}

			return true;
		}
	}
}
