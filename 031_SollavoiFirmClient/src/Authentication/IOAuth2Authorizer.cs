using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Authentication
{
    ///<summary>
    ///OAuth2 authorizer interface.
    ///</summary>
    public interface IOAuth2Authorizer
    {
        ///<summary>
        ///Requests authorization using specified context details.
        ///</summary>
        Task<IOAuth2Context> AuthorizeAsync(IOAuth2Context context);
    }
}
