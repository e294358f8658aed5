using System;

namespace torreto.IxveTia.Data
{
	/// <summary>
	/// Members take implicit values from zero in order, so String is the default, and inserting or
	/// reordering members shifts any stored numbers. Numeric accepts both integer and decimal
	/// input, unlike Integer and Decimal. IntQuantity is the whole-number counterpart of Quantity.
	/// </summary>
	public enum enumTextBoxDataType
	{
        /// <summary>
        /// 字符串
        /// </summary>
        String,
        /// <summary>
        /// 日期
        /// </summary>
        Date,
        /// <summary>
        /// 日期时间
        /// </summary>
        DateTime,
        /// <summary>
        /// 整数
        /// </summary>
        Integer,
        /// <summary>
        /// 小数
        /// </summary>
        Decimal,
        /// <summary>
        /// 数字，不区分整数小数
        /// </summary>
        Numeric,
        /// <summary>
        /// 百分比
        /// </summary>
        Percent,
        /// <summary>
        /// 整数数量
        /// </summary>
        IntQuantity,
        /// <summary>
        /// 数量
        /// </summary>
        Quantity,
        /// <summary>
        /// 单价
        /// </summary>
        Price,
        /// <summary>
        /// 金额
        /// </summary>
        Money,
        /// <summary>
        /// 汇率
        /// </summary>
        Exchange,
        /// <summary>
        /// 电子邮件
        /// </summary>
        Email,
        /// <summary>
        /// 网址
        /// </summary>
        Http
	}
}
