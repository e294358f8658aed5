/*
 * Static helpers that parse strings into dates and numbers and format numbers back to text,
 * without letting a parse error escape. Parsers that return bool report failure and leave the ref
 * argument untouched; those that return a value give 0 instead. Rounding and display use per-kind
 * precisions and format strings from TORRETOAppInfo, so numeric, quantity, price, money and
 * exchange values each follow their own setting.
 */
using System;

namespace torreto.IxveTia.Data
{
	public class TORRETODataConvert : TORRETO
	{
		/// <summary>
		/// TORRETODataConvert 的构造函数
		/// </summary>
		public TORRETODataConvert()
		{
		}

		public static bool DtStringToTbdtString(string sDateTime, ref string sTbDateTime)
		{
			DateTime dtDateTime = DateTime.Now;
            
            try
			{
                // Parsing uses the current culture; on failure sTbDateTime keeps the caller's
                // value.
                dtDateTime = DateTime.Parse(sDateTime);
                // The minutes-only format drops seconds, so a time of 08:30:59 is written as
                // 08:30.
                sTbDateTime = dtDateTime.ToString("yyyy-MM-dd HH:mm");
			}
			catch
			{
				return false;
			}

			return true;
		}

        public static bool StringToDateTime(string sDateTime, ref DateTime DT)
        {
            try
            {
                // DT is assigned only when parsing succeeds.
                DT = DateTime.Parse(sDateTime);
            }
            catch
            {
                return false;
            }

            return true;
        }

		public static int StringToInt(string sInt)
		{
			int nInt = 0;
            
			try
			{
				// Any failure, including null, overflow or text with a decimal point such as 12.5,
				// gives 0, so a result of 0 cannot be told apart from bad input.
				nInt = int.Parse(sInt);
			}
			catch
			{
				nInt = 0;
			}

			return nInt;
		}

		public static bool StringToDouble(string sDouble, ref double dDouble)
		{
			try
			{
				// The ref value changes only on success; null and unparsable text return false.
				dDouble = double.Parse(sDouble);
			}
			catch
			{
				return false;
			}
			return true;
		}

		public static double StringToDouble(string sDouble)
		{
			double dDouble = 0;

			try
			{
				// Same parse as above, but failure is folded into 0.
				dDouble = double.Parse(sDouble);
			}
			catch
			{
				dDouble = 0;
			}
			return dDouble;
		}

		public static double StringToNumeric(string sDouble)
		{
			double dDouble = 0;

			try
			{
				dDouble = double.Parse(sDouble);
				// Math.Round rounds midpoints to even by default, so with a precision of 2, 0.125
				// gives 0.12, not 0.13; a parse failure or an out-of-range precision both end in
				// 0.
				dDouble = Math.Round(dDouble, TORRETOAppInfo.NumericPrecision);
			}
			catch
			{
				dDouble = 0;
			}
			return dDouble;
		}

		public static double StringToQuantity(string sDouble)
		{
			double dDouble = 0;

			try
			{
				dDouble = double.Parse(sDouble);
				// Same parse-then-round steps as StringToNumeric, with the quantity precision and
				// the same midpoint-to-even rounding.
				dDouble =Math.Round(dDouble, TORRETOAppInfo.QuantityPrecision);
			}
			catch
			{
				dDouble = 0;
			}
			return dDouble;
		}

		public static double StringToIntQuantity(string sDouble)
		{
			double dDouble = 0;

			try
			{
				dDouble = double.Parse(sDouble);
				dDouble =Math.Round(dDouble, TORRETOAppInfo.IntQuantityPrecision);
			}
			catch
			{
				dDouble = 0;
			}
			return dDouble;
		}

		public static double StringToPrice(string sDouble)
		{
			double dDouble = 0;

			try
			{
				dDouble = double.Parse(sDouble);
				dDouble = Math.Round(dDouble, TORRETOAppInfo.PricePrecision);
			}
			catch
			{
				dDouble = 0;
			}
			return dDouble;
		}

		public static double StringToMoney(string sDouble)
		{
			double dDouble = 0;

			try
			{
				dDouble = double.Parse(sDouble);
				dDouble = Math.Round(dDouble, TORRETOAppInfo.MoneyPrecision);
			}
			catch
			{
				dDouble = 0;
			}
			return dDouble;
		}

		public static double StringToExchange(string sDouble)
		{
			double dDouble = 0;

			try
			{
				dDouble = double.Parse(sDouble);
				dDouble = Math.Round(dDouble, TORRETOAppInfo.ExchangePrecision);
			}
			catch
			{
                dDouble = 0;
			}
			return dDouble;
		}

		public static double DoubleToNumeric(double dDouble)
		{
			// Unlike the String* versions, there is no try block, so an out-of-range precision
			// from TORRETOAppInfo throws here.
			return Math.Round(dDouble, TORRETOAppInfo.NumericPrecision);
		}

		public static double DoubleToQuantity(double dDouble)
		{
			return Math.Round(dDouble, TORRETOAppInfo.QuantityPrecision);
		}

