/*
 * Groups string constants that name categories of simple types; the struct holds only const
 * strings, so each is read through the type name without creating an instance.
 */
namespace torreto.IxveTia.Data
{
    public struct stSimpleType
    {
        /// <summary>
        /// Unlike the other values here, this string differs in case from its member name.
        /// </summary>
        public const string Module = "module";
        public const string FunctionRight = "FunctionRight";
        public const string UnitType = "UnitType";
        public const string Department = "Department";
        public const string AssistantType = "AssistantType";
        public const string MachiningType = "MachiningType";
        public const string PickupType = "PickupType";
        public const string PayType = "PayType";
        public const string BillPackagingType = "BillPackagingType";
        public const string GoodsPackagingType = "GoodsPackagingType";
        public const string BillState = "BillState";
        public const string StockPosition = "StockPosition";

    }
}
