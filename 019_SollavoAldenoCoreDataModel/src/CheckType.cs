/*
 * Check types numbered from -1 (None) through 6, so default(CheckType) is Original, not None.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
    public enum CheckType
    {
        None = -1,
        Original = 0,
        Reprint = 1,
        Reissue = 2,
        BankPrint = 3,
        SplitPrint = 4,
        Preseason = 5,
        Excess = 6
    }
}
