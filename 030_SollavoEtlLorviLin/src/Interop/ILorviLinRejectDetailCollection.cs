/*
 * A read-only collection of reject details from IXPathElementMapper.GetElementReferences, with
 * Count, an integer indexer and a non-generic GetEnumerator.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.LorviLin.Interop
{
    [Guid("7AE684EC-0EEA-4303-A810-E2CDA6DFA630")]
    [ComVisible(true)]
    public interface ILorviLinRejectDetailCollection
    {
        int Count { get; }
        ILorviLinRejectDetail this[int index] { get; }
        IEnumerator GetEnumerator();
    }
}
