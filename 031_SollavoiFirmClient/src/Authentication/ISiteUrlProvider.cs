using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Authentication
{
    ///<summary>
    ///Site URL provider interface.
    ///</summary>
    public interface ISiteUrlProvider
    {
        ///<summary>
        ///Provides iFirm site URL.
        ///</summary>
        Task<System.Uri> GetSiteUrlAsync();
    }
}
