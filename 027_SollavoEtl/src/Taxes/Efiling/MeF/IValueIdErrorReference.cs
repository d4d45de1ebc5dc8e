/*
 * COM-visible error reference that points at an integer value id.
 */
using System;

namespace Sollavo.Etl.Taxes.Efiling.MeF
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("239A31D3-2FB3-4E06-8C6B-FA6CFE84C83D")]
    public interface IValueIdErrorReference : IErrorReference
    {
        int ValueId { get; }
    }
}
