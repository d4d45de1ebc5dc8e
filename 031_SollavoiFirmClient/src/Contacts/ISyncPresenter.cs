using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Contacts
{
    ///<summary>
    ///Sync presenter port.
    ///</summary>
    public interface ISyncPresenter
    {
        /// <summary>
        /// True means the user confirmed the sync.
        /// </summary>
        Task<bool> ShowSyncDialogAsync(ISyncContactViewModel vm);
    }
}
