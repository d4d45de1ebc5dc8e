using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.ElectronicFiling
{
    /// <summary>
    /// A binary attachment (for example a PDF) carried in a submission package under its
    /// DocumentName.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class BinaryAttachment : IBinaryAttachment
    {
        public string DocumentName { get; set; }

        public string DocumentType { get; set; }

        public string Description { get; set; }

        public string AttachmentLocation { get; set; }

        public byte[] Data { get; set; }
    }
}
