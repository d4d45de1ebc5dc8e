/*
 * The envelope for the tax return type list; GetTaxReturnTypesAsync returns its array.
 */
namespace Sollavo.iFirm.Client.Jobs
{
    internal class TaxReturnTypeResponse
    {
        public TaxReturnType[] TaxReturnMaps { get; set; }
    }
}
