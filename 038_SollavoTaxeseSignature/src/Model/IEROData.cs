/*
 * COM-visible interface with a fixed ID carrying a settable preparer name and email address.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.eSignature.Model
{
    [ComVisible(true)]
    [Guid("6AA8693E-22C1-4C20-AAC4-CC97B0FCFBCF")]
    public interface IEROData
    {
        string PreparerName { get; set; }
        string Email { get; set; }
    }
}
