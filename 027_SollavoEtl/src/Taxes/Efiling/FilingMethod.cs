/*
 * Three filing methods that a return can use.
 */
namespace Sollavo.Etl.Taxes.Efiling
{
    public enum FilingMethod
    {
        Direct,
        Piggyback,
        StateOnly
    }
}
