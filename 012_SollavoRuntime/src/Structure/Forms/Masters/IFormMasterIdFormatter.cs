/*
 * Renders a form master id as a string.
 */
namespace Sollavo.Runtime.Structure.Forms.Masters
{
    public interface IFormMasterIdFormatter
    {
        string Format(FormMasterId id);
    }
}
