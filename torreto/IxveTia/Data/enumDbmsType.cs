/*
 * Lists database systems; Invalid, value zero, is the default.
 */
namespace torreto.IxveTia.Data
{
    public enum enumDbmsType
    {
        Invalid,
        Access,
        SQLServer,
        Oracle,
    }
}
