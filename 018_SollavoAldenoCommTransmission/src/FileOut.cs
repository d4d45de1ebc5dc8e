/*
 * Output adaptor that writes a stream into a named file. The file is created, or truncated if it
 * already exists, on each WriteToAdaptor call, and the work of copying the stream into it is
 * handed to Utilities.CopyTo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Sollavo.Aldeno.CommonUtils;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("070AD64C-0209-46aa-9C32-74614062E58D")]
    [ComVisibleAttribute(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FileOut : IOutAdaptor
    {
        private string filename;

        public FileOut(string filename)
        {
            this.filename = filename;
        }

        #region IOutAdaptor Members

        public void WriteToAdaptor(Stream input)
        {
            using (FileStream fs = File.Create(filename))
            {
                Utilities.CopyTo(input, fs);
                // Flushes before the using block disposes the file stream.
                fs.Flush();
            }
        }

        #endregion
    }
}
