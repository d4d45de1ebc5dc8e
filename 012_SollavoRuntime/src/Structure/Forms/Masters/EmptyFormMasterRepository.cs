/*
 * Implements a form master repository that holds nothing: Masters is an empty item provider,
 * Descriptors is an empty query, GetDescriptorById returns null, and UpdateDescriptor and Dispose
 * do nothing. A shared instance is available as Default.
 */
using System.Linq;
using Sollavo.Core.Collections;
using Sollavo.Core.Storage;

namespace Sollavo.Runtime.Structure.Forms.Masters
{
    public class EmptyFormMasterRepository : IFormMasterRepository, IContainerObservableChanges<FormMasterId>
    {
        public static readonly IFormMasterRepository Default = new EmptyFormMasterRepository();

        public void Dispose()
        {
        }

        /// <summary>
        /// Both change streams are the same Subject, and no code here pushes to it, so subscribers
        /// never receive an item.
        /// </summary>
        public System.IObservable<FormMasterId> ItemsAdded => _subject;
        public System.IObservable<FormMasterId> ItemsDeleted => _subject;

        public IItemProvider<FormMasterId, IStoredFormMaster> Masters => _items;
        public IQueryable<IFormMasterDescriptor> Descriptors => Enumerable.Empty<IFormMasterDescriptor>().AsQueryable();

        public void UpdateDescriptor(IFormMasterDescriptor descriptor)
        {
        }

        public IFormMasterDescriptor GetDescriptorById(FormMasterId id)
        {
            return null;
        }

        private readonly System.Reactive.Subjects.Subject<FormMasterId> _subject = new System.Reactive.Subjects.Subject<FormMasterId>();
        private readonly IItemProvider<FormMasterId, IStoredFormMaster> _items = new EmptyItemProvider<FormMasterId, IStoredFormMaster>();
    }
}
