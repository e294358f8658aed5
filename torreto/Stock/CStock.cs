/*
 * Manages stock-in receipts in tblStockIn and the running balances in tblStockNow, working through
 * the MMSBiz base and its Sqlca connection. CInStockOperate reads, checks out, checks in, deletes
 * and saves receipts. Saving a new receipt also adds its quantity to tblStockNow inside the same
 * transaction, while an edit rewrites only the receipt row and then calls CheckIn.
 * CNowStockOperate only lists tblStockNow rows. In both classes, GetQueryFilterString turns a
 * tab-separated list of filter values into where-clause text of the kind the record-set methods
 * accept.
 */
using System;
using System.Data;
using torreto.IxveTia.Data;
using torreto.MMSBase;

namespace torreto.Stock
{
	/// <summary>
	/// 入库单管理类
	/// </summary>
	public class CInStockOperate : MMSBiz
	{
		/// <summary>
		/// Passes the connection string, connection type and DBMS type straight to MMSBiz; the
		/// Sqlca object used below is inherited, not created here.
		/// </summary>
		public CInStockOperate(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType):base(sConnectString, ConnectType, DbmsType)
		{
		}
		
		/// <summary>
		/// 得到指定条件的数据
		/// </summary>
		public bool GetInStockRecordSet(string sFilter, ref DataTable dtInStock)
		{
			string sFilterValue;
			
			
			sFilterValue = string.Empty;

			// Starting from "1 = 1" lets a caller filter be appended with " and ", and an empty or
			// whitespace-only filter still leaves a valid condition. For example, "szOMID like
			// 'C%'" becomes "1 = 1 and szOMID like 'C%'".
			sFilterValue = "1 = 1";
			if (sFilter != null && sFilter.Trim().Length>0 )
			{
				// The caller's filter is appended as given, without trimming or any conversion.
				sFilterValue = sFilterValue + " and " + sFilter;  
			}
								
			// Delegates to base GetRecordSet with every tblStockIn column and the built condition,
			// and returns its bool result unchanged.
			return base.GetRecordSet("tblStockIn", "tblStockIn.*", "tblStockIn.szID", sFilterValue, ref dtInStock) ;
		}
				
		/// <summary>
		/// 取得入库单信息 
		/// </summary>
		public bool GetInStockInfoByID(string sInStockID, ref st_InStockInfo stInStockInfo)
		{
			int iRowCount;
			string sSqlString, sFilterValue;
			bool bReturnValue;
			DataTable dtInStock;
			DataRow drInStock;

			iRowCount = 0;
			sSqlString = string.Empty;
			sFilterValue = string.Empty;
			bReturnValue = false;
			dtInStock = null;
			drInStock = null;

			sFilterValue  = "select * from tblStockIn";  
			// Matches exactly one szID, with the ID turned into a SQL literal by ToSqlString
			// before it is concatenated.
			sFilterValue = sFilterValue + " where szID = " + SqlConvert.ToSqlString(sInStockID);
			// On query failure the Sqlca error is copied to LastError. With zero rows, LastError
			// gets a not-found message. In both cases stInStockInfo is left untouched and false is
			// returned.
			if (Sqlca.GetDataTable(sFilterValue, ref iRowCount, ref dtInStock))
			{
				if (iRowCount>0)
				{
					// Only the first row is read. Each column goes through ToString and is
					// HTML-decoded, so numeric and date columns arrive as display strings, not
					// typed values.
					drInStock = dtInStock.Rows[0];
					stInStockInfo.sID			= SqlConvert.ToHtmlDecodeString(drInStock["szID"].ToString());
					stInStockInfo.sOMID			= SqlConvert.ToHtmlDecodeString(drInStock["szOMID"].ToString());
					stInStockInfo.sOMName		= SqlConvert.ToHtmlDecodeString(drInStock["szOMName"].ToString());
					stInStockInfo.sInNum		= SqlConvert.ToHtmlDecodeString(drInStock["fInNum"].ToString());
					stInStockInfo.sInNumUnit	= SqlConvert.ToHtmlDecodeString(drInStock["szInNumUnit"].ToString());
					stInStockInfo.sInPrice		= SqlConvert.ToHtmlDecodeString(drInStock["fInPrice"].ToString());
					stInStockInfo.sInPriceUnit	= SqlConvert.ToHtmlDecodeString(drInStock["szInPriceUnit"].ToString());
					stInStockInfo.sPositionID	= SqlConvert.ToHtmlDecodeString(drInStock["szPositionID"].ToString());
					stInStockInfo.sInDate		= SqlConvert.ToHtmlDecodeString(drInStock["dtInDate"].ToString());
                    stInStockInfo.sManufacturerName = SqlConvert.ToHtmlDecodeString(drInStock["szManufacturerName"].ToString());
					stInStockInfo.sInEmployeeID = SqlConvert.ToHtmlDecodeString(drInStock["szInEmployeeID"].ToString());
					stInStockInfo.sQADate		= SqlConvert.ToHtmlDecodeString(drInStock["dtQADate"].ToString());
					stInStockInfo.sQAID			= SqlConvert.ToHtmlDecodeString(drInStock["szQAID"].ToString());
					stInStockInfo.sMemo			= SqlConvert.ToHtmlDecodeString(drInStock["szMemo"].ToString());
					stInStockInfo.sOwnerID		= SqlConvert.ToHtmlDecodeString(drInStock["szOwnerID"].ToString());
					// dtRecordTime is the only field not passed through ToHtmlDecodeString.
					stInStockInfo.sRecordTime	= drInStock["dtRecordTime"].ToString();

					bReturnValue = true;
				}
				else
				{
					LastError = "不存在指定的入库单信息";
					bReturnValue = false;
				}
			}
			else
			{
				LastError = Sqlca.LastError;
				bReturnValue = false;
			}
		
			return bReturnValue;
		}
		
