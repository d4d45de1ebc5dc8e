/*
 * View model for one form inside a formset view: it owns the open sheet views, keeps one of them
 * active, and relays changes upward. Sheet views are created through the form view manager, either
 * all at once in InitializeViewModel, or one at a time through AddSheetView and
 * OnViewContextAdded. They go away through CloseSheetView, OnViewContextClosed or InternalClose.
 * Each change renumbers the views and raises the matching added, closing or closed stream. Setting
 * ActiveSheetView shows the new view, hides the old one and, only while this form view is the
 * formset's active one, forwards the choice and the active-cell change to the parent. Uniform ids
 * locate views: a location's sheet-view-instance segment selects the open view it refers to.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Subjects;
using Sollavo.Core.Model;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.UI.ViewModel
{
    public abstract class FormViewModelBase<TFormset, TForm, TFormsetView, TFormView, TSheetView>
        : ViewModelBase,
            IFormViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
        where TFormsetView : IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
        where TFormView : IFormViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
        where TSheetView : class, ISheetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>, IInternalViewModel
    {
        /// <summary>
        /// Created once per form view and exposed unchanged through SheetSectionCursorProvider.
        /// </summary>
        private readonly ISheetSectionCursorProvider _activeRecordProvider = Presentation.Layout.SheetSectionCursorProvider.Create();
        private readonly TForm _form;
        private readonly IFormViewManager<TFormView> _formViewManager;

        private readonly TFormsetView _parent;
        private TSheetView _activeView;

        public abstract FormKey FormKey { get; }

        protected FormViewModelBase(TFormsetView parent, TForm form, IFormViewManager<TFormView> formViewManager)
        {
            _parent = parent;
            _form = form;
            _formViewManager = formViewManager;
        }

        public virtual void InitializeViewModel()
        {
            // Creates a sheet view for each view info the manager lists that has no open view yet,
            // so calling this again adds only the missing ones.
            foreach (var viewInfo in _formViewManager.AllViews)
            {
                var view = _views.FirstOrDefault(v => v.ViewInfo.Id == viewInfo.Id);
                if (view != null)
                {
                    continue;
                }
                AddSheetView(GetViewContextForSheet(viewInfo), viewInfo.Id);
            }
            // Activates the first view in sorted order, or null when the manager lists no views.
            ActiveSheetView = _views.FirstOrDefault();
        }

        protected abstract INavigableByUniformId GetViewContextForSheet(ISheetViewInfo view);

        private readonly ISubject<IActiveCellViewModel> _activeCellViewChanged = new Subject<IActiveCellViewModel>();
        private readonly ISubject<TSheetView> _activeSheetViewChanged = new Subject<TSheetView>();
        private readonly ISubject<TSheetView> _sheetViewAdded = new Subject<TSheetView>();
        private readonly ISubject<Guid> _viewClosed = new Subject<Guid>();
        private readonly ISubject<TSheetView> _viewClosing = new Subject<TSheetView>();
        /// <summary>
        /// Kept sorted by ViewInfo.SortOrder after every add; it is the collection exposed as
        /// SheetViews.
        /// </summary>
        private readonly ObservableCollection<TSheetView> _views = new ObservableCollection<TSheetView>();

        public TSheetView AddSheetView(INavigableByUniformId viewContext, Guid viewInfoId)
        {
            // The new view is initialized before it enters the collection, so SheetViewAdded
            // subscribers receive a ready view.
            var view = CreateView(viewInfoId, viewContext, _formViewManager);
            view.InitializeViewModel();
            _views.Add(view);
            // Views are numbered in their current order before the re-sort below runs.
            UpdateViewIndices();
            _sheetViewAdded.OnNext(view);

            // Rebuilds the collection in SortOrder order; OrderBy is stable, so views with equal
            // SortOrder keep their insertion order. Observers of SheetViews see it emptied and
            // refilled.
            var sorted = new List<TSheetView>();
            sorted.AddRange(_views);
            _views.Clear();
            _views.AddRange(sorted.OrderBy(v => v.ViewInfo.SortOrder));
            return view;
        }

        public void CloseSheetView(Guid viewInstanceId)
        {
            // An id that matches no open view makes the call do nothing.
            var view = _views.FirstOrDefault(v => v.ViewInstanceId.Equals(viewInstanceId));
            if (view != null)
            {
                // Checked before removal, because afterwards the view can no longer be compared
                // against the collection state.
                var isActive = _activeView != null && _activeView.ViewInstanceId == view.ViewInstanceId;
                // Closing fires while the view is still open and in the collection; Closed fires
                // after removal and carries only the id.
                _viewClosing.OnNext(view);
                view.InternalClose();
                _views.Remove(view);
                UpdateViewIndices();
                _viewClosed.OnNext(viewInstanceId);
                if (isActive)
                {
                    // Picks the first remaining view, or null if the closed view was the last one.
                    FixActiveView();
                }
            }
        }

        public TFormsetView FormsetView
        {
            get { return _parent; }
        }

        public TForm Form
        {
            get { return _form; }
        }

        public void Close()
        {
            _parent.CloseFormView(FormKey);
        }

        public ObservableCollection<TSheetView> SheetViews
        {
            get { return _views; }
        }

        public IObservable<TSheetView> SheetViewAdded { get { return _sheetViewAdded; } }
        public IObservable<TSheetView> SheetViewClosing { get { return _viewClosing; } }
        public IObservable<Guid> SheetViewClosed { get { return _viewClosed; } }

        public TSheetView GetSheetViewFromViewLocation(IUniformId location)
        {
            // Returns null when the location has no sheet-view-instance segment or names no open
            // view.
            var vid = location.GetParentId(FormsetUniformIdAxis.SheetViewInstance);
            if (vid != null)
            {
                TSheetView view = GetSheetView(vid.Segment.GetValue<Guid>());
                return view;
            }
            return default(TSheetView);
        }

        public IFormViewManager<TFormView> ViewManager
        {
            get { return _formViewManager; }
        }

        public TSheetView ActiveSheetView
        {
            get { return _activeView; }
            set
            {
                // Re-assigning the current view raises no events and leaves visibility unchanged.
                if (ReferenceEquals(value, _activeView))
                {
                    return;
                }
                if (_activeView != null)
                {
                    // The old view is hidden before the new one is shown, so at most one of them
                    // is visible at a time through this setter.
                    _activeView.IsVisible = false;
                }
                _activeView = value;
                if (_activeView != null)
                {
                    _activeView.IsVisible = true;
                }
                _activeSheetViewChanged.OnNext(value);
                OnPropertyChanged("ActiveSheetView");
                // The formset's active sheet view and active cell only follow this form view while
                // it is the formset's active form view.
                if (!ReferenceEquals(FormsetView.ActiveFormView, this))
                {
                    return;
                }
                FormsetView.ActiveSheetView = value;
                _parent.NotifyActiveCellViewChanged();
            }
        }

        public ISheetSectionCursorProvider SheetSectionCursorProvider
        {
            get { return _activeRecordProvider; }
        }

        ISheetViewModel IFormViewModel.ActiveSheetView
        {
            get { return _activeView; }
        }

        public bool SetActiveSheetView(Guid sheetViewInstanceId)
        {
            // Returns false and leaves the active view unchanged when no open view has this
            // instance id.
            var view = SheetViews.FirstOrDefault(fv => fv.ViewInstanceId == sheetViewInstanceId);
            if (view != null)
            {
                ActiveSheetView = view;
                return true;
            }
            return false;
        }

        public void NotifyActiveCellViewChanged()
        {
            // The current active cell is pushed even if it did not change, and the notice is
            // passed up only while this is the active form view.
            _activeCellViewChanged.OnNext(ActiveCellView);
            OnPropertyChanged("ActiveCellView");
            if (ReferenceEquals(_parent.ActiveFormView, this))
            {
                _parent.NotifyActiveCellViewChanged();
            }
        }

        public IEnumerable<IUniformId> GetViewLocations(IUniformId element)
        {
            // Concatenates every open view's locations, in SheetViews order.
            return SheetViews.SelectMany(v => v.GetViewLocations(element));
        }

        public IUniformId GetViewLocation(IUniformId element, ViewLocationHints hintFlags)
        {
            // Returns the first non-null answer, so among views that can show the element, the one
            // earliest in SortOrder wins.
            return SheetViews.Select(fv => fv.GetViewLocation(element, hintFlags)).WhereNotNull().FirstOrDefault();
        }

        public bool IsLocationOnForm(IUniformId location)
        {
            // The formset check runs first, so a location from another formset is rejected before
            // its form key is read.
            if (!Parent.IsLocationOnFormset(location))
            {
                return false;
            }
            FormKey viewId = location.GetFormFromViewLocation();
            return viewId.Equals(Id);
        }

        /// <summary>
        /// Succeeds only when the location is on this form, names an open sheet view, and that view
        /// accepts the location; only then does that view become active.
        /// </summary>
        public bool SetActiveViewLocation(IUniformId location)
        {
            if (!IsLocationOnForm(location))
            {
                return false;
            }
            var vid = location.GetParentId(FormsetUniformIdAxis.SheetViewInstance);
            if (vid != null)
            {
                TSheetView view = GetSheetView(vid.Segment.GetValue<Guid>());
                if (view == null)
                {
                    return false;
                }
                if (view.SetActiveViewLocation(location))
                {
                    ActiveSheetView = view;
                    return true;
                }
            }
            return false;
        }

        public IObservable<TSheetView> ActiveSheetViewChanged
        {
            get { return _activeSheetViewChanged; }
        }

        public IActiveCellViewModel ActiveCellView
        {
            get { return (ActiveSheetView == null) ? null : ActiveSheetView.ActiveCellView; }
        }

        public IObservable<IActiveCellViewModel> ActiveCellViewChanged
        {
            get { return _activeCellViewChanged; }
        }

        public IUniformId UniformId
        {
            // Built anew on each read from the parent's id plus this form's key on the FormView
            // axis.
            get { return _parent.UniformId.CreateChildId(FormsetUniformIdAxis.FormView, Id); }
        }

        public INavigableByUniformId ParentNavigator
        {
            get { return _parent; }
        }

        /// <summary>
        /// A form view's children are its open sheet views, by their instance id; any other
        /// segment, or an id no open view has, gives null.
        /// </summary>
        public IHasUniformId GetChild(IUniformIdSegment segment)
        {
            if (segment.Axis.AxisId != FormsetUniformIdAxis.SheetViewInstance.AxisId)
            {
                return null;
            }
            return GetSheetView(segment.GetValue<Guid>());
        }

        public FormKey Id
        {
            get { return FormKey; }
        }

        public IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView> Parent
        {
            get { return _parent; }
        }

        protected abstract bool AutoOpenView(INavigableByUniformId viewContext, IFormViewManager<TFormView> formViewManager, out Guid viewId);
        protected abstract TSheetView CreateView(Guid viewInfoId, INavigableByUniformId viewContext, IFormViewManager<TFormView> formViewManager);
        protected abstract IEnumerable<INavigableByUniformId> GetAllViewContexts(TForm form);

        public void OnViewContextAdded(INavigableByUniformId viewContext)
        {
            Guid viewInfoId;
            // Opens a view only when AutoOpenView asks for one and no open view already uses that
            // view info, so repeated context-added notices do not duplicate it.
            if (AutoOpenView(viewContext, _formViewManager, out viewInfoId))
            {
                TSheetView view = _views.FirstOrDefault(v => v.ViewInfo.Id == viewInfoId);
                if (view == null)
                {
                    AddSheetView(viewContext, viewInfoId);
                }
            }
        }

        public void OnViewContextClosed(IUniformId viewContextId)
        {
            // Ids are copied with ToList first because CloseSheetView removes from _views;
            // enumerating the live collection while removing would throw.
            foreach (Guid viewId in _views.Where(v => v.ViewContext.UniformId.IsEqualTo(viewContextId)).Select(vv => vv.ViewInstanceId).ToList())
            {
                CloseSheetView(viewId);
            }
        }

        private void UpdateViewIndices()
        {
            // Gives each view its 1-based position via SetIndex; for views A, B, C this sets 1, 2,
            // 3.
            foreach (KeyValuePair<int, TSheetView> view in _views.WithIndex(1))
            {
                view.Value.SetIndex(view.Key);
            }
        }

        private void FixActiveView()
        {
            ActiveSheetView = _views.FirstOrDefault();
        }

        public virtual void InternalClose()
        {
            // Closes every open view through CloseSheetView, snapshotting ids first for the same
            // reason as OnViewContextClosed.
            foreach (Guid viewId in _views.Select(vv => vv.ViewInstanceId).ToList())
            {
                CloseSheetView(viewId);
            }
        }

        public TSheetView GetSheetView(Guid viewInstanceId)
        {
            // Returns null when no open view matches, since TSheetView is a class.
            return _views.FirstOrDefault(sv => sv.ViewInstanceId == viewInstanceId);
        }

        public void SetActiveFormInformation(FormKey activeForm)
        {
            // The form view model keeps no state of its own for this; it only forwards the key to
            // its manager.
            _formViewManager.SetActiveFormInformation(activeForm);
        }

        public void SetPriorActiveInformation(FormKey priorActiveForm)
        {
            _formViewManager.SetPriorActiveInformation(priorActiveForm);
        }
    }
}
