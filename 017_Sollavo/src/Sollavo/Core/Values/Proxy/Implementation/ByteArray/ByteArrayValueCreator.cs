namespace Sollavo.Core.Values.Proxy.Implementation.ByteArray
{

    /// <summary>
    /// Value creator for byte arrays.
    /// </summary>
    public class ByteArrayValueCreator : OpenByteArrayValueCreator<IValueProxy<byte[]>>
    {
        /// <summary>
        /// The internal constructor keeps instances from being created outside this assembly.
        /// </summary>
        internal ByteArrayValueCreator()
        {
        }
    }
}
