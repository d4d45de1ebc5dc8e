/*
 * A COM-visible, read-only name and text pair, used as one item of an error's details.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.LorviLin.Interop
{
    [Guid("40B85234-5C7A-4A70-A7C1-7FCA64807B28")]
    [ComVisible(true)]
    public interface ILorviLinErrorDetail
    {
        string Name { get; }
        string Text { get; }
    }
}
