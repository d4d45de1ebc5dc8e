/*
 * Shows the contact sync dialog modally inside an OverrideCursor scope and reports whether the
 * user confirmed it.
 */
using Sollavo.UI.Wpf.UserInput;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows;

namespace Sollavo.iFirm.Client.Contacts
{
    [Export(typeof(ISyncPresenter))]
    public class SyncPresenter : ISyncPresenter
    {
        public virtual Task<bool> ShowSyncDialogAsync(ISyncContactViewModel vm)
        {
            using (new OverrideCursor(null))
            {
                SyncContactView view = new SyncContactView(vm);
                Application app = Application.Current;
                // The view is owned by the main window only when it shares the application's
                // dispatcher; otherwise it opens unowned.
                if (app != null && app.Dispatcher == view.Dispatcher)
                {
                    view.Owner = app.MainWindow;
                }
                // ShowDialog returns null or false on cancel, and both become false; the returned
                // task is already complete.
                return Task.FromResult(view.ShowDialog() == true);
            }
        }
    }
}
