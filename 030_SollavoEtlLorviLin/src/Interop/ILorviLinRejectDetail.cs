/*
 * Ties a value to an entry reference; IXPathElementMapper returns these, and ToString is part of
 * the COM contract.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.LorviLin.Interop
{
    [Guid("0F538A45-C70E-45DC-9236-D2825EE7320E")]
    [ComVisible(true)]
    public interface ILorviLinRejectDetail
    {
        ILorviLinEntryReference EntryReference { get; }
        string Value { get; }
        string ToString();
    }
}
