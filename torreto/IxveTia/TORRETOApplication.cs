/*
 * Defines an event-argument type carrying one string and one integer, and a static class that
 * gathers per-request application information from the ASP.NET HttpContext. The SDKey properties
 * read FunctionValue.xml under the site's Resource folder and Base64 decode one column of its
 * first row. They cache the decoded text in Session under the property's own name, and the numeric
 * ones shift it by a fixed offset. Their setters re-encode a value and write the whole file back.
 * The remaining properties return login and employee values held in Session, plus fixed precisions
 * and matching "f" format strings.
 */
using System;
using System.Web;
using System.IO;
using System.Data;

using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.VersionControl;
using torreto.IxveTia.Web.UI;

namespace torreto.IxveTia
{
	/// <summary>
	/// Event data with one free string and one free integer; the parameterless form starts them at
	/// empty and zero.
	/// </summary>
	public class TORRETOEventArgs:EventArgs
	{
		private string _sParm=string.Empty;
		private int _nParm=0;
		public TORRETOEventArgs()
		{
			this.sParm = string.Empty;
			this.nParm = 0;
		}
		/// <summary>
		/// Stores both values as given; a null string is kept in the field, but the sParm getter
		/// reports it as empty.
		/// </summary>
		public TORRETOEventArgs(string asParm,int anParm)
		{
			this.sParm = asParm;
			this.nParm = anParm;
		}
        /// <summary>
        /// 获得或者设置字符串变量sParm,此时获得的字符串不为空。
        /// 
        /// </summary>
		public string sParm
		{
			get
			{
				// Null is turned into an empty string here, so readers of sParm never need a null
				// check.
				if (_sParm == null)
					return string.Empty;
				else
					return _sParm;
			}
			set
			{
				_sParm = value;
			}
		}
        /// <summary>
        /// 获得或者设置整型变量nParm
        /// </summary>
		public int nParm
		{
			get
			{
				return _nParm;
			}
			set
			{
				_nParm = value;
			}
		}
	}

