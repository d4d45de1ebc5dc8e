/*
 * Exposes a sheet UI event handler for the context type and accepts named automation commands with
 * string arguments.
 */
namespace Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity
{
    public interface ISupportUiEventHandler<in TContext>
    {
        ISheetUiEventHandler<TContext> SheetUiEventHandler { get; }
        void ProcessAutomationCommand(string command, params string[] args);
    }
}
