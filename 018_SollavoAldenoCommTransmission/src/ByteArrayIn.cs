/*
 * Wraps a caller-supplied byte array as an input adaptor. The array is checked for null once at
 * construction, so ReadFromAdaptor never returns null. It hands back the same array rather than a
 * copy, so later changes by the caller show through.
 */
using System;

using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("158D70F6-5C98-47ea-A91B-B1C3E9D90B39")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisibleAttribute(true)]
    public class ByteArrayIn : IInAdaptor
    {
        private byte[] byteArray;
        
        public byte[] ByteArray
        {
            get { return byteArray; }
        }

        public ByteArrayIn(byte[] byteArray)
        {
            if (byteArray == null)
                throw new ArgumentNullException("byteArray", "Byte array cannot be null");
            this.byteArray = byteArray;
        }

        #region IInAdaptor Members

        public byte[] ReadFromAdaptor()
        {
            return byteArray;
        }

        #endregion
    }
}
