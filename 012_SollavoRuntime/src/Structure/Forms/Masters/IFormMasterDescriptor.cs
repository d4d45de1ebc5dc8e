using Sollavo.Core.Identity;

namespace Sollavo.Runtime.Structure.Forms.Masters
{
    /// <summary>
    /// A stored master's id and metadata, read without loading its calculations or presentation.
    /// </summary>
    public interface IFormMasterDescriptor : IDescriptor<FormMasterId>
    {
    }
}
