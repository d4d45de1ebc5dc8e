/*
 * Provides shared static command instances for sheet view models: a no-op command, focusing a
 * cell, committing and cancelling an edit, jump-to, and four tab-order moves. Each field is
 * created once, when the class is initialised, and the same instance is reused by every caller.
 */
using System.Windows.Input;
using System.Windows ;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public static class SheetViewModelCommands
    {
        public static readonly ICommand Null = new NullCommand();

        public static readonly ICommand FocusCellElement = new FocusCellElementCommand();
        public static readonly ICommand CommitEditCellElement = new CommitEditCellElementCommand();
        public static readonly ICommand CancelEditCellElement = new CancelEditCellElementCommand();
        public static readonly ICommand JumpTo = new JumpToCommand();

        // Basic tab navigation
        public static readonly ICommand NextCellInTabOrder = new TabNavigationCommand(FocusNavigationDirection.Next);
        /// <summary>
        /// The tab commands are all TabNavigationCommand instances and differ only in the
        /// FocusNavigationDirection they are constructed with.
        /// </summary>
        public static readonly ICommand PrevCellInTabOrder = new TabNavigationCommand(FocusNavigationDirection.Previous);
        public static readonly ICommand FirstCellInTabOrder = new TabNavigationCommand(FocusNavigationDirection.First);
        public static readonly ICommand LastCellInTabOrder = new TabNavigationCommand(FocusNavigationDirection.Last);
    }
}
