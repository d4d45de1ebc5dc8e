/*
 * Enumerates package categories; None, listed first, is the default zero value.
 */
namespace FenteDor.Taxes
{
    public enum PackageClassification
    {
        None,
        Individual,
        Business,
        Other,
        Territory
    }
}
