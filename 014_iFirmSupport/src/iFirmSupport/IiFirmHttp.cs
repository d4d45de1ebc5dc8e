using System.Runtime.InteropServices;

namespace iFirmSupport
{
    /// <summary>
    /// The main interface into the iFirm support.
    /// Contains methods for creating clients.
    /// </summary>
    /// <remarks>
    /// Communicates with iFirm by calling the REST Endpoints.
    /// </remarks>
    [Guid("00B3080F-38D0-4A0E-A56C-C6724E31DDCB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IiFirmHttp
    {
        /// <summary>
        /// Creates the iFirm object.
        /// </summary>
        [DispId(1)]
        bool CreateiFirmHttp(string iFirmUrl, string consumerKey, string apiKey);

        /// <summary>
        /// Creates the client in iFirm.
        /// </summary>
        [DispId(2)]
        CreateStatus Create(IContact contact);
    }
}
