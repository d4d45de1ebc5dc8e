using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Sollavo.Core;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Validation;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Defines an untyped interface for view model instances that represent a collection of SheetViews that are part of an
    /// IFormulaView.
    /// </summary>
    /// <seealso cref="IFormsetViewModel{TFormset, TForm, TFormsetView, TFormView, TSheetView}"/>
    public interface IFormsetViewModel
    : INavigable<Guid>,
    INotifyPropertyChanged,
    IActiveViewModelInfoProvider
    {
        /// <summary>
        /// Gets the actively selected IActiveCellViewModel that is available via our formset.
        /// </summary>
        IActiveCellViewModel ActiveCellView { get; }

        /// <summary>
        /// Makes the form view with the given key active; the result reports whether it was found
        /// and activated.
        /// </summary>
        bool SetActiveFormView(FormKey form);
        /// <summary>
        /// Returns every location of the element across the formset's form views.
        /// </summary>
        IEnumerable<IUniformId> GetViewLocations(IUniformId element);
        /// <summary>
        /// Returns a single location for the element, shaped by the hint flags.
        /// </summary>
        IUniformId GetViewLocation(IUniformId element, ViewLocationHints hintFlags);

        /// <summary>
        /// Sets the form identified by the specified <see cref="IUniformId"/>, the active sheetview, and the active cell/element to the specified target.
        /// </summary>
        /// <param name="location">An <see cref="IUniformId"/> instance specifying the location to set as active.</param>
        bool SetActiveViewLocation(IUniformId location);

        /// <summary>
        /// Tests whether a location belongs to any form in this formset; use it before navigating
        /// to ids from outside.
        /// </summary>
        bool IsLocationOnFormset(IUniformId location);

        /// <summary>
        /// Gets an observable instance that you can use to subscribe to notifications about when the ActiveCellViewModel changes.
        /// </summary>
        IObservable<IActiveCellViewModel> ActiveCellViewChanged { get; }

        /// <summary>
        /// Untyped access to the formset; the typed interface hides it with a TFormset version.
        /// </summary>
        Object Formset { get; }
        IFormViewModel ActiveFormView { get; }
        ISheetViewModel ActiveSheetView { get; }
        /// <summary>
        /// Adds the form described by the master id to the formset.
        /// </summary>
        void AddForm(FormMasterId id);

        /// <summary>
        /// Recalculates values across the formset.
        /// </summary>
        void Recalculate();

        /// <summary>
        /// Supplies the validation rules that apply to cells in the formset.
        /// </summary>
        IValidationRuleProvider ValidationRuleProvider { get; }

        /// <summary>
        /// Retrieves an enumerable collection of navigationTargets related to a specified cell. Used by the UI to provide the drill-down functionality.
        /// </summary>
        /// <param name="cell">An ICell instance indicating the cell to evaluate.</param>
        /// <param name="navigationMode">Specifies a value indicating the type of a navigation to supply arguments for. Use NavigationModeFlags.XXX constants.</param>
        /// <remarks>Use this in conjunction with the <see cref="NavigationModeFlags"/> enumeration.</remarks>
        IEnumerable<NavigationTarget> GetCellNavigationTargets(ICellBase cell, string navigationMode);
    }

    /// <summary>
    /// Defines a type-safe interface for view model instances that represent a collection of SheetViews that are part of an
    /// IFormulaView.
    /// </summary>
    /// <typeparam name="TFormset">Specifies the type of FormsetMaster.</typeparam>
    /// <typeparam name="TForm">Specifies the type of Form hosted by the FormsetMaster.</typeparam>
    /// <typeparam name="TFormsetView">Specifices the type of IFormsetViewModel which owns the form.</typeparam>
    /// <typeparam name="TFormView">Specifices the type of IFormView.</typeparam>
    /// <typeparam name="TSheetView">Specifices the type of ISheetView.</typeparam>
    /// <seealso cref="IFormsetViewModel"/>
    public interface IFormsetViewModel<out TFormset, in TForm, TFormsetView, TFormView, TSheetView>
    : IFormsetViewModel
    where TFormsetView : IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
    where TFormView : IFormViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
    where TSheetView : ISheetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
    {
        /// <summary>
        /// Called once after construction so the formset view model can set up its form views
        /// before use.
        /// </summary>
        void InitializeViewModel();

        /// <summary>
        /// Typed replacement for the untyped Formset property.
        /// </summary>
        TFormset Formset { get; }

        /// <summary>
        /// Observable collection, so that adding or removing a form view notifies bound UI.
        /// </summary>
        ObservableCollection<TFormView> FormViews { get; }

        /// <summary>
        /// Pushes each form view after it has been opened.
        /// </summary>
        IObservable<TFormView> FormViewOpened { get; }

        /// <summary>
        /// Pushes a form view before it is closed, while it can still be used.
        /// </summary>
        IObservable<TFormView> FormViewClosing { get; }

        /// <summary>
        /// Pushes only the key after closing, because the form view is no longer available.
        /// </summary>
        IObservable<FormKey> FormViewClosed { get; }

        /// <summary>
        /// Opens a view for the given form and returns it.
        /// </summary>
        TFormView OpenFormView(TForm form);

        /// <summary>
        /// Closes the FormView identified by the FormView.FormKey property instance that equals the specified FormKey.
        /// </summary>
        void CloseFormView(FormKey formKey);

        /// <summary>
        /// Gets the IFormView with the FormView.FormKey that matches the one supplied.
        /// </summary>
        /// <param name="formKey">The unique form key to search for in the formset.</param>
        TFormView GetFormView(FormKey formKey);

        /// <summary>
        /// Finds the form view that contains the location.
        /// </summary>
        TFormView GetFormViewFromViewLocation(IUniformId location);

        /// <summary>
        /// Finds the sheet view that contains the location in any form view.
        /// </summary>
        TSheetView GetSheetViewFromViewLocation(IUniformId location);

        /// <summary>
        /// Typed, settable replacement for the untyped ActiveFormView.
        /// </summary>
        new TFormView ActiveFormView { get; set; }

        /// <summary>
        /// Typed, settable replacement for the untyped ActiveSheetView.
        /// </summary>
        new TSheetView ActiveSheetView { get; set; }

        /// <summary>
        /// Pushes the new active form view each time it changes.
        /// </summary>
        IObservable<TFormView> ActiveFormViewChanged { get; }

        /// <summary>
        /// Pushes the new active sheet view each time it changes.
        /// </summary>
        IObservable<TSheetView> ActiveSheetViewChanged { get; }

        /// <summary>
        /// Raises ActiveCellViewChanged so subscribers to the formset see the new active cell.
        /// </summary>
        void NotifyActiveCellViewChanged();
    }
}
