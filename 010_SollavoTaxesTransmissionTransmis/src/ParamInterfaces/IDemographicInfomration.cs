/*
 * Exposes a taxpayer's demographic data to COM clients as read-only properties: identifiers and
 * names for taxpayer and spouse, dates, fee and refund amounts, ID document details, contact
 * numbers and opt-in flags.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces
{
    /// <summary>
    /// COM clients bind to this fixed Guid, so changing it or reordering members changes the
    /// interface they were built against.
    /// </summary>
    [ComVisible(true)]
    [Guid("EA301FDA-1248-4594-A978-F6EFD0057252")]
    public interface IDemographicInfomration
    {
        string TIN { get; }
        string SpouseTIN { get; }
        string TaxPayerName { get; }
        string SpouseName { get; }
        System.DateTime LastTimeReturnEdited { get; }
        /// <summary>
        /// PrepFees is a float, while EICAmount and both refunds are whole ints.
        /// </summary>
        float PrepFees { get; }
        string DisbursementClass { get; }
        string DCN { get; }
        int DependentCount { get; }
        string ExtensionType { get; }
        int EICAmount { get; }
        int FederalRefund { get; }
        int StateRefund { get; }
        System.DateTime TaxPayerDOB { get; }
        string CellPhone { get; }
        string EmailAddress { get; }
        string TextLanguage { get; }
        string TaxPayerIdType { get; }
        string TaxPayerIdNumber { get; }	
        /// <summary>
        /// Unlike TaxPayerDOB, the ID issue and expiration dates are strings, so no date format is
        /// enforced by this contract.
        /// </summary>
        string TaxPayerIdIssueDate { get; }
        string TaxPayerIdExpirationDate {
	        get;
        }
        string TaxPayerIdIssuingAgency {
	        get;
        }
        string HomePhone { get; }
        string WorkPhone { get; }
        string EmailOptin { get; }
        string SmsTextOptin { get; }
    }
}
