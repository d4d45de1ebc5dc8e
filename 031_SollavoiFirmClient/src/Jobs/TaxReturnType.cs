/*
 * One entry of the list GetTaxReturnTypesAsync returns: a numeric Id and a description.
 */
namespace Sollavo.iFirm.Client.Jobs
{
    public class TaxReturnType
    {
        public int Id { get; set; }

        public string Description { get; set; }
    }
}
