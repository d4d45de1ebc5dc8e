/*
 * Sheet view model placed under a form view in a hierarchy of uniform ids. Its own id is the
 * parent form's id plus a sheet-view-instance segment holding Id, and each element view location
 * is this id plus an element-view segment holding a ViewPosId. Location checks first ask the
 * parent form and then compare the sheet-instance segment with Id. Activating a location extracts
 * its ViewPosId and hands it to SetActiveCellView. Selection changes go to the active-cell subject
 * and to property notification, and they are forwarded to the parent form when this sheet is its
 * active sheet view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    /// <summary>
    /// Defines a view model for a runtime sheet.  In this case a sheet
    /// is a theoretically infinite area of the screen with very defined locations.
    /// Within the context of this application a sheet is a grid.
    /// </summary>
    public class
        HierarchicalSheetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
        : SheetViewModel,
          ISheetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
        where TFormsetView : IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
        where TFormView : IFormViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
        where TSheetView : class, ISheetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
    {
        private readonly Func<object> _controlTemplateFactory;
        private readonly TFormView _parent;
        /// <summary>
        /// A plain Subject, so subscribers see only the selection changes raised after they
        /// subscribe, each carrying the current ActiveCellView.
        /// </summary>
        private readonly ISubject<IActiveCellViewModel> _activeCellViewChanged = new Subject<IActiveCellViewModel>();

        /// <summary>
        /// Null until InitializeViewModel runs, so ActiveCellView reads null before that call.
        /// </summary>
        private ActiveCellViewModel _activeCellViewModel;

        /// <summary>
        /// The parent is dereferenced in the base call for its cursor provider, so a null parent
        /// throws before any field is set.
        /// </summary>
        protected HierarchicalSheetViewModel(TFormView parent, ISheetViewInfo viewInfo, INavigableByUniformId viewContext, ISheetPresentation presentation,
                                             ICalcModelAdaptor calcModelAdaptor,
                                             ISheetViewModelServices sheetViewModelServices,
                                             IWatermarkProvider watermarkProvider, Func<object> controlTemplateFactory)
            : base(viewInfo, viewContext, presentation, calcModelAdaptor, sheetViewModelServices, watermarkProvider, parent.SheetSectionCursorProvider)
        {
            _parent = parent;
            _controlTemplateFactory = controlTemplateFactory;
        }

        public override IUniformId UniformId
        {
            // Rebuilt on each read from the parent's current id plus this sheet's Id.
            get { return _parent.UniformId.CreateChildId(FormsetUniformIdAxis.SheetViewInstance, Id);  }
        }

        public INavigableByUniformId ParentNavigator
        {
            get { return _parent; }
        }

        public IHasUniformId GetChild(IUniformIdSegment segment)
        {
            throw new NotImplementedException();
        }

        public IFormViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView> Parent
        {
            get { return _parent; }
        }

        public TFormView FormView
        {
            get { return _parent; }
        }

        public virtual void InitializeViewModel()
        {
            _activeCellViewModel = new ActiveCellViewModel(this);
        }

        public void Close()
        {
            // Closing is handled by the parent form view, which is given this sheet's
            // ViewInstanceId.
            _parent.CloseSheetView(ViewInstanceId);
        }

        public IActiveCellViewModel ActiveCellView
        {
            get { return _activeCellViewModel; }
        }

        public IObservable<IActiveCellViewModel> ActiveCellViewChanged
        {
            get { return _activeCellViewChanged; }
        }

        public IUniformId GetNextViewLocation(NextViewLocationFlags flags, IUniformId priorLocation)
        {
            switch (flags)
            {
                case NextViewLocationFlags.StartLocation:
                    // StartLocation asks the sheet for a first ViewPosId, starting from the
                    // default ViewPosId, and wraps it as an element-view child of this sheet's id.
                    var elementViewPosId = GetNextViewPosId(flags, default(ViewPosId));
                    return UniformId.CreateChildId(FormsetUniformIdAxis.ElementView, elementViewPosId);
                case NextViewLocationFlags.Forward:
                    throw new NotImplementedException();
                case NextViewLocationFlags.Backward:
                    throw new NotImplementedException();
                case NextViewLocationFlags.Up:
                    throw new NotImplementedException();
                case NextViewLocationFlags.Down:
                    throw new NotImplementedException();
                case NextViewLocationFlags.Left:
                    throw new NotImplementedException();
                case NextViewLocationFlags.Right:
                    throw new NotImplementedException();
                default:
                    throw new ArgumentOutOfRangeException("flags");
            }
        }

        public IEnumerable<IUniformId> GetViewLocations(IUniformId element)
        {
            // get all the view locations for this element
            return GetViewIdsForElement(ViewContext, element)
                .Select(id => UniformId.CreateChildId(FormsetUniformIdAxis.ElementView, id));
        }

        public IUniformId GetViewLocation(IUniformId element, ViewLocationHints hintFlags)
        {
            // Gives the first non-null location for the element, or null when the element has no
            // view on this sheet.
            return GetViewLocations(element).WhereNotNull().FirstOrDefault();
        }

        public bool IsLocationOnSheet(IUniformId location)
        {
            // A location outside the parent form is rejected before any segment is read.
            if (!_parent.IsLocationOnForm(location))
                return false;

            // The sheet-view-instance segment is read as a Guid and must equal this sheet's Id; a
            // location without that segment is not on this sheet.
            var childId = location.GetParentId(FormsetUniformIdAxis.SheetViewInstance);
            if (childId != null)
            {
                var id = childId.Segment.GetValue<Guid>();
                if (id.Equals(Id))
                    return true;
            }

            return false;
        }

        public object GetSheetControlTemplate()
        {
            return _controlTemplateFactory();
        }

        public bool SetActiveViewLocation(IUniformId location)
        {
            // ensure this location is one that we own
            if (!IsLocationOnSheet(location))
                return false;

            // Only a location with an element-view segment can activate a cell; its ViewPosId goes
            // to SetActiveCellView, whose result becomes the return value.
            var childId = location.GetParentId(FormsetUniformIdAxis.ElementView);
            if (childId != null)
            {
                var viewPosId = childId.Segment.GetValue<ViewPosId>();
                if (SetActiveCellView(viewPosId))
                    return true;
            }

            return false;
        }

        protected override void OnSelectionChanged()
        {
            // Base handling runs before the notifications, so observers read state after the base
            // class has processed the change.
            base.OnSelectionChanged();
            _activeCellViewChanged.OnNext(ActiveCellView);
            OnPropertyChanged("ActiveCellView");
            
            // The parent is notified only when this exact instance is its active sheet view, so a
            // selection change on an inactive sheet raises no form-level change.
            if (ReferenceEquals(_parent.ActiveSheetView, this))
                _parent.NotifyActiveCellViewChanged();
        }
    }
}
