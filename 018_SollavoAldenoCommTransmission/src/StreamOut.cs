/*
 * Output adaptor that keeps a reference to the stream it is given, so callers can pick it up
 * through the Stream property. No bytes are copied, so whoever created the stream still owns it,
 * and each WriteToAdaptor call replaces the previous reference.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [ComVisibleAttribute(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("993B0345-1B7F-48e4-AD04-0820046C2BBC")]
    public class StreamOut : IOutAdaptor
    {
        private Stream _stream;
        public Stream Stream { get { return _stream; } }

        public StreamOut()
        {
        }

        #region IOutAdaptor Members

        public void WriteToAdaptor(Stream input)
        {
            _stream = input;
        }
        #endregion
    }
}
