using System;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;

namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Defines an interface for view data source instances - which are data sources capable
    /// of populating an individual sheetview of ia wider form.
    /// </summary>
    public interface ISimpleSheetViewModel
    {
        /// <summary>
        /// Identifies this view instance, as distinct from its view description id in ViewInfo.
        /// </summary>
        Guid ViewInstanceId { get; }

        /// <summary>
        /// The element the view was created for, passed in when the view was added.
        /// </summary>
        INavigableByUniformId ViewContext { get; }

        /// <summary>
        /// Gets an ISheetViewInfo interface for the sheetview description corresponding to the ISheetViewInfo.ViewInfoId
        /// property value.
        /// </summary>
        ISheetViewInfo ViewInfo { get; }

        /// <summary>
        /// Gets an IViewportMapping specifying how to map a view of this sheetview.
        /// Requires that the client support the IViewportProvider interface.
        /// </summary>
        IViewportMapping ViewportMapping { get; set; }

        /// <summary>
        /// Gets the ISheetViewDataSourceContext providing configuration information to the current ISheetViewDataSource instance.
        /// </summary>
        ISheetViewDataSourceContext DataSourceContext { get; }

        /// <summary>
        /// Rebuilds the view's content from its presentation and data.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Whether the view is currently shown.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Gets an IFormsetViewModel.
        /// </summary>
        IFormsetViewModel FormsetViewModel { get; set; }

        /// <summary>
        /// Gets the ISheetPresentation instance underlying the current instance.
        /// </summary>
        ISheetPresentation Presentation { get; }

        /// <summary>
        /// Gets the ISheetLayout instance underlying this ISheetPresentationViewModel.
        /// </summary>
        ISheetLayout SheetLayout { get; }
    }
}
