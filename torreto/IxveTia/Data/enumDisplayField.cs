/*
 * Chooses Name or ID as displayed field; Name is zero default.
 */
namespace torreto.IxveTia.Data
{
	public enum enumDisplayField
	{
        Name,
        ID,

	}
}
