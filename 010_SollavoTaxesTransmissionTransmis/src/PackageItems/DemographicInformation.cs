/*
 * Holds one return's taxpayer and filing details as a read-only snapshot and turns it into the
 * manifest record sent with a return bundle. Code in this assembly fills every value at once
 * through the internal constructor, and outside code can only read them back through the getters.
 * ToDemographicInformationManifest then copies each value across, swaps the enum-like wrapper
 * types for their AldenoType values and marks the value-type fields as specified.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
	/// <summary>
	/// The COM attributes expose the getters to COM clients through a generated dual interface; the
	/// fixed Guid is the identity those clients bind to, so it must stay the same.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("B1C586AF-BA63-40e8-97F9-13A0772800C3")]
	public class DemographicInformation
	{
		/// <summary>
		/// Only the constructor writes these fields, so an instance never changes once it is built.
		/// </summary>
		private string tin;
		private string spouseTin;
		private string taxPayerName;
		private string spouseName;
		private DateTime lastTimeReturnEdited;
		/// <summary>
		/// Held as a float and copied to the manifest without any rounding.
		/// </summary>
		private float prepFees;
		private Types.DisbursementType disbursementClass;
		private string dcn;
		private int dependentCount;
		private Types.ExtType extensionType;
		/// <summary>
		/// These amounts are whole numbers, and nothing here checks their sign or range, so a
		/// negative value passes straight through to the manifest.
		/// </summary>
		private int eicAmount;
		private int federalRefund;
		private int stateRefund;
		private DateTime taxPayerDOB;
		private string cellPhone;
		private string emailAddress;
		private Types.TextLanguageType textLanguage;
		/// <summary>
		/// The ID fields, including the issue and expiration dates, stay as plain text; no date
		/// parsing or format check happens before they reach the manifest.
		/// </summary>
		private string taxPayerIdType;
		private string taxPayerIdNumber;
		private string taxPayerIdIssueDate;
		private string taxPayerIdExpirationDate;
		private string taxPayerIdIssuingAgency;
		private string homePhone;
		private string workPhone;
		/// <summary>
		/// The two opt-in values default to null when the caller leaves them out of the constructor
		/// call, and a null is passed on to the manifest unchanged.
		/// </summary>
		private string emailOptin;
		private string smsTextOptin;

		public string Tin
		{
			get { return tin;}
		}

		public string SpouseTin
		{
			get { return spouseTin; }
		}

		public string TaxPayerName
		{
			get { return taxPayerName; }
		}

		public string SpouseName
		{
			get { return spouseName; }
		}

		public DateTime LastTimeReturnEdited
		{
			get { return lastTimeReturnEdited; }
		}

		public float PrepFees
		{
			get { return prepFees; }
		}

		public Types.DisbursementType DisbursementClass
		{
			get { return disbursementClass; }
		}

		public string DCN
		{
			get { return dcn; }
		}

		public int DependentCount
		{
			get { return dependentCount; }
		}

		public Types.ExtType ExtensionType
		{
			get { return extensionType; }
		}

		public int EICAmount
		{
			get { return eicAmount; }
		}

		public int FederalRefund
		{
			get { return federalRefund; }
		}

		public int StateRefund
		{
			get { return stateRefund; }
		}

		public DateTime TaxPayerDOB
		{
			get { return taxPayerDOB; }
		}

		public string CellPhone
		{
			get { return cellPhone; }
		}

		public string EmailAddress
		{
			get { return emailAddress; }
		}

		public Types.TextLanguageType TextLanguage
		{
			get { return textLanguage; }
		}

		public string TaxPayerIdType
		{
			get { return taxPayerIdType; }
		}

		public string TaxPayerIdNumber
		{
			get { return taxPayerIdNumber; }
		}

		public string TaxPayerIdIssueDate
		{
			get { return taxPayerIdIssueDate; }
		}

		public string TaxPayerIdExpirationDate
		{
			get { return taxPayerIdExpirationDate; }
		}

		public string TaxPayerIdIssuingAgency
		{
			get { return taxPayerIdIssuingAgency; }
		}

		public string HomePhone
		{
			get { return homePhone; }
		}

		public string WorkPhone
		{
			get { return workPhone; }
		}

		public string EmailOptin
		{
			get { return emailOptin; }
		}

		public string SmsTextOptin
		{
			get { return smsTextOptin; }
		}

		/// <summary>
		/// Stores each argument as given, with no null or range checks; because it is internal,
		/// only code in this assembly can build an instance.
		/// </summary>
		internal DemographicInformation(string tin, string spouseTin, string taxPayerName,
									  string spouseName, DateTime lastTimeReturnEdited,
									  float prepFees, Types.DisbursementType disbursementClass,
									  string dcn, int dependentCount, Types.ExtType extensionType,
									  int eicAmount, int federalRefund, int stateRefund, DateTime taxPayerDOB,
									  string cellPhone, string emailAddress, Types.TextLanguageType textLanguage,
			               string taxPayerIdType, string taxPayerIdNumber, string taxPayerIdIssueDate, 
									  string taxPayerIdExpirationDate, string taxPayerIdIssuingAgency,
			               string homePhone, string workPhone, string emailOptin = null, string smsTextOptin = null)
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
			this.taxPayerDOB = taxPayerDOB;
			this.cellPhone = cellPhone;
			this.emailAddress = emailAddress;
			this.textLanguage = textLanguage;
			this.taxPayerIdType = taxPayerIdType;
			this.taxPayerIdNumber = taxPayerIdNumber;
			this.taxPayerIdIssueDate = taxPayerIdIssueDate;
			this.taxPayerIdExpirationDate = taxPayerIdExpirationDate;
			this.taxPayerIdIssuingAgency = taxPayerIdIssuingAgency;
			this.homePhone = homePhone;
			this.workPhone = workPhone;
			this.emailOptin = emailOptin;
			this.smsTextOptin = smsTextOptin;
		}

		/// <summary>
		/// Builds a new manifest object on each call, so changes to the result never flow back into
		/// this instance.
		/// </summary>
		internal TransmissionManifestReturnBundleEFileDemographicInfo
			ToDemographicInformationManifest()
		{
			// Each value field is paired with a Specified flag set to true, so a zero refund or
			// zero dependents still counts as present rather than omitted; the string fields and
			// LastTimeReturnEdited get no such flag here.
			return new TransmissionManifestReturnBundleEFileDemographicInfo
				{
					TIN = Tin,
					SpouseTIN = SpouseTin,
					TaxPayerName = TaxPayerName,
					SpouseName = SpouseName,
					LastTimeReturnEdited = LastTimeReturnEdited,
					PrepFees = PrepFees,
					PrepFeesSpecified = true,
					DisbursementClass = DisbursementClass.AldenoType,
					DisbursementClassSpecified = true,
					DCN = DCN,
					DependentCount = DependentCount,
					DependentCountSpecified = true,
					ExtensionType = ExtensionType.AldenoType,
					ExtensionTypeSpecified = true,
					EICAmount = EICAmount,
					EICAmountSpecified = true,
					FederalRefund = FederalRefund,
					FederalRefundSpecified = true,
					StateRefund = StateRefund,
					StateRefundSpecified = true,
					TaxPayerDOB = TaxPayerDOB,
					TaxPayerDOBSpecified = true,
					CellPhone = CellPhone,
					EmailAddress = EmailAddress,
					TextLanguage = TextLanguage.AldenoType,
					TextLanguageSpecified = true,
					TaxPayerIdType = taxPayerIdType,
					TaxPayerIdNumber = taxPayerIdNumber,
					TaxPayerIdIssueDate = taxPayerIdIssueDate,
					TaxPayerIdExpirationDate = taxPayerIdExpirationDate,
					TaxPayerIdIssuingAgency = taxPayerIdIssuingAgency,
					HomePhone = homePhone,
					WorkPhone = workPhone,
					EmailOptin = emailOptin,
					SmsTextOptin = smsTextOptin
				};
		}
	}
}
