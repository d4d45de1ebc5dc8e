/*
 * Adds conversion to and from the manifest's disclosure-flags type on top of Disclosures. Both
 * directions go through the four bool properties, so only the four named flags cross over.
 */
using System;
using System.Runtime.InteropServices;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("E97DCF76-BA0F-403f-9702-0155451A78CD")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PackageDisclosures : Disclosures
    {

        internal TransmissionManifestReturnBundleDisclosureFlags ToReturnBundleItemManifest()
        {
            return new TransmissionManifestReturnBundleDisclosureFlags()
            {
                Bank = this.BankAccepted,
                AuditShield = this.AuditShieldAccepted,
                FeeCollect = this.FeeCollectAccepted,
                RegionalOffice = this.RegionalOfficeAccepted
            };
        }

        /// <summary>
        /// A missing manifest entry clears all four flags instead of keeping their previous values.
        /// </summary>
        internal void SetDisclosures(TransmissionManifestReturnBundleDisclosureFlags disclosures)
        {
            if (disclosures == null)
            {
                this.SetDisclosures(false, false, false, false);
            }
            else
            {
                this.SetDisclosures(disclosures.Bank, disclosures.AuditShield, disclosures.FeeCollect, disclosures.RegionalOffice);
            }
        }
    }
}
