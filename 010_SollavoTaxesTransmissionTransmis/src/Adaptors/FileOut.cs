/*
 * Output adaptor that writes an incoming stream to a named file. The path is stored at
 * construction and opened only when WriteToAdaptor runs.
 */
using System.IO;
using System.Runtime.InteropServices;
using Sollavo.Utilities.Common;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("070AD64C-0209-46aa-9C32-74614062E58D")]
    [ComVisible(true)]
    public class FileOut : IOutAdaptor
    {
        private readonly string _filename;

        public FileOut(string filename)
        {
            _filename = filename;
        }

        /// <summary>
        /// Write to supplied destination.
        /// </summary>
        /// <returns>
        /// No return.
        /// </returns>
        public void WriteToAdaptor(Stream input)
        {
            // File.Create makes the file or truncates an existing one, so repeated calls keep only
            // the last stream written.
            using (var outStream = File.Create(_filename))
            {
                CommonUtilities.CopyTo(input, outStream);
                // Flushing before disposal pushes any buffered bytes to disk.
                outStream.Flush();
            }
        }
    }
}
