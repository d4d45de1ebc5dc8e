using System;
using System.Collections.Generic;
using Sollavo.Core;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Defines an interface for managing descriptors for supported "views" (<see cref="ISheetViewInfo"/>) that are
    /// defined in the stylesheets for a specific form. Also defines methods for instantiating
    /// view model instances for a given view description.
    /// </summary>
    /// <typeparam name="TViewModelOwner">Specifies the type of object that will "own" view model instances created from this manager.</typeparam>
    public interface IFormViewManager<in TViewModelOwner>
    : IIdentifiable<FormKey>,
    IViewStateStore
    {
        /// <summary>
        /// Grets an enumeration collecction of <see cref="ISheetViewInfo"/> instances defining all supported
        /// view descriptions defined by all stylesheets tied to the FormManager that owns the current manager.
        /// </summary>
        IEnumerable<ISheetViewInfo> AllViews { get; }

        /// <summary>
        /// Gets an enumeration collection of <see cref="IAvailableSheetView"/> instances defining available sheet view descriptions and
        /// specifying in which view contexts each may be used.
        /// </summary>
        IEnumerable<IAvailableSheetView> AvailableViews { get; }

        /// <summary>
        /// Raised when a view description becomes available.
        /// </summary>
        IObservable<IAvailableSheetView> AvailableViewAdded { get; }

        /// <summary>
        /// Raised when a view description becomes unavailable.
        /// </summary>
        IObservable<IAvailableSheetView> AvailableViewRemoved { get; }

        /// <summary>
        /// Gets an ISheetView instance for the specified IView resulting from the specific IViewDescriptionset.
        /// </summary>
        /// <param name="owner">Specifies the ISheetViewOwner object instance that owns the individual view.</param>
        /// <param name="sheetViewId">A Guid defining the view to get.</param>
        /// <param name="viewContext">Specifies the context of the view.</param>
        ISimpleSheetViewModel CreateView(TViewModelOwner owner, Guid sheetViewId, INavigableByUniformId viewContext);

        /// <summary>
        /// Gets an enumeration collection of <see cref="IUniformId"/> instances indicating the locations on a form
        /// that are associated with a specified integer element and a uniform id view type. The last item (if any)
        /// in the returned collection is the "preferred" view location for the specified view type.
        /// </summary>
        /// <param name="sheetViewId">A Guid indicating the view type.</param>
        /// <param name="viewContext">An <see cref="IUniformId"/> instance supplying the context. Specifying NULL
        /// indicates the current active range.</param>
        /// <param name="element">An <see cref="IUniformId"/> instance supplying specifying the element to locate within
        /// the view.</param>
        IEnumerable<IUniformId> GetViewLocations(Guid sheetViewId, INavigableByUniformId viewContext,
            IUniformId element);

        /// <summary>
        /// Supplies the text watermarks to lay out on views created by this manager.
        /// </summary>
        IWatermarkProvider WatermarkProvider { get; }

    }
}
