/*
 * Wraps a metadata store so that reads, enumeration and change notifications go to Read while
 * changes go to Write, through a nested trampoline held in Inner. The outer class only forwards
 * each member to Inner, so the trampoline decides which side serves each call. Because
 * MetadataChanged is attached to Read, a listener hears of a change made through Write only if
 * Read raises it.
 */
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    internal partial class MetadataWithTrampoline: TrampolineBase<IMetadata>, IMetadata
    {
        /// <summary>
        /// Inner must be set here, since the event accessors, the indexer and every method forward
        /// to it.
        /// </summary>
        internal MetadataWithTrampoline(Func<IMetadata> factory, IMetadata readOnlyImp): base(factory, readOnlyImp)
        {
            Inner = new MetadataTrampoline(this);
        }

        public event EventHandler<MetadataChangedEventArgs<Variant>> MetadataChanged
        {
            add { Inner.MetadataChanged += value; }
            remove { Inner.MetadataChanged -= value; }
        }

        public IEnumerator<IMetadataValue> GetEnumerator()
        {
            return Inner.GetEnumerator();
        }

        /// <summary>
        /// The non-generic enumerator reuses the generic one, so both walk the same values from
        /// Read.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Clear()
        {
            Inner.Clear();
        }

        public Variant this[MetadataKey key]
        {
            get
            {
                return Inner[key];
            }
            set
            {
                Inner[key] = value;
            }
        }

        public IMetadataValue SetValue(MetadataKey key, Variant value)
        {
            return Inner.SetValue(key, value);
        }

        public IMetadataValue GetMetadataValue(MetadataKey key)
        {
            return Inner.GetMetadataValue(key);
        }

        public Variant GetValue(MetadataKey key)
        {
            return Inner.GetValue(key);
        }

        public bool HasValue(MetadataKey key)
        {
            return Inner.HasValue(key);
        }

        public void DeleteValue(MetadataKey key)
        {
            Inner.DeleteValue(key);
        }

        protected override void InitializeObject(IMetadata inner)
        {
        }

        private partial class MetadataTrampoline : TrampolineBaseInner, IMetadata
        {
            public MetadataTrampoline(
                MetadataWithTrampoline wrapper) : base(wrapper)
            {
            }

            /// <summary>
            /// Listeners hear the read-only copy, which every read goes to.
            /// </summary>
            public event EventHandler<MetadataChangedEventArgs<Variant>> MetadataChanged
            {
                add { Read.MetadataChanged += value; }
                remove { Read.MetadataChanged -= value; }
            }

            public IEnumerator<IMetadataValue> GetEnumerator()
            {
                return Read.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Clear()
            {
                Write.Clear();
            }

            /// <summary>
            /// The indexer splits like a property: getting a key reads Read, setting one writes
            /// Write, so a value just set is returned by get only if Read sees it.
            /// </summary>
            public Variant this[MetadataKey key]
            {
                get
                {
                    return Read[key];
                }
                set
                {
                    Write[key] = value;
                }
            }

            /// <summary>
            /// Besides the indexer setter, SetValue, Clear and DeleteValue are the only calls that
            /// reach Write; HasValue, GetValue and GetMetadataValue all go to Read.
            /// </summary>
            public IMetadataValue SetValue(MetadataKey key, Variant value)
            {
                return Write.SetValue(key, value);
            }

            public IMetadataValue GetMetadataValue(MetadataKey key)
            {
                return Read.GetMetadataValue(key);
            }

            public Variant GetValue(MetadataKey key)
            {
                return Read.GetValue(key);
            }

            public bool HasValue(MetadataKey key)
            {
                return Read.HasValue(key);
            }

            public void DeleteValue(MetadataKey key)
            {
                Write.DeleteValue(key);
            }
        }
    }
}
