/*
 * Holds the demographic facts of one e-filed return, such as TINs, names, edit time, fees,
 * disbursement and extension types, dependent count, and EIC and refund amounts. It is set once
 * through the internal constructor and exposed read-only. ToDemographicInformationManifest copies
 * it into the serializable manifest type.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Aldeno.Comm.Transmission.PackageItems.Types;
using WebServiceComms;
using Sollavo.Aldeno.CommonUtils;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("B1C586AF-BA63-40e8-97F9-13A0772800C3")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DemographicInformation
    {
        private string tin;
        private string spouseTin;
        private string taxPayerName; 
        private string spouseName;
        private DateTime lastTimeReturnEdited;
        private float prepFees;
        /// <summary>
        /// Converted through its AldenoType when the manifest is built.
        /// </summary>
        private DisbursementType disbursementClass;
        private string dcn;
        private int dependentCount;
        /// <summary>
        /// Converted through its AldenoType when the manifest is built.
        /// </summary>
        private ExtType extensionType;
        private int eicAmount;
        private int federalRefund;
        private int stateRefund;

        public string Tin { get { return tin; } }
        public string SpouseTin { get { return spouseTin; } }
        public string TaxPayerName { get { return taxPayerName; } }
        public string SpouseName { get { return spouseName; } }
        public DateTime LastTimeReturnEdited { get { return lastTimeReturnEdited; } }
        public float PrepFees { get { return prepFees; } }
        public DisbursementType DisbursementClass { get { return disbursementClass; } }
        public string DCN { get { return dcn; } }
        public int DependentCount { get { return dependentCount; } }
        public ExtType ExtensionType { get { return extensionType; } }
        public int EICAmount { get { return eicAmount; } }
        public int FederalRefund { get { return federalRefund; } }
        public int StateRefund { get { return stateRefund; } }
 

        /// <summary>
        /// Copies every argument as given, with no validation or conversion, so empty strings, zero
        /// amounts and a default DateTime pass through unchanged into the manifest.
        /// </summary>
        internal DemographicInformation(string tin, string spouseTin, string taxPayerName, string spouseName, DateTime lastTimeReturnEdited,
            float prepFees, DisbursementType disbursementClass, string dcn, int dependentCount, ExtType extensionType,
            int eicAmount, int federalRefund, int stateRefund)
        {
            this.tin = tin;
            this.spouseTin = spouseTin;
            this.taxPayerName = taxPayerName;
            this.spouseName = spouseName;
            this.lastTimeReturnEdited = lastTimeReturnEdited;
            this.prepFees = prepFees;
            this.disbursementClass = disbursementClass;
            this.dcn = dcn;
            this.dependentCount = dependentCount;
            this.extensionType = extensionType;
            this.eicAmount = eicAmount;
            this.federalRefund = federalRefund;
            this.stateRefund = stateRefund;
        }

        /// <summary>
        /// Each value-typed optional field is paired with its Specified flag set to true; in the
        /// XmlSerializer convention a false flag leaves the element out, so zero fees, dependents
        /// or refunds are still written. The string fields and LastTimeReturnEdited have no such
        /// flag here and are copied as they are.
        /// </summary>
        internal TransmissionManifestReturnBundleEFileDemographicInfo ToDemographicInformationManifest()
        {
            // This throws if DisbursementClass or ExtensionType is null, because AldenoType is read
            // from each.
            return new TransmissionManifestReturnBundleEFileDemographicInfo()
            {
                TIN = this.Tin,
                SpouseTIN = this.SpouseTin,
                TaxPayerName = this.TaxPayerName,
                SpouseName = this.SpouseName,
                LastTimeReturnEdited = this.LastTimeReturnEdited,
                PrepFees = this.PrepFees,
                PrepFeesSpecified = true,
                DisbursementClass = this.DisbursementClass.AldenoType,
                DisbursementClassSpecified = true,
                DCN = this.DCN,
                DependentCount = this.DependentCount,
                DependentCountSpecified = true,
                ExtensionType = this.ExtensionType.AldenoType,
                ExtensionTypeSpecified = true,
                EICAmount = this.EICAmount,
                EICAmountSpecified = true,
                FederalRefund = this.FederalRefund,
                FederalRefundSpecified = true,
                StateRefund = this.StateRefund,
                StateRefundSpecified = true
            };
        }
    }
}
