/*
 * A COM-visible, read-only contract that carries the ClientBankAppId and BankCharacter strings and
 * an IInAdaptor that supplies the item data.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("A48050B9-C690-4b96-8021-DC515BCDC02E"), ComVisible(true)]
    public interface IBankAppItemParams
    {
        string ClientBankAppId { get;}

        string BankCharacter { get; }

        IInAdaptor ItemData { get;}
    }
}
