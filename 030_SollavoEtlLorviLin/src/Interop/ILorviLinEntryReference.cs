/*
 * Locates one entry by package, module, form and entry, with an integer copy number for the form
 * and one for the entry.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.LorviLin.Interop
{
    [Guid("BEAA4517-88A5-4568-90AA-EF8AEB444E93")]
    [ComVisible(true)]
    public interface ILorviLinEntryReference
    {
        string Package { get; }
        string Module { get; }
        string Form { get; }
        int FormCopy { get; }
        string Entry { get; }
        int EntryCopy { get; }
        /// <summary>
        /// Declaring ToString here lets COM clients call it through this interface.
        /// </summary>
        string ToString();
    }
}
