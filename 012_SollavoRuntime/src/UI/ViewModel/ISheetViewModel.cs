using System;
using System.Collections.Generic;
using System.ComponentModel;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Defines an untyped interface for view model instances that contain all the elements required to
    /// display a view into a sollavo spreadsheet.
    /// </summary>
    public interface ISheetViewModel
    : ISimpleSheetViewModel,
    INotifyPropertyChanged
    {
        /// <summary>
        /// Called once after construction so the sheet view can build its elements before it is
        /// displayed.
        /// </summary>
        void InitializeViewModel();

        /// <summary>
        /// Gets the sheet view index.
        /// </summary>
        /// <value>An integer indicating the index of the current view.</value>
        int Index { get; }

        /// <summary>
        /// Implements <see cref="IInternalViewModel.InternalClose"/> via a formsetView call.
        /// </summary>
        void Close();

        /// <summary>
        /// Gets the IActiveCellViewModel view corresponding to the currently selected cell.
        /// </summary>
        IActiveCellViewModel ActiveCellView { get; }

        /// <summary>
        /// Gets an observable instance that you can use to subscribe to notifications about when the ActiveRangeView changes.
        /// </summary>
        IObservable<IActiveCellViewModel> ActiveCellViewChanged { get; }

        /// <summary>
        /// Sets the IActiveViewModel property of the current view model instance.
        /// </summary>
        /// <param name="sheetElement">An ViewPosId instance specifying the element to set.</param>
        /// <returns>A value indicating whether or not the item was set as the active cell view.</returns>
        bool SetActiveCellView(ViewPosId sheetElement);

        /// <summary>
        /// Returns the location next to priorLocation in the direction the flags give;
        /// StartLocation asks for the first location.
        /// </summary>
        IUniformId GetNextViewLocation(NextViewLocationFlags flags, IUniformId priorLocation);

        /// <summary>
        /// Provides an array of positions where a specified element is defined within the current sheet.
        /// </summary>
        /// <param name="element">A IUniformId instance specifying the element to search for.</param>
        /// <seealso cref="IUniformId"/>
        IEnumerable<IUniformId> GetViewLocations(IUniformId element);

        /// <summary>
        /// Provides an array of locations where a specified element is defined within the current sheet.
        /// </summary>
        /// <param name="element">A IUniformId instance specifying the element to search for.</param>
        /// <param name="hintFlags">Specifies a set of flags to constrain how it provides its results.</param>
        /// <remarks><para>Results are generated in the order they are found within the sheet. If the RangePrefer flag
        /// is supplied the first item in the array will be the "best" location (<see cref="ViewLocationHints"/>).</para></remarks>
        IUniformId GetViewLocation(IUniformId element, ViewLocationHints hintFlags);

        /// <summary>
        /// Sets the active cell/element selection to the location of the element on this view identified by the UID argument.
        /// </summary>
        /// <param name="location">An <see cref="IUniformId"/> instance specifying the location to set as active.</param>
        bool SetActiveViewLocation(IUniformId location);

        /// <summary>
        /// Provides a value indicating whether a specific IUniformId is valid for the current view of the sheet.
        /// </summary>
        /// <param name="location">An <see cref="IUniformId"/> instance specifying the location to test.</param>
        /// <remarks>Use this function to test ids supplied by external mediums prior to navigation.</remarks>
        bool IsLocationOnSheet(IUniformId location);

        /// <summary>
        /// Gets the current SelectionViewModel instance.
        /// </summary>
        SelectionViewModel Selection { get; }

        /// <summary>
        /// When true, rows and columns marked hidden are shown in the view.
        /// </summary>
        bool ShowHiddenRowsAndColumns
        {
            set;
            get;
        }

        /// <summary>
        /// Returns the control template used to render the sheet; it is typed as object so this
        /// interface has no UI type dependency.
        /// </summary>
        object GetSheetControlTemplate();

        /// <summary>
        /// Watermark elements laid over the sheet view.
        /// </summary>
        IEnumerable<WatermarkElement> Watermarks { get; }
    }

    /// <summary>
    /// Defines a type-safe instance of a ForSet view model instance.
    /// </summary>
    /// <typeparam name="TFormset">Specifies the type of Formset supplied by the FormsetMaster - linked to this instance.</typeparam>
    /// <typeparam name="TForm">Specifies the type of Form linked to the FormsetMaster - linked to this instance.</typeparam>
    /// <typeparam name="TFormsetView">Specifies the type of IFormsetViewModel linked to this instance.</typeparam>
    /// <typeparam name="TFormView">Specifies the type of IFormViewModel linked to this instance.</typeparam>
    /// <typeparam name="TSheetView">Specifies the type of ISheetViewModel.</typeparam>
    public interface ISheetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
    : ISheetViewModel,
    INavigableChild<IFormViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>, FormKey, Guid>
    where TFormsetView : IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
    where TFormView : IFormViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
    where TSheetView : ISheetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
    {
        /// <summary>
        /// The typed form view that owns this sheet view.
        /// </summary>
        TFormView FormView { get; }
    }
}
