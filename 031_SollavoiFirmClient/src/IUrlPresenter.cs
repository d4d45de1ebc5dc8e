using System.Threading.Tasks;

namespace Sollavo.iFirm.Client
{
    ///<summary>
    ///URL presenter port.
    ///</summary>
    public interface IUrlPresenter
    {
        /// <summary>Displays specified URL.</summary>
        Task<bool?> ShowAsync(System.Uri targetUrl, DisplaySettings displaySettings = null);
    }
}