		/// <summary>
		/// 取出入库单信息至编辑
		/// </summary>
		public bool CheckOutInStock(string sID)
		{
			// Checks the receipt out through the base CheckOut on tblStockIn. An edit saved
			// through SaveInStockInfo calls the matching CheckIn itself.
			return base.CheckOut("tblStockIn", sID) ;
		}
		
		/// <summary>
		/// 更新保存入库单信息
		/// </summary>
		public bool CheckInInStock(string sID)
		{
			// Calls base CheckIn on tblStockIn on its own, outside the transaction that
			// SaveInStockInfo's edit branch wraps around its CheckIn.
			return base.CheckIn("tblStockIn", sID) ;
		}
				
		/// <summary>
		/// 取得最大代号
		/// </summary>
		public bool GetMaxID(ref string sMaxID)
		{
			bool bReturnValue;

			bReturnValue = false;

			// New IDs come from base GenerateID for tblStockIn with 9 as its second argument.
			// SaveInStockInfo calls this when the requested ID already exists and when an insert
			// fails.
			bReturnValue = base.GenerateID("tblStockIn", 9, ref sMaxID) ;
			
			return bReturnValue;
		}
		
		/// <summary>
		/// 保存入库单信息
		/// </summary>
		public bool SaveInStockInfo(st_InStockInfo stInfo, string sMode)
		{
			int iIndex, iRowCount, iCreateTimes, iTmpCounter;
			string sSqlString, sKeyID, sTmpString, sMaterialID, sOMID, sNowOMID, sOMName, sMemo;
			string sOldStockNum, sMaterialStockUnit, sUnitConversionValue, sIsCanSplit;
			string sStockNum, sParentMaterialID, sNullStockNum;
			double dStockNum, dConversionStockNum;
			bool bReturnValue;
			DataTable dtTmp;
			DataRow drTmp;
		
			// Raw values are kept before the fields below are rewritten as SQL literals. sKeyID is
			// used for the existence check, CheckIn and the final ID comparison; sOMID for the
			// prefix test and unit lookup; the quantity and its unit for stock conversion.
			sKeyID =stInfo.sID;
			sOMID = stInfo.sOMID;
			sStockNum = stInfo.sInNum;
			sUnitConversionValue = stInfo.sInNumUnit;

			iIndex = 0; 
			iRowCount = 0;
			iCreateTimes = 1;
			iTmpCounter = 0;
			sSqlString = string.Empty;
			sTmpString = string.Empty;
			sMaterialID = string.Empty;
			sNowOMID = string.Empty;
			sOMName = string.Empty;

			sOldStockNum = string.Empty;
			sMaterialStockUnit = string.Empty;
			sIsCanSplit = string.Empty;
			sParentMaterialID = string.Empty;
            sMemo = string.Empty;

			sNullStockNum = string.Empty;
			dStockNum = 0.0;
			dConversionStockNum = 0.0;
			bReturnValue = false;

			dtTmp = null;
			drTmp = null;
                        
			// From here on every stInfo field holds SQL literal text that the statements below
			// paste in directly. The raw copies above are used wherever a plain value is needed.
			stInfo.sID = SqlConvert.ToSqlString(stInfo.sID);
			stInfo.sOMID = SqlConvert.ToSqlString(stInfo.sOMID);
			stInfo.sOMName = SqlConvert.ToSqlString(stInfo.sOMName);
			stInfo.sInNum = SqlConvert.ToSqlNumber(stInfo.sInNum);
			stInfo.sInNumUnit = SqlConvert.ToSqlString(stInfo.sInNumUnit);
			stInfo.sInPrice = SqlConvert.ToSqlNumber(stInfo.sInPrice);
			stInfo.sInPriceUnit = SqlConvert.ToSqlString(stInfo.sInPriceUnit);
			stInfo.sPositionID = SqlConvert.ToSqlString(stInfo.sPositionID);
			stInfo.sInDate = SqlConvert.ToSqlDate(stInfo.sInDate);
			stInfo.sManufacturerName = SqlConvert.ToSqlString(stInfo.sManufacturerName);
			stInfo.sInEmployeeID = SqlConvert.ToSqlString(stInfo.sInEmployeeID );
			stInfo.sQADate = SqlConvert.ToSqlDate(stInfo.sQADate);
			stInfo.sQAID = SqlConvert.ToSqlString(stInfo.sQAID);
			stInfo.sMemo = SqlConvert.ToSqlString(stInfo.sMemo);
			stInfo.sOwnerID = SqlConvert.ToSqlString(stInfo.sOwnerID);
			stInfo.sRecordTime = SqlConvert.ToSqlDateTime(stInfo.sRecordTime);

            // Literal forms of an empty parent ID and a null quantity. They are used when a
            // tblStockNow row is inserted without a parent, or for a splittable parent whose own
            // quantity is not set.
            sParentMaterialID = SqlConvert.ToSqlString(string.Empty);
            sNullStockNum = SqlConvert.ToSqlNumber((string)null);
			
			// Any sMode other than "edit" is treated as a new receipt. Edit rewrites the receipt
			// columns except szOwnerID and dtRecordTime, and issues no tblStockNow statement here.
			if (sMode == "edit")
			{
				sSqlString = "update tblStockIn set ";  
				sSqlString = sSqlString + "szOMID = " + stInfo.sOMID + ",";
				sSqlString = sSqlString + "szOMName = " + stInfo.sOMName + ",";
				sSqlString = sSqlString + "fInNum = " + stInfo.sInNum + ",";
				sSqlString = sSqlString + "szInNumUnit = " + stInfo.sInNumUnit + ",";
				sSqlString = sSqlString + "fInPrice = " + stInfo.sInPrice + ",";
				sSqlString = sSqlString + "szInPriceUnit = " + stInfo.sInPriceUnit + ",";
				sSqlString = sSqlString + "szPositionID = " + stInfo.sPositionID + ",";
				sSqlString = sSqlString + "dtInDate = " + stInfo.sInDate + ",";
				sSqlString = sSqlString + "szManufacturerName = " + stInfo.sManufacturerName + ",";
				sSqlString = sSqlString + "szInEmployeeID = " + stInfo.sInEmployeeID + ",";
				sSqlString = sSqlString + "dtQADate = " + stInfo.sQADate + ",";
				sSqlString = sSqlString + "szQAID = " + stInfo.sQAID + ",";
				sSqlString = sSqlString + "szMemo = " + stInfo.sMemo;
				sSqlString = sSqlString + " where szID = " + stInfo.sID;
			
				// The steps run in this order: Open, BeginTransaction, update, CheckIn,
				// CommitTransaction. Each failure copies Sqlca.LastError, rolls back once a
				// transaction has begun, closes the connection and returns false.
				bReturnValue = Sqlca.Open();
				if (!bReturnValue)
				{
					LastError = Sqlca.LastError;
					return false;
				}

				bReturnValue = Sqlca.BeginTransaction();
				if (!bReturnValue)
				{
					LastError = Sqlca.LastError;
					Sqlca.Close();
					return false;
				}

				bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
				if (!bReturnValue)
				{
					LastError = Sqlca.LastError;
					Sqlca.RollbackTransaction();
					Sqlca.Close();
					return false;
				}
			
				// CheckIn runs before the commit, so a failed check-in also rolls back the update.
				// It uses the raw sKeyID, not the quoted literal.
				bReturnValue = base.CheckIn("tblStockIn", sKeyID) ; 
				if (!bReturnValue)
				{
					LastError = Sqlca.LastError;
					Sqlca.RollbackTransaction();
					Sqlca.Close();
					return false;
				}
				
				bReturnValue = Sqlca.CommitTransaction();
				if (!bReturnValue)
				{
					LastError = Sqlca.LastError;
					Sqlca.Close();
					return false;
				}
			
				Sqlca.Close();
			}
			else
			{
				// If the requested ID is already taken, a fresh one from GetMaxID replaces it
				// before the connection opens. A failed GetMaxID ends the save with nothing
				// written.
				bReturnValue = IsExist("tblStockIn", "szID", sKeyID, "") ;
				if (bReturnValue)
				{
					if (GetMaxID(ref sTmpString))
					{
						stInfo.sID = SqlConvert.ToSqlString(sTmpString);
					}
					else
					{
						LastError = Sqlca.LastError;
						return false;
					}
				}

				bReturnValue = Sqlca.Open();
				if (!bReturnValue)
				{
					LastError = Sqlca.LastError;
					return false;
				}

				bReturnValue = Sqlca.BeginTransaction();
				if (!bReturnValue)
				{
					LastError = Sqlca.LastError;
					Sqlca.Close();
					return false;
				}

				sSqlString = "insert into tblStockIn";  
				sSqlString = sSqlString + "(szID, szOMID, szOMName, fInNum, szInNumUnit, fInPrice, szInPriceUnit, szPositionID, dtInDate, szManufacturerName, szInEmployeeID, dtQADate, szQAID, szMemo, szOwnerID, dtRecordTime) ";
				sSqlString = sSqlString + "values(";
				sSqlString = sSqlString + stInfo.sID + ",";
				sSqlString = sSqlString + stInfo.sOMID + ",";
				sSqlString = sSqlString + stInfo.sOMName + ",";
				sSqlString = sSqlString + stInfo.sInNum + ",";
				sSqlString = sSqlString + stInfo.sInNumUnit + ",";
				sSqlString = sSqlString + stInfo.sInPrice + ",";
				sSqlString = sSqlString + stInfo.sInPriceUnit + ",";
				sSqlString = sSqlString + stInfo.sPositionID + ",";
				sSqlString = sSqlString + stInfo.sInDate + ",";
				sSqlString = sSqlString + stInfo.sManufacturerName + ",";
				sSqlString = sSqlString + stInfo.sInEmployeeID + ",";
				sSqlString = sSqlString + stInfo.sQADate + ",";
				sSqlString = sSqlString + stInfo.sQAID + ",";
				sSqlString = sSqlString + stInfo.sMemo + ",";
				sSqlString = sSqlString + stInfo.sOwnerID + ",";
				sSqlString = sSqlString + stInfo.sRecordTime + ")";
			
				bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
				// Any failed insert, not only a duplicate key, is retried with a newly generated
				// ID. iCreateTimes runs 1 to 4, so there are four retries and five inserts at
				// most. If GetMaxID fails during a retry, the previous ID is tried again.
				while (!bReturnValue && (iCreateTimes < 5))
				{
					if (GetMaxID(ref sTmpString))
					{
						stInfo.sID = SqlConvert.ToSqlString(sTmpString);
					}
				
					// Same statement as the first insert, rebuilt so the new stInfo.sID is used.
					sSqlString = "insert into tblStockIn";  
					sSqlString = sSqlString + "(szID, szOMID, szOMName, fInNum, szInNumUnit, fInPrice, szInPriceUnit, szPositionID, dtInDate, szManufacturerName, szInEmployeeID, dtQADate, szQAID, szMemo, szOwnerID, dtRecordTime) ";
					sSqlString = sSqlString + "values(";
					sSqlString = sSqlString + stInfo.sID + ",";
					sSqlString = sSqlString + stInfo.sOMID + ",";
					sSqlString = sSqlString + stInfo.sOMName + ",";
					sSqlString = sSqlString + stInfo.sInNum + ",";
					sSqlString = sSqlString + stInfo.sInNumUnit + ",";
					sSqlString = sSqlString + stInfo.sInPrice + ",";
					sSqlString = sSqlString + stInfo.sInPriceUnit + ",";
					sSqlString = sSqlString + stInfo.sPositionID + ",";
					sSqlString = sSqlString + stInfo.sInDate + ",";
					sSqlString = sSqlString + stInfo.sManufacturerName + ",";
					sSqlString = sSqlString + stInfo.sInEmployeeID + ",";
					sSqlString = sSqlString + stInfo.sQADate + ",";
					sSqlString = sSqlString + stInfo.sQAID + ",";
					sSqlString = sSqlString + stInfo.sMemo + ",";
					sSqlString = sSqlString + stInfo.sOwnerID + ",";
					sSqlString = sSqlString + stInfo.sRecordTime + ")";
				
					bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
					iCreateTimes++;
				}

				// If the last attempt also fails, the open transaction is rolled back and nothing
				// is saved.
				if (!bReturnValue)
				{
					LastError = Sqlca.LastError;
					Sqlca.RollbackTransaction();
					Sqlca.Close();
					return false;
				}

				// Converts the entered quantity from its entry unit to the item's stock unit. If
				// either the unit lookup or the conversion fails, sStockNum keeps the entered
				// number and stock is adjusted by that.
				bReturnValue = base.GetOMStockUnit(sOMID, ref sMaterialStockUnit);
				if (bReturnValue)
				{
					dStockNum = TORRETODataConvert.StringToQuantity(sStockNum);
					bReturnValue = base.GetUnitConversionOMNum(sOMID, dStockNum, sUnitConversionValue, sMaterialStockUnit, ref dConversionStockNum);
					if (bReturnValue)
					{
						sStockNum = TORRETODataConvert.QuantityToString(dConversionStockNum);
					}
				}

				// The first character of the raw item ID picks the stock update. "C" and "M" IDs
				// change tblStockNow; any other prefix leaves tblStockNow alone, and only the
				// receipt is committed. sOMID must be non-empty, since Substring(0, 1) throws on
				// an empty string.
				if (("C" ==  sOMID.Substring(0, 1)))
				{
					// An existing balance row is increased in SQL (fStockNum = fStockNum +
					// quantity). Otherwise a row is created with that quantity and an empty parent
					// ID.
					bReturnValue = IsExist("tblStockNow", "szOMID", sOMID, "") ;
					if (bReturnValue)
					{
						sSqlString = "update tblStockNow set ";  
						sSqlString = sSqlString + "szOMName = " + stInfo.sOMName + ",";
						sSqlString = sSqlString + "fStockNum = fStockNum + " + SqlConvert.ToSqlNumber(sStockNum) + ",";
						sSqlString = sSqlString + "szMemo = " + stInfo.sMemo + "," ;
						sSqlString = sSqlString + "szOwnerID = " + stInfo.sOwnerID + ",";
						sSqlString = sSqlString + "dtRecordTime = " + stInfo.sRecordTime;
						sSqlString = sSqlString + " where szOMID = " + stInfo.sOMID;

						bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
						if (!bReturnValue)
						{
							LastError = Sqlca.LastError;
							Sqlca.RollbackTransaction();
							Sqlca.Close();
							return false;
						}
					}
					else
					{
						sSqlString = "insert into tblStockNow";  
						sSqlString = sSqlString + "(szOMID, szOMName, fStockNum, szParentMaterialID, szMemo, szOwnerID, dtRecordTime) ";
						sSqlString = sSqlString + "values(";
						sSqlString = sSqlString + stInfo.sOMID + ",";
						sSqlString = sSqlString + stInfo.sOMName + ",";
						sSqlString = sSqlString + SqlConvert.ToSqlNumber(sStockNum) + ",";
						sSqlString = sSqlString + sParentMaterialID + ",";
						sSqlString = sSqlString + stInfo.sMemo + ",";
						sSqlString = sSqlString + stInfo.sOwnerID + ",";
						sSqlString = sSqlString + stInfo.sRecordTime + ")";
						
						bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
						if (!bReturnValue)
						{
							LastError = Sqlca.LastError + sSqlString;
							Sqlca.RollbackTransaction();
							Sqlca.Close();
							return false;
						}
					}
				}
				else if ("M" ==  sOMID.Substring(0, 1))
				{
					// For "M" items, szIsCanSplit from tblMaterial decides whether the receipt is
					// spread over child materials.
					sSqlString = "select szIsCanSplit from tblMaterial where szID = " + stInfo.sOMID;
					bReturnValue = Sqlca.GetString(sSqlString, ref sIsCanSplit) ;
					if (!bReturnValue)
					{
						LastError = Sqlca.LastError + sSqlString;
						Sqlca.RollbackTransaction();
						Sqlca.Close();
						return false;
					}

					// Only the exact text "1" counts as splittable. Any other value, including an
					// empty one, takes the plain add-or-insert path below.
					if ("1" == sIsCanSplit)
					{
						// Children are the tblMaterial rows whose szParentMaterialID equals this
						// item. With none, the loop does nothing and only the parent-row check
						// after it runs.
						sSqlString = "select szID, szName, fNeedNum from tblMaterial where szParentMaterialID = " + stInfo.sOMID;
					
						bReturnValue = Sqlca.GetDataTable(sSqlString, ref iRowCount, ref dtTmp);
						if (!bReturnValue)
						{
							LastError = Sqlca.LastError + sSqlString;
							Sqlca.RollbackTransaction();
							Sqlca.Close();
							return false;
						}
						// The loop bound comes from the table's row count, not from iRowCount.
						iIndex = dtTmp.Rows.Count;
				
						for (iTmpCounter = 0; iTmpCounter < iIndex; iTmpCounter++)
						{
							drTmp = dtTmp.Rows[iTmpCounter];

							sNowOMID = SqlConvert.ToHtmlDecodeString(drTmp["szID"].ToString());
							sOldStockNum = SqlConvert.ToHtmlDecodeString(drTmp["fNeedNum"].ToString());
							// sMemo here holds the amount added to the child: fNeedNum through
							// StringToIntQuantity, times the converted receipt quantity. For
							// example, fNeedNum 3 with 2 received adds 6 to that child's balance.
							sMemo = TORRETODataConvert.DoubleToString((TORRETODataConvert.StringToIntQuantity(sOldStockNum) * TORRETODataConvert.StringToQuantity(sStockNum)));
							sOMName = SqlConvert.ToHtmlDecodeString(drTmp["szName"].ToString());
							
							// Each child balance is raised by that amount or, if missing, created
							// with it and with this item as its szParentMaterialID.
							bReturnValue = IsExist("tblStockNow", "szOMID", sNowOMID, "") ;
							if (bReturnValue)
							{
								sSqlString = "update tblStockNow set ";
								sSqlString = sSqlString + "szOMID = " + SqlConvert.ToSqlString(sNowOMID) + ",";
								sSqlString = sSqlString + "szOMName = " + SqlConvert.ToSqlString(sOMName) + ",";
								sSqlString = sSqlString + "fStockNum = fStockNum + " + sMemo + ","; 
								sSqlString = sSqlString + "szMemo = " + stInfo.sMemo + "," ;
								sSqlString = sSqlString + "szOwnerID = " + stInfo.sOwnerID + ",";
								sSqlString = sSqlString + "dtRecordTime = " + stInfo.sRecordTime;
								sSqlString = sSqlString + " where szOMID = " + SqlConvert.ToSqlString(sNowOMID);

								bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
								if (!bReturnValue)
								{
									LastError = Sqlca.LastError + sSqlString;
									Sqlca.RollbackTransaction();
									Sqlca.Close();
									return false;
								}
							}
							else
							{
								sSqlString = "insert into tblStockNow";  
								sSqlString = sSqlString + "(szOMID, szOMName, fStockNum, szParentMaterialID, szMemo, szOwnerID, dtRecordTime) ";
								sSqlString = sSqlString + "values(";
								sSqlString = sSqlString + SqlConvert.ToSqlString(sNowOMID) + ",";
								sSqlString = sSqlString + SqlConvert.ToSqlString(sOMName) + ",";
								sSqlString = sSqlString + sMemo + ",";
								sSqlString = sSqlString + stInfo.sOMID + ",";
								sSqlString = sSqlString + stInfo.sMemo + ",";
								sSqlString = sSqlString + stInfo.sOwnerID + ",";
								sSqlString = sSqlString + stInfo.sRecordTime + ")";
						
								bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
								if (!bReturnValue)
								{
									LastError = Sqlca.LastError + sSqlString;
									Sqlca.RollbackTransaction();
									Sqlca.Close();
									return false;
								}
							}
						}
						
						// The splittable item itself gets no quantity. Its tblStockNow row is
						// created only when missing, with a null fStockNum and an empty parent ID,
						// and an existing row is left unchanged.
						bReturnValue = IsExist("tblStockNow", "szOMID", sOMID, "") ;
						if (!bReturnValue)
						{
							sSqlString = "insert into tblStockNow";  
							sSqlString = sSqlString + "(szOMID, szOMName, fStockNum, szParentMaterialID, szMemo, szOwnerID, dtRecordTime) ";
							sSqlString = sSqlString + "values(";
							sSqlString = sSqlString + stInfo.sOMID + ",";
							sSqlString = sSqlString + stInfo.sOMName + ",";
							sSqlString = sSqlString + sNullStockNum + ",";
							sSqlString = sSqlString + sParentMaterialID + ",";
							sSqlString = sSqlString + stInfo.sMemo + ",";
							sSqlString = sSqlString + stInfo.sOwnerID + ",";
							sSqlString = sSqlString + stInfo.sRecordTime + ")";
					
							bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
							if (!bReturnValue)
							{
								LastError = Sqlca.LastError + sSqlString;
								Sqlca.RollbackTransaction();
								Sqlca.Close();
								return false;
							}
						}
					}
					else
					{
						// Non-splittable "M" items follow the same add-or-insert rule as "C"
						// items.
						bReturnValue = IsExist("tblStockNow", "szOMID", sOMID, "") ;
						if (bReturnValue)
						{
							sSqlString = "update tblStockNow set ";  
							sSqlString = sSqlString + "szOMName = " + stInfo.sOMName + ",";
							sSqlString = sSqlString + "fStockNum = fStockNum + " + SqlConvert.ToSqlNumber(sStockNum) + ",";
							sSqlString = sSqlString + "szMemo = " + stInfo.sMemo + "," ;
							sSqlString = sSqlString + "szOwnerID = " + stInfo.sOwnerID + ",";
							sSqlString = sSqlString + "dtRecordTime = " + stInfo.sRecordTime;
							sSqlString = sSqlString + " where szOMID = " + stInfo.sOMID;

							bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
							if (!bReturnValue)
							{
								LastError = Sqlca.LastError + sSqlString;
								Sqlca.RollbackTransaction();
								Sqlca.Close();
								return false;
							}
						}
						else
						{
							sSqlString = "insert into tblStockNow";  
							sSqlString = sSqlString + "(szOMID, szOMName, fStockNum, szParentMaterialID, szMemo, szOwnerID, dtRecordTime) ";
							sSqlString = sSqlString + "values(";
							sSqlString = sSqlString + stInfo.sOMID + ",";
							sSqlString = sSqlString + stInfo.sOMName + ",";
							sSqlString = sSqlString + SqlConvert.ToSqlNumber(sStockNum) + ",";
							sSqlString = sSqlString + sParentMaterialID + ",";
							sSqlString = sSqlString + stInfo.sMemo + ",";
							sSqlString = sSqlString + stInfo.sOwnerID + ",";
							sSqlString = sSqlString + stInfo.sRecordTime + ")";
						
							bReturnValue = Sqlca.ExecuteNonQuery(sSqlString);
							if (!bReturnValue)
							{
								LastError = Sqlca.LastError + sSqlString;
								Sqlca.RollbackTransaction();
								Sqlca.Close();
								return false;
							}
						}
					}
				}

				// The commit covers the receipt insert and all tblStockNow changes together; any
				// failure before it undoes all of them.
				bReturnValue = Sqlca.CommitTransaction();
				if (!bReturnValue)
				{
					LastError = Sqlca.LastError;
					Sqlca.Close();
					return false;
				}

				Sqlca.Close();

                // The raw requested ID is formatted the same way as stInfo.sID so the two literals
                // compare directly. If the ID was replaced, the save has succeeded but false is
                // returned, with LastError naming the old and new IDs. Callers must read LastError
                // to tell this case from a real failure.
                sTmpString = SqlConvert.ToSqlString(sKeyID);
				if (sTmpString != stInfo.sID)
				{
					LastError = "保存成功，编码已由" + sTmpString  + "调整为" + stInfo.sID; 
					return false;
				}
			}
			
			// Reached after a successful edit, or after a new receipt saved under its requested
			// ID.
			return true;
		}
	
