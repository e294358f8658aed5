/*
 * Turns C# values into text that can be placed directly in SQL statements for SQL Server, Oracle
 * or Access, chosen by the DbmsType inherited from WTCDB. Strings are HTML-encoded and have single
 * quotes doubled; dates are formatted and wrapped in single quotes, or in # signs for Access;
 * numbers are written with the invariant culture. Missing or unparsable input becomes the bare
 * word null. The short overloads pass this.DbmsType and a default format to the longest overload
 * of each group, which does the work. Two further helpers map a DBMS type to an OLE DB provider
 * name and HTML-decode text read back from the database.
 */
namespace torreto.IxveTia.Data.DB
{
	using System;
	using System.Web.UI;

	/// <summary>
	/// 数据类型转换类，主要是C#与Sql Server间数据类型的转换
	/// </summary>
    public class WTCDBConvert : WTCDB
    {
        #region Constant Defintion
        /// <summary>
        /// Date-only format used by ToSqlDate and the date-and-time format used by
        /// ToSqlDateTime(DateTime); both put the year first with dashes between the date parts.
        /// </summary>
        private const string sDefaultDateFormat     ="yyyy-MM-dd";
        private const string sDefaultDateTimeFormat ="yyyy-MM-dd HH:mm:ss";
        #endregion

        #region Construction Interface

        public WTCDBConvert()
        {
        }

        public WTCDBConvert(enumDbmsType DbmsType)
        {
            this.DbmsType = DbmsType;
        }
        #endregion

        #region DatabaseValue To ProviderString

        /// <summary>
        /// 将一个数据库类型转换为数据提供程序(D用：Access需要这些设置)
        /// 比如：输入为SQLServer类型的数据库枚举值，则输出为SQL Serer数据提供程序的字符串SQLOLEDB
        /// </summary>
        /// <returns></returns>
        public string ToProvider()
        {
            return ToProvider(this.DbmsType);
        }

        /// <summary>
        /// 将一个数据库类型转换为数据提供程序(D用：Access需要这些设置)
        /// 比如：输入为SQLServer类型的数据库枚举值，则输出为SQL Serer数据提供程序的字符串SQLOLEDB
        /// </summary>
        /// <param name="enumDbms">数据库类型</param>
        /// <returns>数据提供程序的字符串</returns>
        public string ToProvider(enumDbmsType enumDbms)
        {
            string sProvider = string.Empty;

            // Any value not listed, Invalid included, gets the SQL Server provider name.
            switch (enumDbms)
            {
                case enumDbmsType.SQLServer:
                    sProvider = "SQLOLEDB";
                    break;
                case enumDbmsType.Oracle:
                    sProvider = "MSDAORA";
                    break;
                case enumDbmsType.Access:
                    sProvider = "Microsoft.Jet.OLEDB.4.0";
                    break;
                default:
                    sProvider = "SQLOLEDB";
                    break;
            }

            return sProvider;
        }
        #endregion

        #region String Convert

        /// <summary>
        /// 将一个字符串(null以及任何其他情况)转换为Sql数据类型
        /// 并增加一对单引号使其符合在Sql中的要求(默认增加一对单引号)
        /// </summary>
        /// <param name="sString">目标字符串</param>
        /// <returns>转换后的字符串</returns>
        public string ToSqlString(string sString)
        {
            return ToSqlString(sString, this.DbmsType, true);
        }

        /// <summary>
        /// 将一个字符串(null以及任何其他情况)转换为Sql数据类型(根据情况可增加单引号)
        /// </summary>
        /// <param name="sString">目标字符串</param>
        /// <param name="bAddFormatString">转换后是否需要增加前后的单引号</param>
        /// <returns>转换后的字符串</returns>
        public string ToSqlString(string sString, bool bAddFormatString)
        {
            return ToSqlString(sString, this.DbmsType, bAddFormatString);
        }

