using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Sollavo.Aldeno.Core.DataModel;
using Sollavo.Aldeno.Comm.Transmission.PackageItems.Types;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
	/// <summary>
	/// One e-file submission with its own child items (attachments, bank and Instant RAL apps) and
	/// version data; its children are named and archived together with it.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual),Guid("32b5827e-95b7-49da-9be1-b8d4bda45ea4")]
	public class EfileItem :PackageItem
	{
		private string clientEfileId;
		private Jurisdiction jurisdiction;
		private string jurisdictionReturnId;
		private ServiceCenter serviceCenter;
		private AldenoReturnType returnType;
		private string efin;
		private Period period;
		private uint infoReturnCount;
		private string mainForm;
		private bool unprotected;
		private bool auditShield;
		private float refundAmount;
		private bool isMef;
		private string rtn;
		private string depositAccountNumber;
		private bool debitCard;
		private PiggybackState piggybackState;
		private Person person;
		private DemographicInformation demographicInfo;

		/// <summary>
		/// Version items are kept apart from packageItems, so they get no archive file name and are
		/// sent only as manifest entries.
		/// </summary>
		private VersionItemList versionItems = new VersionItemList();
		private PackageItemList packageItems = new PackageItemList();

		protected override string FilenamePrefix
		{
			get { return "Efile"; }
		}
		/// <summary>
		///Optional.  This is a user-defined ID for this e-file.  This ID can be used to relate the e-file 
		///information to the client's return, simplifying the check of e-file error information.
		/// </summary>
		public string ClientEfileId
		{
			get { return clientEfileId;  }
			set {clientEfileId = value;}
		}
		/// <summary>
		///Specifies the jurisdiction of the return.  Equals either Null, Federal, California or New York.
		/// </summary>
		public Jurisdiction Jurisdiction
		{
			// Fixed once the item is built; only the constructors set it.
			get {return jurisdiction; }
		}

		/// <summary>
		///Optional.  The identifier for the return as designated by the jurisdiction.  This element is required if the customer is certified
		///by CA and wants duplicate CA MeF submissions rejected.  For CA 540 or CA 540-NR and New York MEF returns, the return identifier 
		///is the Submission Id printed in the Acknowledgement.
		/// </summary>
		public string JurisdictionReturnId
		{
			get {return jurisdictionReturnId;}
			set { jurisdictionReturnId = value; }
		}
		/// <summary>
		///The service center to which the IRS wishes to direct the return.
		/// </summary>
		public ServiceCenter ServiceCenter
		{
			get{ return serviceCenter; }
		}
		/// <summary>
		///Specifies the general type of return.  Equals either Null, Individual, Business or Payer.
		/// </summary>
		public AldenoReturnType AldenoReturnType
		{
			get { return returnType; }
		}
		/// <summary>
		///The EFiler Identification Number expected by the IRS for this return.
		/// </summary>
		public string Efin
		{
			get { return efin; }
			set { efin = value; }
		}
		/// <summary>
		///Optional.  The main form that comprises the return.
		/// </summary>
		public string MainForm
		{
			get { return mainForm; }
			set { mainForm = value; }
		}
		/// <summary>
		///Period represents the period of the return, optionally supporting a quarter or 
		///month, if TaxDataType equals Individual or Business.
		/// </summary>
		public Period Period
		{
			get{ return period; }
		}
		/// <summary>
		///Optional.  Return count is a field on the Transmitter record the IRS uses to know how many returns/records are 
		///transmitted based on tax year.
		/// </summary>
		public uint InfoReturnCount
		{
			get{ return infoReturnCount; }
			set{ infoReturnCount = value; }
		}
		/// <summary>
		///Optional, default = false.  When a web page containing the return is viewed, the client can specify that a window open for printing
		///(or, if this value is false, open with scroll and menu bars).  
		/// </summary>
		public bool Unprotected
		{
			get{ return unprotected; }
			set { unprotected = value; }
		}
		/// <summary>
		///Optional, default = false.  The Audit Shield tag is new for tax year 2008 and it allows client software to send an indicator with 
		///the return that can be used to call attention to fields or dollar amounts that are considered higher risk to be 
		///selected for audit by the IRS.
		/// </summary>
		public bool AuditShield
		{
			get{ return auditShield; }
			set { auditShield = value; }
		}
		/// <summary>
		///Client-specified defacto refund amount.  Generally printed in phone screening and in acknowledgements.
		/// </summary>
		public float RefundAmount
		{
			get {return refundAmount;}
			set { refundAmount = value; }
		}

		/// <summary>
		///Optional.  Indicates a MeF return.
		/// </summary>
		public bool IsMef
		{
			get {return isMef;}
			set {isMef = value;}
		}

		/// <summary>
		///Optional.  The rtn for CA mailing labels.
		/// </summary>
		public string Rtn
		{
			get {return rtn;}
			set {rtn = value;}
		}

		/// <summary>
		///Optional.  The bank account number to do the direct deposit.
		/// </summary>
		public string DepositAccountNumber
		{
			get {return depositAccountNumber;}
			set {depositAccountNumber = value;}
		}

		/// <summary>
		///Optional.  Indicates the deposit is to a Debit Card.
		/// </summary>
		public bool DebitCard
		{
			get {return debitCard;}
			set {debitCard = value;}
		}

		/// <summary>
		/// IRS unique identifier used to link the e-file we send to the acknowledgement file they send back to us
		/// </summary>
		public string SubmissionId
		{
			get;
			set;
		}

		/// <summary>
		///Optional.  PiggybackState specifies information about a "piggyback" return.  
		///If the state return is submitted for processing to be piggybacked onto a linked federal (Form 1040) return, 
		///then the ClientEfileId and Jurisdiction of the linked federal (Form 1040) return is needed to properly submit the state 
		///return for piggyback processing.  
		/// </summary>
		public PiggybackState PiggybackState
		{
			get {return piggybackState;}
		}

		/// <summary>
		///Optional.  Person specifies information about the person(s) to whom the return applies.
		/// </summary>
		public Person Person
		{
			get {return person;}
		}

		/// <summary>
		///Optional.  DemographicInfo is a form-independent format for specifying tax return information that is commonly used 
		///across jurisdictions, service centers and returns.  Some data elements are needed to specify return type 
		///validation.
		/// </summary>
		public DemographicInformation DemographicInfo
		{
			get {return demographicInfo;}
		}

		/// <summary>
		///A collection of the version items linked to this e-file.
		/// </summary>
		public ReadOnlyCollection<VersionItem> VersionItems
		{
			get {return new ReadOnlyCollection<VersionItem>(versionItems);}
		}
		/// <summary>
		///A collection of Attachments, each of which is the native XM_documents representing paper-attached data
		///that is to be linked to this e-file.
		/// </summary>
		public ReadOnlyCollection<PackageItem> Attachments
		{
			// A filtered copy: attachments added later do not show in a collection already
			// returned.
			get {return new ReadOnlyCollection<PackageItem>(packageItems.FindAll(delegate(PackageItem item) { return item is AttachmentItem; }));}
		}

		/// <summary>
		///An item to submit EFCAPI encrypted information from a BankApp or InstantRAL application.
		/// </summary>
		public BankAppItem BankAppItem
		{
			// Only the first bank app is returned, though more may be added; the manifest also
			// carries only the first.
			get { return GetFirstPackageItem<BankAppItem>(); }
		}

		/// <summary>
		///An item to submit EFCAPI encrypted information from an InstantRAL application.
		/// </summary>
		public InstantRalAppItem InstantRalAppItem
		{
			get {return GetFirstPackageItem<InstantRalAppItem>(); }
		}

		/// <summary>
		/// Gets the first item of the given type in the package item list. If no item of the type exists, null is returned
		/// </summary>
		/// <returns>T</returns>
		public T GetFirstPackageItem<T>() where T : PackageItem
		{
			// Returns null when no item of type T is present.
			return (T)packageItems.Find(delegate(PackageItem item) {return item is T;});
		}

		#region Methods to set properties of EfileItem

		public PiggybackState AddPiggybackState(IPiggybackStateParams stateParams)
		{
			return AddPiggybackState(stateParams.ClientEfileId, Jurisdiction.ParseAldenoType(stateParams.JurisdictionId));
		}

		public PiggybackState AddPiggybackState(string clientEfileId, Jurisdiction jurisdiction)
		{
			// Replaces any earlier piggyback state; only one is held.
			piggybackState = null;
			piggybackState = new PiggybackState(clientEfileId, jurisdiction);
			return piggybackState;
		}

		public Person AddPerson()
		{
			person = null;
			person = new Person();
			return person;
		}

		public VersionItem AddVersionItem(IVersionItemParams itemParams)
		{

			return AddVersionItem(itemParams.Name, itemParams.Filename, VersionType.ParseId(itemParams.VersionTypeId), 
					itemParams.Version, itemParams.Uprotected, PackageType.ParseId(itemParams.PackageTypeId), itemParams.schemaVersion);
		}


		public VersionItem AddVersionItem(string name, string filename, VersionType versionType, string version, bool unprotected, 
				PackageType packageType, string schemaVersion)
		{
			VersionItem item = new VersionItem( name, filename, versionType, version, unprotected,  
					packageType, schemaVersion );
			versionItems.Add(item);
			return item;
		}

		/// <summary>
		///For certain programs, efile items must be submitted with data gleened from the return inputs and outputs.
		/// </summary>
		public DemographicInformation AddDemographicInformation(IDemographicInfomration itemParams)
		{
			return AddDemographicInformation(itemParams.TIN, itemParams.SpouseTIN, itemParams.TaxPayerName, itemParams.SpouseName,
					itemParams.LastTimeReturnEdited, itemParams.PrepFees, 
					DisbursementType.ParseName(itemParams.DisbursementClass), itemParams.DCN, itemParams.DependentCount,
					ExtType.ParseName(itemParams.ExtensionType), itemParams.EICAmount,
					itemParams.FederalRefund,itemParams.StateRefund);
		}
		/// <summary>
		///For certain programs, efile items must be submitted with data gleened from the return inputs and outputs.
		/// </summary>
		public DemographicInformation AddDemographicInformation(string tin, string spouseTin, string taxPayerName, 
				string spouseName, DateTime lastTimeReturnEdited,  float prepFees, DisbursementType disbursementClass, string dcn,
				int dependentCount, ExtType extensionType, int eicAmount, int federalRefund, int stateRefund)
		{
			// Replaces any earlier demographic information.
			demographicInfo = null;
			demographicInfo = new DemographicInformation(tin,spouseTin, taxPayerName, spouseName,lastTimeReturnEdited,
					prepFees, disbursementClass, dcn,dependentCount, extensionType, eicAmount,
					federalRefund, stateRefund);
			return demographicInfo;
		}
		#endregion Methods to set properties

		internal EfileItem(Jurisdiction jurisdiction, ServiceCenter serviceCenter, 
				AldenoReturnType returnType, Period period, IInAdaptor itemData, string submissionId)
				: base(itemData)
		{
			this.jurisdiction = jurisdiction;
			this.serviceCenter = serviceCenter;
			this.returnType = returnType;
			this.period = period;

			SubmissionId = submissionId;
		}

		/// <summary>
		///Constructor.
		/// </summary>
		internal EfileItem(TransmissionManifestReturnBundleEFile manifest, IArchiveExtractorWrapper archive)
		{
			clientEfileId = manifest.ClientEfileId;
			jurisdiction = Jurisdiction.ParseAldenoType(manifest.Jurisdiction);
			jurisdictionReturnId = manifest.JurisdictionReturnId;
			// A missing service center becomes ServiceCenter.Null instead of being parsed.
			if (manifest.ServiceCenter == null)
			{
				serviceCenter = ServiceCenter.Null;
			}
			else
			{
				serviceCenter = ServiceCenter.ParseName(manifest.ServiceCenter);
			}
			archiveFilename = manifest.ArchiveFilename;
			itemData = archive.GetFileBytes(archiveFilename);
			efin = manifest.EFIN;
			infoReturnCount = manifest.InfoReturnCount;
			mainForm = manifest.MainForm;
			period = Period.ParseAldenoId(manifest.Period);
			// The manifest holds type and subtype as separate names; they are joined into one
			// AldenoReturnType through their ids.
			returnType = AldenoReturnType.ParseAldenoTypes((int)ReturnType.ParseAldenoName(manifest.ReturnType),
				(int)ReturnSubType.ParseAldenoName(manifest.ReturnSubType));
			unprotected = manifest.Unprotected;
			auditShield = manifest.AuditShield;
			IsMef = manifest.IsMef;
			Rtn = manifest.RTN;
			DepositAccountNumber = manifest.DepositAccountNumber;
			DebitCard = manifest.DebitCard;
			// Without the Specified flag the refund stays 0.
			if (manifest.RefundAmountSpecified)
			{
				// Manifest decimal to float, so cents may round on large amounts.
				RefundAmount = (float)manifest.RefundAmount;
			}
			if (manifest.PiggybackState != null)
			{
				AddPiggybackState(manifest.PiggybackState);
			}
			if (manifest.Persons != null)
			{
				AddPerson(manifest.Persons);
			}
			// An empty version array is treated the same as a missing one.
			if (manifest.VersionData != null && manifest.VersionData.Length > 0)
			{
				AddVersionItems(manifest.VersionData);
			}
			if (manifest.DemographicInfo != null)
			{
				AddDemographicInformation(manifest.DemographicInfo);
			}
			SubmissionId = manifest.SubmissionId;
		}

		internal void AddPiggybackState(TransmissionManifestReturnBundleEFilePiggybackState manifest)
		{
			AddPiggybackState(manifest.ClientEfileId, Jurisdiction.ParseAldenoType(manifest.Jurisdiction));
		}

		public Person AddPerson(TransmissionManifestReturnBundleEFilePersons manifest)
		{
			person = null;
			person = new Person();
			person.PrimaryFirstName = manifest.FirstName;
			person.PrimaryId = manifest.PersonID;
			person.PrimaryMiddleInitial = manifest.MI;
			person.PrimaryLastName = manifest.LastName;
			person.SecondaryFirstName = manifest.FirstName2;
			person.SecondaryId = manifest.PersonID2;
			person.SecondaryMiddleInitial = manifest.MI2;
			person.SecondaryLastName = manifest.LastName2;
			person.SecondaryTin = manifest.SSNEIN2;
			return person;
		}

		internal void AddVersionItems(TransmissionManifestReturnBundleEFileVersion[] manifestVersionItems)
		{
			bool un;
			foreach (TransmissionManifestReturnBundleEFileVersion item in manifestVersionItems)
			{
				// A version flag not marked Specified is read as false.
				un = item.UnprotectedSpecified?item.Unprotected:false;
				AddVersionItem(item.Name,  item.FileName, VersionType.ParseAldenoType(item.Type), 
						item.Version, un, PackageType.ParseAldenoType(item.PackageType), item.SchemaVersion);
			}
		}
		internal void AddDemographicInformation(TransmissionManifestReturnBundleEFileDemographicInfo manifestDemographicInfo)
		{
			AddDemographicInformation(manifestDemographicInfo.TIN, 
					manifestDemographicInfo.SpouseTIN, manifestDemographicInfo.TaxPayerName, 
					manifestDemographicInfo.SpouseName, manifestDemographicInfo.LastTimeReturnEdited, 
					manifestDemographicInfo.PrepFees,
					DisbursementType.ParseAldenoType(manifestDemographicInfo.DisbursementClass),
					manifestDemographicInfo.DCN, manifestDemographicInfo.DependentCount, 
					ExtType.ParseAldenoType(manifestDemographicInfo.ExtensionType),
					manifestDemographicInfo.EICAmount, manifestDemographicInfo.FederalRefund,
					manifestDemographicInfo.StateRefund);
		}

		#region Add Methods for Package Items
		/// <summary>
		///An Attachment to this e-file.
		/// </summary>
		public AttachmentItem AddAttachmentItem(IAttachmentItemParams itemParams)
		{
			return AddAttachmentItem(itemParams.Name, itemParams.ItemData);
		}
		/// <summary>
		///An Attachment to this e-file.
		/// </summary>
		public AttachmentItem AddAttachmentItem(string fileName, IInAdaptor itemData)
		{
			AttachmentItem item = new AttachmentItem(fileName, itemData);
			packageItems.Add(item);
			return item;
		}

		internal void AddAttachmentItem(TransmissionManifestReturnBundleEFileAttachment manifest, 
			IArchiveExtractorWrapper archive)
		{
			AttachmentItem item = new AttachmentItem(manifest, archive);
			packageItems.Add(item);
		}


		/// <summary>
		/// Adds an Instant RAL application.
		/// </summary>
		public InstantRalAppItem AddInstantRalAppItem(IPackageItemParams iralParams)
		{
			return AddInstantRalAppItem(iralParams.ItemData);
		}

		/// <summary>
		/// Adds an Instant RAL application.
		/// </summary>
		public InstantRalAppItem AddInstantRalAppItem(IInAdaptor data)
		{
			InstantRalAppItem irts = new InstantRalAppItem(data);
			packageItems.Add(irts);
			return irts;
		}

		internal void AddInstantRalAppItem(TransmissionManifestReturnBundleEFileIRALApp manifest, 
			IArchiveExtractorWrapper archive)
		{
			InstantRalAppItem irai = new InstantRalAppItem(archive.GetByteArrayIn(manifest.ArchiveFilename));
			packageItems.Add(irai);
		}

		/// <summary>
		/// Adds an item to the Efile submission for transmission of the application to encrypted key information
		/// </summary>
		public BankAppItem AddBankAppItem(IBankAppItemParams bankParams)
		{
			return AddBankAppItem(bankParams.ClientBankAppId, Bank.ParseAldenoType(bankParams.BankCharacter), bankParams.ItemData);
		}
		/// <summary>
		/// Adds an item to the Efile submission for transmission of the application to encrypted key information
		/// </summary>
		public BankAppItem AddBankAppItem(string clientBankAppId, Bank bankName, IInAdaptor data)
		{
			BankAppItem item = new BankAppItem(clientBankAppId, bankName, data);
			packageItems.Add(item);
			return item;
		}

		internal void AddBankAppItem(TransmissionManifestReturnBundleEFileBankApp manifest, 
			IArchiveExtractorWrapper archive)
		{
			BankAppItem item = new BankAppItem(manifest, archive);
			packageItems.Add(item);
		}
		#endregion

		#region Manifest-related Methods

		/// <summary>
		/// Unprotected, AuditShield and RefundAmount are always marked Specified, so 0 or false is
		/// written as a real value; InfoReturnCount is omitted when 0.
		/// </summary>
		internal override object ToReturnBundleItemManifest()
		{
			TransmissionManifestReturnBundleEFile bundleItem =
				new TransmissionManifestReturnBundleEFile();

			bundleItem.ClientEfileId = ClientEfileId;
			bundleItem.Jurisdiction =Jurisdiction.AldenoType;
			bundleItem.JurisdictionReturnId = JurisdictionReturnId;

			// Empty until SetFilename has run for this item.
			bundleItem.ArchiveFilename = this.ArchiveFilename;

			bundleItem.ServiceCenter = ServiceCenter.Name;
			bundleItem.EFIN = Efin;
			bundleItem.InfoReturnCount = InfoReturnCount;
			bundleItem.InfoReturnCountSpecified = InfoReturnCount != 0;
			bundleItem.MainForm = MainForm;

			bundleItem.Period = Period.AldenoId;
			bundleItem.ReturnType = ReturnType.ParseId(AldenoReturnType.ReturnType).AldenoName;
			bundleItem.ReturnSubType = ReturnSubType.ParseId(AldenoReturnType.ReturnSubType).AldenoName;
			bundleItem.Unprotected = Unprotected;
			bundleItem.UnprotectedSpecified = true;
			bundleItem.AuditShield = AuditShield;
			bundleItem.AuditShieldSpecified = true;
			// Float to decimal, so the written amount carries the float's rounding.
			bundleItem.RefundAmount = (decimal)RefundAmount;
			bundleItem.RefundAmountSpecified = true;
			bundleItem.SubmissionId = SubmissionId;
			bundleItem.IsMef = isMef;
			bundleItem.RTN = rtn;
			bundleItem.DepositAccountNumber = depositAccountNumber;
			bundleItem.DebitCard = debitCard;
			if (PiggybackState != null)
			{
				bundleItem.PiggybackState = PiggybackState.ToPiggybackManifest();
			}
			else
			{
				bundleItem.PiggybackState = null;
			}
			if (Person != null)
			{
				bundleItem.Persons = Person.ToPersonManifest();
			}
			else
			{
				bundleItem.Persons = null;
			}
			bundleItem.Attachment = GetAttachmentManifests();
			bundleItem.VersionData = GetVersionManifests();
			if (DemographicInfo != null)
			{
				bundleItem.DemographicInfo = DemographicInfo.ToDemographicInformationManifest();
			}
			else
			{
				bundleItem.DemographicInfo = null;
			}
			// Only the first Instant RAL and bank app items reach the manifest.
			bundleItem.IRALApp = packageItems.
				GetFirstBundleItemManifest<TransmissionManifestReturnBundleEFileIRALApp, InstantRalAppItem>();
			bundleItem.BankApp = packageItems.
				GetFirstBundleItemManifest<TransmissionManifestReturnBundleEFileBankApp, BankAppItem>();

			return bundleItem;
		}

		/// <summary>
		/// Children are numbered before the e-file itself; for a start count of 5 and two
		/// attachments the children get the first numbers and the e-file the next, with the exact
		/// names set by PackageItem.
		/// </summary>
		internal override string SetFilename(ref int count)
		{
			foreach (PackageItem item in packageItems)
			{
				item.SetFilename(ref count);
			}
			return base.SetFilename(ref count);
		}

		private TransmissionManifestReturnBundleEFileAttachment[] GetAttachmentManifests()
		{
			System.Collections.ArrayList attachList = new System.Collections.ArrayList();
			foreach (PackageItem item in packageItems)
			{
				if (item is AttachmentItem)
				{
					attachList.Add(item.ToReturnBundleItemManifest());
				}
			}
			return (TransmissionManifestReturnBundleEFileAttachment[]) attachList.
				ToArray(typeof (TransmissionManifestReturnBundleEFileAttachment));
		}
		public TransmissionManifestReturnBundleEFileVersion[] GetVersionManifests()
		{
			System.Collections.ArrayList versionList = new System.Collections.ArrayList();
			foreach (VersionItem item in versionItems)
			{
				versionList.Add(item.ToVersionDataManifest());
			}
			return 
					(TransmissionManifestReturnBundleEFileVersion[])versionList.
					ToArray(typeof (TransmissionManifestReturnBundleEFileVersion));
		}

		/// <summary>
		/// Each child is written under the name from SetFilename, so names must be assigned before
		/// building the archive.
		/// </summary>
		internal override void AddFileToArchive(IArchiveBuilderWrapper archive)
		{
			base.AddFileToArchive(archive);
			foreach (PackageItem item in packageItems)
			{
				archive.Add(item.ArchiveFilename, item.ItemData);
			}
		}
		#endregion
	}
}
