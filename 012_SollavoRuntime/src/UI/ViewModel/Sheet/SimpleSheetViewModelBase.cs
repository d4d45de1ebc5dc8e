/*
 * Abstract base for sheet view models that carry a view description, a navigation context and a
 * per-instance Guid identity. The constructor generates that Guid, and Id and ViewInstanceId both
 * return it. Subclasses supply the presentation, layout, viewport mapping and data source context,
 * and implement Refresh. The base calls Refresh whenever the view is made visible.
 */
using System;
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{

    public abstract class SimpleSheetViewModelBase : SheetViewModelElementBase, ISimpleSheetViewModel, IInternalViewModel, IIdentifiable<Guid>
    {
        private readonly INavigableByUniformId _viewContext;
        private readonly ISheetViewInfo _viewInfo;
        private readonly Guid _viewInstanceId;
        private int _index;
        private bool _isVisible;

        public Guid Id => ViewInstanceId;

        /// <summary>
        /// Does nothing by default. Subclasses override it to do their own close work.
        /// </summary>
        public virtual void InternalClose()
		{
		}

        public void SetIndex(int idx)
        {
            // The change event is raised even when the index is unchanged.
            _index = idx; OnPropertyChanged("Index");
        }

        public int Index
        {
            get { return _index; }
        }

        public Guid ViewInstanceId
        {
            get
            {
                return _viewInstanceId;
            }
        }

        public INavigableByUniformId ViewContext
        {
            get { return _viewContext; }
        }

        public abstract IViewportMapping ViewportMapping { get; set; }

        public ISheetViewInfo ViewInfo
        {
            get
            {
                return _viewInfo;
            }
        }

        /// <summary>
        /// The element base receives a null sheet, so this type and its subclasses must not rely on
        /// the base's sheet reference. The Guid is created once here, so each instance keeps a
        /// distinct identity for its lifetime.
        /// </summary>
        protected SimpleSheetViewModelBase(
            ISheetViewInfo viewInfo
          , INavigableByUniformId viewContext
            )
            : base(null)
        {
            _viewInstanceId = Guid.NewGuid();
            _viewContext = viewContext;
            _viewInfo = viewInfo;
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                // Refresh runs before the IsVisible event is raised, so listeners reacting to that
                // event see refreshed content. Setting false does no refresh but still raises the
                // event.
                if (_isVisible)
                {
                    Refresh();
                }
                OnPropertyChanged("IsVisible");
            }
        }

        public IFormsetViewModel FormsetViewModel
        {
            get;
            set;
        }

        public abstract ISheetViewDataSourceContext DataSourceContext { get; }

        public abstract void Refresh();

        public abstract ISheetPresentation Presentation { get; }

        public abstract ISheetLayout SheetLayout { get; }

    }
}
