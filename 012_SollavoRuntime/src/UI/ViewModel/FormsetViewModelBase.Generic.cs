/*
 * Keeps track of the open form views of one formset, which form view and sheet view are active,
 * and publishes Rx subjects and PropertyChanged notifications whenever these change. Subclasses
 * supply the formset-specific work through the abstract members: keys, Guids, creating form views,
 * cell lookup and precedents. InitializeViewModel must run after construction to open the forms.
 * The ActiveFormView and ActiveSheetView setters call each other, and reference-equality guards
 * stop the recursion. It also resolves uniform-id view locations to form and sheet views, and
 * builds go-to navigation targets by following a cell's precedents, JTR/JTD names, indirect names
 * and matrix cells up to a depth cap, then merging duplicate targets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Subjects;
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Calculation.Validation;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Provide data and commands for a Formset view model.
    /// </summary>
    public abstract class FormsetViewModelBase<TFormset, TForm, TFormsetView, TFormView, TSheetView> :
        FormsetViewModelBase, IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
        where TFormsetView : IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
        where TFormView : class, IFormViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>, IInternalViewModel
        where TSheetView : class, ISheetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
    {
        /// <summary>
        /// The formset.
        /// </summary>
        private readonly TFormset _formset;

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="formset"></param>
        protected FormsetViewModelBase(TFormset formset)
        {
            // Only the formset is stored here; FormViews stays empty until InitializeViewModel
            // runs and no active form or sheet exists yet.
            _formset = formset;
            _activeForm = null;
            _activeSheetView = null;
        }

        /// <summary>
        /// Perform the initialization of the semantic objects.
        /// </summary>
        public void InitializeViewModel()
        {
            // Each form goes through OnFormAdded, so only forms accepted by AutoOpenForm get a
            // view; if none do, FirstOrDefault yields null, which equals the current null and so
            // raises no notification.
            foreach (TForm form in GetFormsFromFormset(_formset))
            {
                OnFormAdded(form);
            }
            //Open the default form;
            ActiveFormView = FormViews.FirstOrDefault();

        }


        #endregion

        #region Properties

        /// <summary>
        /// Gets the Formset bound to the view model.
        /// </summary>
        public TFormset Formset
        {
            get { return _formset; }
        }

        /// <summary>
        /// Gets the validation rules for the view model.
        /// </summary>
        public virtual IValidationRuleProvider ValidationRuleProvider
        {
            // The default has no rules; subclasses override this to provide them.
            get { return global::Sollavo.Runtime.Calculation.Validation.ValidationRuleProvider.Empty; }
        }

        /// <summary>
        /// Method is called when the Form is added.
        /// </summary>
        public void OnFormAdded(TForm form)
        {
            // Forms rejected by AutoOpenForm are ignored, and a form whose FormKey already has an
            // open view is not opened a second time, so repeated calls for the same form add at
            // most one view.
            if (AutoOpenForm(form))
            {
                TFormView formView = _forms.FirstOrDefault(f => f.FormKey == GetFormKey(form));
                if (formView == null)
                {
                    OpenFormView(form);
                }
            }
        }

        /// <summary>
        /// Method is called when the Form is closed.
        /// </summary>
        public void OnFormClosed(FormKey formKey)
        {
            // A key with no open view does nothing.
            CloseFormView(formKey);
        }
        #endregion

        #region Multiple Forms

        /// <summary>
        /// The forms.
        /// </summary>
        private readonly ObservableCollection<TFormView> _forms = new ObservableCollection<TFormView>();

        /// <summary>
        /// Gets the collection of the forms for this Formset.
        /// </summary>
        public ObservableCollection<TFormView> FormViews
        {
            get { return _forms; }
        }

        /// <summary>
        /// Linear search of the open views by FormKey; returns null when none matches.
        /// </summary>
        public TFormView GetFormView(FormKey formKey)
        {
            return _forms.FirstOrDefault(fv => fv.FormKey == formKey);
        }

        /// <summary>
        /// The formAdded subject.
        /// </summary>
        private readonly ISubject<TFormView> _formAdded = new Subject<TFormView>();

        /// <summary>
        /// Fires from OpenFormView only after the new view has been initialized and added to
        /// FormViews.
        /// </summary>
        public IObservable<TFormView> FormViewOpened
        {
            get { return _formAdded; }
        }

        /// <summary>
        /// The formClosing subject.
        /// </summary>
        private readonly ISubject<TFormView> _formClosing = new Subject<TFormView>();


        /// <summary>
        /// Fires while the closing view is still in FormViews and before any active-state reset or
        /// InternalClose.
        /// </summary>
        public IObservable<TFormView> FormViewClosing
        {
            get { return _formClosing; }
        }

        /// <summary>
        /// The formClosed subject.
        /// </summary>
        private readonly ISubject<FormKey> _formClosed = new Subject<FormKey>();

        /// <summary>
        /// Fires with only the key, after the view has been removed from FormViews.
        /// </summary>
        public IObservable<FormKey> FormViewClosed
        {
            get { return _formClosed; }
        }

        /// <summary>
        /// Open a Form View.
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public TFormView OpenFormView(TForm form)
        {
            // The steps run in order: get the key, get the manager, create the view, initialize
            // it, add it, then announce it, so subscribers never see a half-built view. Unlike
            // OnFormAdded, this method does not look for an existing view with the same key.
            var formKey = GetFormKey(form);
            var formViewManager = GetFormViewManager(formKey);

            TFormView formView = CreateFormView(form, formViewManager);
            formView.InitializeViewModel();
            _forms.Add(formView);
            _formAdded.OnNext(formView);

            return formView;
        }


        public void CloseFormView(FormKey formKey)
        {
            // Views are matched by FormKey; an unknown key does nothing and raises no events.
            var formView = _forms.FirstOrDefault(v => v.FormKey == formKey);
            if (formView != null)
            {
                _formClosing.OnNext(formView);
                if (Object.ReferenceEquals(formView, _activeForm))
                {
                    // Trace for closing the active form: ActiveFormView = null marks the old form
                    // as prior-active and raises the form events, then ActiveSheetView = null
                    // clears the sheet and raises the sheet and cell events. Both are cleared
                    // before InternalClose runs.
                    ActiveFormView = null;
                    ActiveSheetView = null;
                }
                formView.InternalClose();
                _forms.Remove(formView);
                _formClosed.OnNext(formKey);
            }
        }
        /// <summary>
        /// Exposes the formset untyped through the non-generic interface.
        /// </summary>
        object IFormsetViewModel.Formset => _formset;



        private TFormView _activeForm;

        /// <summary>
        /// The reference check makes assigning the current view a no-op, which is also what ends
        /// the mutual recursion with the ActiveSheetView setter.
        /// </summary>
        public TFormView ActiveFormView
        {
            get { return _activeForm; }
            set
            {
                {
                    if (!Object.ReferenceEquals(value, _activeForm))
                    {
                        if (_activeForm != null)
                        {
                            // The outgoing form is told, with its own Id, that it is no longer
                            // active before the field changes.
                            _activeForm.SetPriorActiveInformation(_activeForm.Id);
                        }
                        _activeForm = value;
                        // The subject fires before PropertyChanged, and both fire before the new
                        // form receives SetActiveFormInformation.
                        _activeFormViewChanged.OnNext(value);
                        OnPropertyChanged("ActiveFormView");

                        if (_activeForm != null)
                        {
                            _activeForm.SetActiveFormInformation(_activeForm.Id);

                            // A form that already has an active sheet pushes it up as the
                            // formset's active sheet. The sheet setter then assigns this same form
                            // again, and the guard turns that call into a no-op.
                            if (_activeForm.ActiveSheetView != null)
                            {
                                ActiveSheetView = _activeForm.ActiveSheetView;
                            }
                            else if (_activeSheetView != null)
                            {
                                // The field is cleared directly because assigning null through the
                                // ActiveSheetView setter would set ActiveFormView back to null and
                                // undo the activation just made.
                                _activeSheetView = null;
                                _activeSheetViewChanged.OnNext(null);
                                OnPropertyChanged("ActiveSheetView");
                                NotifyActiveCellViewChanged();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Non-generic interface view of the active sheet field.
        /// </summary>
        ISheetViewModel IFormsetViewModel.ActiveSheetView => _activeSheetView;


        private TSheetView _activeSheetView;

        public TSheetView ActiveSheetView
        {
            get { return _activeSheetView; }
            set
            {
                // A null sheet also clears the active form. A non-null sheet is attached to this
                // view model, makes its own form view active, and becomes that form's active
                // sheet, keeping formset, form and sheet in step.
                if (!Object.ReferenceEquals(value, _activeSheetView))
                {
                    _activeSheetView = value;
                    //notify -> changing sheet may change the form
                    if (value == null)
                    {
                        ActiveFormView = null;
                    }
                    else
                    {
			            value.FormsetViewModel = this;
                        ActiveFormView = value.FormView;
                        ActiveFormView.ActiveSheetView = value;
                    }
                    // The notifications follow the form update: sheet subject, PropertyChanged,
                    // then the active cell, which is read through the active form and may have
                    // changed with it.
                    _activeSheetViewChanged.OnNext(value);
                    OnPropertyChanged("ActiveSheetView");
                    NotifyActiveCellViewChanged();
                }
            }
        }


        /// <summary>
        /// Nothing is stored here; the value is read from the active form and is null when no form
        /// is active, so changes are announced only through NotifyActiveCellViewChanged.
        /// </summary>
        public IActiveCellViewModel ActiveCellView
        {
            get
            {
                return ActiveFormView?.ActiveCellView;
            }
        }



        /// <summary>
        /// Returns false and leaves the active form unchanged when no open view has this key.
        /// </summary>
        public bool SetActiveFormView(FormKey form)
        {
            var formView = FormViews.FirstOrDefault(fv => fv.FormKey == form);
            if (formView != null)
            {
                ActiveFormView = formView;
                return true;
            }
            return false;
        }

        #region Event Subscriptions


        /// <summary>
        /// The activeFormViewChanged subject.
        /// </summary>
        private readonly ISubject<TFormView> _activeFormViewChanged = new Subject<TFormView>();

        /// <summary>
        /// The activeSheetViewChanged subject.
        /// </summary>
        private readonly ISubject<TSheetView> _activeSheetViewChanged = new Subject<TSheetView>();

        /// <summary>
        /// Gets the cellChanged.
        /// </summary>
        private readonly ISubject<IActiveCellViewModel> _activeCellViewChanged = new Subject<IActiveCellViewModel>();

        /// <summary>
        /// Gets an observable to notify subscribers when a form is activated.
        /// </summary>
        public IObservable<TFormView> ActiveFormViewChanged
        {
            // Emits the new form view, or null, once per actual reference change, before the
            // PropertyChanged notification.
            get { return _activeFormViewChanged; }
        }

        /// <summary>
        /// Gets an observable to notify subscribers when a sheet is activated.
        /// </summary>
        public IObservable<TSheetView> ActiveSheetViewChanged
        {
            // Emits null as well when the active sheet is cleared.
            get { return _activeSheetViewChanged; }
        }

        /// <summary>
        /// Gets an observable that monitors the active cellView changing.
        /// </summary>
        public IObservable<IActiveCellViewModel> ActiveCellViewChanged
        {
            // Emits on every NotifyActiveCellViewChanged call, so the same cell view can be
            // emitted more than once in a row.
            get { return _activeCellViewChanged; }
        }


        IFormViewModel IFormsetViewModel.ActiveFormView
        {
            get { return _activeForm; }
        }





        /// <summary>
        /// Performs the OnCellChange.
        /// </summary>
        public void NotifyActiveCellViewChanged()
        {
            // There is no equality check: each call emits the current value, including null, and
            // raises PropertyChanged.
            _activeCellViewChanged.OnNext(ActiveCellView);
            OnPropertyChanged("ActiveCellView");
        }
        /// <summary>
        /// Concatenates the locations reported by every open form view. Because SelectMany is
        /// deferred, FormViews is read when the result is enumerated, not when this method returns.
        /// </summary>
        public IEnumerable<IUniformId> GetViewLocations(IUniformId element)
        {
            return FormViews.SelectMany(v => v.GetViewLocations(element));
        }

        public IUniformId GetViewLocation(IUniformId element, ViewLocationHints hintFlags)
        {
            // Asks form views in FormViews order and returns the first non-null location, or null
            // when no view has one.
            return FormViews.Select(fv => fv.GetViewLocation(element, hintFlags)).WhereNotNull().FirstOrDefault();
        }

        public TFormView GetFormViewFromViewLocation(IUniformId location)
        {
            // Locations belonging to another formset, or without a FormView ancestor, give null.
            // Otherwise the FormView segment's value is read as a FormKey and looked up among the
            // open views.
            if (!IsLocationOnFormset(location))
            {
                return null;
            }

            var formViewPosId = location.GetParentId(FormsetUniformIdAxis.FormView);
            if (formViewPosId != null)
            {
                var view = GetFormView(formViewPosId.Segment.GetValue<FormKey>());
                return view;
            }
            return null;
        }

        public TSheetView GetSheetViewFromViewLocation(IUniformId location)
        {
            // Resolution follows the same steps as GetFormViewFromViewLocation, and the owning
            // form view then picks the sheet; null results at any step give null.
            if (!IsLocationOnFormset(location))
            {
                return null;
            }

            var formViewPosId = location.GetParentId(FormsetUniformIdAxis.FormView);
            if (formViewPosId != null)
            {
                var view = GetFormView(formViewPosId.Segment.GetValue<FormKey>());
                if (view != null)
                {
                    return view.GetSheetViewFromViewLocation(location);
                }
                return null;
            }
            return null;
        }


        public bool SetActiveViewLocation(IUniformId location)
        {
            if (!IsLocationOnFormset(location))
            {
                return false;
            }

            // Returns false for locations on another formset, for locations with no FormView
            // ancestor, for forms that are not open, and when the form view rejects the location.
            var formViewPosId = location.GetParentId(FormsetUniformIdAxis.FormView);
            if (formViewPosId != null)
            {
                var view = GetFormView(formViewPosId.Segment.GetValue<FormKey>());
                if (view == null)
                {
                    return false;
                }

                //Change the form view, if needed before changing the cell to 'activate' the sheet
                //to prevent the 'nosheetview' navigation.
                if (view.SetActiveViewLocation(location))
                {
                    ActiveFormView = view;
                    return true;
                }
            }
            return false;
        }

        public bool IsLocationOnFormset(IUniformId location)
        {
            // A location belongs here only if it has a FormsetView ancestor whose Guid equals Id;
            // Id is recomputed through GetFormsetGuid on each call.
            var fsvPosId = location.GetParentId(FormsetUniformIdAxis.FormsetView);
            if (fsvPosId != null)
            {
                if (fsvPosId.Segment.GetValue<Guid>().Equals(this.Id))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        public IUniformId UniformId
        {
            // A new root id with no parent on the FormsetView axis, carrying the same Guid that
            // IsLocationOnFormset checks for.
            get { return new UniformId(null, FormsetUniformIdAxis.FormsetView, Id); }
        }

        public INavigableByUniformId ParentNavigator
        {
            // The formset view is the root of uniform-id navigation, so it has no parent.
            get { return null; }
        }

        public IHasUniformId GetChild(IUniformIdSegment segment)
        {
            // Navigating downward from this object is not supported, and every call throws.
            throw new NotSupportedException();
        }

        public Guid Id
        {
            // Read from the formset on every access rather than cached.
            get { return GetFormsetGuid(_formset); }
        }
        #endregion

        #region GotoUserCell
        #region Selected Cell Navigation

        public IEnumerable<NavigationTarget> GetCellNavigationTargets(ICellBase cell, string navigationMode)
        {
            // A null cell gives null rather than an empty sequence.
            if (cell == null)
            {
                return null;
            }

            // The cell's own id serves as the source context, and the search starts at level 0,
            // the only level at which JTR/JTD names are parsed.
            IEnumerable<NavigationTarget> targets = GetCellNavigationTargets(cell.UniformId, cell, navigationMode, 0);

            targets = CleanupTargets(targets);

            return targets;
        }


        private IEnumerable<NavigationTarget> CleanupTargets(IEnumerable<NavigationTarget> targets)
        {
            // Targets are merged in arrival order, so the first target seen for a form and sheet
            // keeps its list position even when a later, more specific target replaces it.
            var finalTargets = new List<NavigationTarget>();

            foreach (var target in targets)
            {
                MergeWithTargetList(finalTargets, target);
            }

            return finalTargets;
        }

        private void MergeWithTargetList(IList<NavigationTarget> targets, NavigationTarget target)
        {
            // The first kept target that returns Replace is overwritten and the first that returns
            // Delete drops the new target. Only when every kept target returns Continue, meaning a
            // different form or sheet, is the new target appended.
            for (var i = 0; i < targets.Count; i++)
            {
                switch (CompareForMerge(targets[i], target))
                {
                    case MergeTargetResult.Replace:
                        targets[i] = target;
                        return;
                    case MergeTargetResult.Continue:
                        continue;
                    case MergeTargetResult.Delete:
                        return;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            targets.Add(target);
        }

        /// <summary>
        /// Delete discards the incoming target; the kept target is never removed.
        /// </summary>
        enum MergeTargetResult
        {
            Replace,
            Continue,
            Delete
        }

        //If both have a sheetname, then they must be the same to bother comparing.
        //If both have a cell, then they must be the same to bother comparing.
        //Otherwise, compare non-blank/hidden/blank/().
        private static MergeTargetResult CompareForMerge(NavigationTarget oldTarget, NavigationTarget newTarget)
        {
            // Targets for different forms never merge.
            if (oldTarget.Form != newTarget.Form)
            {
                return MergeTargetResult.Continue;
            }
            if (string.IsNullOrEmpty(oldTarget.SheetName)) // no old sheet name
            {
                //Replace with sheet name
                return !string.IsNullOrEmpty(newTarget.SheetName) ? MergeTargetResult.Replace : MergeTargetResult.Delete;
            }
            if (string.IsNullOrEmpty(newTarget.SheetName))
            {
                return MergeTargetResult.Delete;
            }
            if (oldTarget.SheetName != newTarget.SheetName)
            {
                return MergeTargetResult.Continue;
            }
            // Example: kept {Form A, "Sheet1", CellId null} and new {Form A, "Sheet1", CellId c}
            // gives Replace. Two targets that both have a cell and a location give Delete, so the
            // first one is kept.
            if (oldTarget.CellId == null && newTarget.CellId != null)
            {
                return MergeTargetResult.Replace;
            }
            if (oldTarget.ViewLocation == null && newTarget.ViewLocation != null)
            {
                return MergeTargetResult.Replace;
            }
            return MergeTargetResult.Delete;

        }

        public IEnumerable<NavigationTarget> GetCellNavigationTargets(IUniformId sourceContext, ICellBase cell, string navigationMode, int level)
        {
            // Precedents are fetched once and used either for explicit-name parsing or for
            // reference conversion.
            var references = GetCellPrecedents(cell, navigationMode);

            // JTR/JTD names are honoured only at the top level and only in JumpTo mode; deeper
            // recursive calls skip this step.
            var parseNavTargets = (level == 0) && navigationMode.EqualsIgnoreCase("JumpTo");

            var targets = parseNavTargets
                              ? GetExplicitNavigationTargets(sourceContext, cell.UniformId, references, level)
                              : new List<NavigationTarget>();
            // When explicit targets exist they win, and the ordinary precedents are not followed.
            if (targets.Count > 0)
            {
                return targets;
            }

            foreach (var reference in references)
            {
                // Conversion runs one level deeper, and a null result, for example past the depth
                // cap, is skipped.
                var result = ConvertReferenceToTarget(sourceContext, cell.UniformId, reference, level + 1);
                if (result != null)
                {
                    targets.AddRange(result);
                }
            }
            return targets;
        }

        /// <summary>
        /// Look for a special func call that turns into a navigation target.
        /// </summary>
        public IList<NavigationTarget> GetExplicitNavigationTargets(IUniformId sourceContext, IUniformId currentContext, IEnumerable<IReference> references, int level)
        {
            var targets = new List<NavigationTarget>();

            // Only Indirect references on the GlobalName axis are examined; Value, Name and Matrix
            // references add nothing, and any other reference type throws
            // ArgumentOutOfRangeException.
            foreach (IReference reference in references)
            {
                switch (reference.ReferenceType)
                {
                    case ReferenceType.Indirect:
                        if (reference.ReferenceUniformId.Segment.Axis == FormsetUniformIdAxis.GlobalName)
                        {
                            var functionName = reference.ReferenceUniformId.Segment.GetValue<string>();
                            var target = GetTargetFromSpecialName(sourceContext, currentContext, functionName, level);
                            if (target != null)
                            {
                                targets.AddRange(target);
                            }
                        }
                        break;
                    case ReferenceType.Value:
                    case ReferenceType.Name:
                    case ReferenceType.Matrix:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return targets;
        }

        private IEnumerable<NavigationTarget> CreateTargetFromName(IUniformId sourceContext,
                                                     IUniformId currentContext,
                                                     string formName,
                                                     string definedName,
                                                     string jtdInfo,
                                                     int level)
        {
            // The form name is resolved by the subclass; the callers pass "" for a plain cell
            // name, null for an x-prefixed name and a stripped name for a form-qualified one.
            var formKey = GetFormKeyFromName(currentContext, formName);

            //If this is a matrix formula referring to another cell, parse it to the matrix cell
            var cell = GetCell(formKey, definedName);
            // If the name resolves to a cell, navigation follows that cell's view locations with
            // an empty navigation mode.
            if (cell != null)
            {
                return GetTargetFromMatrixCellId(sourceContext, cell.UniformId, "", level);
            }

            // Otherwise the target names only the form. Its empty sheet name lets CompareForMerge
            // replace it with any later target for the same form that has a sheet name.
            var target = new NavigationTarget();
            target.Form = formKey; 
            target.CellId = null;
            target.SheetName = "";
            target.ViewLocation = null;
            target.Value = RawValue.Empty;
            return new[]{target};
        }


        private IEnumerable<NavigationTarget> GetTargetFromSpecialName(IUniformId sourceContext, IUniformId currentContext, string name, int level)
        {
            // The name is split on dots. Examples: "JTR.Total" gives cell "Total" with form "";
            // "JTR.xTotal" gives "Total" with form null; "JTR.F12.Total" gives form "12" and cell
            // "Total". Any other part count returns null.
            if (name.StartsWith("JTR"))
            {
                var parts = name.Split('.');
                switch (parts.Length)
                {
                    case 2: //(Active/Current Form) => JTR.CellName
                        var cellName = parts[1];
                        if (cellName.StartsWith("x", StringComparison.OrdinalIgnoreCase))
                        {
                            cellName = cellName.Substring(1); // !x is sheetscoped name
                            return CreateTargetFromName(sourceContext, currentContext, null, cellName, null, level);
                        }
                        return CreateTargetFromName(sourceContext,currentContext, "", cellName, null, level);
                    case 3: //FormX.Cell
                        var cellName2 = parts[2];
                        var formName = FixFormName(parts[1]);
                        return CreateTargetFromName(sourceContext, currentContext, formName, cellName2, null, level);
                }
            }
            else if (name.StartsWith("JTD"))
            {
                // JTD names carry one extra second segment, passed on as jtdInfo. "JTD.Info.Total"
                // has 3 parts and "JTD.Info.F3.Total" has 4; any other count returns null.
                var parts = name.Split('.');
                switch (parts.Length)
                {
                    case 3: //DocInfo.(Active/Current Form).CellName
                        var cellName = parts[2];
                        if (cellName.StartsWith("x", StringComparison.OrdinalIgnoreCase))
                        {
                            cellName = cellName.Substring(1); // !x is sheetscoped name
                            return CreateTargetFromName(sourceContext, currentContext, null, cellName, parts[1], level);
                        }
                        return CreateTargetFromName(sourceContext, currentContext, "", cellName, parts[1], level);
                    case 4://DocInfo.Form.Cell
                        var cellName2 = parts[3];
                        var formName = FixFormName(parts[2]);
                        return CreateTargetFromName(sourceContext, currentContext, formName, cellName2, parts[1], level);
                }
            }
            return null;
        }

        private string FixFormName(string fname)
        {
            //Strip off leading F, but DO NOT strip off Food
            if (fname.Length > 1 && fname.StartsWith("F") && Char.IsDigit(fname[1]))
            {
                return fname.Substring(1);
            }
            return fname;
        }


        private IEnumerable<NavigationTarget> ConvertReferenceToTarget(IUniformId sourceContext, IUniformId currentContext, IReference reference, int level)
        {
            // Depth cap: the top-level conversion runs at level 1, so levels 1 to 7 are processed
            // and level 8 returns null, which callers skip.
            if (level > 7)
            {
                return null;
            }

            var currentSheet = sourceContext.GetSheetName();
            var currentForm = sourceContext.GetFormKey();

            var referencedSheet = reference.ReferenceUniformId.GetSheetName();
            var referencedForm = reference.ReferenceUniformId.GetFormKey();

            var list = new List<NavigationTarget>();
            switch (reference.ReferenceType)
            {
                case ReferenceType.Indirect:
                    var indirectReference = ((IHasIndirectReference)reference).IndirectReference;
                    //FormOne!Cell or GlobalName
                    if (reference.ReferenceUniformId.Segment.Axis == FormsetUniformIdAxis.GlobalName)
                    {
                        //Global Name TO TARGET
                        var globalName = reference.ReferenceUniformId.Segment.GetValue<string>();
                        // The reference's parent id is passed as the current context, along with
                        // any indirect reference this global name carries.
                        var target = GetTargetFromName(sourceContext, reference.ReferenceUniformId.Parent, globalName, indirectReference, level);
                        if (target != null)
                        {
                            list.AddRange(target);
                            break;
                        }
                        break;
                    }
                    break;

                case ReferenceType.Value:
                case ReferenceType.Name:
                    break;

                case ReferenceType.Matrix:
                    // A matrix reference is followed through the referenced cell's view locations
                    // with an empty navigation mode.
                    var matrixCellReference = (IMatrixCellReference)reference;
                    var matrixCellUniformId = matrixCellReference.ReferenceUniformId;
                    //MatrixName TO TARGET
                    var target2 = GetTargetFromMatrixCellId(sourceContext, matrixCellUniformId, "", level);
                    if (target2 != null)
                    {
                        list.AddRange(target2);
                        break;
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return list;
        }

        private IEnumerable<NavigationTarget> GetTargetFromName(IUniformId sourceContext, IUniformId currentContext, string name, IReference indirectReference, int level)
        {
            var targets = new List<NavigationTarget>();
            
            // Without an indirect reference the name itself is parsed: "Total" targets the current
            // form, "F5.Total" targets form "5", and other part counts give an empty list.
            if (indirectReference == null)
            {
                var parts = name.Split('.');
                //Prevent recursion (since MultiNameResolver including FormsetName)
                if ((parts[0] == "JTR") || parts[0] == "JTD")
                {
                    return targets;
                }
                switch (parts.Length)
                {
                    case 1://UserCell #-> JTR.UserCell
                        if (name.StartsWith("x", StringComparison.OrdinalIgnoreCase))
                        {
                            name = name.Substring(1); // !x is sheetscoped name
                            return CreateTargetFromName(sourceContext, currentContext, null, name, null, level);
                        }
                        return CreateTargetFromName(sourceContext, currentContext, "", name, null, level);
                    case 2: //FormOne!UserCell
                        var cellName2 = parts[1];
                        var formName = FixFormName(parts[0]);
                        return CreateTargetFromName(sourceContext, currentContext, formName, cellName2, null, level);
                }
            }
            else
            {
                // With an indirect reference the name is not parsed; that reference is converted
                // one level deeper instead.
                var indirectTargets = ConvertReferenceToTarget(sourceContext, currentContext, indirectReference, level + 1);
                if (indirectTargets != null)
                {
                    targets.AddRange(indirectTargets);
                }
                return targets;
            }
            return targets;
        }

        private IEnumerable<NavigationTarget> GetTargetFromMatrixCellId(IUniformId sourceContext, IUniformId cellUniformId, string navigationMode, int level)
        {
            // Requires an active cell view, because its location is read without a null check.
            var activeViewLocation = ActiveCellView.ViewLocation;

            var viewLocations = GetViewLocations(cellUniformId).ToList();
            // If any location of the cell is on the sheet instance of the active cell, no location
            // targets are built.
            var onSameSheet = viewLocations.Any(loc => OnSameViewSheet(loc, activeViewLocation));
            //if so, pass along empty view and cell id.
            // this prevents GTUC from going to another cell on the same sheet.
            var targets = new List<NavigationTarget>();
            var cell = GetCell(cellUniformId);
            // The value is read once, or RawValue.Empty when the cell is not found, and is shared
            // by every target built below.
            var value = cell != null ? cell.Value.ToRawValue() : RawValue.Empty;
            if (!onSameSheet)
            {

                foreach (var location in viewLocations)
                {
                    var view = GetSheetViewFromViewLocation(location);
                    // Locations whose sheet view is hidden produce no target; a location without a
                    // sheet view counts as visible.
                    var isHidden = view != null && view.ViewInfo.IsHidden();
                    if (!isHidden)
                    {
                        //If is IsHidden, treat this as a blank cell, don't go to the cell the is contained within the RD
                        var viewPos = location;
                        // Form comes from the location itself; SheetName is "" when no sheet view
                        // is found, so CompareForMerge may later replace this target.
                        var target = new NavigationTarget
                        {
                            ViewLocation = viewPos,
                            Form = viewPos.GetFormFromViewLocation(),
                            SheetName = view != null ? view.ViewInfo.DisplayName : "",
                            CellId = cellUniformId,
                            Value = value
                        };
                        targets.Add(target);
                    }
                }
            }

            //if there are no viewlocations, or all viewlocations are target hidden, then the cell may be a blank
            // cell that is hidden but contains the iif hidden RD.

            if (targets.Count == 0)
            {
                //Parse refs in cells
                var results = GetCellNavigationTargets(sourceContext, cell, navigationMode, level + 1);
                targets.AddRange(results);
            }
            return targets;
        }

        private bool OnSameViewSheet(IUniformId viewPos1, IUniformId viewPos2)
        {
            // Two locations count as the same sheet when their SheetViewInstance ancestors are
            // equal by IsEqualTo.
            var sv1 = viewPos1.GetParentId(FormsetUniformIdAxis.SheetViewInstance);
            var sv2 = viewPos2.GetParentId(FormsetUniformIdAxis.SheetViewInstance);
            return sv1.IsEqualTo(sv2);
        }

        public int SelectedRecordNum
        {
            get
            {
                // The active cell's location segment is read as a ViewPosId to get its record
                // number; the result is 0 when there is no active cell.
                return ActiveCellView != null ? ActiveCellView.ViewLocation.Segment.GetValue<ViewPosId>().RecordNum : 0;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// These two are the subclass hooks for adding a form by master id and recalculating.
        /// </summary>
        public abstract void AddForm(FormMasterId id);
        public abstract void Recalculate();

        /// <summary>
        /// The result becomes Id, which is compared in IsLocationOnFormset and embedded in
        /// UniformId on every access.
        /// </summary>
        public abstract Guid GetFormsetGuid(TFormset formset);

        /// <summary>
        /// Keys decide duplicate detection in OnFormAdded and matching in GetFormView and
        /// CloseFormView.
        /// </summary>
        public abstract FormKey GetFormKey(TForm form);

        /// <summary>
        /// Called by OnFormAdded to decide whether a view is created for the form.
        /// </summary>
        public abstract bool AutoOpenForm(TForm form);

        /// <summary>
        /// The base class calls InitializeViewModel on the returned view and then adds it to
        /// FormViews.
        /// </summary>
        public abstract TFormView CreateFormView(TForm form, IFormViewManager<TFormView> formViewManager);

        /// <summary>
        /// Enumerated once, by InitializeViewModel.
        /// </summary>
        public abstract IEnumerable<TForm> GetFormsFromFormset(TFormset formset);

        /// <summary>
        /// Obtained for the form's key just before CreateFormView is called.
        /// </summary>
        public abstract IFormViewManager<TFormView> GetFormViewManager(FormKey formKey);

        /// <summary>
        /// The mode is the caller's at the top level and "" when reached through the matrix-cell
        /// fallback.
        /// </summary>
        public abstract IEnumerable<IReference> GetCellPrecedents(ICellBase cell, string navigationMode);

        /// <summary>
        /// A non-null result makes a named target follow that cell; null yields a form-only target.
        /// </summary>
        protected abstract ICellBase GetCell(FormKey formKey, string definedName);

        protected abstract ICellBase GetCell(IUniformId cellUniformId);

        /// <summary>
        /// The form name may be "", null or a name with its leading F stripped.
        /// </summary>
        protected abstract FormKey GetFormKeyFromName(IUniformId context, string formName);
    }
}
