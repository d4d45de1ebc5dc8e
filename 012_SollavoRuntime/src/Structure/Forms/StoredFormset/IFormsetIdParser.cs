/*
 * Reads a formset id from a string.
 */
namespace Sollavo.Runtime.Structure.Forms.StoredFormset
{
    using Sollavo.Runtime.Structure.Forms.Client;

    public interface IFormsetIdParser
    {
        FormsetId Parse(string s);
    }
}
