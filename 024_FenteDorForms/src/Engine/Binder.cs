/*
 * Binder owns one Package of modules, forms and entries. It is the entry point for finding,
 * adding, removing, reading and writing them by id, name, ElementReference or Uri. A single
 * CalcEngineMediator is shared between the binder and the package it creates. Compute runs passes
 * on that mediator until a pass leaves it clean. Adding and removing modules recomputes and raises
 * a static event. Adding a form instead activates calculations on the entries it touches, moves
 * values into statement forms, raises FormAdded and copies template values onto it. A template
 * comes either from the constructor or from one ResolveBinderTemplate request, and is applied with
 * per-form template processing switched off. Save computes before it serializes. Load rebuilds a
 * binder from a deserialized BinderSerializationData.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using FenteDor.Forms.Core;
using FenteDor.Forms.StaticData;
using FenteDor.Forms.Serialization;
using FenteDor.Forms.Engine;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Enumerating a Binder yields exactly one item, its Package. Lookups that take module, form
    /// and entry arguments go through that package and its modules.
    /// </summary>
    public class Binder : BinderElement, IEnumerable<Package>, IDescribable<BinderDescriptor>, IBinder
    {
        /// <summary>
        /// These three limits are read from application settings once, when the type is first used.
        /// They are shared by every Binder instance, so a later change to the settings is not seen.
        /// </summary>
        private static bool _computeHangCheckEnabled = FenteDor.Forms.Properties.Settings.Default.ComputeHangCheckEnabled;
        private static int _maxComputeLoops = FenteDor.Forms.Properties.Settings.Default.MaxComputeLoops;
        private static int _maxComputeDurationInSeconds = FenteDor.Forms.Properties.Settings.Default.MaxComputeDurationInSeconds;

        /// <summary>
        /// The {0} placeholder is filled with the module id by AddForm. The string on the next line
        /// is filled with an id by RemoveForm and with a name by RemoveScratchpad.
        /// </summary>
        private const string STR_AddFormMissingModule = "Attempt to Add a form from Module {0}, where the Module has not been added to the binder.";
        private const string STR_RemoveFormFromNonExistantModule = "Attempt to remove a form from Module {0}, where Module {0} has not been added to the binder.";
        /// <summary>
        /// This is the template whose values are copied onto forms. It stays null until a
        /// constructor passes one in or a ResolveBinderTemplate handler supplies one.
        /// </summary>
        private Template _template = null;
        /// <summary>
        /// Once this is set, DoTemplateResolution never raises the resolve event again for this
        /// binder, even when the handler returned no template.
        /// </summary>
        private bool _templatesResolved = false;
        /// <summary>
        /// This is the reentrancy guard for Compute. A nested Compute call made while a pass is
        /// running returns at once instead of starting another loop.
        /// </summary>
        private bool _inCompute = false;
        private Package _package;
        /// <summary>
        /// This is false only while Initialize runs the first Compute and while
        /// ProcessTemplates(Template) copies a whole template. That stops the per-form path from
        /// filling the same forms a second time.
        /// </summary>
        private bool _templateProcessingEnabled = true;
        /// <summary>
        /// A fresh id is made for each instance. It appears in diagnostic text and in ToUri, and
        /// GetElement(Uri) checks it against any binder id found in a Uri.
        /// </summary>
        private Guid _id = Guid.NewGuid();
        
        public Binder(PackageStaticData packageStaticData)
            : base(new CalcEngineMediator())
        {
            // This overload always processes templates after the initial compute.
            Initialize(packageStaticData, true);
        }

        public Binder(string packageName) : this(packageName, true) { }

        public Binder(string packageName, bool processTemplates)
            : base(new CalcEngineMediator())
        {
            // Static data for a package is loaded into the shared StaticDataManager only the first
            // time any binder asks for that package.
            if (!StaticDataManager.IsPackageLoaded(packageName))
            {
                StaticDataManager.LoadPackage(packageName);
            }

            Initialize(StaticDataManager.GetPackageStaticData(packageName), processTemplates);
        }

        public Binder(string packageName, Template template) : this(packageName)
        {
            // The chained constructor has already resolved and applied any event-supplied
            // template. This call then applies the given template and keeps it in _template, so
            // forms added later are filled from it.
            ProcessTemplates(template);
        }

        #region BinderElement
        /// <summary>
        /// The method resolves a reference to a live element, or returns null when it names another
        /// package or nothing that is loaded. Instance references pick exact form and entry copies.
        /// Instance references to the package itself fall through to null. Non-instance references
        /// always use form copy 1 and entry copy 1.
        /// </summary>
        private BinderElement GetElement(ElementReference reference)
        {
            if (reference == null)
            {
                throw new ArgumentNullException("reference");
            }            

            // A reference to a different package is answered with null, not an exception.
            if (reference.PackageId != PackageId)
            {
                return null;
            }

            if (reference.IsInstanceReference)
            {
                if (reference.IsEntryElement)
                {
                    return GetEntry(reference.ModuleId, reference.FormId, reference.FormCopy, reference.EntryId, reference.EntryCopy);
                }
                else if (reference.IsFormElement)
                {
                    return GetForm(reference.ModuleId, reference.FormId, reference.FormCopy);
                }
                else if (reference.IsModuleElement)
                {
                    return _package.GetModule(reference.ModuleId);
                }
                return null;
            }

            if (reference.IsPackageElement)
            {
                return _package;
            }
            else if (reference.IsModuleElement)
            {
                return _package.GetModule(reference.ModuleId);
            }
            else if (reference.IsFormElement)
            {
                return GetForm(reference.ModuleId, reference.FormId, 1);
            }
            else if (reference.IsEntryElement)
            {
                return GetEntry(reference.ModuleId, reference.FormId, 1, reference.EntryId, 1);
            }
            return null;
        }
        #endregion

        #region internals
        /// <summary>
        /// The method builds multi-line diagnostic text, adding each section only when its flag bit
        /// is set in options. For example, LoadedModules alone gives the header, the ID line and a
        /// comma-separated module list. None gives only the header.
        /// </summary>
        internal string GetBinderContextString(BinderContextOptions options)
        {
            StringBuilder binderContext = new StringBuilder();
            binderContext.AppendFormat("{0}BinderContext{0}", Environment.NewLine);

            if (options == BinderContextOptions.None)
            {
                return binderContext.ToString();
            }

            binderContext.AppendFormat("\tID: {0}{1}", this.Id.ToString(), Environment.NewLine);

            if ((options & BinderContextOptions.PackageInfo) == BinderContextOptions.PackageInfo)
            {
                binderContext.AppendFormat("\tPackage: {0}{1}", this.Package.Name, Environment.NewLine);
            }

            if ((options & BinderContextOptions.MainEntryInfo) == BinderContextOptions.MainEntryInfo)
            {
                binderContext.AppendFormat("\tMain Entry{0}", Environment.NewLine);

                // Only the base module's primary entry is reported. "EntryNotFound" and "unknown"
                // are written when that module has no primary entry.
                Entry primaryEntry = this.Package.BaseModule.GetPrimaryEntry();
                if (primaryEntry == null)
                {
                    binderContext.AppendFormat("\t\tReference: {0}{1}", "EntryNotFound", Environment.NewLine);
                    binderContext.AppendFormat("\t\tValue: {0}{1}", "unknown", Environment.NewLine);
                }
                else
                {
                    binderContext.AppendFormat("\t\tReference: {0}{1}", primaryEntry.Reference.ToString("N"), Environment.NewLine);
                    binderContext.AppendFormat("\t\tValue: {0}{1}", primaryEntry.Value, Environment.NewLine);
                }
            }

            if ((options & BinderContextOptions.LoadedModules) == BinderContextOptions.LoadedModules)
            {
                // The names are copied into an array because string.Join here takes a string
                // array.
                string[] moduleNames = new List<string>(this.GetLoadedModuleNames()).ToArray();
                binderContext.AppendFormat("\tLoaded Modules: {0}{1}", string.Join(",", moduleNames), Environment.NewLine);
            }

            if ((options & BinderContextOptions.LoadedForms) == BinderContextOptions.LoadedForms)
            {
                binderContext.AppendFormat("\tLoaded Forms:{0}", Environment.NewLine);

                ICollection<Form> forms = this.GetExistingForms();
                foreach (Form f in forms)
                {
                    binderContext.AppendFormat("\t\t{0}{1}", f.Reference.ToString("N"), Environment.NewLine);
                }
            }

            return binderContext.ToString();
        }

        internal string GetBinderContextString()
        {
            // The default output shows the header, the binder id and the names of the loaded
            // modules.
            return GetBinderContextString(BinderContextOptions.LoadedModules);
        }

        /// <summary>
        /// The order matters here. The package is built on the shared mediator, and the mediator is
        /// pointed back at this binder before the first Compute. Template processing is kept off
        /// during that compute and turned back on before the optional whole-template pass.
        /// </summary>
        private void Initialize(PackageStaticData staticData, bool processTemplates)
        {
            _package = BinderElementFactory.NewPackage(Mediator, staticData);
            Mediator.Binder = this;
            TemplateProcessingEnabled = false;
            Compute();
            TemplateProcessingEnabled = true;
            if (processTemplates)
            {
                ProcessTemplates();
            }
        }
#endregion
        #region EntryResolvers
        internal Entry GetEntry(int moduleId, int formId, int formCopy, int entryId)
        {
            return GetEntry(moduleId, formId, formCopy, entryId, 1);
        }

        /// <summary>
        /// Form and entry copies are 1-based. Values below 1 throw, while a module or form that is
        /// not loaded gives null.
        /// </summary>
        internal Entry GetEntry(int moduleId, int formId, int formCopy, int entryId, int entryCopy)
        {
            if (formCopy < 1) throw new ArgumentOutOfRangeException("formCopy", formCopy, "Form Copy values must be > 0");
            if (entryCopy < 1) throw new ArgumentOutOfRangeException("entryCopy", entryCopy, "EntryCopy Copy values must be > 0");

            Module module = _package.GetModule(moduleId);
            if (module == null)
            {
                return null;
            }
            Form form = module.GetForm(formId, formCopy);
            if (form == null)
            {
                return null;
            }
            return form.GetEntry(entryId, entryCopy);
        }

        internal Entry GetEntry(string moduleName, string formName, int formCopy, string entryName) { return GetEntry(moduleName, formName, formCopy, entryName, 1); }

        /// <summary>
        /// Names are mapped to ids through static data for this package. The result is null when
        /// they do not resolve, or when they resolve to something other than an entry.
        /// </summary>
        internal Entry GetEntry(string moduleName, string formName, int formCopy, string entryName, int entryCopy)
        {
            ElementReference reference = StaticDataManager.NamesToElementReference(_package.Name, moduleName, formName, entryName);
            if (reference == null)
            {
                return null;
            }
            if (!reference.IsEntryElement)
            {
                return null;
            }

            return GetEntry(reference.ModuleId, reference.FormId, formCopy, reference.EntryId, entryCopy);
        }

        /// <summary>
        /// This overload is stricter than the others: a null, non-instance or non-entry reference
        /// throws. It still returns null when the module or form is not loaded.
        /// </summary>
        internal Entry GetEntry(ElementReference reference)
        {
            if (reference == null)
            {
                throw new ArgumentNullException("reference", string.Format(CultureInfo.InvariantCulture, "Attempt to get an entry by location, with a null entry reference."));
            }
            if (!reference.IsInstanceReference)
            {
                throw new ArgumentException("reference", string.Format(CultureInfo.InvariantCulture, "Attempt to get an entry by location, with a non-instance location reference: {0}", reference.ToString("N")));
            }
            if (!reference.IsEntryElement)
            {
                throw new ArgumentException("reference", string.Format(CultureInfo.InvariantCulture, "Attempt to get an entry by location, with a non-entry location reference: {0}", reference.ToString("N")));
            }

            return GetEntry(reference.ModuleId, reference.FormId, reference.FormCopy, reference.EntryId, reference.EntryCopy);
        }
        #endregion

        #region Calculation
        /// <summary>
        /// For every entry link that uses thisReference, the method visits each loaded copy of the
        /// using form except the form itself. On each, it activates the calculation of that copy's
        /// first entry copy when the calculation is inactive and Form.CanCarryValue allows a value
        /// to pass from form to that copy. A missing target entry throws EngineException.
        /// </summary>
        private void ActivateCalculationsOnOtherForms(Form form, EntryLinkStaticData elsd, ElementReference thisReference)
        {
            ICollection<EntryLink> entriesThatUse = elsd.GetEntriesThatUse(thisReference);
            foreach (EntryLink entryLink in entriesThatUse)
            {
                ElementReference entryReference = entryLink.ToElementReference;
                ICollection<Form> copies = GetFormCopies(entryReference.ModuleId, entryReference.FormId);
                foreach (Form formCopy in copies)
                {
                    if (formCopy.Id != form.Id)
                    {
                        Entry entryToCalc = formCopy.GetEntry(entryReference.EntryId, 1);
                        if (entryToCalc == null)
                        {
                            throw new EngineException(
                                "Unable to resolve entry {0},{1} on form {2} while processing {3}",
                                new object[] { entryReference.ToString("I"), entryReference.ToString("N"), formCopy.Name, form.Name });
                        }
                        if ((!entryToCalc.IsCalcActive) &&
                                (Form.CanCarryValue(this, form.Reference, formCopy.Reference)))
                        {
                            if ((!entryToCalc.IsCalcActive) &&
                                //  Forms are related
                                    (Form.CanCarryValue(this, form.Reference, formCopy.Reference)))
                            {
                                entryToCalc.ActivateCalculation();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The method activates every calculation that a newly added form affects. First it marks
        /// statement overrides, then it handles each entry in turn. An entry pushes activation onto
        /// its dependents on other forms. It then activates itself when it is always calculated,
        /// when a referenced entry lives on a form copy that can carry a value into this form, or
        /// when a referenced form can. Last, it moves parent values into the statement.
        /// </summary>
        private void ActivateCalculations(Form form)
        {
            ICollection<Entry> overriddenEntries = PreprocessForm(form);

            EntryLinkStaticData elsd = StaticDataManager.GetEntryLinkStaticData();
            foreach (Entry entry in form)
            {
                ElementReference entryReference = entry.StaticData.Reference;

                ActivateCalculationsOnOtherForms(form, elsd, entryReference);
                if (entry.IsAlwaysCalculated && (!entry.IsCalcActive))
                {
                    entry.ActivateCalculation();
                }
                else if (entry.HasCalc && (!entry.IsCalcActive))
                {
                    ICollection<EntryLink> entriesReferenced = elsd.GetEntriesReferenced(entryReference);
                    foreach (EntryLink entryLink in entriesReferenced)
                    {
                        // The loop stops scanning once the entry is active, since further links
                        // cannot change anything.
                        if (entry.IsCalcActive)
                        {
                            break;
                        }
                        // Only links whose calculation kind is Entry are checked against the
                        // copies of the referenced form.
                        if (entryLink.ToCalculationKind == CalculationKind.Entry)
                        {
                            ICollection<Form> copies = GetFormCopies(entryLink.FromModuleId, entryLink.FromFormId);
                            foreach (Form copy in copies)
                            {
                                if (Form.CanCarryValue(this, copy.Reference, form.Reference))
                                {
                                    entry.ActivateCalculation();
                                    break;
                                }
                            }
                        }
                    }
                    // This is the second test, used when no entry link activated the calculation.
                    // Any referenced form that can carry a value into this form is enough.
                    if (entry.HasCalc && (!entry.IsCalcActive))
                    {
                        foreach (ElementReference r in entry.StaticData.FormsReferenced)
                        {
                            if (Form.CanCarryValue(this, r, form.Reference))
                            {
                                entry.ActivateCalculation();
                                break;
                            }
                        }
                    }
                }
            }
            // This runs after activation and receives the entries PreprocessForm flagged, so their
            // override flags can be cleared at the end.
            MoveDataToStatement(form, overriddenEntries);
        }

        /// <summary>
        /// The method flags values that a statement form is about to take over. It acts only
        /// outside loading, and only for copy 1 of a statement form that has a parent. Each parent
        /// entry that points at this statement and holds a non-default value is marked overridden
        /// and returned. In every other case the list is empty, never null.
        /// </summary>
        private ICollection<Entry> PreprocessForm(Form form)
        {
            List<Entry> entries = new List<Entry>();
            if (Mediator.State == BinderState.Loading)
            {
                return entries;
            }
            if (!form.IsStatement)
            {
                return entries;
            }
            Form parentForm = form.ParentForm;
            if (parentForm == null)
            {
                return entries;
            }
            if (form.Copy > 1)
            {
                return entries;
            }
            ElementReference thisFormReference = form.Reference;
            foreach (Entry entry in parentForm)
            {
                ElementReference[] stmentReferences = entry.StaticData.StatementsReferenced;
                if (stmentReferences.Length != 0)
                {
                    foreach (ElementReference sr in stmentReferences)
                    {
                        // An entry that lists this statement form more than once is marked once
                        // but added to the list once per match.
                        if (sr.IsSameForm(thisFormReference))
                        {
                            if (!entry.IsDefaultValue)
                            {
                                entry.IsOverridden = true;
                                entries.Add(entry);
                            }
                        }
                    }
                }
            }
            return entries;
        }

        /// <summary>
        /// The method moves parent-form values into copy 1 of a statement form, guarded by the same
        /// conditions as PreprocessForm. Only statement entry copies up to copiesAllowed receive
        /// values. For example, a MinimumStatementRows of 4 allows copies 1 to 3, while a value of
        /// 0, 1 or 2 allows copy 1 only.
        /// </summary>
        private void MoveDataToStatement(Form form, IEnumerable<Entry> overriddenEntries)
        {
            if (Mediator.State == BinderState.Loading)
            {
                return;
            }
            if (!form.IsStatement)
            {
                return;
            }
            if (form.Copy > 1)
            {
                return;
            }
            ElementReference thisFormReference = form.Reference;
            Form parentForm = form.ParentForm;
            if (parentForm == null)
            {
                return;
            }
            int copiesAllowed = form.MinimumStatementRows - 1;
            if (copiesAllowed < 1)
            {
                copiesAllowed = 1;
            }
            foreach (Entry entry in parentForm)
            {
                ElementReference[] stmentReferences = entry.StaticData.StatementsReferenced;
                if (stmentReferences.Length != 0)
                {
                    foreach (ElementReference sr in stmentReferences)
                    {
                        if (sr.IsSameForm(thisFormReference) && (!entry.IsDefaultValue))
                        {
                            // The statement entry is recomputed first when its calculation is
                            // stale, so the IsDefaultValue test below sees its current value.
                            Entry stmentEntry = form.GetEntry(sr.EntryId, sr.EntryCopy);
                            if (stmentEntry.Copy <= copiesAllowed)
                            {
                                if (stmentEntry.IsCalculated && (!stmentEntry.IsValid))
                                {
                                    stmentEntry.Compute();
                                }

                                // A value moves only into a statement entry that is still at its
                                // default and has the same entry type. The parent entry is then
                                // reset to its default, RequiredForceFloat is set, its override
                                // flag is cleared and its calculation is reactivated.
                                if (stmentEntry.IsDefaultValue && (stmentEntry.EntryType == entry.EntryType))
                                {
                                    stmentEntry.Value = entry.Value;
                                    entry.Value = entry.GetDefaultValue();
                                    entry.RequiredForceFloat = true;
                                    if (entry.IsOverridden)
                                    {
                                        entry.IsOverridden = false;
                                    }
                                    entry.ActivateCalculation();
                                }
                            }
                        }
                    }
                }
            }
            // This clears the flag on entries PreprocessForm marked whose values were not moved
            // above.
            foreach (Entry entry in overriddenEntries)
            {
                if (entry.IsOverridden)
                {
                    entry.IsOverridden = false;
                }
            }
        }
        #endregion

        private void Uncompute()
        {
            _package.Uncompute();
        }

        /// <summary>
        /// The steps run in order: the form is added to the module, calculations are activated,
        /// FormAdded is raised and template values are copied. Status is updated last unless
        /// delayFormCalc is true, which InternalAddMultiPageForm uses so that it can update every
        /// page only after all pages exist.
        /// </summary>
        private void InternalAddForm(Module mod, Form newForm, bool delayFormCalc)
        {
            mod.AddForm(newForm);
            if (newForm != null)
            {
                ActivateCalculations(newForm);
                OnFormAdded(newForm);

                ProcessTemplates(newForm);

                if (!delayFormCalc)
                {
                    newForm.UpdateStatus();
                }
            }
        }

        /// <summary>
        /// The method copies user-visible state from one form to another by matching entry id and
        /// copy. A value is copied when the source entry is neither calculated nor at its default,
        /// or when it is overridden. RequiredForceOn wins over RequiredForceOff, and neither flag
        /// is ever cleared on the destination. IsLocked is always copied.
        /// </summary>
        private static void AssignEntryValues(Form templateForm, Form destinationForm)
        {
            if ((templateForm == null) || (destinationForm == null)) return;
            foreach (Entry sourceEntry in templateForm)
            {
                Entry destEntry = destinationForm.GetEntry(sourceEntry.Id, sourceEntry.Copy);
                
                if(!sourceEntry.IsCalculated && !sourceEntry.IsDefaultValue)
                {
                    destEntry.Value = sourceEntry.Value;
                }
                else if (sourceEntry.IsOverridden)
                {
                    destEntry.Value = sourceEntry.Value;
                }
                if (sourceEntry.RequiredForceOn)
                {
                    destEntry.RequiredForceOn = true;
                }
                else if (sourceEntry.RequiredForceOff)
                {
                    destEntry.RequiredForceOff = true;
                }

                destEntry.IsLocked = sourceEntry.IsLocked;
            }
        }

        private void DoTemplateResolution()
        {
            // Resolution happens at most once per binder, and is skipped entirely when a
            // constructor already supplied a template.
            if (!_templatesResolved && (_template == null))
            {
                _templatesResolved = true;
                ResolveBinderTemplateEventArgs e = new ResolveBinderTemplateEventArgs(this);
                OnResoveBinderTemplate(e);
                _template = e.Template;
            }
        }

        /// <summary>
        /// This is the per-form template path used by InternalAddForm. It does nothing while
        /// processing is disabled, when no template resolves, or when the template lacks the form's
        /// module or form.
        /// </summary>
        private void ProcessTemplates(Form newForm)
        {
            if (!TemplateProcessingEnabled)
            {
                return;
            }
            DoTemplateResolution();

            if (_template == null)
            {
                return;
            }
            if (!_template.IsModuleLoaded(newForm.Parent.Id))
            {
                //  If the module hasn't been added to the template, there's nothing to do
                return;
            }
            // The template's copy 1 is used whatever the copy of the new form, so every copy is
            // filled from the same template form.
            Form templateForm = _template.GetForm(newForm.Parent.Id, newForm.Id, 1);
            if (templateForm == null)
            {
                return ;
            }


            AssignEntryValues(templateForm, newForm);
        }

        /// <summary>
        /// The method applies a whole template. It loads any module the binder lacks and creates
        /// each non-internal form copy that is missing, then copies entry values onto every
        /// matching form. Per-form processing is off during this pass so that forms created here
        /// are filled only once, by AssignEntryValues. The finally block sets processing back to
        /// true even when the method throws.
        /// </summary>
        private void ProcessTemplates(Template template)
        {
            if (!object.ReferenceEquals(_template, template))
            {
                _template = template;
            }

            TemplateProcessingEnabled = false;
            try
            {
                foreach (Module m in _template.Package)
                {
                    if (!IsModuleLoaded(m.Id))
                    {
                        AddModule(m.Id);
                    }
                    foreach (Form sourceForm in m)
                    {
                        if (!sourceForm.IsInternal)
                        {
                            Form destForm = GetForm(m.Id, sourceForm.Id, sourceForm.Copy);
                            if (destForm == null)
                            {
                                // The parent is looked up with the same copy number it has in the
                                // template. If that parent has not been created yet, pForm stays
                                // null.
                                Form pForm = null;
                                if (sourceForm.ParentForm != null)
                                {
                                    pForm = GetForm(sourceForm.Parent.Id, sourceForm.ParentForm.Id, sourceForm.ParentForm.Copy);
                                }
                                if (sourceForm.IsScratchpad && (pForm != null))
                                {
                                    // A scratchpad is reattached to the parent entry whose name
                                    // matches the template scratchpad's parent entry.
                                    Entry scratchpadEntry = pForm.GetEntry(sourceForm.ParentEntry.Name);                                    
                                    destForm = AddScratchpad(m.Name, scratchpadEntry);
                                }
                                else
                                { 
                                    destForm = AddForm(m.Id, sourceForm.Id, pForm); 
                                }
                            }
                            AssignEntryValues(sourceForm, destForm);
                        }
                    }
                }
            }
            finally
            {
                TemplateProcessingEnabled = true;
            }
        }

        private void ProcessTemplates()
        {
            if (!TemplateProcessingEnabled)
            {
                return;
            }
            DoTemplateResolution();

            if (_template == null)
            {
                //the template service cannot resolve a Template
                return;
            }

            // This whole-template pass is reached from Initialize and from the
            // parameterless-template constructors.
            ProcessTemplates(_template);
        }

        private Form InternalAddSinglePageForm(Module mod, int formId, Form parentForm, bool delayFormCalc)
        {
            // CreateForm can return null. Nothing is then added and null is passed back.
            Form newForm = mod.CreateForm(formId, parentForm);
            if (newForm == null)
            {
                return null;
            }
            InternalAddForm(mod, newForm, delayFormCalc);
            return newForm;
        }

        private Form InternalAddSinglePageForm(Module mod, int formId, Form parentForm)
        {
            return InternalAddSinglePageForm(mod, formId, parentForm, false);
        }

        /// <summary>
        /// The method adds a form together with the other pages of its form group. A non-spawnable
        /// form that is already loaded is returned unchanged. A form without group info is added as
        /// a single page. Otherwise, supporting pages are parented to the root page and the other
        /// pages to the caller's parent. Status for every page is updated only after all pages
        /// exist.
        /// </summary>
        private Form InternalAddMultiPageForm(Module mod, int formId, Form parentForm)
        {
            if (!mod.IsFormSpawnable(formId) && mod.IsFormLoaded(formId, 1))
            {
                return mod.GetForm(formId, 1);
            }
            FormGroupInfo fgi = mod.GetFormGroupInfo(formId);
            if (fgi == null)
            {
                return InternalAddSinglePageForm(mod, formId, parentForm);
            }
            // Status is delayed here and for the other pages, so that UpdateStatus on any page can
            // see the whole group.
            Form rootForm = InternalAddSinglePageForm(mod, formId, parentForm, true);
            int[] forms = fgi.GetFormsInGroup();
            List<Form> newForms = new List<Form>();
            newForms.Add(rootForm);
            foreach (int newFormId in forms)
            {
                if (formId != newFormId)
                {
                    if (mod.IsFormSupporting(newFormId))
                            {
                        newForms.Add(InternalAddSinglePageForm(mod, newFormId, rootForm, true));
                    }
                    else
                    {
                        newForms.Add(InternalAddSinglePageForm(mod, newFormId, parentForm, true));
                    }
                }
            }
            foreach (Form frm in newForms)
            {
                // Pages that CreateForm refused are null in the list and are skipped.
                if (frm != null)
                {
                    frm.UpdateStatus();
                }
            }
            newForms.Clear();
            return rootForm;
        }

        #region Events
        /// <summary>
        /// These events are static, so one subscription receives events from every Binder instance.
        /// The sender tells which binder raised it.
        /// </summary>
        public static event EventHandler<ModuleAddedEventArgs> ModuleAdded;

        public static event EventHandler<ModuleRemovedEventArgs> ModuleRemoved;

        public static event EventHandler<FormAddedEventArgs> FormAdded;

        public static event EventHandler<FormRemovedEventArgs> FormRemoved;

        public static event EventHandler<ResolveBinderTemplateEventArgs> ResolveBinderTemplate;

        /// <summary>
        /// Handler exceptions are traced and swallowed so that a subscriber cannot abort the change
        /// that has already happened. Because invoking a multicast delegate stops at the first
        /// exception, handlers after a throwing one are not called.
        /// </summary>
        protected virtual void OnModuleAdded(Module newModule)
        {
            EventHandler<ModuleAddedEventArgs> h = ModuleAdded;
            if (h != null)
            {
                try
                {
                    h(this, new ModuleAddedEventArgs(this, newModule.Id));
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError("{0}\r\n{1}", ex.Message, ex.StackTrace);
                }
            }
        }

        protected virtual void OnModuleRemoved(int moduleId)
        {
            EventHandler<ModuleRemovedEventArgs> h = ModuleRemoved;
            if (h != null)
            {
                try
                {
                    h(this, new ModuleRemovedEventArgs(this, moduleId));
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError("{0}\r\n{1}", ex.Message, ex.StackTrace);
                }
            }
        }

        protected virtual void OnFormRemoved(int moduleId, int formId, int formCopy)
        {
            EventHandler<FormRemovedEventArgs> h = FormRemoved;
            if (h != null)
            {
                try
                {
                    h(this, new FormRemovedEventArgs(this, moduleId, formId, formCopy));
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError("{0}\r\n{1}", ex.Message, ex.StackTrace);
                }
            }
        }

        protected virtual void OnFormAdded(Form newForm)
        {
            EventHandler<FormAddedEventArgs> h = FormAdded;
            if (h != null)
            {
                try
                {
                    h(this, new FormAddedEventArgs(this, newForm));
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError("{0}\r\n{1}", ex.Message, ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// A handler supplies the template by setting args.Template. DoTemplateResolution reads it
        /// after this returns, and it stays null when no handler sets it or a handler throws first.
        /// </summary>
        protected virtual void OnResoveBinderTemplate(ResolveBinderTemplateEventArgs args)
        {
            EventHandler<ResolveBinderTemplateEventArgs> h = ResolveBinderTemplate;
            if (h != null)
            {
                try
                {
                    h(this, args);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError("{0}\r\n{1}", ex.Message, ex.StackTrace);
                }
            }
        }
        #endregion

        #region IBinder implementation
        public bool InCompute
        {
            get { return _inCompute; }
            // The public setter can also change the reentrancy guard that Compute relies on.
            set { _inCompute = value; }
        }

        internal bool IsLoading
        {
            get
            {
                return (Mediator.State == BinderState.Loading);
            }
            // Setting false always switches the mediator to Normal, whatever state it held before.
            set
            {
                if (value)
                {
                    Mediator.State = BinderState.Loading;
                }
                else
                {
                    Mediator.State = BinderState.Normal;
                }
            }
        }

        public string PackageName
        {
            get { return _package.Name; }
        }

        public int PackageId
        {
            get { return _package.Id; }
        }

        public Package Package
        {
            get { return _package; }
        }

        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// The result lists static form definitions from every loaded module, including forms that
        /// have no instance in this binder.
        /// </summary>
        public ICollection<FormStaticData> GetAvailableForms()
        {
            List<FormStaticData> list = new List<FormStaticData>();
            ICollection<Module> modules = _package.GetModules();
            foreach (Module mod in modules)
            {
                foreach (FormStaticData form in mod.StaticData)
                {       
                    list.Add(form);
                }
            }
            return list;
        }

        /// <summary>
        /// The result is a new list, so changing the binder afterwards does not change it.
        /// </summary>
        public ICollection<Form> GetExistingForms()
        {
            List<Form> list = new List<Form>();
            foreach (Module mod in _package)
            {
                foreach (Form form in mod)
                {
                    list.Add(form);
                }
            }
            return list;
        }

        public int GetExistingFormCount()
        {
            int count = 0;
            foreach (Module mod in _package)
            {
                foreach (Form form in mod)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The result is null when the reference does not resolve or the element is not of type T.
        /// </summary>
        public T GetElement<T>(ElementReference reference) where T : BinderElement
        {
            return GetElement(reference) as T;
        }

        public T GetElement<T>(Uri uri) where T : BinderElement
        {
            // A Uri that carries a binder id must name this binder. A Uri without one is accepted
            // and parsed as a plain reference.
            if (ElementReferenceUriParser.HasBinderId(uri))
            {
                Guid uriBinderId = ElementReferenceUriParser.GetBinderId(uri);
                if (uriBinderId != this.Id)
                {
                    throw new FormEngineException("The BinderId of the passed Uri does not match the Id of this Binder instance.");
                }
            }

            ElementReference reference = ElementReference.Parse(uri);

            return GetElement<T>(reference);
        }

        public IEnumerable<Entry> AllEntries
        {
            // The entries are produced lazily, in module, form and entry order, each time the
            // sequence is enumerated.
            get
            {
                foreach (Module module in _package)
                {
                    foreach (Form form in module)
                    {
                        foreach (Entry entry in form)
                        {
                            yield return entry;
                        }
                    }
                }                
            }
        }

        /// <summary>
        /// The binder is saved into an in-memory stream and the buffered bytes are returned. Save
        /// runs Compute first.
        /// </summary>
        public Byte[] GetBytes(IFormatter formatter)
        {
            if (formatter == null)
            {
                throw new ArgumentNullException("formatter");
            }
            using (MemoryStream stream = new MemoryStream())
            {
                Save(stream, formatter);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Compute runs first so that the serialized values are current. The streaming context
        /// carries a fresh descriptor for the serialization code to read.
        /// </summary>
        public void Save(Stream stream, IFormatter formatter)
        {
            if (formatter == null)
            {
                throw new ArgumentNullException("formatter");
            }
            Compute();
            formatter.Context = new StreamingContext(StreamingContextStates.Persistence, GetDescriptor());
            formatter.Serialize(stream, this);
        }

        /// <summary>
        /// The load context is placed in the streaming context before deserializing. The stream's
        /// root object must be a BinderSerializationData, or the cast throws, and that object
        /// builds the returned binder.
        /// </summary>
        public static Binder Load(Stream stream, IFormatter formatter, BinderLoadContext loadContext)
        {
            if (formatter == null)
            {
                throw new ArgumentNullException("formatter");
            }
            if (loadContext == null)
            {
                throw new ArgumentNullException("loadContext");
            }
            formatter.Context = new StreamingContext(StreamingContextStates.Persistence, loadContext);

            BinderSerializationData data = (BinderSerializationData)formatter.Deserialize(stream);

            return data.GetPopulatedBinder(loadContext);
        }

        public static Binder Load(Stream stream, IFormatter formatter, string packageName)
        {
            return Load(stream, formatter, new BinderLoadContext(packageName));
        }

        public static Binder Load(Stream stream, IFormatter formatter)
        {
            return Load(stream, formatter, new BinderLoadContext(string.Empty));
        }

        /// <summary>
        /// Compute recalculates until the mediator stays clean. Nested calls return at once, and
        /// the finally block clears the guard even when a pass or the hang check throws.
        /// </summary>
        public virtual void Compute()
        {
            if (InCompute)
            {
                return;
            }
            InCompute = true;

            int computeCount = 0;
            DateTime startTime = DateTime.UtcNow;

            try
            {
                do
                {
                    // Each pass first uncomputes the whole package. IsDirty is cleared before
                    // entries are computed, so only changes made during this pass cause another
                    // loop.
                    Uncompute();
                    Mediator.IsDirty = false;
   
                    Mediator.ComputeAllInvalidEntries();

                    // The hang check throws only when both limits are passed: more than
                    // _maxComputeLoops passes and more than _maxComputeDurationInSeconds since the
                    // start. For example, with limits of 100 passes and 30 seconds, 500 fast
                    // passes in 2 seconds keep looping.
                    if (_computeHangCheckEnabled)
                    {
                        computeCount++;
                        if (computeCount > _maxComputeLoops)
                        {
                            TimeSpan elapsed = DateTime.UtcNow.Subtract(startTime);
                            if (elapsed.TotalSeconds > _maxComputeDurationInSeconds)
                            {
                                throw new EngineException("Binder.Compute appears to be in an infinite loop." +
                                    string.Format("\r\n{0}", this.GetBinderContextString(BinderContextOptions.All)));
                            }
                        }
                    }
                }
                while (Mediator.IsDirty);
            }
            finally
            {
                InCompute = false;
            }
        }

        public bool IsModuleLoaded(string moduleName)
        {
            return _package.IsModuleLoaded(moduleName);
        }

        public bool IsModuleLoaded(int moduleId)
        {
            return _package.IsModuleLoaded(moduleId);
        }

        public bool IsFormLoaded(ElementReference reference)
        {
            if (reference == null)
            {
                throw new ArgumentNullException("reference");
            }
            // A FormCopy of 0 is read as copy 1.
            return IsFormLoaded(reference.ModuleId, reference.FormId, (reference.FormCopy == 0 ? 1 : reference.FormCopy));
        }

        public bool IsFormLoaded(int moduleId, int formId, int formCopy)
        {
            Module module = _package.GetModule(moduleId);
            if (module == null)
            {
                return false;
            }
            return module.IsFormLoaded(formId, formCopy);
        }

        public bool IsFormLoaded(string moduleName, string formName, int formCopy)
        {
            Module module = _package.GetModule(moduleName);
            if (module == null)
            {
                return false;
            }
            return module.IsFormLoaded(formName, formCopy);
        }

        public ICollection<string> GetLoadedModuleNames()
        {
            List<string> results = new List<string>();
            foreach (Module m in _package)
            {
                results.Add(m.Name);
            }
            return results;
        }

        /// <summary>
        /// The module's static data is loaded on demand. A name that static data cannot map to an
        /// id throws EngineException.
        /// </summary>
        public Module AddModule(string moduleName)
        {
            if (!StaticDataManager.IsModuleLoaded(_package.Name, moduleName))
            {
                StaticDataManager.LoadModule(_package.Name, moduleName);
            }

            int? moduleId = StaticDataManager.ModuleNameToId(_package.Name, moduleName);
            if(!moduleId.HasValue)
            {
                throw new EngineException(
                        "Unable to resolve ModuleName {0} to an id during AddModule process",
                        new object[] { moduleName });
            }

            return AddModule(moduleId.Value);
        }

        public Module AddModule(int moduleId)
        {
            // Compute runs and ModuleAdded is raised only when the package returns a new module.
            // Otherwise null is returned with no event.
            Module newModule = _package.AddModule(moduleId);
            if (newModule != null)
            {
                Compute();
                OnModuleAdded(newModule);
            }
            return newModule;
        }

        public bool RemoveModule(string moduleName)
        {
            int? moduleId = StaticDataManager.ModuleNameToId(_package.Name, moduleName);
            if (!moduleId.HasValue)
            {
                throw new EngineException(
                        "Unable to resolve ModuleName {0} to an id during RemoveModule process",
                        new object[] { moduleName });
            }
            return RemoveModule(moduleId.Value);
        }

        public bool RemoveModule(int moduleId)
        {
            // Compute runs whether or not anything was removed, but ModuleRemoved is raised only
            // on removal.
            bool removed = _package.RemoveModule(moduleId);
            Compute();
            if (removed)
            {
                OnModuleRemoved(moduleId);
            }
            return removed;
        }

        public Form AddForm(string moduleName, string formName)
        {
            return AddForm(moduleName, formName, (Form)null);
        }

        /// <summary>
        /// Names that do not resolve to a form give null. The id overload it calls throws when the
        /// module is not loaded.
        /// </summary>
        public Form AddForm(string moduleName, string formName, Form parentForm)
        {
            ElementReference reference = StaticDataManager.NamesToElementReference(this.PackageName, moduleName, formName, string.Empty);
            if (reference == null)
            {
                return null;
            }
            if (!reference.IsFormElement)
            {
                return null;
            }
            return AddForm(reference.ModuleId, reference.FormId, parentForm);
        }

        public Form AddForm(int moduleId, int formId)
        {
            return AddForm(moduleId, formId, (Form)null);
        }

        /// <summary>
        /// The module must already be loaded, or EngineException is thrown. Scratchpad forms are
        /// refused and must go through AddScratchpad.
        /// </summary>
        public Form AddForm(int moduleId, int formId, Form parentForm)
        {
            Module mod = _package.GetModule(moduleId);
            if (mod == null)
            {
                throw new EngineException(STR_AddFormMissingModule, moduleId);
            }

            FormStaticData fsd = mod.StaticData.GetFormStaticData(formId);
            if (fsd.IsScratchpad)
            {
                throw new EngineException("Adding Scratchpads using AddForm is not allowed");
            }
            else
            {
                return InternalAddMultiPageForm(mod, formId, parentForm);
            }
        }

        public Form AddForm(ElementReference formToAdd, ElementReference parentForm)
        {
            if (formToAdd == null)
            {
                throw new ArgumentNullException("formToAdd");
            }
            if (!formToAdd.HasFormData)
            {
                throw new ArgumentException("AddForm() requires an ElementReference that contains Form Information", "formToAdd");
            }
            // A null parent reference makes GetForm return null, so the form is added without a
            // parent.
            return AddForm(formToAdd.ModuleId, formToAdd.FormId, GetForm(parentForm));
        }

        public Form AddForm(ElementReference formToAdd)
        {
            return AddForm(formToAdd, (ElementReference)null);
        }

        /// <summary>
        /// A scratchpad hangs off a numeric entry. Unlike AddForm, this path activates calculations
        /// only: it raises no FormAdded event, applies no template and does not run Compute.
        /// </summary>
        public Form AddScratchpad(string moduleName, Entry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            if (!entry.IsNumeric)
            {
                throw new EngineException("Attempt to attach Scratchpad to non-numeric entry.");
            }

            Module module = _package.GetModule(moduleName);
            Form newForm = module.AddScratchpad(entry);
            if (newForm != null)
            {
                ActivateCalculations(newForm);
            }
            return newForm;
        }

        public bool RemoveForm(string moduleName, string formName, int formCopy)
        {
            ElementReference reference = StaticDataManager.NamesToElementReference(this.PackageName, moduleName, formName, string.Empty);
            if (reference == null)
            {
                return false;
            }

            return RemoveForm(reference.ModuleId, reference.FormId, formCopy);           
        }

        /// <summary>
        /// The module must be loaded, or EngineException is thrown. Compute runs and FormRemoved is
        /// raised only when the module actually removed the form copy.
        /// </summary>
        public bool RemoveForm(int moduleId, int formId, int formCopy)
        {
            Module mod = _package.GetModule(moduleId);
            if (mod == null)
            {
                throw new EngineException(STR_RemoveFormFromNonExistantModule, moduleId);
            }
            bool removed = mod.RemoveForm(formId, formCopy);
            if (removed)
            {
                Compute();
                OnFormRemoved(moduleId, formId, formCopy);
            }
            return removed;
        }

        public bool RemoveForm(ElementReference formToRemove)
        {
            if (formToRemove == null)
            {
                throw new ArgumentNullException("formToRemove");
            }
            if ((!formToRemove.IsInstanceReference) && (!formToRemove.IsFormElement))
            {
                throw new ArgumentException("RemoveForm requires a valid ElementReference that refers to a specific Form Instance.", "formToRemove");
            }
            return RemoveForm(formToRemove.ModuleId, formToRemove.FormId, formToRemove.FormCopy);
        }

        public void RemoveScratchpad(string moduleName, int copy)
        {
            Module mod = _package.GetModule(moduleName);
            if (mod == null)
            {
                throw new EngineException(STR_RemoveFormFromNonExistantModule, moduleName);
            }
            // Removing a scratchpad runs no Compute and raises no event.
            mod.RemoveScratchpad(copy); 
        }

        public Form GetPrimaryForm()
        {
            return _package.BaseModule.GetPrimaryForm();
        }

        public Entry GetPrimaryEntry()
        {
            return _package.BaseModule.GetPrimaryEntry();
        }

        public Form GetPrimaryForm(string moduleName)
        {
            Module module = _package.GetModule(moduleName);
            if (module == null)
            {
                // The message is taken from Resources, with the module name as its argument.
                throw new EngineException(Resources.ModuleIsNotPresentInBinder, moduleName);
            }
            return module.GetPrimaryForm();
        }

        public Form GetForm(int moduleId, int formId, int copy)
        {
            Module module = _package.GetModule(moduleId);
            if (module == null)
            {
                return null;
            }
            return module.GetForm(formId, copy);
        }

        public Form GetForm(int moduleId, int formId)
        {
            return GetForm(moduleId, formId, 1);
        }

        public Form GetForm(string moduleName, string formName, int copy)
        {
            Module module = _package.GetModule(moduleName);
            if (module == null)
            {
                return null;
            }
            return module.GetForm(formName, copy);
        }

        public Form GetForm(string moduleName, string formName)
        {
            return GetForm(moduleName, formName, 1);
        }

        public Form GetForm(ElementReference reference)
        {
            if (reference == null)
            {
                return null;
            }

            Module module = _package.GetModule(reference.ModuleId);
            if (module == null)
            {
                return null;
            }
            return module.GetForm(reference.FormId, reference.FormCopy);
        }

        /// <summary>
        /// Three outcomes are possible: the live form's status, Unloaded when static data defines
        /// the form but no instance is loaded, or None when the form is not defined at all.
        /// </summary>
        public FormStatus GetFormStatus(ElementReference reference)
        {
            Form form = GetForm(reference);
            if (form == null)
            {
                if (StaticDataManager.GetFormStaticData(reference) == null)
                {
                    return FormStatus.None;
                }
                else
                {
                    return FormStatus.Unloaded;
                }
            }
            return form.Status;
        }

        public FormStatus GetFormStatus(string moduleName, string formName, int copy)
        {
            Form form = GetForm(moduleName, formName, copy);
            if (form == null)
            {
                if (StaticDataManager.GetFormStaticData(this.PackageName, moduleName, formName) == null)
                {
                    return FormStatus.None;
                }
                else
                {
                    return FormStatus.Unloaded;
                }
            }
            return form.Status;
        }

        public FormStatus GetFormStatus(int moduleId, int formId, int copy)
        {
            Form form = GetForm(moduleId, formId, copy);
            if (form == null)
            {
                if (StaticDataManager.GetFormStaticData(this.PackageId, moduleId, formId) == null)
                {
                    return FormStatus.None;
                }
                else
                {
                    return FormStatus.Unloaded;
                }
            }
            return form.Status;
        }


        public ICollection<Form> GetFormCopies(ElementReference reference)
        {
            if (reference == null)
            {
                throw new ArgumentNullException("reference");
            }
            if (!reference.HasFormData)
            {
                throw new ArgumentException("The passed Reference value must have Form information.", "reference");
            }
            return GetFormCopies(reference.ModuleId, reference.FormId);
        }

        /// <summary>
        /// The form name is turned into an id through its loaded copy 1. When copy 1 is not loaded,
        /// an empty list is returned.
        /// </summary>
        public ICollection<Form> GetFormCopies(string moduleName, string formName)
        {
            Module module = _package.GetModule(moduleName);
            if (module == null)
            {
                return new List<Form>();
            }
            Form form = module.GetForm(formName, 1);
            if (form == null)
            {
                return new List<Form>();
            }
            return module.GetFormCopies(form.Id);
        }

        /// <summary>
        /// An empty list, never null, is returned when the module is not loaded.
        /// </summary>
        public ICollection<Form> GetFormCopies(int moduleId, int formId)
        {
            Module module = _package.GetModule(moduleId);
            if (module == null)
            {
                return new List<Form>();
            }
            return module.GetFormCopies(formId);
        }

        public Form GetFirstFormPage(Form form)
        {
            if (form == null)
            {
                return null;
            }

            // Page navigation is handed to the module that owns the form, which is looked up from
            // the form's own reference.
            ElementReference reference = form.Reference;
            Module mod = _package.GetModule(reference.ModuleId);
            return mod.GetFirstFormPage(form);
        }

        public Form GetLastFormPage(Form form)
        {
            if (form == null)
            {
                return null;
            }

            ElementReference reference = form.Reference;
            Module mod = _package.GetModule(reference.ModuleId);
            return mod.GetLastFormPage(form);
        }

        public Form GetPreviousFormPage(Form form)
        {
            if (form == null)
            {
                return null;
            }

            ElementReference reference = form.Reference;
            Module mod = _package.GetModule(reference.ModuleId);
            return mod.GetPreviousFormPage(form);
        }

        public Form GetNextFormPage(Form form)
        {
            if (form == null)
            {
                return null;
            }

            ElementReference reference = form.Reference;
            Module mod = _package.GetModule(reference.ModuleId);
            return mod.GetNextFormPage(form);
        }
      
        /// <summary>
        /// An empty array, never null, is returned when the dependent form is not defined.
        /// </summary>
        public ElementReference[] GetParentFormsForDependentForm(ElementReference dependentForm)
        {
            FormStaticData form = StaticDataManager.GetFormStaticData(dependentForm);
            if (form == null)
            {
                return new ElementReference[0];
            }
            return form.ParentForms;
        }

        public ElementReference[] GetParentFormsForDependentForm(string moduleName, string formName)
        {
            // Each level of static data is checked in turn, and any missing package, module or
            // form gives an empty array.
            PackageStaticData pack = StaticDataManager.GetPackageStaticData(_package.Id);
            if (pack == null)
            {
                return new ElementReference[0];
            }
            ModuleStaticData mod = pack.GetModuleStaticData(moduleName);
            if (mod == null)
            {
                return new ElementReference[0];
            }
            FormStaticData form = mod.GetFormStaticData(formName);
            if (form == null)
            {
                return new ElementReference[0];
            }
            return form.ParentForms;
        }

        public object GetEntryValue(string moduleName, string formName, int formCopy, string entryName)
        {
            return GetEntryValue(moduleName, formName, formCopy, entryName, 1);
        }

        /// <summary>
        /// Unlike SetEntryValue, the id-based GetEntryValue overloads do not check for a missing
        /// entry before reading its value. This name-based overload returns null for one.
        /// </summary>
        public object GetEntryValue(string moduleName, string formName, int formCopy, string entryName, int entryCopy)
        {
            Entry entry = GetEntry(moduleName, formName, formCopy, entryName, entryCopy);
            if (entry == null)
            {
                return null;
            }
            return entry.Value;
        }

        public object GetEntryValue(int moduleId, int formId, int formCopy, int entryId)
        {
            return GetEntryValue(moduleId, formId, formCopy, entryId, 1);
        }

        /// <summary>
        /// Copies below 1 throw ArgumentOutOfRangeException from GetEntry.
        /// </summary>
        public object GetEntryValue(int moduleId, int formId, int formCopy, int entryId, int entryCopy)
        {
            Entry entry = GetEntry(moduleId, formId, formCopy, entryId, entryCopy);
            return entry.Value;
        }

        public bool SetEntryValue(string moduleName, string formName, int formCopy, string entryName, object inputValue)
        {
            return SetEntryValue(moduleName, formName, formCopy, entryName, 1, inputValue);
        }

        public bool SetEntryValue(string moduleName, string formName, int formCopy, string entryName, int entryCopy, object inputValue)
        {
            Entry entry = GetEntry(moduleName, formName, formCopy, entryName, entryCopy);
            if (entry == null)
            {
                return false;
            }
            entry.Value = inputValue;
            return true;
        }

        public bool SetEntryValue(int moduleId, int formId, int formCopy, int entryId, object inputValue)
        {
            return SetEntryValue(moduleId, formId, formCopy, entryId, 1, inputValue);
        }

        public bool SetEntryValue(int moduleId, int formId, int formCopy, int entryId, int entryCopy, object inputValue)
        {
            // Setting Value is the only step here, and any recalculation is left to the entry and
            // the mediator. The result is false when the entry is not loaded.
            Entry entry = GetEntry(moduleId, formId, formCopy, entryId, entryCopy);
            if (entry == null)
            {
                return false;
            }
            entry.Value = inputValue;
            return true;
        }

        public bool SetEntryValue(ElementReference reference, object inputValue)
        {      
            // This overload throws for a null, non-instance or non-entry reference, because
            // GetEntry(ElementReference) throws. It returns false only when the module or form is
            // not loaded.
            Entry entry = GetEntry(reference);
            if (entry == null)
            {
                return false;
            }
            entry.Value = inputValue;
            return true;
        }

        public bool IsEntryRequired(int moduleId, int formId, int formCopy, int entryId)
        {
            // The result is false, not an exception, when the entry is not loaded.
            Entry entry = GetEntry(moduleId, formId, formCopy, entryId);
            if (entry == null)
            {
                return false;
            }
            return entry.IsRequired;
        }

        /// <summary>
        /// Names are mapped to ids through static data, and false is returned when either name is
        /// unknown. The id overload asks the mediator to evaluate the form's exists-if for a form
        /// that is not loaded.
        /// </summary>
        internal bool GetFormExistsIfResult(string moduleName, string formName, int formCopy)
        {
            ModuleStaticData modStaticData = StaticDataManager.GetModuleStaticData(_package.Name, moduleName);
            if (modStaticData == null)
            {
                return false;
            }

            FormStaticData formStaticData = modStaticData.GetFormStaticData(formName);
            if (formStaticData == null)
            {
                return false;
            }
            return GetFormExistsIfResult(modStaticData.Id, formStaticData.Id, formCopy);
        }

        public bool GetFormExistsIfResult(int moduleId, int formId, int formCopy)
        {
            return this.Mediator.ComputeUnloadedFormExistsIf(moduleId, formId, formCopy);
        }

        /// <summary>
        /// This follows the same name-to-id path as GetFormExistsIfResult, but evaluates the
        /// load-if through the mediator.
        /// </summary>
        internal bool GetFormLoadIfResult(string moduleName, string formName, int formCopy)
        {
            ModuleStaticData modStaticData = StaticDataManager.GetModuleStaticData(_package.Name, moduleName);
            if (modStaticData == null)
            {
                return false;
            }

            FormStaticData formStaticData = modStaticData.GetFormStaticData(formName);
            if (formStaticData == null)
            {
                return false;
            }
            return GetFormLoadIfResult(modStaticData.Id, formStaticData.Id, formCopy);
        }

        public bool GetFormLoadIfResult(int moduleId, int formId, int formCopy)
        {
            return this.Mediator.ComputeUnloadedFormLoadIf(moduleId, formId, formCopy);
        }
        #endregion

        #region BinderElement Overrides
        /// <summary>
        /// The useNames argument is ignored. The Uri is built only from the binder Id in "N"
        /// format, which is 32 hex digits without hyphens.
        /// </summary>
        public override Uri ToUri(bool useNames)
        {
            return new Uri("telrolix.forms://" + this.Id.ToString("N", CultureInfo.InvariantCulture));
        }
        #endregion

        #region IEnumerable implementation
        /// <summary>
        /// Both enumerators yield exactly one item, the package.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            yield return _package;
        }

        IEnumerator<Package> IEnumerable<Package>.GetEnumerator()
        {
            yield return _package;
        }
        #endregion

        /// <summary>
        /// Activator.CreateInstance needs DescriptorType to have a public parameterless
        /// constructor. Subclasses override DescriptorType to get a derived descriptor.
        /// </summary>
        public BinderDescriptor GetDescriptor()
        {
            var descriptor = (BinderDescriptor)Activator.CreateInstance(this.DescriptorType);
            descriptor.PopulateFrom(this);
            return descriptor;
        }

        protected virtual Type DescriptorType
        {
            get { return typeof(BinderDescriptor); }
        }

        protected bool AutoLoadFormsDuringTransferEntry
        {
            // This is write-only and just forwards the flag to the mediator.
            set { Mediator.TransferEntryAutoLoadsForms = value; }
        }

        protected internal bool TemplateProcessingEnabled
        {
            get { return _templateProcessingEnabled; }
            set { _templateProcessingEnabled = value; }
        }

        internal Module GetModule(string name)
        {
            return _package.GetModule(name);
        }

    }
}
