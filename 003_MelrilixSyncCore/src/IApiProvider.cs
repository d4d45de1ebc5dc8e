namespace Melrilix.SyncCore
{
    using System.Collections.Generic;

    using Melrilix.Sync.ContactContracts;

    /// <summary>
    /// Calls of the web site's API
    /// </summary>
    public interface IApiProvider
    {
        IRemoteDatasource DataSource { get; }

        ISettings Settings { get; }

        bool CheckConnection();

        IList<IContactBuilder> GetChangedContacts();
    }
}
