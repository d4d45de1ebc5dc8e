/*
 * Describes one attachment for COM callers: read-only text that names and locates the document,
 * plus its bytes, which are the only part that can be replaced.
 */
using System;
using System.Runtime.InteropServices;


namespace Sollavo.Taxes.ElectronicFiling
{
    [Guid("E8EFD083-3E4E-34C4-8EC5-5C534400C7C7")]
    [ComVisible(true)]
    public interface IBinaryAttachment
    {
        string DocumentName 
        {
            get;
        }

        string DocumentType
        {
            get;
        }

        string Description
        {
            get;
        }

        string AttachmentLocation
        {
            get;
        }

        byte[] Data { get; set; }
    }
}
