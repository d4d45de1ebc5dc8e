/*
 * A COM-visible, read-only contract that pairs an attachment Name with an IInAdaptor that supplies
 * the item's bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("08B8C43C-185B-43a6-AE0D-9B4E1B06F333"), ComVisible(true)]
    public interface IAttachmentItemParams
    {
        string Name { get;}

        IInAdaptor ItemData { get;}
    }
}
