/*
 * A read-only collection of entry errors, returned by IEtlEfileResult.EntryErrors, with Count, an
 * integer indexer and a non-generic GetEnumerator.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.LorviLin.Interop
{
    [Guid("02164657-E8FF-4006-B6BA-DD6D007B6F62")]
    [ComVisible(true)]
    public interface ILorviLinEtlErrorCollection
    {
        int Count { get; }
        ILorviLinEtlError this[int index] { get; }
        IEnumerator GetEnumerator();
    }
}
