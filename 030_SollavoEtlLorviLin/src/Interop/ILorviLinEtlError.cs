/*
 * One entry error of an efile result: a message, a reference to the entry, and a collection of
 * name and text details.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.LorviLin.Interop
{
    [Guid("BEDA9EA6-91A3-4703-A32D-9EE7582AC0FF")]
    [ComVisible(true)]
    public interface ILorviLinEtlError
    {
        string Message { get; }
        ILorviLinEntryReference EntryReference { get; }
        ILorviLinErrorDetailCollection ErrorDetail { get; }
    }
}
