using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Authentication
{
    ///<summary>
    ///OAuth2 token refreshing interface.
    ///</summary>
    public interface IOAuth2TokenRefresher
    {
        ///<summary>
        ///Refreshes the token using specified context details.
        ///</summary>
        Task<IOAuth2Context> RefreshAsync(IOAuth2Context context);
    }
}