	/// <summary>
	/// All members are static and most use HttpContext.Current, so they work only inside an ASP.NET
	/// request; the SDKey and delete-check properties also need session state to be available.
	/// </summary>
	public class TORRETOAppInfo
	{
		public TORRETOAppInfo()
		{
		}
        /// <summary>
        /// 获得SDKey配置信息文件的名称，该文件位于网站的子目录下
        /// </summary>
		public static string SDKeyFileName
		{
			get
			{
				string sFileName = string.Empty;

				// The path is rebuilt from the current request on every call and is not cached.
				sFileName = HttpContext.Current.Request.PhysicalApplicationPath + "\\Resource\\TORRETO\\XML\\FunctionValue.xml";
				
				return sFileName;
			}
		}
        /// <summary>
        /// 获得保存在SDKey配置信息文件中的第一个数
        /// </summary>
		public static int SDKey1
		{
			get
			{
				int    nRes = 0;
				string sSerial = string.Empty;
				string sConStr = string.Empty;
				string sValue = string.Empty;
				string sDecode = string.Empty;
				DataSet dsSDKey = null;

				object oSessionTemp = null;

				// Once the decoded text is cached under "SDKey1", the file is not read again for
				// this session, so later changes to the file are not seen until a new session
				// starts.
				oSessionTemp = HttpContext.Current.Session["SDKey1"];
				if (oSessionTemp == null)
				{
					dsSDKey = new DataSet("dsSDKey");
					sConStr = SDKeyFileName;

					if (File.Exists(sConStr))
					{
						dsSDKey.ReadXml(sConStr);
					}
					else
					{
						// A missing file gives 0 with no offset applied and nothing cached, so the
						// next call checks for the file again.
						return 0;
					}
					// Needs a FunctionValue table with at least one row and a Value1 column; if
					// the table or the row is absent, the indexing throws.
					sValue = dsSDKey.Tables["FunctionValue"].Rows[0]["Value1"].ToString();
					// Base64Decode fills sDecode with the decoded text; the second ref output,
					// sSerial, is not read afterwards.
					TORRETOCodeConvert.Base64Decode(sValue,ref sDecode,ref sSerial);

					HttpContext.Current.Session["SDKey1"] = sDecode;
				}
				else
				{
					sDecode = (string)oSessionTemp;
				}
				// The stored text is converted and shifted by 15: if StringToInt yields 100, the
				// property returns 85.
				nRes = TORRETODataConvert.StringToInt(sDecode);
				nRes = nRes - 15;

				return nRes;
			}
			// Encodes the decimal text of the value exactly as given, with no offset applied, and
			// rewrites the whole file. Nothing is written when the file is missing, and the
			// "SDKey1" session entry read by the getter is left unchanged.
			set
			{
				int    nCode = 0;
				string sEncode = string.Empty;
				string sConStr = string.Empty;
				DataSet dsSDKey = null;

				dsSDKey = new DataSet("dsSDKey");
				sConStr = SDKeyFileName;
				nCode = value;

				sEncode = TORRETOCodeConvert.Base64Encode(nCode.ToString());

				if (File.Exists(sConStr))
				{
					dsSDKey.ReadXml(sConStr);
					dsSDKey.Tables["FunctionValue"].Rows[0]["Value1"] = sEncode;
					dsSDKey.WriteXml(sConStr);
				}
			}
		}
        /// <summary>
        /// 获得保存在SDKey配置信息文件中的第二个数
        /// </summary>
		public static int SDKey2
		{
			// Same read path as SDKey1, but with column Value2, session key "SDKey2" and an offset
			// of +108; for example, 100 becomes 208.
			get
			{
				int    nRes = 0;
				string sSerial = string.Empty;
				string sConStr = string.Empty;
				string sValue = string.Empty;
				string sDecode = string.Empty;
				DataSet dsSDKey = null;

				object oSessionTemp = null;

				oSessionTemp = HttpContext.Current.Session["SDKey2"];
				if (oSessionTemp == null)
				{
					dsSDKey = new DataSet("dsSDKey");
					sConStr = SDKeyFileName;

					if (File.Exists(sConStr))
					{
						dsSDKey.ReadXml(sConStr);
					}
					else
					{
						return 0;
					}
					sValue = dsSDKey.Tables["FunctionValue"].Rows[0]["Value2"].ToString();
					TORRETOCodeConvert.Base64Decode(sValue,ref sDecode,ref sSerial);

					HttpContext.Current.Session["SDKey2"] = sDecode;
				}
				else
				{
					sDecode = (string)oSessionTemp;
				}
				nRes = TORRETODataConvert.StringToInt(sDecode);
				nRes = nRes + 108;

				return nRes;
			}
			// Same write path as the SDKey1 setter, targeting Value2.
			set
			{
				int    nCode = 0;
				string sEncode = string.Empty;
				string sConStr = string.Empty;
				DataSet dsSDKey = null;
				
				dsSDKey = new DataSet("dsSDKey");
				sConStr = SDKeyFileName;
				nCode = value;

				sEncode = TORRETOCodeConvert.Base64Encode(nCode.ToString());

				if (File.Exists(sConStr))
				{
					dsSDKey.ReadXml(sConStr);
					dsSDKey.Tables["FunctionValue"].Rows[0]["Value2"] = sEncode;
					dsSDKey.WriteXml(sConStr);
				}
			}
		}
        /// <summary>
        /// 获得保存在SDKey配置信息文件中的第三个数
        /// </summary>
		public static int SDKey3
		{
			// Same read path as SDKey1, with column Value3, session key "SDKey3" and an offset of
			// -35; for example, 100 becomes 65.
			get
			{
				int    nRes = 0;
				string sSerial = string.Empty;
				string sConStr = string.Empty;
				string sValue = string.Empty;
				string sDecode = string.Empty;
				DataSet dsSDKey = null;

				object oSessionTemp = null;

				oSessionTemp = HttpContext.Current.Session["SDKey3"];

				if (oSessionTemp == null)
				{
					dsSDKey = new DataSet("dsSDKey");
					sConStr = SDKeyFileName;

					if (File.Exists(sConStr))
					{
						dsSDKey.ReadXml(sConStr);
					}
					else
					{
						return 0;
					}
					sValue = dsSDKey.Tables["FunctionValue"].Rows[0]["Value3"].ToString();
					TORRETOCodeConvert.Base64Decode(sValue,ref sDecode,ref sSerial);

					HttpContext.Current.Session["SDKey3"] = sDecode;
				}
				else
				{
					sDecode = (string)oSessionTemp;
				}
				nRes = TORRETODataConvert.StringToInt(sDecode);
				nRes = nRes - 35;

				return nRes;
			}
			// Same write path as the SDKey1 setter, targeting Value3.
			set
			{
				int    nCode = 0;
				string sEncode = string.Empty;
				string sConStr = string.Empty;
				DataSet dsSDKey = null;
				
				dsSDKey = new DataSet("dsSDKey");
				sConStr = SDKeyFileName;
				nCode = value;

				sEncode = TORRETOCodeConvert.Base64Encode(nCode.ToString());

				if (File.Exists(sConStr))
				{
					dsSDKey.ReadXml(sConStr);
					dsSDKey.Tables["FunctionValue"].Rows[0]["Value3"] = sEncode;
					dsSDKey.WriteXml(sConStr);
				}
			}
		}
        /// <summary>
        /// 获得保存在SDKey配置信息文件中的第四个数
        /// </summary>
		public static int SDKey4
		{
			// Same read path as SDKey1, with column Value4, session key "SDKey4" and an offset of
			// +123; for example, 100 becomes 223.
			get
			{
				int    nRes = 0;
				string sSerial = string.Empty;
				string sConStr = string.Empty;
				string sValue = string.Empty;
				string sDecode = string.Empty;
				DataSet dsSDKey = null;

				object oSessionTemp = null;

				oSessionTemp = HttpContext.Current.Session["SDKey4"];
				if (oSessionTemp == null)
				{
					dsSDKey = new DataSet("dsSDKey");
					sConStr = SDKeyFileName;

					if (File.Exists(sConStr))
					{
						dsSDKey.ReadXml(sConStr);
					}
					else
					{
						return 0;
					}
					sValue = dsSDKey.Tables["FunctionValue"].Rows[0]["Value4"].ToString();
					TORRETOCodeConvert.Base64Decode(sValue,ref sDecode,ref sSerial);

					HttpContext.Current.Session["SDKey4"] = sDecode;
				}
				else
				{
					sDecode = (string)oSessionTemp;
				}
				nRes = TORRETODataConvert.StringToInt(sDecode);
				nRes = nRes + 123;

				return nRes;
			}
			// Same write path as the SDKey1 setter, targeting Value4.
			set
			{
				int    nCode = 0;
				string sEncode = string.Empty;
				string sConStr = string.Empty;
				DataSet dsSDKey = null;
				
				dsSDKey = new DataSet("dsSDKey");
				sConStr = SDKeyFileName;
				nCode = value;

				sEncode = TORRETOCodeConvert.Base64Encode(nCode.ToString());

				if (File.Exists(sConStr))
				{
					dsSDKey.ReadXml(sConStr);
					dsSDKey.Tables["FunctionValue"].Rows[0]["Value4"] = sEncode;
					dsSDKey.WriteXml(sConStr);
				}
			}
		}
        /// <summary>
        /// 获得保存在SDKey配置信息文件中的第五个字符串
        /// </summary>
		public static string SDKey5
		{
			// Same read path as the numeric keys, but the decoded text of Value5 is returned
			// unchanged; a missing file gives an empty string.
			get
			{
				string    sRes = string.Empty;
				string sSerial = string.Empty;
				string sConStr = string.Empty;
				string sValue = string.Empty;
				string sDecode = string.Empty;
				DataSet dsSDKey = null;

				object oSessionTemp = null;

				oSessionTemp = HttpContext.Current.Session["SDKey5"];
				if (oSessionTemp == null)
				{
					dsSDKey = new DataSet("dsSDKey");
					sConStr = SDKeyFileName;

					if (File.Exists(sConStr))
					{
						dsSDKey.ReadXml(sConStr);
					}
					else
					{
						return string.Empty;
					}
					sValue = dsSDKey.Tables["FunctionValue"].Rows[0]["Value5"].ToString();
					TORRETOCodeConvert.Base64Decode(sValue,ref sDecode,ref sSerial);

					HttpContext.Current.Session["SDKey5"] = sDecode;
				}
				else
				{
					sDecode = (string)oSessionTemp;
				}
				sRes = sDecode;

				return sRes;
			}
			// Encodes the string itself, with no number conversion, into Value5; as with the other
			// setters, the session copy is not refreshed.
			set
			{
				string    sCode = string.Empty;
				string sEncode = string.Empty;
				string sConStr = string.Empty;
				DataSet dsSDKey = null;
				
				dsSDKey = new DataSet("dsSDKey");
				sConStr = SDKeyFileName;
				sCode = value;

				sEncode = TORRETOCodeConvert.Base64Encode(sCode);

				if (File.Exists(sConStr))
				{
					dsSDKey.ReadXml(sConStr);
					dsSDKey.Tables["FunctionValue"].Rows[0]["Value5"] = sEncode;
					dsSDKey.WriteXml(sConStr);
				}
			}
		}
        /// <summary>
        /// 获得保存在SDKey配置信息文件中的第六个字符串
        /// </summary>
		public static string SDKey6
		{
			// Read-only: it has no setter, so in this class Value6 changes only through the file
			// itself.
			get
			{
				string    sRes = string.Empty;
				string sSerial = string.Empty;
				string sConStr = string.Empty;
				string sValue = string.Empty;
				string sDecode = string.Empty;
				DataSet dsSDKey = null;

				object oSessionTemp = null;

				oSessionTemp = HttpContext.Current.Session["SDKey6"];
				if (oSessionTemp == null)
				{
					dsSDKey = new DataSet("dsSDKey");
					sConStr = SDKeyFileName;

					if (File.Exists(sConStr))
					{
						dsSDKey.ReadXml(sConStr);
					}
					else
					{
						return string.Empty;
					}
					sValue = dsSDKey.Tables["FunctionValue"].Rows[0]["Value6"].ToString();
					TORRETOCodeConvert.Base64Decode(sValue,ref sDecode,ref sSerial);

					HttpContext.Current.Session["SDKey6"] = sDecode;
				}
				else
				{
					sDecode = (string)oSessionTemp;
				}
				sRes = sDecode;

				return sRes;
			}
		}
        /// <summary>
        /// 获得保存在SDKey配置信息文件中的第七个字符串
        /// </summary>
		public static string SDKey7
		{
			// Same read path as SDKey5, using Value7 and session key "SDKey7".
			get
			{
				string    sRes = string.Empty;
				string sSerial = string.Empty;
				string sConStr = string.Empty;
				string sValue = string.Empty;
				string sDecode = string.Empty;
				DataSet dsSDKey = null;

				object oSessionTemp = null;

				oSessionTemp = HttpContext.Current.Session["SDKey7"];
				if (oSessionTemp == null)
				{
					dsSDKey = new DataSet("dsSDKey");
					sConStr = SDKeyFileName;

					if (File.Exists(sConStr))
					{
						dsSDKey.ReadXml(sConStr);
					}
					else
					{
						return string.Empty;
					}
					sValue = dsSDKey.Tables["FunctionValue"].Rows[0]["Value7"].ToString();
					TORRETOCodeConvert.Base64Decode(sValue,ref sDecode,ref sSerial);

					HttpContext.Current.Session["SDKey7"] = sDecode;
				}
				else
				{
					sDecode = (string)oSessionTemp;
				}
				sRes = sDecode;

				return sRes;
			}
			set
			{
				string    sCode = string.Empty;
				string sEncode = string.Empty;
				string sConStr = string.Empty;
				DataSet dsSDKey = null;
				
				dsSDKey = new DataSet("dsSDKey");
				sConStr = SDKeyFileName;
				sCode = value;

				sEncode = TORRETOCodeConvert.Base64Encode(sCode);

				if (File.Exists(sConStr))
				{
					dsSDKey.ReadXml(sConStr);
					dsSDKey.Tables["FunctionValue"].Rows[0]["Value7"] = sEncode;
					dsSDKey.WriteXml(sConStr);
				}
			}
		}
        /// <summary>
        /// 获得保存在SDKey配置信息文件中的第八个字符串
        /// </summary>
		public static string SDKey8
		{
			// Same read path as SDKey5, using Value8 and session key "SDKey8".
			get
			{
				string    sRes = string.Empty;
				string sSerial = string.Empty;
				string sConStr = string.Empty;
				string sValue = string.Empty;
				string sDecode = string.Empty;
				DataSet dsSDKey = null;

				object oSessionTemp = null;

				oSessionTemp = HttpContext.Current.Session["SDKey8"];
				if (oSessionTemp == null)
				{
					dsSDKey = new DataSet("dsSDKey");
					sConStr = SDKeyFileName;

					if (File.Exists(sConStr))
					{
						dsSDKey.ReadXml(sConStr);
					}
					else
					{
						return string.Empty;
					}
					sValue = dsSDKey.Tables["FunctionValue"].Rows[0]["Value8"].ToString();
					TORRETOCodeConvert.Base64Decode(sValue,ref sDecode,ref sSerial);

					HttpContext.Current.Session["SDKey8"] = sDecode;
				}
				else
				{
					sDecode = (string)oSessionTemp;
				}
				sRes = sDecode;

				return sRes;
			}
			set
			{
				string    sCode = string.Empty;
				string sEncode = string.Empty;
				string sConStr = string.Empty;
				DataSet dsSDKey = null;
				
				dsSDKey = new DataSet("dsSDKey");
				sConStr = SDKeyFileName;
				sCode = value;

				sEncode = TORRETOCodeConvert.Base64Encode(sCode);

				if (File.Exists(sConStr))
				{
					dsSDKey.ReadXml(sConStr);
					dsSDKey.Tables["FunctionValue"].Rows[0]["Value8"] = sEncode;
					dsSDKey.WriteXml(sConStr);
				}
			}
		}
        /// <summary>
        /// 获得删除检查xml文件
        /// </summary>
		public static DataTable DeleteCheckXmlData
		{
			// Loads deletecheck.xml once per session and keeps its RefTable table in Session under
			// "dtDeleteCheck".
			get
			{
				string sFileName = string.Empty;
				DataSet dsDeleteCheck = null;
				DataTable dtTable = null;

				object oSessionTemp = null;

				oSessionTemp = HttpContext.Current.Session["dtDeleteCheck"];
				if (oSessionTemp == null)
				{
					dsDeleteCheck = new DataSet("dsDeleteCheck");
					sFileName = HttpContext.Current.Request.PhysicalApplicationPath + "\\Resource\\TORRETO\\XML\\deletecheck.xml";

					if (File.Exists(sFileName))
					{
						dsDeleteCheck.ReadXml(sFileName);
					}
					else
					{
						// Returns null when the file is missing. A file without a RefTable table
						// also yields null, and since null is what gets stored, the file is read
						// again on the next call.
						return null;
					}
					dtTable = dsDeleteCheck.Tables["RefTable"];

					HttpContext.Current.Session["dtDeleteCheck"] = dtTable;
				}
				else
				{
					dtTable = (DataTable)oSessionTemp;
				}
				return dtTable;
			}
		}

