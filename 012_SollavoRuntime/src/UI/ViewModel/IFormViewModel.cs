using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Sollavo.Core;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Defines an untyped interface for view model instances that represent a collection of SheetViews that are part of an
    /// IFormulaView.
    /// </summary>
    /// <seealso cref="IFormViewModel{TFormset, TForm, TFormsetView, TFormView, TSheetView}"/>
    public interface IFormViewModel : INotifyPropertyChanged, IViewStateStore
    {
        /// <summary>
        /// Gets the FormKey corresponding to the form linked to the current view.
        /// </summary>
        FormKey FormKey { get; }

        /// <summary>
        /// Gets the IActiveCellViewModel instance corresponding to the cell within one of the
        /// sheetview's elements that is considered the actively selected element.
        /// </summary>
        /// <value>Data for the selected object or NULL if there is no "valid" selection.</value>
        IActiveCellViewModel ActiveCellView { get; }

        /// <summary>
        /// Gets an observable instance that you can use to subscribe to notifications abouttwhen the ActiveRangeView changes.
        /// </summary>
        IObservable<IActiveCellViewModel> ActiveCellViewChanged { get; }

        /// <summary>
        /// Closes the current FormsetView.
        /// </summary>
        void Close();

        /// <summary>
        /// Closes the SheetView identified by the specified instance id.
        /// </summary>
        /// <param name="viewInstanceId">Specifies the item ISheetViewInfo.ViewInfoId corresponding to the SheetView instance to close.</param>
        void CloseSheetView(Guid viewInstanceId);

        /// <summary>
        /// Sets the sheet view identified by the specified instance id to be the active sheet view.
        /// </summary>
        /// <param name="sheetViewInstanceId">An integer that specifies the ISheetViewModel instance to set as active.</param>
        bool SetActiveSheetView(Guid sheetViewInstanceId);

        /// <summary>
        /// Provides an array of locations where a specified element is defined within the current form's views.
        /// </summary>
        /// <param name="element">A IUniformId instance specifying the element to search for in all sheet views.</param>
        IEnumerable<IUniformId> GetViewLocations(IUniformId element);

        /// <summary>
        /// Provides an array of locations where a specified element is defined within the current sheet.
        /// </summary>
        /// <param name="element">A IUniformId instance specifying the element to search for.</param>
        /// <param name="hintFlags">Specifies a set of flags to constrain how it provides its results.</param>
        /// <remarks><para>Results are generated in the order they are found within the specific sheet view descriptions. If the RangePrefer flag
        /// is supplied the first item in the array will be the "best" location (<see cref="ViewLocationHints"/>).</para></remarks>
        IUniformId GetViewLocation(IUniformId element, ViewLocationHints hintFlags);

        /// <summary>
        /// Sets the active sheetview and cell with respect to an element specified by a UID.
        /// </summary>
        /// <param name="location">An <see cref="IUniformId"/> instance specifying the location to set as active.</param>
        bool SetActiveViewLocation(IUniformId location);

        /// <summary>
        /// Provides a value indicating whether a specific IUniformId is valid for the current form.
        /// </summary>
        /// <param name="location">An <see cref="IUniformId"/> instance specifying the location to test.</param>
        /// <remarks>Use this function to test ids supplied by external mediums prior to navigation.</remarks>
        bool IsLocationOnForm(IUniformId location);

        /// <summary>
        /// Gets the sheet view currently marked as the active sheet view. This is not bindable.
        /// </summary>
        ISheetViewModel ActiveSheetView { get; }

        /// <summary>
        /// Provides cursors over sheet sections for the form's views.
        /// </summary>
        ISheetSectionCursorProvider SheetSectionCursorProvider { get; }
    }

    /// <summary>
    /// Defines a type-safe interface for view model instances that represent a collection of SheetViews that are part of an
    /// IFormulaView.
    /// </summary>
    /// <typeparam name="TFormset">Specifies the type of IFormsetViewModel parent this item belongs to.</typeparam>
    /// <typeparam name="TForm">Specifies the type of form provided by the IFormulaViewModel's parent IFormsetViewModel.Form property.</typeparam>
    /// <typeparam name="TFormsetView">Specifices the type of IFormsetViewModel which owns this object instance.</typeparam>
    /// <typeparam name="TFormView">Specifices the type of IFormViewModel owned by this object instance.</typeparam>
    /// <typeparam name="TSheetView">Specifices the type of ISheetViewModel owned by this object instance.</typeparam>
    /// <seealso cref="IFormViewModel"/>
    public interface IFormViewModel<out TFormset, TForm, TFormsetView, TFormView, TSheetView>
    : IFormViewModel,
    INavigableChild<IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>, Guid, FormKey>
    where TFormsetView : IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
    where TFormView : IFormViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
    where TSheetView : ISheetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
    {
        /// <summary>
        /// Called once after construction so the view model can set up its sheet views and
        /// subscriptions before use.
        /// </summary>
        void InitializeViewModel();

        /// <summary>
        /// Adds a new ISheetView corresponding to the specified view description to the Formset.
        /// </summary>
        /// <param name="viewContext">An INavigableByUniformId instance that identifies the element to pass to the SheetView's processing host CreateProcessor method.</param>
        /// <param name="viewInfoId">The ISheetViewInfo.ViewInfoId (sheet view description) corresponding to the SheetView to add.</param>
        /// <returns>The instance or NULL if errors are encountered.</returns>
        TSheetView AddSheetView(INavigableByUniformId viewContext, Guid viewInfoId);

        /// <summary>
        /// Gets a reference to the IFormsetViewModel owning the form that is owned by the current instance.
        /// </summary>
        TFormsetView FormsetView { get; }

        /// <summary>
        /// Gets a reference to the item form provided by the MasterForm in the IFormsetViewModel that owns the current instance.
        /// </summary>
        TForm Form { get; }

        /// <summary>
        /// Gets the ViewItemCollection instance maintaining a collection of ISheetView instances.
        /// </summary>
        ObservableCollection<TSheetView> SheetViews { get; }

        /// <summary>
        /// Gets an observable instance that you can use to subscribe to notifications about when a new ISheetViewModel is added.
        /// </summary>
        IObservable<TSheetView> SheetViewAdded { get; }

        /// <summary>
        /// Gets an observable instance that you can use to subscribe to notifications about when a new ISheetViewModel is closing and shortly before it will be destroyed.
        /// </summary>
        IObservable<TSheetView> SheetViewClosing { get; }

        /// <summary>
        /// Gets an observable instance that you can use to subscribe to notifications about when a ISheetViewModel has been destroyed.
        /// </summary>
        IObservable<Guid> SheetViewClosed { get; }

        /// <summary>
        /// Gets the SheetView specified by the ISheetViewInfo.ViewInfoId.
        /// </summary>
        /// <param name="viewInfoId">The view description id (ISheetViewInfo.ViewInfoId) for which to retrieve a corresponding view.</param>
        TSheetView GetSheetView(Guid viewInfoId);

        /// <summary>
        /// Gets a reference to the SheetView containing an element UID.
        /// </summary>
        /// <param name="location">The IUniformId indicating where to locate a sheetview.</param>
        TSheetView GetSheetViewFromViewLocation(IUniformId location);

        /// <summary>
        /// "Returns the IFormViewManager corresponding to the FormManager that owns this instance. NULL is possiblereturned
        /// in sub-level enumerations.
        /// </summary>
        new IFormViewManager<TFormView> ViewManager { get; }

        /// <summary>
        /// Gets the sheet view currently marked as the active sheet view. This is bindable.
        /// </summary>
        new TSheetView ActiveSheetView
        {
            // Exposed through a setter here, unlike the untyped ActiveSheetView, so bindings can
            // change the active view.
            get;
            set;
        }

        /// <summary>
        /// Pushes the new active sheet view each time ActiveSheetView changes.
        /// </summary>
        IObservable<TSheetView> ActiveSheetViewChanged { get; }

        /// <summary>
        /// Raises ActiveCellViewChanged so that subscribers on this form view and its parents can
        /// refresh the active cell.
        /// </summary>
        void NotifyActiveCellViewChanged();
    }
}
