/*
 * Describes one view of a form in a binder: the view descriptor, its primary form, the forms shown
 * with it and the copy number of the form instance. Instances come from the constructors, from
 * Parse, or from AddToBinder. Parse resolves a FormViewInfoKey through ViewStore, using static
 * data for copy 0 and binder forms for any other copy. AddToBinder creates the forms in a binder
 * and returns a new info for them. Key turns an info back into the dotted string that Parse reads,
 * so an info can be stored as text and rebuilt later.
 */
#region Using...

using System;
using System.Collections.Generic;
using System.Text;
using FenteDor.Forms.Core;
using FenteDor.Forms.Engine;
using FenteDor.Forms.StaticData;
using FenteDor.Forms.Properties;


#endregion

namespace FenteDor.Forms.Views
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("FormViewInfo( ViewName:{Descriptor.Name} Culture:{Descriptor.CultureName} Copy:{Copy} Status:{PrimaryFormDescriptor.Status})")]
    public sealed class FormViewInfo
    {
        #region Members

        ViewDescriptor _descriptor;
        FormDescriptor[] _formDescriptors;
        FormDescriptor _primaryFormDescriptor;
        int _copy;
        bool _canCreateNewCopy = true;

        #endregion

        #region Constructors

        /// <summary>
        /// The copy shares the source's form descriptor array instead of cloning it.
        /// </summary>
        public FormViewInfo(FormViewInfo info)
        {
            _descriptor = info.Descriptor;
            _formDescriptors = info.FormDescriptors;
            _primaryFormDescriptor = info.PrimaryFormDescriptor;
            _copy = info.Copy;
            _canCreateNewCopy = info.CanCreateNewCopy;
        }

        public FormViewInfo(ViewDescriptor view, FormDescriptor primaryForm, FormDescriptor[] forms)
        {
            _descriptor = view;
            _primaryFormDescriptor = primaryForm;

            // With no forms given, the primary form alone becomes the form list, so
            // FormDescriptors is never an empty array.
            if (forms == null || forms.Length == 0)
                _formDescriptors = new FormDescriptor[] { primaryForm };
            else
                _formDescriptors = forms;

            // Only an instance descriptor carries a copy number; a static descriptor leaves the
            // copy at 0.
            if (_primaryFormDescriptor.IsInstanceDescriptor)
                _copy = _primaryFormDescriptor.Reference.FormCopy;

            // An existing copy of a form that cannot be spawned blocks further copies. For
            // example, copy 1 of a non-spawnable form sets CanCreateNewCopy to false, while copy 0
            // keeps it true.
            if (_copy > 0 && !_primaryFormDescriptor.IsSpawnable)
                _canCreateNewCopy = false;
        }

        public FormViewInfo(ViewDescriptor view, FormDescriptor primaryForm) : this(view, primaryForm, null) { }

        #endregion

        #region Private (Instance) Methods

        /// <summary>
        /// Builds the info from static data alone, used for copy 0. The primary form is looked up
        /// by package name and module name, while dependencies use the package id and their own
        /// module id. A dependency with no static data is dropped without an error.
        /// </summary>
        static FormViewInfo GetFormViewInfo(Binder binder, string moduleName, ViewDefinition viewDefinition)
        {
            List<FormDescriptor> dependencyDescriptors = new List<FormDescriptor>();
            //Primary
            FormStaticData primaryFormStaticData = StaticDataManager.GetFormStaticData(binder.PackageName, moduleName, viewDefinition.PrimaryForm);
            FormDescriptor primaryDescriptor = primaryFormStaticData.GetDescriptor();

            //Dependencies
            foreach (ElementReference dependent in viewDefinition.Dependencies)
            {
                FormStaticData formStaticData = StaticDataManager.GetFormStaticData(binder.PackageId, dependent.ModuleId, dependent.FormId);
                if (formStaticData != null)
                    dependencyDescriptors.Add(formStaticData.GetDescriptor());
            }

            return new FormViewInfo(viewDefinition.GetDescriptor(), primaryDescriptor, dependencyDescriptors.ToArray());
        }

        /// <summary>
        /// Builds the info from form instances in the binder that have the requested copy number.
        /// </summary>
        static FormViewInfo GetFormViewInfoForInstance(Binder binder, string moduleName, int copy, ViewDefinition viewDefinition)
        {
            Form primaryForm = binder.GetForm(moduleName, viewDefinition.PrimaryForm, copy);
            // If the requested copy is missing but exactly copy - 1 copies exist, a new form is
            // added. For example, asking for copy 3 while two copies exist adds one form; any
            // other gap ends in the exception below.
            if (primaryForm == null && binder.GetFormCopies(moduleName, viewDefinition.PrimaryForm).Count == (copy - 1))
                primaryForm = binder.AddForm(moduleName, viewDefinition.PrimaryForm);

            if (primaryForm == null)
                throw new EngineException(Resources.ViewPrimaryFormRetrievalFailed + binder.GetBinderContextString(BinderContextOptions.All), moduleName, viewDefinition.PrimaryForm, copy);

            //Setup the dependencies.
            List<FormDescriptor> dependencyDescriptors = new List<FormDescriptor>();
            foreach (ElementReference dependent in viewDefinition.Dependencies)
            {
                // Dependents are fetched at the same copy number as the primary form, and any that
                // are missing are skipped.
                Form form = binder.GetForm(dependent.ModuleId, dependent.FormId, copy);
                if (form != null)
                    dependencyDescriptors.Add(form.GetDescriptor());
            }

            return new FormViewInfo(viewDefinition.GetDescriptor(), primaryForm.GetDescriptor(), dependencyDescriptors.ToArray()); ;
        }

        FormViewInfoKey GetKey()
        {
            return new FormViewInfoKey(_primaryFormDescriptor.ModuleName, _descriptor, _copy);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true only when the primary form descriptors are equal by the != operator,
        /// package name and view name match, and the cultures differ; the same culture returns
        /// false.
        /// </summary>
        public bool MatchesExceptForCulture(FormViewInfo info)
        {
            if (info == null)
                return false;

            if (info.PrimaryFormDescriptor != this.PrimaryFormDescriptor)
                return false;

            ViewDescriptor otherView = info.Descriptor;
            ViewDescriptor thisView = this.Descriptor;
            if (otherView.PackageName == thisView.PackageName && otherView.Name == thisView.Name && !otherView.Culture.Equals(thisView.Culture))
                return true;

            return false;
        }


        #endregion

        #region Public (Accessors)

        /// <summary>
        /// Module, family, view, culture name and copy joined with dots, for example
        /// "M.F.V.en-US.2", which Parse(binder, string) reads back.
        /// </summary>
        public string Key { get { return GetKey().ToString(); } }

        public ViewDescriptor Descriptor { get { return _descriptor; } }

        public FormDescriptor[] FormDescriptors { get { return _formDescriptors; } }

        public FormDescriptor PrimaryFormDescriptor { get { return _primaryFormDescriptor; } }

        public int Copy
        {
            get { return _copy; }
            internal set
            {
                // Once CanCreateNewCopy is false, any assignment is refused, including one that
                // repeats the current value.
                if (!CanCreateNewCopy)
                    throw new EngineException(Resources.FormViewInfoCopiesNotAllowed);

                _copy = value;
            }
        }

        public string DescriptiveName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(Descriptor.DisplayName);
                // Example: display name "Schedule", reference text "A" and copy 2 give "Schedule
                // [A] (2)"; copy 0 or 1 adds no number.
                if (!string.IsNullOrEmpty(PrimaryFormDescriptor.ReferenceText))
                    sb.Append(string.Format(" [{0}]", PrimaryFormDescriptor.ReferenceText));

                if (Copy > 1)
                    sb.Append(string.Format(" ({0})", Copy));

                return sb.ToString();
            }
        }

        public bool CanCreateNewCopy { get { return _canCreateNewCopy; } }

        public bool IsLoaded { get { return PrimaryFormDescriptor.IsLoaded; } }

        public bool IsSupporting { get { return PrimaryFormDescriptor.IsSupporting; } }

        public bool IsRemovable { get { return PrimaryFormDescriptor.IsRemovable; } }

        public bool IsEfileable { get { return PrimaryFormDescriptor.IsEfileable; } }
        #endregion

        #region Public (Adding FormViewInfo to Binder)

        /// <summary>
        /// Adds this view's forms to the binder and returns a new info for the added instances,
        /// leaving this info unchanged. Supporting forms are refused unless the primary form is a
        /// scratchpad. A scratchpad needs an instance entry reference as its parent and is added
        /// under the package's base module.
        /// </summary>
        public FormViewInfo AddToBinder(Binder binder, ElementReference parentReference)
        {
            if (!CanCreateNewCopy)
                throw new EngineException(Resources.FormViewInfoCopiesNotAllowed + binder.GetBinderContextString(), Key);

            bool isScratchpadView = PrimaryFormDescriptor.IsScratchpad;

            foreach (FormDescriptor fd in FormDescriptors)
            {
                if (fd.IsSupporting && !isScratchpadView)
                    throw new EngineException(Resources.FormViewInfoAddingSupportingFormsNotSupported);
            }

            Form form;

            if (isScratchpadView)
            {
                if(!parentReference.IsInstanceReference || !parentReference.IsEntryElement)
                    throw new EngineException("An entry reference is required to add a Scratchpad to the Binder.{0}", binder.GetBinderContextString());
                    
                Entry entry = binder.GetEntry(parentReference);

                if (entry == null)
                    throw new EngineException("A valid entry reference is required to add a Scratchpad to the Binder. Unable to resolve the passed reference {0}.", parentReference.ToString("N"));

                form = binder.AddScratchpad(binder.Package.BaseModule.Name, entry);
            }
            else
                form = binder.AddForm(PrimaryFormDescriptor.Reference);

            //Setup the dependencies.
            List<FormDescriptor> dependencyDescriptors = new List<FormDescriptor>();
            // The new primary form goes first in the list, and the loop skips the primary so it is
            // not added twice.
            dependencyDescriptors.Add(form.GetDescriptor());

            foreach (FormDescriptor dependent in FormDescriptors)
            {
                if (dependent.Reference.IsSameForm(this.PrimaryFormDescriptor.Reference))
                    continue;

                // Each other form in the view is added to the binder as a new form.
                Form dependentForm = binder.AddForm(dependent.Reference);
                dependencyDescriptors.Add(dependentForm.GetDescriptor());
            }

            return new FormViewInfo(this.Descriptor, form.GetDescriptor(), dependencyDescriptors.ToArray());
        }

        /// <summary>
        /// Passes no parent reference, so it is meant for views whose primary form is not a
        /// scratchpad.
        /// </summary>
        public FormViewInfo AddToBinder(Binder binder)
        {
            return AddToBinder(binder, null);
        }
        #endregion

        #region Public Methods for GetData
        public ViewData GetViewData(Binder binder)
        {
            return ViewData.GetDataFromBinder(binder, this);
        }
        #endregion

        #region Public Methods for GetViewDefinition
        public ViewDefinition GetViewDefinition()
        {
            // Looked up in ViewStore on every call; the result is not cached.
            return ViewStore.GetViewDefinition(Descriptor);
        }
        #endregion

        #region Public (Static) Parse methods

        public static FormViewInfo Parse(Binder binder, FormViewInfoKey keyInfo)
        {
            ViewDefinition viewDefinition = ViewStore.GetViewDefinition(keyInfo.FamilyName, keyInfo.ViewName, keyInfo.Culture);

            // Copy 0 resolves from static data without touching the binder's forms; any other copy
            // resolves against binder instances and may add the next copy.
            if (keyInfo.Copy != 0)
                return GetFormViewInfoForInstance(binder, keyInfo.ModuleName, keyInfo.Copy, viewDefinition);

            return GetFormViewInfo(binder, keyInfo.ModuleName, viewDefinition);
        }

        public static FormViewInfo Parse(Binder binder, string key)
        {
            // A string that does not split into five dotted parts raises a ViewException from
            // FormViewInfoKey.Parse.
            return Parse(binder, FormViewInfoKey.Parse(key));
        }
        #endregion
    }
}
