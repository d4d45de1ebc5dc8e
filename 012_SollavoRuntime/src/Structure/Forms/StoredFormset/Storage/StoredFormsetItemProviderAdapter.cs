/*
 * Maps formset ids to container keys of type "Formset" and wraps each container in a
 * StoredFormsetContainerAdapter that shares this adapter's data factory and array creator. The
 * repository's Save reaches storage through this adapter's GetOrCreateItem.
 */
using Sollavo.Core.Collections;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Calculation.Values.Services;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.Storage
{
    public class StoredFormsetItemProviderAdapter : ItemProviderAdapter<ContainerKey, FormsetId, IContainer, IStoredFormset>
    {
        private readonly IFormsetDataFactory _factory;
        private readonly IArrayCreator _arrayCreator;

        public StoredFormsetItemProviderAdapter(IFormsetDataFactory factory, IItemProvider<ContainerKey, IContainer> inner, IArrayCreator arrayCreator)
            : base(inner)
        {
            _factory = factory;
            _arrayCreator = arrayCreator;
        }

        protected override IStoredFormset WrapItem(IContainer innerItem)
        {
            // Each wrap builds a new adapter, so two lookups of the same id give separate objects
            // over one container.
            return new StoredFormsetContainerAdapter(innerItem, _factory, _arrayCreator);
        }

        protected override FormsetId WrapKey(ContainerKey innerKey)
        {
            return innerKey.ToFormsetId();
        }

        protected override ContainerKey UnWrapKey(FormsetId outerKey)
        {
            return outerKey.ToContainerKey("Formset");
        }
    }
}
