using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using WebServiceComms;
namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
	/// <summary>
	/// Basic wrapper around the disclosure flags for return bundle.  This format is used in multiple versions of the package but doesn't match
	/// the DAL version so they were split.
	/// </summary>
	[Guid("E97DCF76-BA0F-403f-9702-0155451A78CD")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class PackageDisclosures : Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.CommonLib.Disclosures
  {
    /// <summary>
    /// Copies the four accepted flags one to one into the web-service disclosure flags.
    /// </summary>
    internal TransmissionManifestReturnBundleDisclosureFlags ToReturnBundleItemManifest()
    {
				return new TransmissionManifestReturnBundleDisclosureFlags
				{
						Bank = BankAccepted,
						AuditShield = AuditShieldAccepted,
						FeeCollect = FeeCollectAccepted,
						RegionalOffice = RegionalOfficeAccepted
				};
    }

    /// <summary>
    /// A manifest that has no disclosure block is treated as all four disclosures declined, so the
    /// previous flag values on this object never carry over.
    /// </summary>
    internal void SetDisclosures(TransmissionManifestReturnBundleDisclosureFlags disclosures)
    {
			if (disclosures == null)
			{
				SetDisclosures(false, false, false, false);
				return;
			}
      SetDisclosures(disclosures.Bank, disclosures.AuditShield, disclosures.FeeCollect, disclosures.RegionalOffice);
    }
  }
}
