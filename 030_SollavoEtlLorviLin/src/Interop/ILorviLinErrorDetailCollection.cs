/*
 * Exposes error details to COM as a read-only collection, with Count, an integer indexer and a
 * non-generic GetEnumerator.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.LorviLin.Interop
{
    [Guid("49B8E26E-EA43-46AB-890B-1607085AB170")]
    [ComVisible(true)]
    public interface ILorviLinErrorDetailCollection
    {
        int Count { get; }
        ILorviLinErrorDetail this[int index] { get; }
        IEnumerator GetEnumerator();
    }
}
