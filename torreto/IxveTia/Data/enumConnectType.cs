/*
 * Lists database connection kinds; Invalid is the zero default.
 */
namespace torreto.IxveTia.Data
{
    public enum enumConnectType
    {
        Invalid,
        OLEDB,
        SQLServer,
        Oracle,
    }
}
