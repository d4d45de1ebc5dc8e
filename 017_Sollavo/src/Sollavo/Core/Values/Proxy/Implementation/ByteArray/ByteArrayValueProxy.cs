namespace Sollavo.Core.Values.Proxy.Implementation.ByteArray
{
    /// <summary>
    /// Final class proxy for byte[]
    /// </summary>
    public class ByteArrayValueProxy : OpenByteArrayValueProxy<ByteArrayValueProxy, ByteArrayValueCreator>
    {
        public ByteArrayValueProxy()
        {
            // The creator is given a back-reference to this proxy, which it needs before any
            // create call; the base class does not set Creator.
            Creator = new ByteArrayValueCreator { Proxy = this };
        }
    }
}
