/*
 * Maps a tree of containers onto stores. Each Container resolves its store once, in its
 * constructor: from the context's root when it has no parent, or from the parent's store and its
 * escaped id otherwise. Two nested providers list and change its children and its contents by
 * ContainerKey. The providers keep only their owner and ask the definition's factories for names
 * on every call. Child creation, renames, deletes and metadata saves check the context's read-only
 * flag first, and only the child provider feeds the added and deleted streams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// A container kept in a store by its definition. A root (no parent) is kept where the
    /// context's configuration says. Children are made afresh on each read: nothing is cached, so
    /// every read sees the store as it is. The children added and deleted through it are reported
    /// to the hosts its builders hand out.
    /// </summary>
    public class Container : IContainer
    {
        /// <summary>
        /// This is typed as Container because children need the parent's internal Store. The
        /// constructor's cast throws unless the parent given is a Container or null.
        /// </summary>
        private readonly Container _parent;
        private readonly ContainerDefinition _definition;
        /// <summary>
        /// Both streams are raised only by ChildProvider, and only after its change to the store
        /// succeeded.
        /// </summary>
        private readonly Subject<ContainerKey> _childAdded = new Subject<ContainerKey>();
        private readonly Subject<ContainerKey> _childDeleted = new Subject<ContainerKey>();

        public Container(IContainer parent, ContainerKey id, IContainerContext context, ContainerDefinition definition)
        {
            _parent = (Container)parent;
            Id = id;
            ContainerContext = context;
            _definition = definition;
            // A child's store is looked up inside the parent's store under its escaped item id
            // alone; the item type only chooses the definition and its factory.
            Store = parent == null
                ? definition.ContainerFactory.GetRoot(context)
                : definition.ContainerFactory.Get(_parent.Store, ContainerNameOf(id));
        }

        public ContainerKey Id { get; private set; }

        public IContainer Parent
        {
            get { return _parent; }
        }

        public IContainerContext ContainerContext { get; private set; }

        /// <summary>
        /// Where this container keeps its contents, metadata and children.
        /// </summary>
        internal IContainerStore Store { get; private set; }

        internal IObservable<ContainerKey> ChildAdded
        {
            get { return _childAdded; }
        }

        internal IObservable<ContainerKey> ChildDeleted
        {
            get { return _childDeleted; }
        }

        public IItemProvider<ContainerKey, IContainer> Children
        {
            // A new provider is built on each access; it holds no listing of its own.
            get { return new ChildProvider(this, null); }
        }

        public IItemProvider<ContainerKey, IContainer> ChildrenOfType(Variant itemType)
        {
            // With a type, the provider replaces the type in any key given to it and lists only
            // children of that type.
            return new ChildProvider(this, itemType.AsString);
        }

        public IItemProvider<ContainerKey, IContainerContent> Items
        {
            get { return new ContentProvider(this); }
        }

        public IItemProvider<MetadataKey, IMetadataValue> LoadMetadata()
        {
            // Without a reader, a fresh empty in-memory set is returned on each call, so changes
            // made to it are not kept by the container.
            return _definition.MetadataReader != null
                ? _definition.MetadataReader.Read(Store)
                : new MetadataItemProviderAdapter(new DictionaryMetadata());
        }

        public void SaveMetadata(IItemProvider<MetadataKey, IMetadataValue> metadata)
        {
            // A missing writer is reported before the read-only check, so such a container fails
            // the same way whether or not the context is writable.
            if (_definition.MetadataWriter == null)
                throw new InvalidOperationException(string.Format("Container {0} has no metadata file.", Id));
            CheckWritable();
            _definition.MetadataWriter.Write(Store, metadata);
        }

        /// <summary>
        /// Every store opens and closes its files within each call, so nothing is held open.
        /// </summary>
        public void Close()
        {
        }

        internal void CheckWritable()
        {
            // Each caller of this throws here before it touches the store.
            if (ContainerContext.IsReadOnly)
                throw new InvalidOperationException(string.Format("Container {0} is read-only.", Id));
        }

        private static string ContainerNameOf(ContainerKey key)
        {
            return StorageNames.Escape(key.ItemId.AsString);
        }

        /// <summary>
        /// What both providers share: the items come from their sorted pairs, and Clear deletes
        /// each one.
        /// </summary>
        private abstract class ProviderBase<T> : IItemProvider<ContainerKey, T>
        {
            public int Count
            {
                // Counting lists and sorts all items on every call, building an object for each
                // one.
                get { return Items.Count(); }
            }

            public IEnumerable<T> Items
            {
                get { return SortedItemsWithKey.Select(p => p.Value); }
            }

            public IEnumerable<T> SortedItems
            {
                // Items already come in key order, so the two are the same.
                get { return Items; }
            }

            public abstract IEnumerable<KeyValuePair<ContainerKey, T>> SortedItemsWithKey { get; }

            public void Clear()
            {
                // Both SortedItemsWithKey implementations return lists that are already built, so
                // deleting while looping does not change the walk. A Delete that returns false is
                // passed over.
                foreach (var key in SortedItemsWithKey.Select(p => p.Key))
                    Delete(key);
            }

            public abstract T GetItem(ContainerKey key);

            public abstract T GetOrCreateItem(ContainerKey key, out bool created);

            public abstract bool ChangeKey(ContainerKey oldKey, ContainerKey newKey);

            public abstract bool Delete(ContainerKey key);
        }

        /// <summary>
        /// The child containers of one type (the key's own type ignored), or of every type.
        /// </summary>
        private class ChildProvider : ProviderBase<IContainer>
        {
            private readonly Container _owner;
            private readonly string _type;

            public ChildProvider(Container owner, string type)
            {
                _owner = owner;
                _type = type;
            }

            private IEnumerable<KeyValuePair<string, ContainerDefinition>> Types
            {
                get
                {
                    // A null type keeps every child type of the definition.
                    return _owner._definition.ContainerTypes.Where(t => _type == null || t.Key == _type);
                }
            }

            private ContainerKey Resolve(ContainerKey key, out ContainerDefinition definition)
            {
                // For example, a provider for type "Folder" given the key ("Doc", "a") resolves it
                // to ("Folder", "a"). Without a type the key is used as it is, and a type the
                // definition lacks yields null.
                var resolved = _type == null ? key : ContainerKey.Create(_type, key.ItemId);
                if (!_owner._definition.ContainerTypes.TryGetValue(resolved.ItemType.AsString, out definition))
                    return null;
                return resolved;
            }

            private Container Make(ContainerKey key, ContainerDefinition definition)
            {
                // Each child gets its owner's context, and its store is resolved in the
                // constructor.
                return new Container(_owner, key, _owner.ContainerContext, definition);
            }

            public override IEnumerable<KeyValuePair<ContainerKey, IContainer>> SortedItemsWithKey
            {
                get
                {
                    var children = new List<KeyValuePair<ContainerKey, IContainer>>();
                    foreach (var type in Types)
                    {
                        foreach (string name in type.Value.ContainerFactory.GetNames(_owner.Store))
                        {
                            // Store names are unescaped back into ids, reversing the escaping used
                            // when a child's store is named.
                            var key = ContainerKey.Create(type.Key, StorageNames.Unescape(name));
                            children.Add(new KeyValuePair<ContainerKey, IContainer>(key, Make(key, type.Value)));
                        }
                    }
                    // Children of all listed types are merged and put in key order, and the list
                    // is built before any caller sees it.
                    return children.OrderBy(p => p.Key).ToList();
                }
            }

            public override IContainer GetItem(ContainerKey key)
            {
                ContainerDefinition definition;
                var resolved = Resolve(key, out definition);
                if (resolved == null) return null;
                var child = Make(resolved, definition);
                // A child is built for any known type, but it is handed out only when its store
                // exists.
                return child.Store.Exists ? child : null;
            }

            public override IContainer GetOrCreateItem(ContainerKey key, out bool created)
            {
                ContainerDefinition definition;
                var resolved = Resolve(key, out definition);
                if (resolved == null)
                    throw new ArgumentException(string.Format("Container {0} holds no containers of type {1}.", _owner.Id, key.ItemType.AsString), "key");
                var child = Make(resolved, definition);
                // An existing child is returned even in a read-only context; only creating one
                // needs write access.
                created = !child.Store.Exists;
                if (created)
                {
                    _owner.CheckWritable();
                    child.Store.Create();
                    // Listeners hear of the child only after its store was created.
                    _owner._childAdded.OnNext(resolved);
                }
                return child;
            }

            public override bool ChangeKey(ContainerKey oldKey, ContainerKey newKey)
            {
                ContainerDefinition definition, newDefinition;
                var oldResolved = Resolve(oldKey, out definition);
                var newResolved = Resolve(newKey, out newDefinition);
                // A rename may not move a child between types: both keys must resolve to the same
                // definition.
                if (oldResolved == null || newResolved == null || definition != newDefinition) return false;
                // The old child must exist and the new key must be free; otherwise nothing
                // changes.
                if (GetItem(oldResolved) == null || GetItem(newResolved) != null) return false;
                _owner.CheckWritable();
                if (!definition.ContainerFactory.Rename(_owner.Store, ContainerNameOf(oldResolved), ContainerNameOf(newResolved)))
                    return false;
                // A successful rename is reported as the old key deleted, then the new key added.
                _owner._childDeleted.OnNext(oldResolved);
                _owner._childAdded.OnNext(newResolved);
                return true;
            }

            public override bool Delete(ContainerKey key)
            {
                ContainerDefinition definition;
                var resolved = Resolve(key, out definition);
                // An unknown type or a missing child returns false without checking for write
                // access.
                if (resolved == null || GetItem(resolved) == null) return false;
                _owner.CheckWritable();
                if (!definition.ContainerFactory.Delete(_owner.Store, ContainerNameOf(resolved)))
                    return false;
                // Only a factory delete that succeeded is reported.
                _owner._childDeleted.OnNext(resolved);
                return true;
            }
        }

        /// <summary>
        /// The contents of every content type, each kept under "Type.Id".
        /// </summary>
        private class ContentProvider : ProviderBase<IContainerContent>
        {
            private readonly Container _owner;

            public ContentProvider(Container owner)
            {
                _owner = owner;
            }

            private ContentDefinition DefinitionOf(ContainerKey key)
            {
                ContentDefinition definition;
                // A key whose type has no content definition gets null here. Reads and changes
                // treat that key as absent, and GetOrCreateItem rejects it.
                return _owner._definition.ContentTypes.TryGetValue(key.ItemType.AsString, out definition) ? definition : null;
            }

            private static string NameOf(ContainerKey key)
            {
                return StorageNames.Typed(key.ItemType.AsString, key.ItemId.AsString);
            }

            private bool Exists(ContainerKey key, ContentDefinition definition)
            {
                // Existence is found by listing every name of the type in the store and searching
                // that list, once per call.
                return definition.ContentFactory.GetNames(_owner.Store).Contains(NameOf(key));
            }

            public override IEnumerable<KeyValuePair<ContainerKey, IContainerContent>> SortedItemsWithKey
            {
                get
                {
                    var contents = new List<KeyValuePair<ContainerKey, IContainerContent>>();
                    foreach (var type in _owner._definition.ContentTypes)
                    {
                        foreach (string name in type.Value.ContentFactory.GetNames(_owner.Store))
                        {
                            // Names that do not parse as this type's typed names come back null
                            // and are skipped, so other entries in the store are not listed.
                            string id = StorageNames.IdOfTyped(type.Key, name);
                            if (id == null) continue;
                            var key = ContainerKey.Create(type.Key, id);
                            contents.Add(new KeyValuePair<ContainerKey, IContainerContent>(key,
                                new ContainerContent(_owner, key, type.Value, name)));
                        }
                    }
                    // Contents of every type are merged and sorted by key into a list.
                    return contents.OrderBy(p => p.Key).ToList();
                }
            }

            public override IContainerContent GetItem(ContainerKey key)
            {
                var definition = DefinitionOf(key);
                if (definition == null || !Exists(key, definition)) return null;
                return new ContainerContent(_owner, key, definition, NameOf(key));
            }

            public override IContainerContent GetOrCreateItem(ContainerKey key, out bool created)
            {
                var definition = DefinitionOf(key);
                if (definition == null)
                    throw new ArgumentException(string.Format("Container {0} holds no content of type {1}.", _owner.Id, key.ItemType.AsString), "key");
                var content = new ContainerContent(_owner, key, definition, NameOf(key));
                created = !Exists(key, definition);
                // A missing content is created by writing an empty byte array through the content
                // itself.
                if (created)
                    content.WriteData(new byte[0]);
                return content;
            }

            public override bool ChangeKey(ContainerKey oldKey, ContainerKey newKey)
            {
                var definition = DefinitionOf(oldKey);
                // Renames stay within one content type; an unknown type or a change of type gives
                // false.
                if (definition == null || definition != DefinitionOf(newKey)) return false;
                // The old content must exist and the new name must be free.
                if (!Exists(oldKey, definition) || Exists(newKey, definition)) return false;
                _owner.CheckWritable();
                // Content renames and deletes raise no notifications; only the factory's result is
                // returned.
                return definition.ContentFactory.Rename(_owner.Store, NameOf(oldKey), NameOf(newKey));
            }

            public override bool Delete(ContainerKey key)
            {
                var definition = DefinitionOf(key);
                if (definition == null || !Exists(key, definition)) return false;
                _owner.CheckWritable();
                return definition.ContentFactory.Delete(_owner.Store, NameOf(key));
            }
        }
    }
}
