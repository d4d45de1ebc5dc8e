using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Contacts
{
    ///<summary>
    ///Contact synchronization service interface.
    ///</summary>
    public interface ISyncService<T>
    {
        ///<summary>
        ///Synchronizes contacts on specified contact service maintaining each contact's user-defined data.
        ///</summary>
        Task SyncOnOpenAsync(IContactService contactService, T source);

        ///<summary>
        ///Synchronizes contacts on specified contact service maintaining each contact's user-defined data.
        ///</summary>
        Task<IEnumerable<ContactDiff>> SyncOnCloseAsync(IContactService contactService, T source);
    }
}