        /// <summary>
        /// 将一个字符串(null以及任何其他情况)转换为Sql数据类型(根据情况可增加单引号)
        /// </summary>
        /// <param name="sString">目标字符串</param>
        /// <param name="enumDbms">数据库类型</param>
        /// <param name="bAddFormatString">转换后是否需要增加前后的单引号</param>
        /// <returns>转换后的字符串</returns>
        public string ToSqlString(string sString, enumDbmsType enumDbms, bool bAddFormatString)
        {
            int nIndex = 0;

            string sReturn = string.Empty;

            System.Web.UI.Page p = null;


            // null maps to the SQL keyword null without quotes, and an empty string maps to two
            // quotes, whatever bAddFormatString says.
            if (null == sString)
            {
                return "null";
            }
            if (string.Empty == sString)
            {
                return "''";
            }
            p = new System.Web.UI.Page();
            sReturn = sString;
            // HtmlEncode runs before quote doubling, so characters such as < and & reach the
            // database as HTML entities and need decoding on the way out, for example with
            // ToHtmlDecodeString.
            sReturn = p.Server.HtmlEncode(sReturn);
            // All four branches, default included, run the same quote-doubling loop, so the DBMS
            // type does not change the result.
            switch (enumDbms)
            {
                #region SQLServer

                case enumDbmsType.SQLServer:
                    #region 对单引号进行处理
                    do
                    {
                        // Each quote found gets a second quote inserted before it, and the search
                        // resumes past the pair. If the encoded text is a'b: the quote is found at
                        // 1, the text becomes a''b, nIndex becomes 3, the next search finds
                        // nothing, and the loop stops.
                        nIndex = sReturn.IndexOf("'", nIndex);
                        if (-1 == nIndex)
                        {
                            break;
                        }
                        sReturn = sReturn.Insert(nIndex, "'");
                        nIndex += 2;
                    } while (nIndex < sReturn.Length);
                    #endregion
                    break;

                #endregion

                #region Oracle
                case enumDbmsType.Oracle:
                    #region 对单引号进行处理
                    do
                    {
                        nIndex = sReturn.IndexOf("'", nIndex);
                        if (-1 == nIndex)
                        {
                            break;
                        }
                        sReturn = sReturn.Insert(nIndex, "'");
                        nIndex += 2;
                    } while (nIndex < sReturn.Length);
                    #endregion
                    break;
                #endregion

                #region Access
                case enumDbmsType.Access:
                    #region 对单引号进行处理
                    do
                    {
                        nIndex = sReturn.IndexOf("'", nIndex);
                        if (-1 == nIndex)
                        {
                            break;
                        }
                        sReturn = sReturn.Insert(nIndex, "'");
                        nIndex += 2;
                    } while (nIndex < sReturn.Length);
                    #endregion
                    break;
                #endregion

                default:
                    #region 对单引号进行处理
                    do
                    {
                        nIndex = sReturn.IndexOf("'", nIndex);
                        if (-1 == nIndex)
                        {
                            break;
                        }
                        sReturn = sReturn.Insert(nIndex, "'");
                        nIndex += 2;
                    } while (nIndex < sReturn.Length);
                    #endregion
                    break;

            }
            #region 加上单引号
            // Outer quotes are added after doubling, so an encoded a'b with bAddFormatString true
            // becomes 'a''b'.
            if (bAddFormatString)
            {
                sReturn = "'" + sReturn + "'";
            }
            #endregion 加上单引号
            return sReturn;
        }

        /// <summary>
        /// 将一个字符串转为Sql的In(...)格式
        /// 输入为一个逗号分隔、首尾带引号的字符串，首字符作为各项的引号
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        public string ToInSqlString(string sString)
        {
            string strFirstSymbol = string.Empty;
            string strReplaceSymbol = string.Empty;
            string strTmp = string.Empty;
            // The input needs at least one character: an empty string makes Substring throw, and
            // null throws as well.
            strFirstSymbol = sString.Substring(0, 1);
            // Quotes inside the items are doubled before the commas are expanded, so this step
            // never doubles the quotes the comma step adds. For 'a'b,c' the inner text a'b,c
            // becomes a''b,c.
            if (sString.Length >= 2 && sString.EndsWith(strFirstSymbol))
            {
                string strInner = sString.Substring(1, sString.Length - 2);
                strInner = strInner.Replace(strFirstSymbol, strFirstSymbol + strFirstSymbol);
                sString = strFirstSymbol + strInner + strFirstSymbol;
            }
            // Each comma becomes quote-comma-quote, so 'a''b,c' ends as ('a''b','c') and 'x,y' as
            // ('x','y'); spaces next to commas stay inside the items.
            strReplaceSymbol = sString.Replace(",", strFirstSymbol + "," + strFirstSymbol);
            strTmp = "(" + strReplaceSymbol + ")";
            return strTmp;
        }

        #endregion

        #region DataTime Convert

        /// <summary>
        /// 将一个字符串转化为Sql格式类型
        /// </summary>
        /// <param name="sDate">目标字符串</param>
        /// <returns>转换后的字符串</returns>
        public string ToSqlDate(string sDate)
        {
            DateTime dtDate;

            #region 检查时间格式的合法性
            try
            {
                // DateTime.Parse uses the current culture; any string it rejects, null included,
                // yields the bare word null.
                dtDate = DateTime.Parse(sDate);
            }
            catch
            {
                return "null";
            }
            #endregion
            // The yyyy-MM-dd format drops the time part.
            return ToSqlDateTime(dtDate, this.DbmsType, sDefaultDateFormat, true);
        }

        /// <summary>
        /// 将一个Datetime转化为Sql格式类型
        /// </summary>
        /// <param name="dtDate">目标DateTime</param>
        /// <returns>转换后的字符串</returns>
        public string ToSqlDate(DateTime dtDate)
        {
            return ToSqlDateTime(dtDate, this.DbmsType, sDefaultDateFormat, true);
        }

        /// <summary>
        /// 将一个字符串转化为Sql格式类型
        /// </summary>
        /// <param name="sDateTime">目标字符串</param>
        /// <returns>转换后的字符串</returns>
        public string ToSqlDateTime(string sDateTime)
        {
            return ToSqlDateTime(sDateTime, this.DbmsType, true);

        }

