/*
 * RAL type codes; Unknown is 0, the default for an unset value.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
    public enum RalType
    {
        Unknown = 0,
        Erc = 1,
        Ral = 2,
        FeeCollect = 3
    }
}
