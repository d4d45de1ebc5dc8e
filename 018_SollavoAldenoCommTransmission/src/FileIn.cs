/*
 * Input adaptor that reads a whole file into a byte array each time ReadFromAdaptor is called. The
 * filename is only stored at construction, so a missing or locked file shows up only when it is
 * read.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Sollavo.Aldeno.CommonUtils;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [ComVisibleAttribute(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("E66E16A1-D14A-4849-A76F-53ADA88871E4")]
    public class FileIn : IInAdaptor
    {
        private string filename;

        public FileIn(string filename)
        {
            this.filename = filename;
        }

        #region IInAdaptor Members

        public byte[] ReadFromAdaptor()
        {
            // The stream is disposed by the using block even if the read throws.
            using (FileStream fs = File.OpenRead(filename))
            {
                // The buffer is sized from the file length at open time, and the length is cast to
                // int for the read count.
                byte[] bytes = new byte[fs.Length];
                fs.Read(bytes, 0, (int)fs.Length);
                return bytes;
            }
        }
        #endregion
    }
}
