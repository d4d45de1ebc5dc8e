/*
 * Represents one row of an entry set: it holds one EntryValue per field definition and tracks a
 * state (None, Added, Updated, Deleted) that decides what Update does to the binder. An item built
 * from a definition alone starts as Added, with values created from static data. The internal
 * Create overloads fill the values from an existing form's entries and reset the state to None. A
 * PropertyChanged event on any value moves the item to Updated unless it is Added or Deleted.
 * Update then adds the required forms and writes all values, writes back changed values, or
 * deletes the backing form or row, calling the definition's adaptor for fields that need custom
 * processing.
 */
namespace FenteDor.Forms.Views
{
    using System;
    using System.ComponentModel;
    using System.Collections.ObjectModel;

    using FenteDor.Forms.Core;
    using FenteDor.Forms.Engine;
    using FenteDor.Forms.StaticData;
    using FenteDor.Forms.Properties;

    /// <summary>
    /// Class representing an item within an entry set
    /// </summary>
    public class EntrySetItem
    {
        #region Private Members

        readonly EntrySetItemDefinition _definition;
        EntrySetItemState _state = EntrySetItemState.None;
        /// <summary>
        /// Each value in this list is subscribed to entryValue_PropertyChanged through Add, and
        /// Clear unsubscribes it again.
        /// </summary>
        readonly Collection<EntryValue> _fields = new Collection<EntryValue>();

