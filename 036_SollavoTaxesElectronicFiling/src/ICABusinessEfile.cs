/*
 * Dual COM interface that adds settable California business filing fields to IEfile. Its CA enums
 * come from Proxy.CABusiness, whose CAReturnType has 100, 100S, 100W, 565 and 568, not the
 * same-named Proxy enums that hold 540.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.ElectronicFiling.Proxy.CABusiness;



namespace Sollavo.Taxes.ElectronicFiling
{
    [ComVisible(true)]
    [Guid("2E3B4B89-5388-4453-97C1-9648A7BBE012")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICABusinessEfile : IEfile
    {
        string EFIN { get; set; }
        CAGovernmentCodeType GovernmentCode { get; set; }
        CAReturnType SubmissionType { get; set; }
        string TaxYear { get; set; }
        CASubmissionCategoryType SubmissionCategory { get; set; }
        string CABusinessEntityId { get; set; }
        string NameControl { get; set;}
        string IRSSubmissionId { get; set; }
        string submissionManifestVersion { get; set; }
        string importedIrsSchemaVersion { get; set; }
    }
}
