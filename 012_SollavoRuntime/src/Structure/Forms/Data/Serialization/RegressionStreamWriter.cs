/*
 * Writes values as comma-separated text to a TextWriter: every value is followed by a comma,
 * strings pass through CsvWriter.QuotedItem first, and WriteDbgEnd ends the record with a newline.
 * For example, WriteDbgStart("R"), Write(3), Write(true) and WriteDbgEnd give the line R,3,True,
 * with a trailing comma. It either wraps a caller's TextWriter, which it never closes, or opens a
 * UTF-8 file that it owns and closes on Dispose.
 */
using System.IO;
using System.Text;
using Sollavo.Core.IO;
using Sollavo.Core.Serialization;
using Sollavo.Core.Values;

namespace Sollavo.Runtime.Structure.Forms.Data.Serialization
{
    public class RegressionStreamWriter : IStreamWriter<RawValue>
    {
        private readonly TextWriter _writer;
        private readonly bool _ownsStream;
        private bool _alreadyDisposed;

        public RegressionStreamWriter(TextWriter writer)
        {
            _ownsStream = false;
            _writer = writer;
        }

        public RegressionStreamWriter(string filename)
        {
            _ownsStream = true;
            // append is false, so an existing file with this name is overwritten.
            _writer = new StreamWriter(filename, false, Encoding.UTF8);
        }

        ~RegressionStreamWriter()
        {
            Dispose(false);
        }

        public void Flush()
        {
            _writer.Flush();
        }

        public void Dispose(bool explicitCall)
        {
            if (!_alreadyDisposed)
            {
                // The writer is flushed and closed only on an explicit Dispose, never from the
                // finalizer, and only when this object opened it itself.
                if (explicitCall)
                {
                    if (_ownsStream)
                    {
                        _writer.Flush();
                        _writer.Close();
                        _writer.Dispose();
                    }
                }

                _alreadyDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        public void Write(bool value)
        {
            _writer.Write(value);
            _writer.Write(",");
        }

        public void Write(int value)
        {
            _writer.Write(value);
            _writer.Write(",");
        }

        public void Write(string value)
        {
            _writer.Write(CsvWriter.QuotedItem(value));
            _writer.Write(",");
        }

        public void Write(RawValue value)
        {
            // A RawValue goes out as its ToString text through the string overload, so it is
            // passed through QuotedItem like any other string.
            Write(value.ToString());
        }

        public void WriteDbgStart(string recordName)
        {
            _writer.Write(recordName);
            _writer.Write(",");
        }

        public void WriteDbgEnd()
        {
            _writer.WriteLine();
        }
    }
}
