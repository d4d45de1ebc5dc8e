/*
 * Wraps a carry-forward payload as bytes tagged with the Package it belongs to, filled either from
 * a ready array or by copying a whole stream.
 */
using System;
using System.IO;

namespace FenteDor.Taxes
{
    [Serializable()]
    public sealed class CarryForwardData
    {
        Package _package = Package.None;
        byte[] _data = new byte[0];

        public CarryForwardData() { }

        public CarryForwardData(Package package, byte[] data)
        {
            _package = package;
            _data = data;
        }

        public CarryForwardData(Package package, Stream data)
        {
            _package = package;
            _data = new byte[data.Length];  // easy but uses 32bit len capacity
            // Rewinding makes the copy cover the whole stream whatever its position, so the stream
            // must be seekable; Read may return fewer bytes than asked, so the loop runs until the
            // buffer is full or Read returns 0.
            data.Position = 0;
            int offset = 0, read;
            while (offset < _data.Length && (read = data.Read(_data, offset, _data.Length - offset)) > 0)
                offset += read;
        }

        public Package Package
        {
            get { return _package; }
        }

        public byte[] Data
        {
            get { return _data; }
        }
    }
}
