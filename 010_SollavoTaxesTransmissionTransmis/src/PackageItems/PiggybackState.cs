/*
 * Pairs a client e-file id with a second jurisdiction for an e-file entry and converts the pair to
 * the manifest's piggyback element. EfileItem creates one on each AddPiggybackState call and keeps
 * only the latest.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;
using Sollavo.Taxes.Transmission.TransmissionPackage;
using Sollavo.Taxes.DataModel;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
    [Guid("a8f80700-6300-474e-8952-ca0ea6de78b1")]
    public class PiggybackState
    {
        private string clientEfileId;
        private Sollavo.Taxes.DataModel.Jurisdiction jurisdiction;
        private JurisdictionType jurisdictionFromManifest;

        public string ClientEfileId
        {
            get { return clientEfileId; }
        }
        public Sollavo.Taxes.DataModel.Jurisdiction Jurisdiction
        {
            get { return jurisdiction; }
        }

        public JurisdictionType JurisdictionFromManifest
        {
            get { return jurisdictionFromManifest; }
        }

        /// <summary>
        /// Stores both values as given, without validation.
        /// </summary>
        public PiggybackState(string clientEfileIdField, Sollavo.Taxes.DataModel.Jurisdiction jurisdictionField)
        {
            this.clientEfileId = clientEfileIdField;
            this.jurisdiction = jurisdictionField;
        }

        /// <summary>
        /// Maps the jurisdiction through its Description to a JurisdictionType and takes that
        /// type's ALDENO code. EfileItem reads the code back through the type's Name, so both
        /// lookups must land on the same type for a round trip.
        /// </summary>
        internal WebServiceComms.TransmissionManifestReturnBundleEFilePiggybackState ToPiggybackManifest()
        {
            return new WebServiceComms.TransmissionManifestReturnBundleEFilePiggybackState
            {
                ClientEfileId = this.ClientEfileId,
                Jurisdiction = JurisdictionType.ParseDescription(this.Jurisdiction.Description).AldenoType
            };
        }
    }
}
