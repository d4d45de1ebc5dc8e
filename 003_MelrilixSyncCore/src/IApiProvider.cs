namespace Melrilix.SyncCore
{
    using System.Collections.Generic;

    using Melrilix.Sync.ContactContracts;

    /// <summary>
    /// Calls of the web site's API
    /// </summary>
    public interface IApiProvider
    {
        IList<IContactBuilder> GetChangedContacts();
    }
}
