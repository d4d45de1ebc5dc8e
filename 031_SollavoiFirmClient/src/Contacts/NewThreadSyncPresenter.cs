/*
 * Shows the sync dialog on a new STA thread that runs its own WPF dispatcher loop. The caller
 * spins until that thread has published its dispatcher, then queues the dialog on it. The result
 * or exception is handed to a TaskCompletionSource, and shutting the dispatcher down afterwards
 * lets Dispatcher.Run return so the thread ends.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Sollavo.iFirm.Client.Contacts
{
    public class NewThreadSyncPresenter : SyncPresenter
    {
        public override Task<bool> ShowSyncDialogAsync(ISyncContactViewModel vm)
        {
            Dispatcher tempDispatcher = null;

            var t = new Thread(() =>
            {
                tempDispatcher = Dispatcher.CurrentDispatcher;
                Dispatcher.Run();
            });

            t.SetApartmentState(ApartmentState.STA);
            t.Start();

            SpinWait.SpinUntil(() => tempDispatcher != null);

            TaskCompletionSource<bool> result = new TaskCompletionSource<bool>();
            tempDispatcher.InvokeAsync(async () =>
            {
                try
                {
                    result.SetResult(await base.ShowSyncDialogAsync(vm));
                }
                catch (System.Exception ex)
                {
                    result.SetException(ex);
                }
                finally
                {
                    tempDispatcher.InvokeShutdown();
                }
            });

            return result.Task;
        }
    }
}
