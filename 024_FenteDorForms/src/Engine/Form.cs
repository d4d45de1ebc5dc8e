using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using FenteDor.Forms;
using FenteDor.Forms.Core;
using FenteDor.Forms.Core.Code;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Represents a single form item.
    /// </summary>
    [DebuggerDisplay("Form({Name} Id:{Id} Copy:{Copy} Status:{Status})")]
    public class Form : BinderElement, IEnumerable<Entry>, IDescribable<FormDescriptor>, IForm
    {
        #region Member Fields

        /// <summary>
        /// Shared definition data for every copy of this form; names, ids, flags and calculations
        /// are all read from here.
        /// </summary>
        readonly FormStaticData _staticData;
        /// <summary>
        /// Keyed by entry id only, so this form holds a single copy of each entry and AddEntry
        /// throws on a duplicate id.
        /// </summary>
        readonly Dictionary<int, Entry> _entries = new Dictionary<int, Entry>();
        /// <summary>
        /// Starts as Unused; reading Status recomputes the value only when it has been set to
        /// Stale.
        /// </summary>
        FormStatus _formStatus = FormStatus.Unused;
        readonly List<Form> _childForms = new List<Form>();
        /// <summary>
        /// Kept as given even for non-spawnable forms, but the Copy getter reports 1 for those.
        /// </summary>
        int _copy = 1;
        Form _parentForm;
        Entry _parentEntry;
        bool _needsRequiredData;
        Module _parent;
        bool _hasUserData;
        bool _hasRequiredForcedEntry;

        #endregion

        #region Constructor(s)

        internal Form(CalcEngineMediator mediator, FormStaticData staticData, int copy)
            : base(mediator)
        {
            _staticData = staticData;
            _copy = copy;

            // Runs inside the base constructor chain, so an override of LoadEntries or AddEntry
            // executes before a derived class's own constructor body.
            LoadEntries();
        }

        #endregion

        #region Load Calc Helpers

        internal Calculation LoadIfCalc
        {
            // A new Calculation is built on every read, so each LoadIf evaluation starts from the
            // static definition.
            get { return new Calculation(_staticData.LoadIfCalc); }
        }

        internal Calculation ExistsIfCalc
        {
            get { return new Calculation(_staticData.ExistsIfCalc); }
        }

        #endregion // Load Calc Helpers

        #region Load Helpers

        /// <summary>
        /// With the base GetEntryCopies the list holds exactly one item, so the sum is that entry's
        /// value; a missing id yields a null element and would fail on AsDouble.
        /// </summary>
        internal double SumEntryCopies(int entryId)
        {
            double sumEntry = 0.0;
            ICollection<Entry> allEntryCopies = GetEntryCopies(entryId);
            foreach (Entry entry in allEntryCopies)
            {
                sumEntry += entry.AsDouble;
            }
            return sumEntry;
        }

        internal void AddChildForm(Form childForm)
        {
            _childForms.Add(childForm);
        }

        internal void Uncompute()
        {
            foreach (Entry e in this)
            {
                e.Uncompute();
            }
        }

        internal bool IsSameForm(Form form)
        {
            if (form == null)
            {
                return false;
            }

            // Compares by reference data (module, form and copy), not object identity, so two
            // instances for the same copy count as the same form.
            return this.Reference.IsSameFormCopy(form.Reference);
        }

        /// <summary>
        /// Decides whether a value may flow from the source reference into the destination form,
        /// keyed on form groups and parent-child links.
        /// </summary>
        internal static bool CanCarryValue(
            Binder binder,
            ElementReference sourceReference,
            ElementReference destinationReference)
        {
            bool canCarryValue = true;

            // if either are null, then no constraints need be checked
            if (destinationReference == null || sourceReference == null)
            {
                return canCarryValue;
            }

            // if they are the same form, then no constraints need be checked
            if (sourceReference.IsSameFormCopy(destinationReference))
            {
                return canCarryValue;
            }

            // The source must live in the parent of the destination form, or 
            // be a form groups member.

            int sourceFormCopy = sourceReference.FormCopy;
            // Copy 0 is treated as the first copy when looking the source form up.
            if (sourceFormCopy == 0)
            {
                sourceFormCopy = 1;
            }

            Form sourceForm = binder.GetForm(sourceReference.ModuleId, sourceReference.FormId, sourceFormCopy);
            // A missing first copy still lets the value through, but a missing later copy blocks
            // it.
            if (sourceFormCopy > 1 &&
                sourceForm == null)
            {
                return false;
            }

            if (sourceForm != null)
            {
                FormStaticData destinationForm = StaticDataManager
                    .GetFormStaticData(destinationReference);

                // Group members of the same group and copy may always exchange values, whatever
                // their parent forms are.
                if (sourceForm.IsFormGroupMember &&
                    sourceForm.FormGroupId == destinationForm.FormGroupId &&
                    sourceForm.Copy == destinationReference.FormCopy)
                {
                    return true;
                }

                Form sourceFormParent = sourceForm.ParentForm;
                // A source with no parent form, or whose parent is the destination itself, keeps
                // the default result of true.
                if (sourceFormParent != null &&
                    !sourceFormParent.Reference.IsSameFormCopy(destinationReference))
                {
                    Form knownTargetForm = binder.GetForm(destinationReference);

                    // Summary destinations collect values from every copy, so they skip the parent
                    // check.
                    if (!destinationForm.IsSummary)
                    {
                        if (knownTargetForm != null)
                        {
                            // When the destination exists, the source must be a child of it or of
                            // another loaded member of its group.
                            canCarryValue = knownTargetForm.IsChildOfFormGroup(sourceForm);
                        }
                        else
                        {
                            // When the destination is not loaded, the source's parent must share
                            // its group id and copy number; a group id of 0 on both sides also
                            // matches.
                            canCarryValue = sourceFormParent.FormGroupId == destinationForm.FormGroupId &&
                                         sourceFormParent.Copy == destinationReference.FormCopy;
                        }
                    }
                }
            }

            return canCarryValue;
        }

        internal bool IsChildForm(Form form)
        {
            if (!HasChildForms)
            {
                return false;
            }

            foreach (Form child in ChildForms)
            {
                // Uses object identity, unlike IsSameForm, which compares references.
                if (child == form)
                {
                    return true;
                }
            }
            return false;
        }

        internal bool IsChildOfFormGroup(Form form)
        {
            // A form outside any group only checks its own children.
            if (!IsFormGroupMember)
            {
                return this.IsChildForm(form);
            }

            Module parent = this.Parent;

            ICollection<Form> formGroupMembers = parent.GetLoadedFormsInGroup(this);
            foreach (Form groupMember in formGroupMembers)
            {
                if (groupMember.IsChildForm(form))
                {
                    return true;
                }
            }

            return false;
        }

        internal bool IsChildOf(Form form)
        {
            // Walks every ancestor, not only the immediate parent; a form never counts as a child
            // of itself.
            for (Form c = this.ParentForm; null != c; c = c.ParentForm)
            {
                if (form.Reference.IsSameFormCopy(c.Reference))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion // Load Helpers

        #region Property Getters/Setters

        /// <summary>
        /// Gets and sets the parent module containing this form item.
        /// </summary>
        public Module Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Gets the form item's static data definitions.
        /// </summary>
        public FormStaticData StaticData
        {
            get { return _staticData; }
        }

        /// <summary>
        /// Gets the number of entry items contained with this form.
        /// </summary>
        public virtual int EntryCount
        {
            get { return _entries.Count; }
        }

        /// <summary>
        /// Gets the name of the form item.
        /// </summary>
        public string Name
        {
            get { return _staticData.Name; }
        }

        public string ModuleName
        {
            get { return _staticData.Parent.Name; }
        }

        /// <summary>
        /// Gets the Id for the form item.
        /// </summary>
        public int Id
        {
            get { return _staticData.Id; }
        }

        /// <summary>
        /// Gets the reference data for this form.
        /// </summary>
        public ElementReference Reference
        {
            get
            {
                // don't cache this value since a module can be reparented
                ModuleStaticData moduleData = _staticData.Parent;
                PackageStaticData packageData = moduleData.Parent;
                return ElementReference.CreateInstance(packageData.Id, moduleData.Id, _staticData.Id, this.Copy);
            }
        }

        /// <summary>
        /// Gets the number of supplemental columns available for creating
        /// a statement.
        /// </summary>
        public virtual int StatementColumnCount
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the current status of the form.
        /// </summary>
        public FormStatus Status
        {
            get
            {
                // Stale only marks the status for lazy recomputation; UpdateStatus replaces it
                // before it is returned.
                if (_formStatus == FormStatus.Stale)
                {
                    UpdateStatus();
                }
                return _formStatus;
            }
            set { _formStatus = value; }
        }

        /// <summary>
        /// Always returns true for this instance.
        /// </summary>
        public bool IsLoaded
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating the form is capable of multiple copies.
        /// </summary>
        public bool IsSpawnable
        {
            get { return _staticData.IsSpawnable; }
        }

        /// <summary>
        /// Gets a value indicating the form supports calculations on other forms.
        /// </summary>
        public bool IsSupporting
        {
            get { return _staticData.IsSupporting; }
        }

        /// <summary>
        /// Gets a value indicating the form is a Statement type form.
        /// </summary>
        public bool IsStatement
        {
            get { return _staticData.IsStatement; }
        }

        /// <summary>
        /// Gets a value indicating the form supports the rollup of values.
        /// </summary>
        public bool IsSummary
        {
            get { return _staticData.IsSummary; }
        }

        /// <summary>
        /// Gets a value indicating the form is a worksheet used to
        /// calculate a supporting form.
        /// </summary>
        public bool IsWorksheet
        {
            get { return _staticData.IsWorksheet; }
        }

        /// <summary>
        /// Gets a value indicating the form is a scratchpad that can be
        /// used to enter notes.
        /// </summary>
        public bool IsScratchpad
        {
            get { return _staticData.IsScratchpad; }
        }

        /// <summary>
        /// Gets a value indicating the form is capable of being saved.
        /// </summary>
        public bool IsSerializationAllowed
        {
            get { return _staticData.IsSerializationAllowed; }
        }

        /// <summary>
        /// Gets a value indicating the form is not intended to be viewed by
        /// the end user and is present to support other calculations.
        /// </summary>
        public bool IsInternal
        {
            get { return _staticData.IsInternal; }
        }

        /// <summary>
        /// Gets a value indicating the form is removable.
        /// </summary>
        public bool IsRemovable
        {
            get { return _staticData.IsRemovable; }
        }

        /// <summary>
        /// Gets a value indicating the form is a member of the Base
        /// module.
        /// </summary>
        public bool IsInBaseModule
        {
            get { return _staticData.Parent.IsBaseModule; }
        }

        /// <summary>
        /// Gets a value indicating having child forms to hold supporting
        /// calculations.
        /// </summary>
        public bool HasChildForms
        {
            get
            {
                return _childForms.Count > 0;
            }
        }

        /// <summary>
        /// Gets a value indicating the User has provided data for this form.
        /// </summary>
        public bool HasUserData
        {
            get { return _hasUserData; }
            set { _hasUserData = value; }
        }

        /// <summary>
        /// Gets a value indicating the Loading process has activated an entry
        /// on this form because it is required to not be empty.    
        /// </summary>
        public bool HasRequiredForcedEntry
        {
            get { return _hasRequiredForcedEntry; }
            set { _hasRequiredForcedEntry = value; }
        }

        /// <summary>
        /// Gets a value indicating the form has a parent form, ie - it is a
        /// child form.
        /// </summary>
        public bool HasParentForm
        {
            get { return null != ParentForm; }
        }

        /// <summary>
        /// Gets a value indicating this form can be deleted.
        /// </summary>
        public bool IsDeleteable
        {
            get
            {
                // Any copy after the first can always be deleted, even when the Load-If
                // calculation is true.
                if (Copy > 1)
                {
                    return true;
                }

                // If a forms Load-If caclulation is set, then this form is dynamically
                // managed by the tax application at run-time and cannot be deleted.
                if (this.LoadIf)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating the form is a member of a multi-form
        /// grouping.
        /// </summary>
        public bool IsFormGroupMember
        {
            // A group id of 0 means the form belongs to no group.
            get { return this.FormGroupId > 0; }
        }

        /// <summary>
        /// Gets the copy number of the form. Will return 1 if the form
        /// is not Spawnable.
        /// </summary>
        public int Copy
        {
            get
            {
                // Non-spawnable forms always report copy 1, whatever the constructor received.
                if (!IsSpawnable)
                {
                    return 1;
                }
                return _copy;
            }
            internal set { _copy = value; }
        }

        /// <summary>
        /// Gets the number of copies of this form that can exist.  Will 
        /// return 1 if the form is not spawnable.
        /// </summary>
        public int TotalCopies
        {
            get
            {
                if (!IsSpawnable)
                {
                    return 1;
                }
                // Counts copies loaded in the parent module, so Parent must be set before reading
                // this on a spawnable form.
                return Parent.GetFormCopies(Id).Count;
            }
        }

        /// <summary>
        /// Gets the printing page number to use for this form.
        /// </summary>
        public int PageNumber
        {
            get { return _staticData.PageNumber; }
        }

        /// <summary>
        /// Gets and sets the immediate parent form of this form.
        /// </summary>
        public Form ParentForm
        {
            get { return _parentForm; }
            set { _parentForm = value; }
        }

        /// <summary>
        /// Gets the root parent form of this form.  If this form is not
        /// a child form, null will be returned.
        /// </summary>
        public Form RootParentForm
        {
            get
            {
                Form root = this.ParentForm;
                if (null == root)
                {
                    return null;
                }

                // Follows ParentForm links to the top; a cycle in those links would never end this
                // loop.
                for (; null != root.ParentForm; root = root.ParentForm)
                {
                }

                return root;
            }
        }

        /// <summary>
        /// Gets and sets the immediate parent entry of this form.
        /// </summary>
        public Entry ParentEntry
        {
            get { return _parentEntry; }
            set { _parentEntry = value; }
        }

        /// <summary>
        /// Gets the forms group Id, if any.  All spawnable forms have an Id
        /// but this Id is not saved in the completed form.
        /// </summary>
        public int FormGroupId
        {
            get { return _staticData.FormGroupId; }
        }

        /// <summary>
        /// Gets a collection of child forms contained with this form item.
        /// </summary>
        public ICollection<Form> ChildForms
        {
            get
            {
                return _childForms;
            }
        }

        /// <summary>
        /// Gets the minimum number of rows for a Statement Block.  Non-statement
        /// type forms will return 0.
        /// </summary>
        public virtual int MinimumStatementRows
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets a value indicating the load-if calculation evaluates to true.
        /// Will return false if no calc is defined.
        /// </summary>
        public bool LoadIf
        {
            get
            {
                // An empty calculation counts as false without calling the mediator.
                if (LoadIfCalc.Length == 0)
                {
                    return false;
                }

                return Mediator.ComputeBooleanCalc(
                    LoadIfCalc, this.Reference, CalculationKind.FormLoadIf);
            }
        }

        /// <summary>
        /// Gets a value indicating the exists-if calculation evaluates to true.
        /// The default value will be false when no calc is defined.
        /// </summary>
        public bool ExistsIf
        {
            get
            {
                if (ExistsIfCalc.Length == 0)
                {
                    return false;
                }

                return Mediator.ComputeBooleanCalc(
                    ExistsIfCalc, this.Reference, CalculationKind.FormExistsIf);
            }
        }

        /// <summary>
        /// Gets a value indicating if this form should be serialized.  
        /// </summary>
        public bool ShouldBeSaved
        {
            get
            {
                // Unused forms are still saved when they carry children, user data or a forced
                // required entry.
                return this.IsSerializationAllowed &&
                        (
                           Status == FormStatus.Incomplete ||
                           Status == FormStatus.Complete ||   // this is where all the actual filled out forms are saved
                           HasChildForms ||
                           HasUserData ||
                           HasRequiredForcedEntry
                        );
            }
        }

        /// <summary>
        /// Gets the form's reference text, if defined.  Otherwise, an empty
        /// string is returned.
        /// </summary>
        public string ReferenceText
        {
            get
            {
                if (_staticData.ReferenceEntryName == null ||
                    _staticData.ReferenceEntryName.Length == 0)
                {
                    return string.Empty;
                }

                Entry reference = this.GetEntry(_staticData.ReferenceEntryName);
                // Throws if the named reference entry is not defined on this form, because
                // GetEntry then returns null.
                return reference.ToString();
            }
        }

        /// <summary>
        /// Gets a value indicating that this form has one or more entries
        /// that are marked as required and which have their default values.
        /// </summary>
        public bool NeedsRequiredData
        {
            get { return _needsRequiredData; }
            internal set { _needsRequiredData = value; }
        }

        #region Internal

        /// <summary>
        /// Given an entry's id, it determines if the entry is currently
        /// loaded or not.
        /// </summary>
        /// <param name="id">The entry id to check.</param>
        /// <param name="entryCopy"></param>
        /// <returns>True if the entry is currently loaded, otherwise false</returns>
        protected bool IsEntryLoaded(int id, int entryCopy)
        {
            return (this.GetEntry(id, entryCopy) != null);
        }

        /// <summary>
        /// Calls the static data object for this form item and loads all
        /// the contained entry items.
        /// </summary>
        /// <remarks>
        /// A derived form may wish to prevent the automatic loading of the 
        /// entry data here and manage entry data loading itself.
        /// </remarks>
        protected virtual void LoadEntries()
        {
            foreach (EntryStaticData entryStaticData in _staticData)
            {
                AddEntry(BinderElementFactory.NewEntry(Mediator, entryStaticData, this));
            }
        }

        /// <summary>
        /// Adds a new entry to the local cache of the form.
        /// </summary>
        /// <param name="newEntry">The new entry item to add.</param>
        /// <remarks>
        /// A derived form may wish to prevent the automatic loading of the 
        /// entry data here and manage entry data loading itself.
        /// </remarks>
        protected virtual void AddEntry(Entry newEntry)
        {
            _entries.Add(newEntry.Id, newEntry);
        }

        /// <summary>
        /// Gets an extended property value from the form's static data.
        /// </summary>
        /// <param name="propertyName">The extended property name.</param>
        /// <returns>The property value, if any.</returns>
        protected override object GetStaticExtendedPropertyValue(string propertyName)
        {
            return _staticData.GetExtendedPropertyValue(propertyName);
        }

        #endregion // Internal

        #endregion // Property Getters/Setters

        #region Methods

        /// <summary>
        /// Updates the status of the form.  A form is considered incomplete
        /// if it contains a required entry that still has its default value.
        /// </summary>
        /// <remarks>
        /// Should never be invoked outside a modifyEntry delegate.  This
        /// method is designed to be called only by the Entry class.
        /// </remarks>
        /// <seealso cref="FenteDor.Forms.Binder.ModifyEntry"/>
        public virtual void UpdateStatus()
        {
            // Skipped while loading, so status does not change during a load and is left as it
            // was.
            if (Mediator.State == BinderState.Loading)
            {
                return;
            }

            NeedsRequiredData = false;
            // Starts from Complete and the flags are cleared; the loop below can only raise them
            // again, so the result reflects the current entries alone.
            this.Status = FormStatus.Complete;
            this.HasRequiredForcedEntry = false;
            this.HasUserData = false;

            // must check with the form's exist-if calc here because
            // the individual entries will still have to return a status,
            // just not one that takes into account requireness....
            bool isExistIf = this.ExistsIf;

            foreach (Entry entry in this)
            {
                // Compute has to run before ComputeRequired and before the required and default
                // checks read the values.
                entry.Compute();
                entry.ComputeRequired();

                this.HasUserData |= entry.HasUserData;

                if (entry.IsRequired && entry.IsDefaultValue)
                {
                    NeedsRequiredData = true;
                }

                // An entry forced on by the load counts as missing required data even when it
                // holds a value.
                if (entry.RequiredForceOn)
                {
                    NeedsRequiredData = true;
                    this.HasRequiredForcedEntry = true;
                }
            }

            // A false or missing Exists-If makes the form Unused even if required data is missing.
            if (isExistIf)
            {
                if (NeedsRequiredData)
                {
                    this.Status = FormStatus.Incomplete;
                }
            }
            else
            {
                this.Status = FormStatus.Unused;
            }
        }

        #region IEntryHost Methods

        /// <summary>
        /// Returns a specific entry item based on the entry reference.
        /// </summary>
        /// <param name="entryReference">The entry reference.</param>
        /// <returns>An entry instance or exception.</returns>
        public Entry GetEntry(ElementReference entryReference)
        {
            #region Parameter Validation

            // Only a reference that points at an entry instance of this same form copy is
            // accepted; any other reference throws instead of returning null.
            if (!entryReference.IsEntryInstanceReference)
            {
                throw new EngineException(
                    "Unable to use the reference {0} to retrieve an Entry instance.",
                    entryReference.ToString("N"));
            }

            if (!entryReference.IsSameFormCopy(Reference))
            {
                throw new EngineException(
                    "Unable to use the reference {0} to retrieve an Entry from the Form {1} because the form inforamtion is different.",
                    entryReference.ToString("N"), Reference.ToString("N"));
            }

            #endregion // Parameter Validation

            return GetEntry(entryReference.EntryId, entryReference.EntryCopy);
        }

        /// <summary>
        /// Gets an entry by its identifier.
        /// </summary>
        /// <param name="id">The ID of the entry to fetch.</param>
        /// <returns>The entry if it exists, or null if not.</returns>
        public Entry GetEntry(int id)
        {
            return GetEntry(id, 1);
        }

        /// <summary>
        /// Gets an entry by its identifier.
        /// </summary>
        /// <param name="id">The ID of the entry to fetch.</param>
        /// <param name="copyNumber">The copy number of the entry.</param>
        /// <returns>The entry if it exists, or null if not.</returns>
        public virtual Entry GetEntry(int id, int copyNumber)
        {
            Entry result;
            // The copy number is ignored here; the single stored entry is returned for every copy.
            if (!_entries.TryGetValue(id, out result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Returns a specific entry item based on the entry name.
        /// </summary>
        /// <param name="entryName">The entry name.</param>
        /// <returns>An entry instance.</returns>
        public Entry GetEntry(string entryName)
        {
            var entryInfo = _staticData.GetEntryStaticData(entryName);
            if (entryInfo == null)
            {
                return null;
            }

            return GetEntry(entryInfo.Id);
        }

        /// <summary>
        /// Gets an entry by its name.
        /// </summary>
        /// <param name="entryName">The name of the entry to fetch.</param>
        /// <param name="copyNumber">The copy number of the entry.</param>
        /// <returns>The entry with the given name, otherwise null.</returns>
        public Entry GetEntry(string entryName, int copyNumber)
        {
            var entryInfo = _staticData.GetEntryStaticData(entryName);
            if (entryInfo == null)
            {
                return null;
            }

            return GetEntry(entryInfo.Id, copyNumber);
        }

        /// <summary>
        /// Retrieves a collection of versions for the given entry.
        /// </summary>
        /// <param name="id">The entry ID.</param>
        /// <returns>A collection containing a version of the entry.</returns>
        public virtual ICollection<Entry> GetEntryCopies(int id)
        {
            // Always a one-item list; the item is null when the id is unknown.
            return new List<Entry> { GetEntry(id) };
        }

        /// <summary>
        /// Retrieves a collection of versions for the given entry.
        /// </summary>
        /// <param name="entryName">The entry name.</param>
        /// <returns>A collection containing a version of the entry.</returns>
        public virtual ICollection<Entry> GetEntryCopies(string entryName)
        {
            return new List<Entry> { GetEntry(entryName, 1) };
        }

        /// <summary>
        /// Returns a collection of entry items contained with this form based
        /// on the applied attribute name.
        /// </summary>
        /// <param name="attributeName">The attribute name to look for.</param>
        /// <returns>Zero or more entry items.</returns>
        public ICollection<Entry> GetEntryByAttribute(string attributeName)
        {
            List<Entry> entries = new List<Entry>();
            foreach (Entry entry in this)
            {
                if (entry.GetExtendedPropertyValue(attributeName) != null)
                {
                    entries.Add(entry);
                }
            }
            return entries;
        }

        /// <summary>
        /// Returns a collection of entry items contained with this form based
        /// on the applied attribute name and value.
        /// </summary>
        /// <param name="attributeName">The attribute name to look for.</param>
        /// <param name="attributeValue">The attribute value to compare against.</param>
        /// <returns>Zero or more entry items.</returns>
        public ICollection<Entry> GetEntryByAttributeValue(string attributeName, object attributeValue)
        {
            List<Entry> entries = new List<Entry>();
            foreach (Entry entry in this)
            {
                object value = entry.GetExtendedPropertyValue(attributeName);
                // attributeValue must not be null, because Equals is called on it.
                if (attributeValue.Equals(value))
                {
                    entries.Add(entry);
                }
            }
            return entries;
        }

        #endregion // IEntryHost Methods

        #region Default View Methods

        /// <summary>
        /// Gets the default view for this form.
        /// </summary>
        public Forms.StaticData.DefaultViewInfo DefaultView
        {
            get { return _staticData.DefaultView; }
        }

        #endregion // Default view Methods

        #region Entry Group Methods

        public EntryGroup GetEntryGroup(int groupId)
        {
            // The group is built from static data on every call, and an unknown group id fails in
            // the indexer.
            return new EntryGroup(_staticData.EntryGroups[groupId]);
        }

        public Entry GetEntryGroupMemberWithValue<T>(int groupId, T value)
        {
            EntryGroup group = GetEntryGroup(groupId);

            return group.GetEntryWithValue<T>(this, value);
        }

        #endregion // Entry Group Methods

        #region Child Methods

        /// <summary>
        /// Gets the list of child forms that are based on the Id, recall this can be many.
        /// </summary>
        /// <param name="formId">Can only by checked by the form that has been flagged to be supporting</param>
        /// <returns></returns>
        public ICollection<Form> GetChildForms(int formId)
        {
            var result = new List<Form>();
            ICollection<Form> childForms = this.ChildForms;
            foreach (Form f in childForms)
            {
                if (f.Id == formId)
                {
                    result.Add(f);
                }
            }
            return result;
        }

        #endregion // Child Methods

        /// <summary>
        /// Returns a value indicating if this form is the same as the 
        /// inputForm according to the form group settings. This can happen
        /// when 
        /// 1. We are determing if a multi-copy calculation relationship
        /// can be established.
        /// 2. We need to see if the current form is the parentForm
        /// of the input form (inputForm).
        /// 
        /// NOTE: Form.FormGroupId is a field that is only valid when the
        /// package is being authored. It is not serialized into the
        /// XML output.
        /// </summary>
        public bool IsSameFormGroup(Form inputForm)
        {
            // quick exit ...
            if (_staticData.FormGroupId == 0)
            {
                return false;
            }

            if (inputForm == null)
            {
                throw new ArgumentNullException("inputForm");
            }

            // Group membership only holds within the same module and the same copy.
            return
                this.FormGroupId == inputForm.FormGroupId &&
                this.Copy == inputForm.Copy &&
                this.Reference.IsSameModule(inputForm.Reference);
        }

        public override Uri ToUri(bool useNames)
        {
            return this.Reference.ToUri(Mediator.Binder.Id, useNames);
        }

        #region IEnumerable<Entry> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection of
        /// entry instances contained with this form item.
        /// </summary>
        /// <returns>The IEnumerator for this form item.</returns>
        public virtual IEnumerator GetEnumerator()
        {
            foreach (Entry entry in _entries.Values)
            {
                yield return entry;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection of
        /// entry instances contained with this form item.
        /// </summary>
        /// <returns>The IEnumerator for this form item.</returns>
        IEnumerator<Entry> IEnumerable<Entry>.GetEnumerator()
        {
            foreach (Entry entry in _entries.Values)
            {
                yield return entry;
            }
        }

        #endregion IEnumerable<Entry> Members

        #region IDescribable<FormDescriptor> Members

        /// <summary>
        /// Diagnostic method, enumerates all information about a form for
        /// debugging purposes.
        /// </summary>
        /// <returns>A descriptor for the form with which you can access form
        /// information</returns>
        public FormDescriptor GetDescriptor()
        {
            FormDescriptor descriptor = _staticData.GetDescriptor();

            //Add in metadata kept on the *Form object since this is all static data.
            descriptor.Reference = Reference;
            // Builds descriptors up the whole parent chain recursively.
            descriptor.Parent = HasParentForm ? ParentForm.GetDescriptor() : null;
            descriptor.TotalCopies = TotalCopies;
            descriptor.Status = Status;
            descriptor.ReferenceText = this.ReferenceText;

            // Form constraints...
            if (descriptor.IsRemovable)
            {
                descriptor.IsRemovable = this.IsDeleteable;
            }

            if (descriptor.IsRemovable)
            {
                IFormConstraint fc = new DefaultFormConstraint();
                descriptor.IsRemovable = fc.CanRemoveForm(this.Id, this.Copy, this.Parent);
            }

            return descriptor;
        }

        #endregion IDescribable<FormDescriptor> Members

        #region IForm Members

        /// <summary>
        /// Returns a specific entry item based on the entry name.
        /// </summary>
        /// <param name="entryName">The entry name.</param>
        /// <returns>An entry instance.</returns>
        IEntry IForm.GetEntry(string entryName)
        {
            return GetEntry(entryName);
        }

        #endregion IForm Members

        #endregion // Methods
    }



    /// <summary>
    /// Provides event arguments for form added events.
    /// </summary>
    public class FormAddedEventArgs : BinderEventArgs
    {
        #region Member Fields

        Form _form;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the newly added form.
        /// </summary>
        public Form Form
        {
            get { return _form; }
        }

        #endregion

        #region Class Constructor

        /// <summary>
        /// Initializes a new instance of the FormAddedEventArgs class.
        /// </summary>
        /// <param name="binder">The reference to the calculation engine's Binder.</param>
        /// <param name="form">The added form instance.</param>
        public FormAddedEventArgs(Binder binder, Form form)
            : base(binder)
        {
            _form = form;
        }

        #endregion
    }    // FormAddedEventArgs


}
