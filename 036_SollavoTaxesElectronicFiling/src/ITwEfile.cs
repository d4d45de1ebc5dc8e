/*
 * Dual COM interface that widens IEfile with settable fields for a federal or state return:
 * identifiers, taxpayer and spouse SSNs with name controls, the tax period, and an optional
 * federal copy. GovernmentCodeType and SubmissionCategoryType here are the Proxy namespace types.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.ElectronicFiling.Proxy;

namespace Sollavo.Taxes.ElectronicFiling
{
    [ComVisible(true)]
    [Guid("4DD1C5B4-FBFB-43AF-8D7C-607084E0C68A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITwEfile : IEfile
    {
        string Efin { get; set; }
        GovernmentCodeType GovernmentCode { get; set; }
        string TaxYear { get; set; }
        /// <summary>
        /// Redeclared with a setter, which hides the read-only IEfile.SubmissionId; IRSSubmissionId
        /// below does the same.
        /// </summary>
        string SubmissionId { get; set; }
        IRSSubmissionManifestFederalSubmissionType FederalSubmissionType { get; set; }
        DateTime TaxPeriodBeginDate { get; set; }
        DateTime TaxPeriodEndDate { get; set; }
        string StateSubmissionType { get; set; }
        SubmissionCategoryType SubmissionCategory { get; set; }
        /// <summary>
        /// Paired with ItemsElementName in the xsd choice pattern, where each entry's element name
        /// sits at the same index.
        /// </summary>
        string[] Items { get; set; }
        ItemsChoiceType[] ItemsElementName { get; set; }
        string FederalEIN { get; set; }
        string NameControl { get; set; }
        string PrimarySSN { get; set; }
        string PrimaryNameControl { get; set; }
        string SpouseSSN { get; set; }
        string SpouseNameControl { get; set; }
        string TempId { get; set; }
        string IRSSubmissionId { get; set; }
        string StateSchemaVersion { get; set; }
        bool StateRequiresFederalCopy { get; set; }
        byte[] FederalCopyBytes { get; set; }
        string[] CustomAgencyFields { get; set; }
    }
}
