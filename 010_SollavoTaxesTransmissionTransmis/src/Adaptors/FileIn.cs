/*
 * Input adaptor that reads a whole named file into a new byte array on each ReadFromAdaptor call.
 * The constructor only stores the path, so a missing file shows up at read time.
 */
using System.IO;
using System.Runtime.InteropServices;
using Sollavo.Utilities.Common;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors
{
    [ClassInterface(ClassInterfaceType.AutoDual), 
    Guid("E66E16A1-D14A-4849-A76F-53ADA88871E4"), 
    ComVisible(true)]
    public class FileIn : IInAdaptor
    {
        private readonly string _filename;

        public FileIn(string filename)
        {
            _filename = filename;
        }

        public byte[] ReadFromAdaptor()
        {
            // The using block closes the file before the array is returned.
            using (var fileStream = File.OpenRead(_filename))
            {
                var input = new byte[fileStream.Length];
                fileStream.Read(input, 0, (int) fileStream.Length);
                return input;
            }
        }
    }
}
