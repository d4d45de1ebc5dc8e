/*
 * Reads a form master id from a string.
 */
namespace Sollavo.Runtime.Structure.Forms.Masters
{
    public interface IFormMasterIdParser
    {
        FormMasterId Parse(string s);
    }
}
