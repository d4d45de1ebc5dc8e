/*
 * Renders a formset id as a string.
 */
namespace Sollavo.Runtime.Structure.Forms.StoredFormset
{
    using Sollavo.Core;
    using Sollavo.Runtime.Structure.Forms.Client;

    public interface IFormsetIdFormatter
    {
        string Format(FormsetId id);
    }
}
