namespace Sollavo.iFirm.Client
{
    ///<summary>
    ///Specifies how the service is reached.
    ///</summary>
    public enum CommunicationMode
    {
        ProxyToSite = 0,
        DirectToSite = 1,
        /// <summary>
        /// Default has the same value as ProxyToSite, so the two cannot be told apart at runtime.
        /// </summary>
        Default = 0,
    }
}