        /// <summary>
        /// 获得Session中的登陆者信息
        /// </summary>
		public static string LoginID
		{
			get
			{
				object oSessionTemp = null;

				// Returns the session's LoginID as text, or an empty string when the session has
				// no such entry.
				oSessionTemp = HttpContext.Current.Session["LoginID"];
				if (oSessionTemp != null)
				{
					return oSessionTemp.ToString();
				}
				return string.Empty;
			}
		}
        /// <summary>
        /// 获取登录者的IP地址
        /// </summary>
		public static string UserHostIPAddress
		{
			get
			{
				// Address of the client as reported for the current request.
				return HttpContext.Current.Request.UserHostAddress;
			}
		}
        /// <summary>
        /// Session唯一标识符
        /// </summary>
		public static string SessionID
		{
			get
			{
				return HttpContext.Current.Session.SessionID;
			}
		}
        /// <summary>
        /// 获取Session中的员工编号
        /// </summary>
		public static string EmployeeID
		{
			get
			{
				object oSessionTemp = null;

				// Same pattern as LoginID: the session entry as text, or empty when absent;
				// EmployeeName, DepartmentID and DepartmentName below work the same way.
				oSessionTemp = HttpContext.Current.Session["EmployeeID"];
				if (oSessionTemp != null)
				{
					return oSessionTemp.ToString();
				}
				return string.Empty;
			}
		}
        /// <summary>
        /// 获得Session中的员工姓名
        /// </summary>
		public static string EmployeeName
		{
			get
			{
				object oSessionTemp = null;

				oSessionTemp = HttpContext.Current.Session["EmployeeName"];
				if (oSessionTemp != null)
				{
					return oSessionTemp.ToString();
				}
				return string.Empty;
			}
		}
        /// <summary>
        /// 获取Session中的员所在部门编号
        /// </summary>
		public static string DepartmentID
		{
			get
			{
				object oSessionTemp = null;

				oSessionTemp = HttpContext.Current.Session["DepartmentID"];
				if (oSessionTemp != null)
				{
					return oSessionTemp.ToString();
				}
				return string.Empty;
			}
		}
        /// <summary>
        /// 获得Session中的员所在部门名称
        /// </summary>
		public static string DepartmentName
		{
			get
			{
				object oSessionTemp = null;

				oSessionTemp = HttpContext.Current.Session["DepartmentName"];
				if (oSessionTemp != null)
				{
					return oSessionTemp.ToString();
				}
				return string.Empty;
			}
		}
        /// <summary>
        /// DecimalType类型的精度常量
        /// </summary>
		public static int NumericPrecision
		{
			get
			{
				// Fixed precisions in decimal places; each one feeds the matching Format property
				// below.
				return 2;
			}
		}
        /// <summary>
        /// RealType类型的精度常量
        /// </summary>
		public static int DecimalPrecision
		{
			get
			{
				return 8;
			}
		}
        /// <summary>
        /// 定量数整型部份的精度常量
        /// </summary>
		public static int IntQuantityPrecision
		{
			get
			{
				return 0;
			}
		}
        /// <summary>
        /// 定量数定量部份的精度常量
        /// </summary>
		public static int QuantityPrecision
		{
			get
			{
				return 3;
			}
		}
        /// <summary>
        /// 单价类型的精度常量
        /// </summary>
		public static int PricePrecision
		{
			get
			{
				return 2;
			}
		}
        /// <summary>
        /// 金额类型的精度常量
        /// </summary>
		public static int MoneyPrecision
		{
			get
			{
				return 2;
			}
		}
        /// <summary>
        /// 换算类型的精度常量
        /// </summary>
		public static int ExchangePrecision
		{
			get
			{
				return 2;
			}
		}
        /// <summary>
        /// 生成DecimalType类型的格式化控制字符串
        /// </summary>
		public static string NumericFormat
		{
			get
			{
				string sRes = string.Empty;

				// Builds a .NET fixed-point format specifier from the precision: 2 gives "f2", so
				// 3.14159.ToString("f2") yields "3.14".
				sRes = "f" + TORRETOAppInfo.NumericPrecision.ToString();
				return sRes;
			}
		}
        /// <summary>
        /// 生成RealType类型的格式化控制字符串
        /// </summary>
		public static string DecimalFormat
		{
			get
			{
				string sRes = string.Empty;

				// Precision 8 gives "f8".
				sRes = "f" + TORRETOAppInfo.DecimalPrecision.ToString();
				return sRes;
			}
		}
        /// <summary>
        /// 生成定量数中整数部分的格式化控制字符串
        /// </summary>
		public static string IntQuantityFormat
		{
			get
			{
				string sRes = string.Empty;

				// Precision 0 gives "f0", which rounds to a whole number; for example, 2.6 prints
				// as "3".
				sRes = "f" + TORRETOAppInfo.IntQuantityPrecision.ToString();
				return sRes;
			}
		}
        /// <summary>
        /// 生成定量数定量部分的格式化控制字符串
        /// </summary>
		public static string QuantityFormat
		{
			get
			{
				string sRes = string.Empty;

				// Precision 3 gives "f3"; for example, 1.5 prints as "1.500".
				sRes = "f" + TORRETOAppInfo.QuantityPrecision.ToString();
				return sRes;
			}
		}
        /// <summary>
        /// 生成单价类型的格式化控制字符串
        /// </summary>
		public static string PriceFormat
		{
			get
			{
				string sRes = string.Empty;

				sRes = "f" + TORRETOAppInfo.PricePrecision.ToString();
				return sRes;
			}
		}
        /// <summary>
        /// 生成金额类型的格式化控制字符串
        /// </summary>
		public static string MoneyFormat
		{
			get
			{
				string sRes = string.Empty;

				sRes = "f" + TORRETOAppInfo.MoneyPrecision.ToString();
				return sRes;
			}
		}
        /// <summary>
        /// 生成换算类型的格式化控制字符串
        /// </summary>
		public static string ExchangeFormat
		{
			get
			{
				string sRes = string.Empty;

				sRes = "f" + TORRETOAppInfo.ExchangePrecision.ToString();
				return sRes;
			}
		}
        /// <summary>
        /// 获得用于替换NULL权限的字符串
        /// </summary>
		public static string NoRightTextBoxPrompt
		{
			get
			{
				// Text shown in place of a value the operator has no right to see; TORRETOEditPage
				// puts it into such text boxes.
				return "保密";
			}
		}
	}
}