		public static double DoubleToIntQuantity(double dDouble)
		{
			return Math.Round(dDouble, TORRETOAppInfo.IntQuantityPrecision);
		}

		public static double DoubleToPrice(double dDouble)
		{
			return Math.Round(dDouble, TORRETOAppInfo.PricePrecision);
		}

		public static double DoubleToMoney(double dDouble)
		{
			return Math.Round(dDouble, TORRETOAppInfo.MoneyPrecision);
		}

		public static double DoubleToExchange(double dDouble)
		{
			return Math.Round(dDouble, TORRETOAppInfo.ExchangePrecision);
		}

		/// <summary>
		/// 将一个十进制双精度浮点数强制转换为字符串
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string DoubleToString(double dDouble)
		{
			// The one-argument overloads all pass false, so zero is printed rather than blanked.
			return DoubleToString(dDouble, false);
		}

		/// <summary>
		/// 将一个十进制双精度浮点数强制转换为字符串，如果需要，灼灼为0的数转换为空串
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string DoubleToString(double dDouble, bool bIsZeroToEmpty)
		{
			if(bIsZeroToEmpty)
			{
				// 0 == dDouble is also true for -0.0, so negative zero is blanked too; values that
				// only round to zero in the format are not.
				if(0 == dDouble)
					return string.Empty;
			}

			// Uses the current culture's default format, so the decimal separator follows the
			// locale.
			return dDouble.ToString();
		}

		/// <summary>
		/// 基础精度字符串转换
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string NumericToString(double dDouble)
		{
			return NumericToString(dDouble, false);
		}

		/// <summary>
		/// 基础精度字符串转换，如果需要，灼灼为0的数转换为空串
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string NumericToString(double dDouble, bool bIsZeroToEmpty)
		{
			if(bIsZeroToEmpty)
			{
				if(0 == dDouble)
					return string.Empty;
			}

			// The format string comes from TORRETOAppInfo; the value is not rounded first, so
			// rounding is whatever that format does.
			return dDouble.ToString(TORRETOAppInfo.NumericFormat);
		}

		/// <summary>
		/// 数量精度字符串转换
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string QuantityToString(double dDouble)
		{
			return QuantityToString(dDouble, false);
		}

		/// <summary>
		/// 数量精度字符串转换，如果需要，灼灼为0的数转换为空串
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string QuantityToString(double dDouble, bool bIsZeroToEmpty)
		{
			if(bIsZeroToEmpty)
			{
				if(0 == dDouble)
					return string.Empty;
			}

			return dDouble.ToString(TORRETOAppInfo.QuantityFormat);
		}

		/// <summary>
		/// 整型数量精度字符串转换
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string IntQuantityToString(double dDouble)
		{
			return IntQuantityToString(dDouble, false);
		}

		/// <summary>
		/// 整型数量精度字符串转换
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string IntQuantityToString(double dDouble, bool bIsZeroToEmpty)
		{
			if(bIsZeroToEmpty)
			{
				if(0 == dDouble)
					return string.Empty;
			}

			// Same blank-on-zero rule and TORRETOAppInfo format lookup as the other *ToString
			// pairs.
			return dDouble.ToString(TORRETOAppInfo.IntQuantityFormat);
		}

		/// <summary>
		/// 单价精度字符串转换
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string PriceToString(double dDouble)
		{
			return PriceToString(dDouble, false);
		}

		/// <summary>
		/// 单价精度字符串转换，如果需要，灼灼为0的数转换为空串
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string PriceToString(double dDouble, bool bIsZeroToEmpty)
		{
			if(bIsZeroToEmpty)
			{
				if(0 == dDouble)
					return string.Empty;
			}

			return dDouble.ToString(TORRETOAppInfo.PriceFormat);
		}

		/// <summary>
		/// 金额精度字符串转换
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string MoneyToString(double dDouble)
		{
			return MoneyToString(dDouble, false);
		}

		/// <summary>
		/// 金额精度字符串转换，如果需要，灼灼为0的数转换为空串
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string MoneyToString(double dDouble, bool bIsZeroToEmpty)
		{
			if(bIsZeroToEmpty)
			{
				if(0 == dDouble)
					return string.Empty;
			}

			return dDouble.ToString(TORRETOAppInfo.MoneyFormat);
		}

		/// <summary>
		/// 汇率精度字符串转换
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string ExchangeToString(double dDouble)
		{
			return ExchangeToString(dDouble, false);
		}

		/// <summary>
		/// 汇率精度字符串转换，如果需要，灼灼为0的数转换为空串
		/// </summary>
		/// <param name="dDouble"></param>
		/// <returns></returns>
		public static string ExchangeToString(double dDouble, bool bIsZeroToEmpty)
		{
			if(bIsZeroToEmpty)
			{
				if(0 == dDouble)
					return string.Empty;
			}

			return dDouble.ToString(TORRETOAppInfo.ExchangeFormat);
        }
    }
}
