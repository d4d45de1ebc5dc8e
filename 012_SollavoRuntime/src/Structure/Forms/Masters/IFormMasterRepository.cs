/*
 * Form master store keyed by master id, offering queryable descriptors, descriptor lookup and
 * update, and inherited container change notifications.
 */
namespace Sollavo.Runtime.Structure.Forms.Masters
{
    using Sollavo.Core.Storage;
    using System.Linq;
    using Core.Collections;

    public interface IFormMasterRepository : IContainerObservableChanges<FormMasterId>
    {
        IItemProvider<FormMasterId, IStoredFormMaster> Masters { get; }

        IQueryable<IFormMasterDescriptor> Descriptors { get; }

        void UpdateDescriptor(IFormMasterDescriptor descriptor);

        IFormMasterDescriptor GetDescriptorById(FormMasterId id);
    }
}
