/*
 * Presents the child containers of one item type as stored item descriptors keyed by bare item id.
 * A key goes back to a ContainerKey by pairing the id with the item type, and each container
 * becomes a descriptor built from its loaded metadata. Queries go to the container context's query
 * provider when it supplies one.
 */
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Query;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;

namespace Sollavo.Runtime.Structure.Generic.StoredItem.Storage
{
	public class ContainerDescriptorAdapter
		: ItemProviderAdapter<ContainerKey, Variant, IContainer, IStoredItemDescriptor>,
		IQueryableItemProvider<Variant, IStoredItemDescriptor>, IItemProvider<Variant, IStoredItemDescriptor>
	{
		private Variant _itemType;
		private IQueryProvider _provider;

		public ContainerDescriptorAdapter(Variant itemType, IItemProvider<ContainerKey, IContainer> inner, IContainerContext containerContext)
			: base (inner)
		{
			_itemType = itemType;
			_provider = containerContext.GetQueryProvider<Variant, IStoredItemDescriptor>(this);
		}

		protected override IStoredItemDescriptor WrapItem(IContainer innerItem)
		{
			IItemProvider<MetadataKey, IMetadataValue> md = innerItem.LoadMetadata();
			return new StoredItemDescriptor(innerItem.Id.ItemId, new ItemProviderMetadata(md));
		}

		protected override Variant WrapKey(ContainerKey innerKey)
		{
			return innerKey.ItemId;
		}

		protected override ContainerKey UnWrapKey(Variant outerKey)
		{
			return ContainerKey.Create(_itemType, outerKey);
		}

		public IQueryable<IStoredItemDescriptor> QueryableItems
		{
			get
			{
				if (_provider != null)
				{
					return new Query<IStoredItemDescriptor>(_provider);
				}
				// Without a provider, queries run in memory over the enumerated descriptors.
				return base.Items.AsQueryable();
			}
		}
	}
}