        /// <summary>
        /// 将一个Datetime转化为Sql格式类型
        /// </summary>
        /// <param name="dtDateTime">目标DateTime</param>
        /// <returns>转换后的字符串</returns>
        public string ToSqlDateTime(DateTime dtDateTime)
        {
            return ToSqlDateTime(dtDateTime, this.DbmsType, sDefaultDateTimeFormat, true);
        }

        /// <summary>
        /// 将一个Datetime转化为Sql格式类型
        /// </summary>
        /// <param name="dtDateTime">目标DateTime</param>
        /// <param name="enumDbms">数据库类型</param>
        /// <param name="sFormat">格式字符串</param>
        /// <param name="bAddFormatString">转换后是否需要增加前后的单引号</param>
        /// <returns>转换后的字符串</returns>
        public string ToSqlDateTime(DateTime dtDateTime, enumDbmsType enumDbms, string sFormat, bool bAddFormatString)
        {
            string sDateTimeString = string.Empty;
            string sReturn = string.Empty;

            // DateTime.MinValue, the default of an unassigned DateTime, is written as null.
            if (DateTime.MinValue == dtDateTime)
            {
                return "null";
            }

            // Formatting uses the current culture: the dashes are literal, while ':' in the format
            // is replaced by that culture's time separator.
            sDateTimeString = dtDateTime.ToString(sFormat);
            sReturn = this.ToSqlDateTime(sDateTimeString, enumDbms, bAddFormatString);
            return sReturn;
        }

        /// <summary>
        /// 将一个字符串转化为时间Sql格式类型
        /// </summary>
        /// <param name="sDateTimeString">目标DateTimeString</param>
        /// <param name="enumDbms">数据库类型</param>
        /// <param name="bAddFormatString">转换后是否需要增加前后的单引号</param>
        /// <returns>转换后的字符串</returns>
        public string ToSqlDateTime(string sDateTimeString, enumDbmsType enumDbms, bool bAddFormatString)
        {
            string sReturn = string.Empty;

            if (null == sDateTimeString || string.Empty == sDateTimeString)
            {
                return "null";
            }
            // Quotes are doubled here directly, without the HTML encoding that ToSqlString
            // applies.
            sReturn = sDateTimeString.Replace("'", "''");

            switch (enumDbms)
            {
                // Access takes date literals between # signs; every other DBMS gets single quotes.
                case enumDbmsType.Access:
                    if (bAddFormatString)
                    {
                        sReturn = "#" + sReturn + "#";
                    }
                    break;
                default:
                    if (bAddFormatString)
                    {
                        sReturn = "'" + sReturn + "'";
                    }
                    break;
            }
            return sReturn;
        }
        #endregion

        #region Number Convert

        /// <summary>
        /// 将一个数字类型转化为Sql数值类型(可通过减小精度避免过多小数)
        /// </summary>
        /// <param name="nNumber">目标精度</param>
        /// <returns>转换后的字符串</returns>
        public string ToSqlNumber(int nNumber)
        {
            // An int always converts to double exactly, so this simply reuses the double overload.
            double dNumber = (double)nNumber;

            return ToSqlNumber(dNumber);

        }

        /// <summary>
        /// 将一个普通字符串转化为Sql数值类型(可通过减小精度避免过多小数)
        /// 其中sNumber字符串不加单引号
        /// </summary>
        /// <param name="sNumber">目标数值字符串</param>
        /// <returns>转换后的字符串</returns>
        public string ToSqlNumber(string sNumber)
        {
            if (null == sNumber || string.Empty == sNumber)
            {
                return "null";
            }

            double dNumber;
            try
            {
                // Parsing uses the current culture but output uses the invariant one, so in a
                // culture with a decimal comma the input 1,5 comes out as 1.5.
                dNumber = double.Parse(sNumber);
            }
            catch
            {
                return "null";
            }
            return ToSqlNumber(dNumber);
        }
        /// <summary>
        /// 将一个数字类型转化为Sql数值类型(可通过减小精度避免过多小数)
        /// </summary>
        /// <param name="dNumber">目标精度</param>
        /// <returns>转换后的字符串</returns>
        public string ToSqlNumber(double dNumber)
        {
            // NaN becomes null; infinities are not filtered and go through ToString.
            if (Double.IsNaN(dNumber))
            {
                return "null";
            }
            // InvariantCulture gives a dot as the decimal separator and no group separators, so
            // 1234.5 is written as 1234.5 in any locale.
            return dNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion

        #region in string
        /// <summary>
        /// 从数据库获取的数据转化为HTML编码
        /// </summary>
        /// <param name="sDatabaseString">需要转化的字符</param>
        /// <returns>转以后的字符</returns>
        public string ToHtmlDecodeString(string sDatabaseString)
        {
            string sRetStrings=string.Empty;

            Page webpage = null; 

            webpage=new Page(); 
            // Reverses the HTML encoding that ToSqlString applies before storing; for example,
            // &amp; turns back into &.
            sRetStrings=webpage.Server.HtmlDecode(sDatabaseString);

            return sRetStrings;
        }

        #endregion
    }
}
