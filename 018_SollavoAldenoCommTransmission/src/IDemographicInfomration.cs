/*
 * A COM-visible, read-only contract of values for one return: TIN and name for the taxpayer and
 * the spouse, when the return was last edited, PrepFees as a float, and the dependent count,
 * EICAmount and both refunds as ints. The remaining values are string codes.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("EA301FDA-1248-4594-A978-F6EFD0057252"), ComVisible(true)]
    public interface IDemographicInfomration
    {
        string TIN { get;}

        string SpouseTIN { get;}

        string TaxPayerName { get;}

        string SpouseName { get; }

        DateTime LastTimeReturnEdited { get;}

        float PrepFees { get; }

        string DisbursementClass { get; }

        string DCN { get;}

        int DependentCount { get;}

        string ExtensionType { get;}

        int EICAmount { get;}

        int FederalRefund { get; }

        int StateRefund { get; }
    }
}
