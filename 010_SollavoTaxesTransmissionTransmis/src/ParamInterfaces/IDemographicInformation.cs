/*
 * Read-only, COM-visible contract that supplies taxpayer and spouse identity, return figures, and
 * contact and opt-in values; it declares only getters, so implementers decide how each value is
 * produced.
 */
using System;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces
{
    /// <summary>
    /// The fixed Guid is the COM interface identifier, so changing it or reordering members breaks
    /// COM clients built against the existing layout.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("B80B2D2C-28A4-4B02-B2E9-B144708C10AA")]
    public interface IDemographicInformation
    {
        string TIN { get; }
        string SpouseTIN { get; }
        string TaxPayerName { get; }
        string SpouseName { get; }
        DateTime LastTimeReturnEdited { get; }
        float PrepFees { get; }
        string DisbursementClass { get; }
        string DCN { get; }
        int DependentCount { get; }
        string ExtensionType { get; }
        int EICAmount { get; }
        int FederalRefund { get; } //Refund/amount due -- Federal
        int StateRefund { get; }
        DateTime TaxPayerDOB { get; }
        string CellPhone { get; }
        string EmailAddress { get; }
        string TextLanguage { get; }
        string TaxPayerIdType { get; }
        string TaxPayerIdNumber { get; }
        /// <summary>
        /// Identification dates are strings, unlike TaxPayerDOB, so this contract enforces no date
        /// format.
        /// </summary>
        string TaxPayerIdIssueDate { get; }
        string TaxPayerIdExpirationDate { get; }
        string TaxPayerIdIssuingAgency { get; }
        string HomePhone { get; }
        string WorkPhone { get; }
        string EmailOptin { get; }
        string SmsTextOptin { get; }
    }
}
