/*
 * Repository of stored formsets keyed by formset id, with queryable descriptors, descriptor lookup
 * and update, saving from persistable data, and inherited container change notifications.
 */
using System.Linq;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset
{
    using System.Linq.Expressions;

    using Common;
    using Core.Collections;
    using Sollavo.Core.Storage;

    using Client;

    public interface IStoredFormsetRepository : IContainerObservableChanges<FormsetId>
    {
        IQueryable<IFormsetDescriptor> FormsetDescriptors { get; }

        IItemProvider<FormsetId, IStoredFormset> StoredFormsets { get; }

        void UpdateFormsetDescriptor(IFormsetDescriptor descriptor);

        IFormsetDescriptor GetDescriptorById(FormsetId id);

        void Save(IPersistableFormsetData persistableData);
    }
}
