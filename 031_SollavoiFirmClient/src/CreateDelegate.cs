using System;
using System.Net.Http;

namespace Sollavo.iFirm.Client
{
    ///<summary>
    ///Constructs an instance of specified service.
    ///</summary>
    public delegate T CreateDelegate<T>(Uri baseUrl, CommunicationMode mode, HttpMessageHandler authHandler);
}