		/// <summary>
		/// 删除指定入库单
		/// </summary>
		public bool DeleteInStock(string sID) 
		{
			// Delegates to base DeleteRecord, matching the given ID on the szID column of
			// tblStockIn.
			return base.DeleteRecord("tblStockIn", "szID", sID) ;
		}

		/// <summary>
		/// 根据过滤器标识生成Sql语句的where语句
		/// </summary>
		/// <param name="sQueryFilterValue">过滤器标识</param>
		/// <returns>where语句</returns>
		public string GetQueryFilterString(string sQueryFilterValue)
		{
			int iItemCount;
			string sSqlString, sTmpString;
			string[] sItemString;

			iItemCount	= 0;
			sSqlString	= string.Empty;
			sTmpString	= string.Empty;
			sItemString	= null;


			// Null or empty input gives an empty string rather than "1 = 1"; GetInStockRecordSet
			// treats that as no filter.
			if (sQueryFilterValue == null || string.Empty == sQueryFilterValue)
			{
				return string.Empty ;
			}

			// Fields are positional: 0 szID like, 1 szOMID like, 2 szPositionID in, 3 szOMID in, 4
			// and 5 dtInDate from and to, 6 szInEmployeeID in, 7 szOwnerID in. Fields past index 7
			// are ignored, and missing trailing fields are skipped.
			sItemString = sQueryFilterValue.Split('\t');

			iItemCount = sItemString.Length;

			if (iItemCount > 0){
				sTmpString = SqlConvert.ToSqlString(sItemString[0]);
				// The first field sets how the text starts: its like clause, or "1 = 1" when it is
				// blank. Every later clause can then begin with " and ".
				sSqlString = ("null" != sTmpString && "''" != sTmpString) ? "tblStockIn.szID like " + sTmpString : "1 = 1";
			}

			if (iItemCount > 1){
				sTmpString = SqlConvert.ToSqlString(sItemString[1]);
				// A field is skipped when its converted literal is "null" or "''", which is how
				// blank input is recognised.
				if (("null" != sTmpString) && ("''" != sTmpString))
				{
					sSqlString = sSqlString + " and tblStockIn.szOMID like " + sTmpString;
				}
			}


			if (iItemCount > 2){
				sTmpString = SqlConvert.ToSqlString(sItemString[2]);
				if (("null" != sTmpString) && ("''" != sTmpString))
				{
					// List fields pass the already converted literal through ToInSqlString to
					// build the text after "in".
					sTmpString = SqlConvert.ToInSqlString(sTmpString);
					sSqlString = sSqlString + " and tblStockIn.szPositionID in " + sTmpString;
				}
			}

			if (iItemCount > 3){
				sTmpString = SqlConvert.ToSqlString(sItemString[3]);
				if (("null" != sTmpString) && ("''" != sTmpString))
				{
					sTmpString = SqlConvert.ToInSqlString(sTmpString);
					sSqlString = sSqlString + " and tblStockIn.szOMID in " + sTmpString;
				}
			}
			
			if (iItemCount > 4){			
				// Date bounds go through ToSqlDate instead, and both bounds are inclusive.
				sTmpString = SqlConvert.ToSqlDate(sItemString[4]);
				if (("null" != sTmpString) && ("''" != sTmpString))
				{
					sSqlString = sSqlString + " and tblStockIn.dtInDate >= " + sTmpString;
				}
			}

			if (iItemCount > 5){			
				sTmpString = SqlConvert.ToSqlDate(sItemString[5]);
				if (("null" != sTmpString) && ("''" != sTmpString))
				{
					sSqlString = sSqlString + " and tblStockIn.dtInDate <= " + sTmpString;
				}
			}


			if (iItemCount > 6){			
				sTmpString = SqlConvert.ToSqlString(sItemString[6]);
				if (("null" != sTmpString) && ("''" != sTmpString))
				{
					sTmpString = SqlConvert.ToInSqlString(sTmpString);
					sSqlString = sSqlString + " and tblStockIn.szInEmployeeID in " + sTmpString;
				}
			}


			if (iItemCount > 7){
				sTmpString = SqlConvert.ToSqlString(sItemString[7]);
				if (("null" != sTmpString) && ("''" != sTmpString))
				{
					sTmpString = SqlConvert.ToInSqlString(sTmpString);
					sSqlString = sSqlString + " and tblStockIn.szOwnerID in " + sTmpString;
				}
			}

			return sSqlString;
		}
	}

