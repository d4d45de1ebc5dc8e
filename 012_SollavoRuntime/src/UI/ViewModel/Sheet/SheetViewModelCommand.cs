/*
 * Base for WPF commands that act on a sheet element. The untyped ICommand parameter is narrowed to
 * a sheet element, and an editable cell is swapped for the cell element it wraps. The sheet and
 * the element, cast to T, are then handed to the derived Execute.
 */
using System;
using System.Windows.Input;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    /// <summary>
    /// Base class for commands that make sense in WPF land
    /// e.g. copy, paste, cut etc.
    /// </summary>
    /// <typeparam name="T">command parameters</typeparam>
    public abstract class SheetViewModelCommand<T> : ICommand where T : SheetViewModelElement
    {
        #region Implementation of ICommand

        public virtual void Execute(object parameter)
        {
            // A parameter that is not a sheet element makes Execute a no-op.
            var element = parameter as SheetViewModelElement;
            if (null == element)
                return;
            
            var viewModel = element.Sheet;
            // The sheet is read before the swap, so it comes from the element originally passed.
            element = element is EditableCellElement ? ((EditableCellElement)element).CellElement : element;

            SafeExecute(viewModel, element, Execute);
        }

        public virtual bool CanExecute(object parameter)
        {
            return parameter is SheetViewModelElement;
        }

        public event EventHandler CanExecuteChanged;

        #endregion

        private static void SafeExecute(SheetViewModel viewModel, SheetViewModelElement element, Action<SheetViewModel, T> action)
        {
            // The as-cast yields null when the element is not a T, so a derived Execute must
            // accept a null element.
            var e = element as T;
            action(viewModel, e);
        }

        protected abstract void Execute(SheetViewModel viewModel, T element);

    }

  
}