        #endregion // Private Members
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        internal EntrySetItem(EntrySetItemDefinition itemDefinition, int formCopy, int entryCopy)
        {
            _definition = itemDefinition;
            // Creates one value per field definition, in the definition's order. The Added and
            // Deleted paths of Update read Fields[0], so the definition needs at least one field.
            foreach (EntrySetFieldDefinition field in _definition.Fields)
            {
                EntryStaticData staticData = StaticDataManager.GetEntryStaticData(field.Path);
                // Combines the static reference with the given form copy and entry copy; the
                // public constructor passes 1 for both.
                ElementReference reference = ElementReference.CreateInstance(staticData.Reference, formCopy, entryCopy);
                Add(EntryValue.CreateFromEntryStaticData(staticData, reference));
            }
            // Added is set last, so a change event raised while the values were being built cannot
            // leave the item in Updated.
            State = EntrySetItemState.Added;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public EntrySetItem(EntrySetItemDefinition definition)
            : this(definition, 1, 1)
        {
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets the entry set item definition
        /// </summary>
        public EntrySetItemDefinition Definition
        {
            get { return _definition; }
        }

        /// <summary>
        /// Gets the fields within the entry set item
        /// </summary>
        public Collection<EntryValue> Fields
        {
            get { return _fields; }
        }

        /// <summary>
        /// Gets the is changed flag
        /// </summary>
        public Boolean IsChanged
        {
            // Only Updated counts as changed; a new or deleted item reports false.
            get { return State == EntrySetItemState.Updated; }
        }

        internal EntrySetItemState State
        {
            get { return _state; }
            set { _state = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Mark the item for deletion
        /// </summary>
        public void Delete()
        {
            // This only marks the item; the form or row is removed when Update runs.
            State = EntrySetItemState.Deleted;
        }

        #endregion

        #region Private Methods

        void Add(EntryValue entryValue)
        {
            entryValue.PropertyChanged += new PropertyChangedEventHandler(entryValue_PropertyChanged);
            _fields.Add(entryValue);
        }

        void entryValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Added items are written in full and deleted items are removed, so edits must not
            // turn them into Updated. Both None and Updated end up as Updated.
            if (State == EntrySetItemState.Deleted || State == EntrySetItemState.Added)
            {
                return;
            }
            State = EntrySetItemState.Updated;
        }

        /// <summary>
        /// Handlers are detached before the list is emptied, so values that are dropped no longer
        /// change this item's state.
        /// </summary>
        void Clear()
        {
            foreach (EntryValue field in Fields)
            {
                field.PropertyChanged -= new PropertyChangedEventHandler(entryValue_PropertyChanged);
            }
            Fields.Clear();
        }
        #endregion

        #region Internal Methods
        static internal EntrySetItem Create(EntrySetItemDefinition item, Binder binder, Form form)
        {
            // The constructor first builds values from static data, then Fill replaces them with
            // values read from the form's entries and sets the state to None.
            EntrySetItem instance = new EntrySetItem(item);
            instance.Fill(binder, form);
            return instance;
        }
        static internal EntrySetItem Create(EntrySetItemDefinition item, Binder binder, Form form, int entryCopy)
        {
            // Keeps the constructed values, which reference form.Copy and entryCopy, and fills
            // each one from the matching entry of the statement form.
            EntrySetItem instance = new EntrySetItem(item, form.Copy, entryCopy);
            instance.FillStatement(binder, form);
            return instance;
        }
        internal void Update(Binder binder, BinderUpdateResults results)
        {
            switch (State)
            {
                case EntrySetItemState.Added:
                    Form form = AddRequiredForms(binder);
                    UpdateAddedForm(binder, form, results);
                    break;
                case EntrySetItemState.Updated:
                    UpdateBinder(binder, results);
                    break;
                case EntrySetItemState.Deleted:
                    // The first field's reference identifies the backing form (module, form and
                    // copy) and, for statements, the row through its entry copy.
                    ElementReference reference = Fields[0].Reference;
                    Boolean doDelete = true;
                    if (_definition.HasAdaptor)
                    {
                        Form backingForm = binder.GetForm(reference.ModuleId, reference.FormId, reference.FormCopy);
                        if (_definition.BackingFormIsStatement)
                        {
                            Statement backingStatement = backingForm as Statement;
                            if (backingStatement == null)
                            {
                                throw new EntrySetException(Resources.EntrySetBackingFormMustBeStatement, reference.ToString("UN"));
                            }
                            // A statement backing form loses only this row; the form itself is
                            // removed only if the adaptor's CanRemoveForm allows it.
                            backingStatement.DeleteRow(reference.EntryCopy);
                        }
                        else
                        {
                            ClearEntries(binder);
                        }
                        // Without an adaptor doDelete stays true, so the form copy is always
                        // removed.
                        doDelete = _definition.Adaptor.CanRemoveForm(backingForm);
                    }

                    if (doDelete)
                    {
                        binder.RemoveForm(reference.ModuleId, reference.FormId, reference.FormCopy);
                    }
                    break;
                case EntrySetItemState.None:
                    break;
                default:
                    // Raised for any state value that the cases above do not handle.
                    throw new EngineException(Resources.EntrySetUnknownEntrySetItemState, State.ToString());
            }
        }

        #endregion

        #region Helper Methods

        Form AddOrGetForm(Binder binder, ElementReference reference, Form parent)
        {
            // A non-statement backing form gets a new form copy for each added item; a statement
            // form is reused once it is loaded, so items become rows in the same form.
            if (!Definition.BackingFormIsStatement)
            {
                return binder.AddForm(reference.ModuleId, reference.FormId, parent);
            }
            if (binder.IsFormLoaded(reference))
            {
                return binder.GetForm(reference);
            }
            return binder.AddForm(reference.ModuleId, reference.FormId, parent);
        }
        Form AddRequiredForms(Binder binder)
        {
            ElementReference reference = Fields[0].Reference;
            if (Definition.ParentPath != null)
            {
                // A spawnable parent form is rejected before any form is added.
                if (StaticDataManager.GetFormStaticData(Definition.ParentPath).IsSpawnable)
                {
                    throw new EngineException("EntrySet Parent forms must not be spawnable");
                }
                Form parent;
                // The parent is looked up as instance copy 1; it is added only if it is not
                // already loaded, so later items reuse it.
                ElementReference parentReference = Definition.ParentPath.ToInstanceReference(1);
                if (!binder.IsFormLoaded(parentReference))
                {
                    parent = binder.AddForm(Definition.ParentPath);
                }
                else
                {
                    parent = binder.GetForm(parentReference);
                }
                return AddOrGetForm(binder, reference, parent);
            }
            else
            {
                return AddOrGetForm(binder, reference, null);
            }
        }
        Boolean RequiresCustomProcessing(EntryValue entryValue)
        {
            // Custom processing needs an adaptor and also a field definition matching the value's
            // entry that has RequiresCustomProcessing set.
            if (!Definition.HasAdaptor)
            {
                return false;
            }
            // lookup the corresponing fields and check for custom processing
            EntrySetFieldDefinition field = Definition.GetMatchingField(entryValue.Reference);
            if (field != null)
            {
                if (field.RequiresCustomProcessing)
                {
                    return true;
                }
            }
            return false;
        }

        void UpdateAddedForm(Binder binder, Form form, BinderUpdateResults results)
        {
            foreach (EntryValue entryValue in Fields)
            {
                Entry entry = form.GetEntry(entryValue.Reference.EntryId, entryValue.Reference.EntryCopy);
                if (entry == null)
                {
                    throw new EngineException(Resources.EngineEntryResolutionFailed, entryValue.Reference.ToString("I"));
                }
                // rset the value in case of derived values
                object value = entryValue.Value;
                // Fill binds the value to the resolved entry, and restoring the saved value
                // afterwards ensures that UpdateBinder writes the user's value.
                entryValue.Fill(binder, entry);
                entryValue.Value = value;

                entryValue.UpdateBinder(binder, results);
                // The adaptor runs after the binder has been updated and receives the backing
                // entry along with the value.
                if (RequiresCustomProcessing(entryValue))
                {
                    IEntrySetItemAdaptor adaptor = _definition.Adaptor;
                    adaptor.UpdateEntry(entryValue.GetBackingEntry(binder), entryValue);
                }
            }
        }

        void UpdateBinder(Binder binder, BinderUpdateResults results)
        {
            foreach (EntryValue entryValue in Fields)
            {
                // Same per-field work as UpdateAddedForm, but the forms already exist, so no entry
                // is resolved or filled.
                entryValue.UpdateBinder(binder, results);
                if (RequiresCustomProcessing(entryValue))
                {
                    IEntrySetItemAdaptor adaptor = _definition.Adaptor;
                    adaptor.UpdateEntry(entryValue.GetBackingEntry(binder), entryValue);
                }
            }
        }
        void ClearEntries(Binder binder)
        {
            foreach (EntryValue entryValue in Fields)
            {
                // Used for a non-statement backing form with an adaptor: every field's backing
                // entry is cleared before the adaptor decides whether the form is removed.
                entryValue.GetBackingEntry(binder).ClearValue();
            }
        }

        void FillStatement(Binder binder, Form form)
        {
            foreach (EntryValue entryValue in Fields)
            {
                // The full reference, including the entry copy, is resolved here, while Fill looks
                // up entries by entry id only.
                Entry entry = form.GetEntry(entryValue.Reference);
                if (entry == null)
                {
                    throw new EntrySetException(Resources.EngineEntryResolutionFailed, entryValue.Reference.ToString("I"));
                }
                entryValue.Fill(entry);
            }
            State = EntrySetItemState.None;
        }
        void Fill(Binder binder, Form form)
        {
            // Detaches and discards the static-data values made by the constructor before reading
            // the form's entries.
            Clear();

            foreach (EntrySetFieldDefinition field in _definition.Fields)
            {
                Entry entry = form.GetEntry(field.Path.EntryId);
                if (entry == null)
                {
                    throw new EntrySetException(Resources.EngineEntryResolutionFailed, field.Path.ToString("I"));
                }
                Add(EntryValue.CreateFromEntry(binder, entry));
            }
            // An item filled from an existing form starts unchanged, so only later edits make it
            // Updated.
            State = EntrySetItemState.None;
        }

        #endregion
    }
}
