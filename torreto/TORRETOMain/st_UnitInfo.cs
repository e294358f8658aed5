/*
 * Defines a plain value-type record of unit data, with every field held as a string.
 */
using torreto.IxveTia;

namespace torreto.TORRETOMain
{
    /// <summary>
    /// As a struct, assignment copies all fields, and a default instance leaves each string null.
    /// </summary>
    public struct st_UnitInfo
    {
        public string sID;
        public string sName;
        public string sUnitType;
        public string sConversionNum;
        public string sBaseUnit;
        public string sSplitUnit1;
        public string sSplitOperator;
        public string sSplitUnit2;
        public string sMemo;
        /// <summary>
        /// 追加了用户管理相关用户
        /// </summary>
        public string sOwnerID;
        public string sRecordTime;
    }
}