	/// <summary>
	/// 库存一览类
	/// </summary>
	public class CNowStockOperate : MMSBiz
	{
		/// <summary>
		/// Passes the connection settings straight to MMSBiz, like the stock-in class.
		/// </summary>
		public CNowStockOperate(string sConnectString, enumConnectType ConnectType, enumDbmsType DbmsType):base(sConnectString, ConnectType, DbmsType)
		{
		}
		
		/// <summary>
		/// 得到指定条件的数据
		/// </summary>
		public bool GetNowStockRecordSet(string sFilter, ref DataTable dtNowStock)
		{
			string sFilterValue;
			
			
			sFilterValue = string.Empty;
			// Unlike the stock-in version, a caller filter is used on its own, not appended to "1
			// = 1"; only an empty or whitespace filter is replaced by "1 = 1".
			if (sFilter != null && sFilter.Trim().Length>0 )
			{
				sFilterValue = sFilter;  
			}
			else
			{
				sFilterValue = "1 = 1";
			}
								
			// Delegates to base GetRecordSet with every tblStockNow column and returns its result
			// unchanged.
			return base.GetRecordSet("tblStockNow", "tblStockNow.*", "tblStockNow.szOMID", sFilterValue, ref dtNowStock) ;   
		}

		/// <summary>
		/// 根据过滤器标识生成Sql语句的where语句
		/// </summary>
		/// <param name="sQueryFilterValue">过滤器标识</param>
		/// <returns>where语句</returns>
		public string GetQueryFilterString(string sQueryFilterValue)
		{
			int iItemCount;
			string sSqlString, sTmpString;
			string[] sItemString;

			iItemCount	= 0;
			sSqlString	= string.Empty;
			sTmpString	= string.Empty;
			sItemString	= null;


			if (sQueryFilterValue == null || string.Empty == sQueryFilterValue)
			{
				return string.Empty ;
			}

			sItemString = sQueryFilterValue.Split('\t');

			iItemCount = sItemString.Length;

			// Positional fields: 0 szOMID like, 1 szOMID in, 2 szOwnerID in. There is no "1 = 1"
			// start here, so a blank first field leaves the text beginning with " and ".
			if (iItemCount > 0){
				sTmpString = SqlConvert.ToSqlString(sItemString[0]);
				if (("null" != sTmpString) && ("''" != sTmpString))
				{
					sSqlString = sSqlString + "tblStockNow.szOMID like " + sTmpString;
				}
			}


			if (iItemCount > 1){
				sTmpString = SqlConvert.ToSqlString(sItemString[1]);
				if (("null" != sTmpString) && ("''" != sTmpString))
				{
					sTmpString = SqlConvert.ToInSqlString(sTmpString);
					sSqlString = sSqlString + " and tblStockNow.szOMID in " + sTmpString;
				}
			}

			if (iItemCount > 2){
				sTmpString = SqlConvert.ToSqlString(sItemString[2]);
				if (("null" != sTmpString) && ("''" != sTmpString))
				{
					sTmpString = SqlConvert.ToInSqlString(sTmpString);
					sSqlString = sSqlString + " and tblStockNow.szOwnerID in " + sTmpString;
				}
			}

			// That leading " and " is five characters long and is cut off here. For example, input
			// "\tX" yields " and tblStockNow.szOMID in ...", which becomes "tblStockNow.szOMID in
			// ...". All-blank fields give an empty string.
			if (sSqlString.StartsWith(" and "))
			{
				sSqlString = sSqlString.Substring(5);
			}

			return sSqlString;
		}
	}
}
