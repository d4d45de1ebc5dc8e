using System;
using Sollavo.iFirm.Client.Contacts;
using Sollavo.iFirm.Client.Settings;
using Sollavo.iFirm.Client.Contacts.Relationships;

namespace Sollavo.iFirm.Client
{
    ///<summary>
    ///OAuth1-specific service factory.
    ///</summary>
    public interface IOAuth1ServiceFactory
    {
        ///<summary>
        /// Creates a contact service proxy.
        ///</summary>
        IContactService CreateContactService(Uri siteUrl, string apiKey, CommunicationMode mode = CommunicationMode.ProxyToSite);

        ///<summary>
        /// Creates a relationship service proxy.
        ///</summary>
        IRelationshipService CreateRelationshipService(Uri siteUrl, string apiKey, CommunicationMode mode = CommunicationMode.ProxyToSite);


        ///<summary>
        /// Creates a settings service proxy.
        ///</summary>
        ISettingsService CreateSettingsService();

        ///<summary>
        ///Creates an instance of specified service.
        ///</summary>
        T Create<T>(CreateDelegate<T> factory, Uri siteUrl, string apiKey, CommunicationMode mode = CommunicationMode.ProxyToSite);
    }
}
