/*
 * Produces a proper name string for a given sheet.
 */
namespace Sollavo.Runtime.Structure.Forms.Client
{
    public interface ISheetProperNameResolver
    {
        string ResolveProperName(ISheet sheet);
    }
}
