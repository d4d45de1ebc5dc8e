using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using FenteDor.Forms.Core;
using UfsServiceManager = FenteDor.Forms.Core.ServiceManager;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// This encapsulates a module in runtime.
    /// </summary>
    /// <remarks>
    /// Check out <see cref="FenteDor.Forms.StaticData.ModuleStaticData"/> too.
    /// </remarks>
    public class Module : BinderElement, IEnumerable<Form>
    {
        /// <summary>
        /// Forms are keyed by form id. Each list holds the copies of one form in order, so copy N
        /// is at position N-1. InternalAddForm and InternalRemoveForm keep form.Copy equal to that
        /// position plus one.
        /// </summary>
        private Dictionary<int, List<Form>> _forms = new Dictionary<int, List<Form>>(2);
        private ModuleStaticData _staticData;
        
        internal Module(CalcEngineMediator mediator, ModuleStaticData staticData)
            : base(mediator)
        {
            _staticData = staticData;
        }

        #region Public Properties

        public string Name
        {
            get
            {
                return _staticData.Name;
            }
        }

        public int Id
        {
            get
            {
                return _staticData.Id;
            }
        }

        /// <summary>
        /// Gets the reference of this <see cref="Module"/>.
        /// </summary>
        public ElementReference Reference
        {
            get
            {
                // The reference is built from the parent package id and the module id.
                // IsSameModule compares only these two parts.
                return ElementReference.CreateInstance(_staticData.Parent.Id, _staticData.Id);
            }
        }

        /// <summary>
        /// Gets the number of <see cref="Form"/>s that is loaded in this module.
        /// </summary>
        public int FormCount
        {
            get
            {
                int n = 0;
                foreach (var forms in _forms.Values)
                {
                    n += forms.Count;
                }
                return n;
            }
        }

        /// <summary>
        /// Gets whether this module is a base module
        /// </summary>
        public bool IsBaseModule
        {
            get
            {
                return _staticData.IsBaseModule;
            }
        }

        public ElementReference ScratchpadReference
        {
            get
            {
                // A module with no scratchpad form name has no scratchpad reference.
                if (String.IsNullOrEmpty(_staticData.ScratchPadFormName))
                {
                    return null;
                }

                // If the name is set but has no form definition, lookupFormSD is null and the next
                // line throws.
                var lookupFormSD = _staticData.GetFormStaticData(_staticData.ScratchPadFormName);
                return lookupFormSD.Reference;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Checks if this module is the same module as the given module.
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        public bool IsSameModule(ElementReference reference)
        {
            var thisReference = Reference;
            return (reference.PackageId == thisReference.PackageId)
                && (reference.ModuleId == thisReference.ModuleId);
        }

        /// <summary>
        /// Checks if form definition can be found in this <see cref="Module"/> 
        /// according to the form name.
        /// </summary>        
        /// <param name="formName">form name</param>
        /// <returns>true if defined, false otherwise.</returns>
        public bool IsFormDefined(string formName)
        {
            return _staticData.GetFormStaticData(formName) != null;
        }

        /// <summary>
        /// Checks if form definition can be found in this <see cref="Module"/> 
        /// according to the form id.
        /// </summary>        
        /// <param name="formId">form id</param>
        /// <returns>true if defined, false otherwise.</returns>
        public bool IsFormDefined(int formId)
        {
            return _staticData.GetFormStaticData(formId) != null;
        }

        public bool IsFormSpawnable(string formName)
        {
            // Unlike IsFormDefined, this does not check the definition for null. An unknown form
            // name throws NullReferenceException instead of returning false.
            FormStaticData sd = _staticData.GetFormStaticData(formName);
            return sd.IsSpawnable;
        }

        public bool IsFormSpawnable(int formId)
        {
            FormStaticData sd = _staticData.GetFormStaticData(formId);
            return sd.IsSpawnable;
        }

        public bool IsFormSupporting(string formName)
        {
            FormStaticData sd = _staticData.GetFormStaticData(formName);
            return sd.IsSupporting;
        }

        public bool IsFormSupporting(int formId)
        {
            FormStaticData sd = _staticData.GetFormStaticData(formId);
            return sd.IsSupporting;
        }

        /// <summary>
        /// Checks if this <paramref name="Form"/> is already loaded in
        /// this Module.
        /// </summary>
        /// <param name="formName">the form name</param>
        /// <param name="formCopyNumber">the copy number of the form</param>
        /// <returns><c>true</c> if this form is already loaded
        /// in the Module; <c>false</c> otherwise</returns>
        public bool IsFormLoaded(string formName, int formCopyNumber)
        {
            return GetForm(formName, formCopyNumber) != null;
        }

        /// <summary>
        /// Checks if this <paramref name="Form"/> is already loaded in
        /// this Module.
        /// </summary>
        /// <param name="formId">the form id</param>
        /// <param name="formCopyNumber">the copy number of the form</param>
        /// <returns><c>true</c> if this form is already loaded
        /// in the Module; <c>false</c> otherwise</returns>
        public bool IsFormLoaded(int formId, int formCopyNumber)
        {
            return GetForm(formId, formCopyNumber) != null;
        }

        /// <summary>
        /// Gets a <see cref="Form"/> with the given name and copy number from
        /// this this <see cref="Module"/> collection.
        /// </summary>
        /// <param name="formName">the form name</param>
        /// <param name="formCopy">the form copy number</param>
        /// <returns>A <see cref="Form"/> that matches the given name and
        /// the copy number; <c>null</c> if not found.</returns>
        public Form GetForm(string formName, int formCopy)
        {
            // The name match ignores case. Only the first copy in each list is compared, because
            // every copy in a list shares the same id and therefore the same name.
            foreach (List<Form> formList in _forms.Values)
            {
                /// Only need to look at the first one because they have 
                /// the same name.
                if (formList.Count > 0 
                    && String.Compare(formList[0].Name, formName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Copy numbers start at 1. For example, a list of 3 copies gives formCopy 3 at
                    // index 2. A formCopy of 0 or less would index out of range rather than return
                    // null.
                    if (formList.Count >= formCopy)
                    {
                        return formList[formCopy - 1];    
                    }
                    else
                    {
                        return null;
                    }                    
                }
            }

            return null;
        }

        /// <summary>
        /// Gets all the form instances that are currently loaded into this Module.
        /// </summary>
        /// <returns>A collection containing all the form instances loaded in this Module.</returns>
        public ICollection<Form> GetAllForms()
        {
            var forms = new List<Form>();
            foreach (var formCopies in _forms.Values)
            {
                foreach (var form in formCopies)
                {
                    forms.Add(form);
                }
            }
            return forms;
        }

        /// <summary>
        /// Gets a <see cref="Form"/> with the given name and copy number from
        /// this this <see cref="Module"/> collection.
        /// </summary>
        /// <param name="formId">the form id</param>
        /// <param name="formCopy">the form copy number</param>
        /// <returns>A <see cref="Form"/> that matches the given name and
        /// the copy number; <c>null</c> if not found.</returns>
        public Form GetForm(int formId, int formCopy)
        {
            List<Form> forms;
            if (!_forms.TryGetValue(formId, out forms))
            {
                return null;
            }

            // The same 1-based rule applies here: formCopy must be between 1 and Count, or the
            // method returns null.
            if (forms.Count >= formCopy)
            {
                return forms[formCopy - 1];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets list of one or more Forms with the given id, in this
        /// Module.
        /// </summary>
        /// <param name="formId">id of the form</param>
        /// <returns>a list of one or more forms; <c>null</c> if not found</returns>
        public ICollection<Form> GetFormCopies(int formId)
        {
            // For an unknown id this returns an empty list rather than null, despite what the
            // summary says. For a known id it returns the live internal list, so callers that
            // change it change the module.
            return InternalGetFormCopies(formId);
        }

        /// <summary>
        /// Gets a list of forms with the same form id that match the specified
        /// form parent.
        /// </summary>
        /// <param name="formId">The form id of forms in the module.</param>
        /// <param name="parentForm">The parent form of the forms being fetched.</param>
        /// <returns>
        /// A list of forms with the same id and the same parent.
        /// </returns>
        public ICollection<Form> GetMatchingForms(int formId, Form parentForm)
        {
            // Copy 1 exists exactly when the id has a non-empty list, so this check is the same as
            // "any copy is loaded".
            if (IsFormLoaded(formId, 1))
            {
                List<Form> forms = InternalGetFormCopies(formId);
                List<Form> matching = new List<Form>(forms.Count);

                foreach (Form form in forms)
                {
                    // Parents are compared by reference. A null parentForm matches top-level
                    // copies.
                    if (form.ParentForm == parentForm)
                    {
                        matching.Add(form);
                    }
                }

                return matching;
            }

            return new List<Form>();
        }

        /// <summary>
        /// Gets this Module's primary form.
        /// </summary>
        /// <returns><c>Form</c> that is declared as the primary form of
        /// this Module; <c>null</c> if it is not loaded or can't be found.</returns>
        public Form GetPrimaryForm()
        {
            Form primaryForm = null;

            // Only copy 1 of the primary form is considered primary.
            if (!String.IsNullOrEmpty(_staticData.PrimaryFormName)
                && IsFormLoaded(_staticData.PrimaryFormName, 1))
            {
                primaryForm = GetForm(_staticData.PrimaryFormName, 1);
            }

            return primaryForm;
        }

        /// <summary>
        /// Gets the primary entry of this module.
        /// </summary>
        /// <returns><c>Entry</c> that is declared as the primary entry of
        /// this Module; <c>null</c> if it can't be found.</returns>
        public Entry GetPrimaryEntry()
        {
            Entry entry = null;

            Form form = GetPrimaryForm();

            if (form == null) { return null; }

            if (!String.IsNullOrEmpty(_staticData.PrimaryEntryName))
            {               
                entry = form.GetEntry(_staticData.PrimaryEntryName);
            }

            return entry;
        }

        /// <summary>
        /// Gets the series of forms that forms one logical form in this Module.
        /// </summary>
        /// <param name="formId">form id that is part of the logical form</param>
        /// <returns>The forms that form one logical form.</returns>
        public FormGroupInfo GetFormGroupInfo(int formId)
        {
            return _staticData.GetFormGroupInfoByFormId(formId);
        }

        /// <summary>
        /// This gets a collection of the forms that are loaded and are in the same group
        /// as the form that is passed in.  If the form that is passed in is not loaded,
        /// it is simply added on its own.
        /// </summary>
        /// <param name="form">The form to find the other related group forms for.</param>
        /// <returns>The collection of form in the same group as the form that is passed in.</returns>
        public ICollection<Form> GetLoadedFormsInGroup(Form form)
        {
            List<Form> forms = new List<Form>();

            if (form == null)
            {
                // A null form gives an empty collection, not null.
                return forms;
            }

            // If the  form group id is zero then this
            // form does not belong to a form group
            if (form.FormGroupId == 0)
            {
                forms.Add(form);
                return forms;
            }

            // find the groups of the form that is passed in
            FormGroupInfo fgi = _staticData.GetFormGroupInfoByFormId(form.Id);
            // get all the form ids in the group and run the net
            // on these doing a get form copy on each id
            int[] formIds = fgi.GetFormsInGroup();
            // Only pages with the same copy number as the given form are collected. For example,
            // page 2 copy 3 gathers the copy 3 of each page in the group that is loaded.
            foreach (int formId in formIds)
            {
                // find out if this form is loaded
                Form curForm = this.GetForm(formId, form.Copy);
                // add this form to the collection of forms to return if it is loaded
                if (curForm != null)
                {
                    forms.Add(curForm);
                }
            }

            return forms;
        }

        /// <summary>
        /// Gets first Form page of the sequence of forms that form one logical
        /// form in this Module.
        /// </summary>
        /// <param name="form">form that is part of the logical form</param>
        /// <returns>first page of the group</returns>
        /// <remarks>
        /// If no form group info can be found for the given form id, 
        /// the same form being passed in is returned.
        /// </remarks>
        public Form GetFirstFormPage(Form form)
        {
            if (form == null) { return null; }

            FormGroupInfo fgi = _staticData.GetFormGroupInfoByFormId(form.Id);

            if (fgi == null)
            {
                return form;
            }

            // This returns null when the first page is not loaded for this copy, even though the
            // group info exists.
            return GetForm(fgi.GetFirstPage(), form.Copy);
        }

        /// <summary>
        /// Gets last Form page of the sequence of forms that form one logical
        /// form in this Module.
        /// </summary>
        /// <param name="form">form that is part of the logical form</param>
        /// <returns>last page of the group</returns>
        /// <remarks>
        /// If no form group info can be found for the given form id, 
        /// the same form being passed in is returned.
        /// </remarks>
        public Form GetLastFormPage(Form form)
        {
            if (form == null) { return null; }

            FormGroupInfo fgi = _staticData.GetFormGroupInfoByFormId(form.Id);

            if (fgi == null)
            {
                return form;
            }

            return GetForm(fgi.GetLastPage(), form.Copy);
        }

        /// <summary>
        /// Gets next Form page of the sequence of forms that form one logical
        /// form in this Module.
        /// </summary>
        /// <param name="form">form that is part of the logical form</param>
        /// <returns>next page of the group</returns>
        /// <remarks>
        /// Returns null if at last page and no next page is available or
        /// if no form group info can be found for the given form id.
        /// </remarks>
        public Form GetNextFormPage(Form form)
        {
            if (form == null) { return null; }

            FormGroupInfo fgi = _staticData.GetFormGroupInfoByFormId(form.Id);

            if (fgi == null)
            {
                return null;
            }

            // This uses the form's page number, not its form id, to find the neighbouring page in
            // the group.
            int? nextPage = fgi.GetNextPage(form.PageNumber);

            if (!nextPage.HasValue) { return null; }

            return GetForm(nextPage.Value, form.Copy);
        }

        /// <summary>
        /// Gets previous Form page of the sequence of forms that form 
        /// one logical form in this Module.
        /// </summary>
        /// <param name="form">form that is part of the logical form</param>
        /// <returns>previous page of the group</returns>
        /// <remarks>
        /// Returns null if at first page and no more previous page is available or
        /// if no form group info can be found for the given form id.
        /// </remarks>
        public Form GetPreviousFormPage(Form form)
        {
            if (form == null) { return null; }

            FormGroupInfo fgi = _staticData.GetFormGroupInfoByFormId(form.Id);

            if (fgi == null)
            {
                return null;
            }

            int? previousPage = fgi.GetPreviousPage(form.PageNumber);

            if (!previousPage.HasValue) { return null; }

            return GetForm(previousPage.Value, form.Copy);
        }

        public override Uri ToUri(bool useNames)
        {
            return Reference.ToUri(this.Mediator.Binder.Id, useNames);
        }

        #endregion
    
        #region BinderElement members
        protected override object GetStaticExtendedPropertyValue(string propertyName)
        {
            return _staticData.GetExtendedPropertyValue(propertyName);
        }
        #endregion

        #region Internal Methods

        internal ModuleStaticData StaticData
        {
            get
            {
                return _staticData;
            }
        }
        /// <summary>
        /// Create a new form instance.
        /// </summary>
        /// <param name="formId">the form id</param>
        /// <param name="parentForm">reference to the parent form, if exists</param>
        /// <returns></returns>
        internal Form CreateForm(int formId, Form parentForm)
        {
            if (!CanCreateForm(formId, parentForm))
            {
                return null;
            }

            // The creation constraints were already checked above, so the overload called here
            // skips them.
            return CreateForm(_staticData.GetFormStaticData(formId), parentForm);
        }

        internal Form AddForm(string formName)
        {
            return AddForm(formName, null);
        }

        internal Form AddForm(string formName, Form parentForm)
        {
            Form form = CreateForm(formName, parentForm);
            // AddForm accepts null and returns null, so a creation refused by a constraint flows
            // through as null.
            return AddForm(form);
        }

        internal Form AddForm(int formId, Form parentForm)
        {
            Form form = CreateForm(formId, parentForm);
            return AddForm(form);
        }

        /// <summary>
        /// Adds a form.
        /// </summary>
        /// <param name="form">form instance to be added</param>
        /// <returns>the same form added</returns>
        internal Form AddForm(Form form)
        {
            if (form == null)
            {
                return null;
            }

            // The engine rules are checked before the application rules. Either one can refuse,
            // and a refusal returns null without adding anything.
            IFormConstraint engineConstraint = GetEngineConstraint();
            if (engineConstraint != null && !engineConstraint.CanAddForm(form, this))
            {
                return null;
            }

            IFormConstraint appConstraint = GetAppConstraint();
            if (appConstraint != null && !appConstraint.CanAddForm(form, this))
            {
                return null;
            }

            // The copy number is assigned here, in InternalAddForm, so a form that is refused
            // keeps its factory copy value.
            InternalAddForm(form);
            return form;
        }

        /// <summary>
        /// Adds a scratchpad form to Diary
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// Avoid direct call to this method <b>ONLY</b> from <i>CalcEngine</i>.
        /// Use <c>AddScratchpad</c> in <c>Entry</c> instead.
        /// </remarks>
        internal Form AddScratchpad(Entry entry)
        {
            // The cast throws if the add is refused, because a null result fails only if the cast
            // is of a non-scratchpad. A null passes the cast, and then AttachScratchpad receives
            // null.
            Scratchpad scratchPad = (Scratchpad) AddForm(_staticData.ScratchPadFormName, entry.OwnerForm);
            // The lookup delegate is passed so that the entry can see every scratchpad already
            // attached to it in this module.
            entry.AttachScratchpad(scratchPad, GetAttachedScratchpads);
            return scratchPad;
        }

        /// <summary>
        /// Removes a form.
        /// </summary>
        /// <param name="formName">name of the form to be removed</param>
        /// <param name="copy">a copy number of the form to be removed</param>
        /// <returns>true if removed successfully, false otherwise</returns>
        internal bool RemoveForm(string formName, int copy)
        {
            FormStaticData sd = _staticData.GetFormStaticData(formName);
            if (sd == null)
            {
                return false;
            }

            return RemoveForm(sd.Id, copy);
        }

        /// <summary>
        /// Removes a form.
        /// </summary>
        /// <param name="formId">id of the form to be removed</param>
        /// <param name="copy">a copy number of the form to be removed</param>
        /// <returns>true if removed successfully, false otherwise</returns>
        internal bool RemoveForm(int formId, int copy)
        {
            /// Check if we can remove this form.
            IFormConstraint engineConstraint = GetEngineConstraint();
            // Both constraints run before the form is looked up, so a refused removal of a missing
            // copy returns false rather than throwing.
            if (engineConstraint != null && !engineConstraint.CanRemoveForm(formId, copy, this))
            {
                return false;
            }

            IFormConstraint appConstraint = GetAppConstraint();
            if (appConstraint != null && !appConstraint.CanRemoveForm(formId, copy, this))
            {
                return false;
            }

            /// If form can be removed, we can find it from the Module collection
            /// using the copy number.
            /// If can't find, then something is wrong in the code, 
            /// so an engine exception is thrown.
            Form formToRemove = GetForm(formId, copy);

            if (formToRemove == null)
            {
                throw new EngineException(String.Format(System.Globalization.CultureInfo.InvariantCulture, "Form Id {0} not found.", formId));
            }

            // Removing any page of a grouped form removes that copy from every page in the group,
            // not just the page asked for.
            FormGroupInfo formGroupInfo = GetFormGroupInfo(formId);

            /// If form belongs to a form group, anything that follows will need
            /// to be removed too.
            bool removed = true;
            if (formGroupInfo == null)
            {
                removed = InternalRemoveForm(formToRemove);
            }
            else
            {
                removed = RemoveFormGroup(formGroupInfo, copy);
            }

            
            return removed;
        }

        /// <summary>
        /// Removes a scratchpad from Diary.
        /// </summary>
        /// <remarks>
        /// Avoid direct call to this method <b>ONLY</b> from <i>CalcEngine</i>.
        /// Use <c>RemoveScratchpad</c> in <c>Entry</c> instead.
        /// </remarks>
        internal void RemoveScratchpad(int copy)
        {
            // The result is discarded, so a refused removal goes unnoticed by callers.
            this.RemoveForm(_staticData.ScratchPadFormName, copy);
        }

        /// <summary>
        /// Resets the compute count of all the forms in the module, 
        /// recursively.
        /// </summary>
        internal void Uncompute()
        {
            foreach (Form form in this)
            {
                form.Uncompute();
            }
        }
        #endregion //Internal methods

        #region Private Methods

        private bool RemoveFormGroup(FormGroupInfo group, int copy)
        {
            bool removed = true;

            int[] formIds = group.GetFormsInGroup();

            foreach (int id in formIds)
            {
                Form formToRemove = GetForm(id, copy);

                if (formToRemove != null)
                {
                    // The loop stops at the first failure. Pages removed before that point stay
                    // removed.
                    removed &= InternalRemoveForm(formToRemove);

                    if (!removed)
                    {
                        break;
                    }
                }
            }

            return removed;
        }

        private ICollection<Scratchpad> GetAttachedScratchpads(Entry entry)
        {
            // This throws if the module has no scratchpad form definition. Copies of the
            // scratchpad form are filtered by parent entry, compared by reference.
            ICollection<Form> forms = GetFormCopies(_staticData.GetFormStaticData(_staticData.ScratchPadFormName).Id);

            if (forms.Count == 0)
            {
                return new List<Scratchpad>();
            }

            Scratchpad scratchpad;
            List<Scratchpad> result = new List<Scratchpad>();
            foreach (Form form in forms)
            {
                scratchpad = form as Scratchpad;

                if (scratchpad == null)
                {
                    throw new EngineException("Form that is not scratchpad stored as a scratchpad.");
                }

                if (scratchpad.ParentEntry == entry)
                {
                    result.Add(scratchpad);
                }
            }

            return result;
        }

        private bool CanCreateForm(string formName, Form parentForm)
        {
            IFormConstraint engineConstraint = GetEngineConstraint();
            if (engineConstraint != null && !engineConstraint.CanCreateForm(formName, parentForm, this))
            {
                return false;
            }

            IFormConstraint appConstraint = GetAppConstraint();
            if (appConstraint != null && !appConstraint.CanCreateForm(formName, parentForm, this))
            {
                return false;
            }

            return true;
        }

        private bool CanCreateForm(int formId, Form parentForm)
        {
            IFormConstraint engineConstraint = GetEngineConstraint();
            if (engineConstraint != null && !engineConstraint.CanCreateForm(formId, parentForm, this))
            {
                return false;
            }

            IFormConstraint appConstraint = GetAppConstraint();
            if (appConstraint != null && !appConstraint.CanCreateForm(formId, parentForm, this))
            {
                return false;
            }

            return true;
        }

        private Form CreateForm(FormStaticData fsd, Form parentForm)
        {            
            // The copy number is set to -1 as a placeholder. InternalAddForm sets the real copy
            // number once the form is added.
            Form form = BinderElementFactory.NewForm(Mediator, fsd, -1) ;
            form.ParentForm = parentForm;
            form.Parent = this;
            if (parentForm != null)
            {                
                // The child is linked to its parent even if the later AddForm is refused by a
                // constraint.
                parentForm.AddChildForm(form);
            }
            return form;
        }

        private Form CreateForm(string formName, Form parentForm)
        {
            if (!CanCreateForm(formName, parentForm))
            {
                return null;
            }

            FormStaticData fsd = _staticData.GetFormStaticData(formName);
            return CreateForm(fsd, parentForm);
        }

        private IFormConstraint GetEngineConstraint()
        {
            // A new engine constraint is created on every call. No state is kept between checks.
            IFormConstraint constraint = new DefaultFormConstraint();    
            return constraint;
        }

        private IFormConstraint GetAppConstraint()
        {
            // The application constraint is optional. It is looked up by service name each time,
            // so registering it later takes effect at once.
            if (UfsServiceManager.ObjectExists("AppFormConstraint"))
            {
                IFormConstraint constraint = (IFormConstraint)UfsServiceManager.GetObject("AppFormConstraint");
                return constraint;
            }

            return null;
        }

        /// <summary>
        /// Gets a list of one or more Forms with the given formId, but 
        /// returns en empty list, if not found.
        /// </summary>
        /// <param name="formId"></param>
        /// <returns></returns>
        private List<Form> InternalGetFormCopies(int formId)
        {
            List<Form> forms;
            if (!_forms.TryGetValue(formId, out forms))
            {
                return new List<Form>();
            }

            return forms;
        }

        /// <summary>
        /// Adds a form to a collection.  If the specific form exists already,
        /// it will be added with a new copy number.  Else, it will be added
        /// with a new list.
        /// </summary>
        /// <param name="form">form object to be added</param>
        private void InternalAddForm(Form form)
        {
            if (form == null)
            {
                return;
            }

            List<Form> formList = null;

            /// Existing form with the same form id already exists.            
            if (IsFormLoaded(form.Id, 1))
            {
                formList = InternalGetFormCopies(form.Id);
                // The list is the same instance stored in _forms, so adding to it updates the
                // module directly.
                formList.Add(form);
            }
            /// If form has not been added to the collection before, create
            /// a new list for it.
            else
            {
                formList = new List<Form>(1);
                formList.Add(form);
                _forms.Add(form.Id, formList);
            }

            // The new copy always goes at the end, so its copy number equals the new list length.
            form.Copy = formList.Count;
        }

        /// <summary>
        /// Removes a form from this collection.
        /// </summary>
        /// <param name="form">form to be removed</param>
        /// <returns>
        /// True if removed, false if it fails.  Most likely false, if 
        /// the form does not exist in this collection.
        /// </returns>
        private bool InternalRemoveForm(Form form)
        {
            // Children are removed first, through their own module, because a child may belong to
            // a different module.
            foreach (Form child in form.ChildForms)
            {
                Module parent = child.Parent;
                parent.InternalRemoveForm(child);
            }

            List<Form> forms = InternalGetFormCopies(form.Id);
            forms.Remove(form);

            if (form is Scratchpad)
            {
                // The scratchpad is detached only after it is taken out of the list, so the lookup
                // delegate no longer sees it.
                form.ParentEntry.DetachScratchpad((Scratchpad)form, this.GetAttachedScratchpads);
            }

            // An empty list is dropped so that IsFormLoaded(id, 1) stays false for an id that has
            // no copies.
            if (forms.Count == 0)
            {
                _forms.Remove(form.Id);
            }

            // The remaining copies are renumbered 1..N. For example, removing copy 2 of 3 turns
            // copy 3 into copy 2, so copy numbers held elsewhere can shift.
            int copyNumber = 0;
            foreach (Form f in forms)
            {
                f.Copy = ++copyNumber;
            }

            return true;
        }
        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Forms are enumerated per form id in dictionary order, with the copies of each id in copy
        /// order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            foreach (List<Form> formList in _forms.Values)
            {
                foreach (Form form in formList)
                {
                    yield return form;
                }
            }
        }
        #endregion

        #region IEnumerable<Form> Members

        IEnumerator<Form> IEnumerable<Form>.GetEnumerator()
        {
            foreach (List<Form> formList in _forms.Values)
            {
                foreach (Form form in formList)
                {
                    yield return form;
                }
            }
        }

        #endregion
    }
}
