/*
 * Wraps a caller-supplied byte array as a COM-visible input adaptor. ReadFromAdaptor returns that
 * same array instance rather than a copy, so any later change the caller makes to the array shows
 * through.
 */
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("158D70F6-5C98-47ea-A91B-B1C3E9D90B39")]
    public class ByteArrayIn : IInAdaptor
    {
        private readonly byte[] _byteArray;

        public byte[] ByteArray    {get {return _byteArray;}}

        public ByteArrayIn(byte[] byteArray)
        {
            // Rejecting null here means ByteArray and ReadFromAdaptor can never return null.
            if (byteArray == null)
            {
                throw new System.ArgumentNullException("byteArray", "Byte array cannot be null");
            }
            _byteArray = byteArray;
        }

        /// <summary>
        /// Read from supplied destination.
        /// </summary>
        /// <returns>
        /// Pretty sure it returns a byte array.
        /// </returns>
        public byte[] ReadFromAdaptor()
        {
            return _byteArray;
        }
    }
}
