using System.Collections.Generic;

namespace Sollavo.iFirm.Client.Contacts
{
    ///<summary>
    ///Sync contacts view model interface.
    ///</summary>
    public interface ISyncContactViewModel
    {
        ///<summary>
        ///Contacts to be synchronized.
        ///</summary>
        IEnumerable<ContactDiff> SelectedContacts { get; }

        ///<summary>
        ///Indicates whether contacts are selected.
        ///</summary>
        bool AtLeastOneContactChecked { get; }

        ///<summary>
        ///Indicates whether all contacts are selected.
        ///</summary>
        bool AllContactsChecked { get; set; }

        ///<summary>
        ///Specifies the sync direction.
        ///</summary>
        SyncContactDirection Direction { get; }
    }
}
