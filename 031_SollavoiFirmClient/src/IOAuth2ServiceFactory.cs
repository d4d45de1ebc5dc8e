using Sollavo.iFirm.Client.Contacts;
using Sollavo.iFirm.Client.Contacts.Relationships;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client
{
    ///<summary>
    ///OAuth2-specific service factory.
    ///</summary>
    public interface IOAuth2ServiceFactory
    {
        ///<summary>
        ///Creates an instance of contact service.
        ///</summary>
        Task<IContactService> CreateContactServiceAsync();

        ///<summary>
        ///Creates an instance of relationship service.
        ///</summary>
        Task<IRelationshipService> CreateRelationshipServiceAsync();

        ///<summary>
        ///Creates an instance of specified service.
        ///</summary>
        Task<T> CreateAsync<T>(CreateDelegate<T> factory);
    }
}
