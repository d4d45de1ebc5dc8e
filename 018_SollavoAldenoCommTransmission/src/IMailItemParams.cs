/*
 * A COM-visible, read-only contract whose only member is an IInAdaptor that supplies the mail
 * item's data.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("37E32D64-6E61-4920-93F6-260B9D0F5191"), ComVisible(true)]
    public interface IMailItemParams
    {
        IInAdaptor ItemData { get; }
    }
}
