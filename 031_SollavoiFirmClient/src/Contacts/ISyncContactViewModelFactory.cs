using System.Collections.Generic;

namespace Sollavo.iFirm.Client.Contacts
{
    ///<summary>
    ///Sync contact view model factory interface.
    ///</summary>
    public interface ISyncContactViewModelFactory
    {
        ///<summary>
        ///Returns contacts dialog view-model instance using specified options.
        ///</summary>
        ISyncContactViewModel Create(SyncContactDirection direction, IEnumerable<ContactDiff> contacts);
    }
}
