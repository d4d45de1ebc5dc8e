/*
 * An abstract SollavoCommand subtype that requires subclasses to implement RaiseCanExecuteChanged.
 */
namespace Sollavo.Core.Windows
{
    public abstract class SollavoDelegateCommand : SollavoCommand
    {
        public abstract void RaiseCanExecuteChanged();
    }
}
