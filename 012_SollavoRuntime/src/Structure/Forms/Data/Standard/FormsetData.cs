/*
 * Holds formset data in memory: forms and named cells in dictionary providers that create items on
 * demand, an attachment provider given by the caller, and a modified flag. The object also serves
 * as its own metadata provider. Until GetOrCreateItem first asks for a metadata item, reads return
 * zero, null or empty sequences and nothing is allocated; after that every call forwards to a
 * dictionary built at that moment. The form factory and metadata deletion set the modified flag,
 * and it is the root of uniform-id navigation, with no parent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.StoredFormset;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;

namespace Sollavo.Runtime.Structure.Forms.Data.Standard
{
    public class FormsetData : NavigableBase<string>, IFormsetData, IItemProvider<MetadataKey, IMetadataValue>
    {
        private readonly IItemProvider<Variant, IAttachment> _attachments;
        private readonly IItemProvider<FormKey, IFormData> _forms;
        private readonly IItemProvider<string, INamedCellData<IFormsetData, string>> _namedCells;
        private string _id;
        private IItemProvider<MetadataKey, IMetadataValue> _metadata;
        private bool _modified;
        /// <summary>
        /// Filled only in DEBUG builds, where DebugModifiedChange records one caller stack trace
        /// per entry.
        /// </summary>
        private Queue<StackTrace> _changes;

        public FormsetData(string name)
            : this(name, new EmptyItemProvider<Variant, IAttachment>())
        {
            _modified = false;
        }

        public FormsetData(string name, IItemProvider<Variant, IAttachment> attachments)
        {
            // A null provider is rejected; the name becomes the id as given, without checks.
            if (attachments == null) throw new ArgumentNullException("attachments", "attachments is null.");

            _id = name;
            // Forms and named cells are created on demand through CreateForm and CreateCell, each
            // receiving this formset as its owner.
            _forms = new DictionaryItemProvider2<FormKey, IFormData>(CreateForm);
            _namedCells = new DictionaryItemProvider2<string, INamedCellData<IFormsetData, string>>(CreateCell);
            _attachments = attachments;
            _modified = false;
        }

        public IItemProvider<string, INamedCellData<IFormsetData, string>> Cells
        {
            get { return _namedCells; }
        }
        public IItemProvider<FormKey, IFormData> Forms
        {
            get { return _forms; }
        }
        public IItemProvider<Variant, IAttachment> Attachments
        {
            get { return _attachments; }
        }
        /// <summary>
        /// The flag goes to true only through SetModified and back to false only through
        /// ClearModified.
        /// </summary>
        public bool Modified
        {
            get { return _modified; }
        }
        public void ClearModified()
        {
            _modified = false;
        }

        public override INavigableByUniformId ParentNavigator
        {
            // A null parent marks the formset as the top of uniform-id navigation.
            get { return null; }
        }

        public override IHasUniformId GetChild(IUniformIdSegment segment)
        {
            throw new NotImplementedException();
        }

        public override string Id
        {
            get { return _id; }
        }

        public void SetModified()
        {
            if (_modified) return;
            _modified = true;
        }

        public IItemProvider<MetadataKey, IMetadataValue> MetadataValues
        {
            // Returns this until the metadata dictionary exists, so callers always get a provider;
            // the explicit members below then answer as an empty one.
            get { return _metadata ?? this; }
        }

        /// <summary>
        /// With Conditional("DEBUG"), calls to this method are removed from builds that do not
        /// define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugModifiedChange()
        {
            // StackTrace(1) skips this method's own frame, so the recorded trace begins at the
            // caller.
            var change = new StackTrace(1);
            if (_changes == null) _changes = new Queue<StackTrace>();
            _changes.Enqueue(change);
        }

        [Conditional("DEBUG")]
        private void DebugClearModified()
        {
            if (_changes != null) _changes.Clear();
        }



        #region IItemProvider<MetadataKey, IMetadataValue> Members

        /// <summary>
        /// While _metadata is null, Count is 0 and Items, SortedItems and SortedItemsWithKey below
        /// are empty sequences.
        /// </summary>
        int IItemProvider<MetadataKey, IMetadataValue>.Count
        {
            get
            {
                if (_metadata != null) return _metadata.Count;
                return 0;
            }
        }

        IEnumerable<IMetadataValue> IItemProvider<MetadataKey, IMetadataValue>.Items
        {
            get
            {
                return _metadata != null ? _metadata.Items : Enumerable.Empty<IMetadataValue>();
            }
        }

        IEnumerable<IMetadataValue> IItemProvider<MetadataKey, IMetadataValue>.SortedItems
        {
            get
            {
                return _metadata != null ? _metadata.SortedItems : Enumerable.Empty<IMetadataValue>();
            }
        }

        IEnumerable<KeyValuePair<MetadataKey, IMetadataValue>> IItemProvider<MetadataKey, IMetadataValue>.SortedItemsWithKey
        {
            get { return _metadata != null ? _metadata.SortedItemsWithKey : Enumerable.Empty<KeyValuePair<MetadataKey, IMetadataValue>>(); }
        }

        void IItemProvider<MetadataKey, IMetadataValue>.Clear()
        {
            _metadata?.Clear();
        }

        IMetadataValue IItemProvider<MetadataKey, IMetadataValue>.GetItem(MetadataKey key)
        {
            if (_metadata != null)
            {
                return _metadata.GetItem(key);
            }
            return null;
        }

        /// <summary>
        /// This is the only place the metadata dictionary is created, with create, key-change and
        /// delete callbacks. For example, the first GetOrCreateItem on a new formset allocates it,
        /// and from then on MetadataValues returns the dictionary rather than this.
        /// </summary>
        IMetadataValue IItemProvider<MetadataKey, IMetadataValue>.GetOrCreateItem(MetadataKey key, out bool created)
        {
            if (_metadata == null)
            {
                _metadata = new DictionaryItemProvider<MetadataKey, IMetadataValue>(CreateMetadataItem, ChangeMetadataItemKey,
                    OnDeleteMetadataItem);
            }
            return _metadata.GetOrCreateItem(key, out created);
        }

        bool IItemProvider<MetadataKey, IMetadataValue>.ChangeKey(MetadataKey oldKey, MetadataKey newKey)
        {
            // With no metadata yet, ChangeKey and Delete below return false without creating
            // anything.
            return _metadata != null && _metadata.ChangeKey(oldKey, newKey);
        }

        bool IItemProvider<MetadataKey, IMetadataValue>.Delete(MetadataKey key)
        {
            return _metadata != null && _metadata.Delete(key);
        }

        /// <summary>
        /// Renames the formset by replacing its id directly.
        /// </summary>
        void ISupportsKeyChange<string>.ChangeKey(string newKey)
        {
            _id = newKey;
        }

        #endregion

        private INamedCellData<IFormsetData, string> CreateCell(string key)
        {
            return new NamedCellData<IFormsetData, string>(this, key);
        }
        private FormData CreateForm(FormKey key)
        {
            // A form created on demand by the forms provider marks the formset modified;
            // CreateCell does not.
            SetModified();
            return new FormData(this, key);
        }
        protected override UniformIdAxis GetUniformIdAxis()
        {
            return FormsetUniformIdAxis.Formset;
        }
        private IMetadataValue CreateMetadataItem(MetadataKey key)
        {
            // Each metadata value is bound to this formset, so its own changes can reach the
            // modified flag.
            return new MetadataValueWithModifiedSupport(this, key);
        }
        private static void ChangeMetadataItemKey(IMetadataValue value, MetadataKey newKey)
        {
            (value as ISupportsKeyChange<MetadataKey>)?.ChangeKey(newKey);
        }
        /// <summary>
        /// Removing any metadata item marks the formset modified.
        /// </summary>
        private void OnDeleteMetadataItem(IMetadataValue value)
        {
            SetModified();
        }
    }
}
