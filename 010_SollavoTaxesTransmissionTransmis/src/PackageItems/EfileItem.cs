/*
 * Models one e-file entry of a transmission package: return metadata, version records, an optional
 * piggyback state and demographic record, and one mixed list of attachment, bank app and leads
 * items. It is built either from caller values, through the internal constructor and the Add
 * methods, or from a received manifest entry plus its extracted archive. Going out, SetFilename
 * and AddFileToArchive handle the base item and then walk the child list, and
 * ToReturnBundleItemManifest rebuilds a manifest entry. Enum-like values are translated between
 * this model's types and the manifest's ALDENO codes in both directions.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.ObjectModel;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;
using Sollavo.Taxes.DataModel;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
    [Guid("32b5827e-95b7-49da-9be1-b8d4bda45ea4")]
    public class EfileItem : PackageItem
    {
        /// <summary>
        /// Kept apart from _packageItems; VersionItems wraps this live list, and
        /// GetVersionManifests serializes it in insertion order.
        /// </summary>
        private VersionItemList _versionItems = new VersionItemList();
        /// <summary>
        /// Holds attachments, bank apps and leads data together; the typed getters and manifest
        /// builders filter this one list by runtime type.
        /// </summary>
        private PackageItemList _packageItems = new PackageItemList();

        private string _clientEfileId = null;
        /// <summary>
        /// These four values (_jurisdiction, _serviceCenter, _returnType, _period) have getters but
        /// no setters, so only the two constructors can assign them.
        /// </summary>
        private Jurisdiction _jurisdiction;
        private string _jurisdictionReturnId = null;
        private ServiceCenter _serviceCenter;
        private AldenoReturnType _returnType;
        private string _efin = null;
        private Period _period;
        /// <summary>
        /// Zero doubles as "not given": ToReturnBundleItemManifest marks the count unspecified when
        /// it is 0, and a manifest without the count reads back as 0.
        /// </summary>
        private uint _infoReturnCount = 0;
        private string _mainForm = null;
        private bool _unprotected;
        private bool _auditShield;
        /// <summary>
        /// Stored as float but exchanged with the manifest as decimal. A float keeps about 7
        /// significant digits, so 123456.78 is held as 123456.78125, and the cast to decimal rounds
        /// that to 123456.8.
        /// </summary>
        private float _refundAmount = 0.0f;
        private bool _isMef;
        private bool _isAmended;
        private string _rtn = null;
        private string _depositAccountNumber = null;
        private bool _debitCard;
        private bool _isAbc;
        private string _ipAddress = null;
        private DateTime _ipTime;
        private string _macAddress = null;
        private string _ptin = null;
        private float _auditShieldAddOnFee = 0.0f;
        /// <summary>
        /// Only the manifest constructor and the setter assign it; otherwise it stays
        /// default(DateTime), which is still written to the manifest because that field has no
        /// Specified flag.
        /// </summary>
        private DateTime _electronicPostmark;
        private bool _isLinked;
        private PiggybackState _piggybackState = null;
        private DemographicInformation _demographicInfo = null;
        
        protected override string FilenamePrefix
        {
            get { return "Efile"; }
        }
        
        public string ClientEfileId
        {
            get { return _clientEfileId; }
            set { _clientEfileId = value; }
        }

        public Jurisdiction Jurisdiction
        {
            get { return _jurisdiction; }
        }

        public string JurisdictionReturnId
        {
            get { return _jurisdictionReturnId; }
            set { _jurisdictionReturnId = value; }
        }

        public ServiceCenter ServiceCenter
        {
            get { return _serviceCenter; }
        }

        public AldenoReturnType AldenoReturnType
        {
            get { return _returnType; }
        }

        public string Efin
        {
            get { return _efin; }
            set { _efin = value; }
        }

        public string MainForm
        {
            get { return _mainForm; }
            set { _mainForm = value; }
        }

        public Period Period
        {
            get { return _period; }
        }

        public uint InfoReturnCount
        {
            get { return _infoReturnCount; }
            set { _infoReturnCount = value; }
        }

        public bool Unprotected
        {
            get { return _unprotected; }
            set { _unprotected = value; }
        }

        public bool AuditShield
        {
            get { return _auditShield; }
            set { _auditShield = value; }
        }

        public float RefundAmount
        {
            get { return _refundAmount; }
            set { _refundAmount = value; }
        }

        public bool IsMef
        {
            get { return _isMef; }
            set { _isMef = value; }
        }

        public bool IsAmended
        {
            get { return _isAmended; }
            set { _isAmended = value; }
        }

        public string Rtn
        {
            get { return _rtn; }
            set { _rtn = value; }
        }

        public string DepositAccountNumber
        {
            get { return _depositAccountNumber; }
            set { _depositAccountNumber = value; }
        }

        public bool DebitCard
        {
            get { return _debitCard; }
            set { _debitCard = value; }
        }

        public bool IsABC
        {
            get { return _isAbc; }
            set { _isAbc = value; }
        }

        public string IPAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public DateTime IPTime
        {
            get { return _ipTime; }
            set { _ipTime = value; }
        }

        public string MACAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }

        public string PTIN
        {
            get { return _ptin; }
            set { _ptin = value; }
        }

        public float AuditShieldAddOnFee
        {
            get { return _auditShieldAddOnFee; }
            set { _auditShieldAddOnFee = value; }
        }

        public DateTime ElectronicPostmark
        {
            get { return _electronicPostmark; }
            set { _electronicPostmark = value; }
        }

        public bool IsLinked
        {
            get { return _isLinked; }
            set { _isLinked = value; }
        }

        /// <summary>
        /// Both constructors set it; the manifest constructor sets it as its last step.
        /// </summary>
        public string SubmissionId
        {
            get;
            set;
        }

        
        public PiggybackState PiggybackState
        {
            get { return _piggybackState; }
        }

        public DemographicInformation DemographicInfo
        {
            get { return _demographicInfo; }
        }

        /// <summary>
        /// Searches _packageItems on every read, so the value is the first BankAppItem added;
        /// adding more bank apps leaves it returning that earlier one.
        /// </summary>
        public BankAppItem BankAppItem
        {
            get { return GetFirstPackageItem<BankAppItem>(); }
        }

        public InstantRalAppItem InstantRalAppItem
        {
            get { return GetFirstPackageItem<InstantRalAppItem>(); }
        }

        /// <summary>
        /// Tests runtime type with "is", so a subclass of T also matches; when no item matches, the
        /// "as T" cast yields null.
        /// </summary>
        public T GetFirstPackageItem<T>() where T : PackageItem
        {
            return _packageItems.Find((PackageItem item) => { return item is T; } ) as T;
        }

        /// <summary>
        /// The wrapper is created over the live list, so version items added later show through an
        /// instance already handed out.
        /// </summary>
        public ReadOnlyCollection<VersionItem> VersionItems
        {
            get
            {
                return new ReadOnlyCollection<VersionItem>(_versionItems);
            }
        }

        /// <summary>
        /// FindAll builds a new list first, so this is a snapshot; attachments added afterwards do
        /// not appear in an instance already returned.
        /// </summary>
        public ReadOnlyCollection<PackageItem> Attachments
        {
            get
            {
                return new ReadOnlyCollection<PackageItem>(_packageItems.FindAll(item => item is AttachmentItem));
            }
        }

        #region internal constructors

        /// <summary>
        /// Only the identity values and submission/IP details are taken here; the remaining flags,
        /// strings and amounts keep their defaults (false, null, 0) until set through properties.
        /// </summary>
        internal EfileItem(
              Jurisdiction jurisdiction
            , ServiceCenter serviceCenter
            , AldenoReturnType returnType
            , Period period
            , IInAdaptor itemData
            , string submissionId
            , string ipAddress
            ,DateTime ipTime
            ,string macAddress
            ,string ptin
            )
            : base(itemData)
        {
            _jurisdiction = jurisdiction;
            _serviceCenter = serviceCenter;
            _returnType = returnType;
            _period = period;

            this.SubmissionId = submissionId;
            this.IPAddress = ipAddress;
            this.IPTime = ipTime;
            this.MACAddress = macAddress;
            this.PTIN = ptin;

        }

        /// <summary>
        /// Calls no base constructor with data; instead itemData is read from the archive below.
        /// Attachment, bank app and leads entries are not read here; they go through the internal
        /// manifest overloads of AddAttachmentItem, AddBankAppItem and AddLeadsSupplyDataItem.
        /// </summary>
        internal EfileItem(WebServiceComms.TransmissionManifestReturnBundleEFile manifest, IArchiveExtractorWrapper archive)
        {
            this._clientEfileId = manifest.ClientEfileId;
            // Two-step translation: the manifest's ALDENO code selects a JurisdictionType, whose
            // Name is parsed as a Jurisdiction. ToReturnBundleItemManifest goes back through
            // Description instead, so a round trip needs both to resolve to the same
            // JurisdictionType.
            this._jurisdiction = GeneratedNameDescAldenoType<int, Jurisdiction>.ParseAldenoType(JurisdictionType.ParseAldenoType(manifest.Jurisdiction).Name);
            this._jurisdictionReturnId = manifest.JurisdictionReturnId;
            // The service center is matched by name, while the jurisdiction is matched by its ALDENO
            // type.
            this._serviceCenter = GeneratedNameDesc<int, ServiceCenter>.ParseName(manifest.ServiceCenter.ToString());
            // Must precede the next line, which uses this name to pull the item's bytes out of the
            // extracted archive.
            this.archiveFilename = manifest.ArchiveFilename;
            this.itemData = archive.GetFileBytes(this.archiveFilename);
            this._efin = manifest.EFIN;
            this._infoReturnCount = manifest.InfoReturnCount;
            this._mainForm = manifest.MainForm;
            this._period = Period.ParseAldenoId(manifest.Period);
            // The manifest carries type and subtype as separate codes; each is mapped to its
            // type's Id and the pair is combined into one AldenoReturnType.
            this._returnType = AldenoReturnType.ParseAldenoTypes(ReturnTypeType.ParseAldenoType(manifest.ReturnType).Id, ReturnSubTypeType.ParseAldenoType(manifest.ReturnSubType).Id);
            this._unprotected = manifest.Unprotected;
            this._auditShield = manifest.AuditShield;
            this._isMef = manifest.IsMef;
            this._isAmended = manifest.IsAmended;
            this._isAbc = manifest.IsABC;
            this._ipAddress = manifest.IPAddress;
            this._ipTime = manifest.IPTime;
            this._macAddress = manifest.MACAddress;
            this._ptin = manifest.PTIN;
            this._rtn = manifest.RTN;
            this._depositAccountNumber = manifest.DepositAccountNumber;
            this._debitCard = manifest.DebitCard;
            this._electronicPostmark = manifest.ElectronicPostmark;
            this._isLinked = manifest.IsLinked;

            // When the amount is not flagged as present, RefundAmount keeps its 0.0 default; the
            // outgoing manifest always flags it, so that 0 is then sent as a real value.
            if (manifest.RefundAmountSpecified)
            {
                RefundAmount = (float)manifest.RefundAmount;
            }

            if (manifest.AuditShieldAddOnFeeSpecified)
            {
                this._auditShieldAddOnFee = (float)manifest.AuditShieldAddOnFee;
            }

            // Each optional section is added only when present, leaving the matching field null or
            // the list empty otherwise.
            if (manifest.PiggybackState != null)
            {
                AddPiggybackState( manifest.PiggybackState );
            }

            // Empty and absent version arrays are treated alike, matching GetVersionManifests,
            // which emits a zero-length array for an empty list.
            if (manifest.VersionData != null && manifest.VersionData.Length > 0)
            {
                AddVersionItems(manifest.VersionData);
            }

            if (manifest.DemographicInfo != null)
            {
                AddDemographicInformation(manifest.DemographicInfo);
            }

            this.SubmissionId = manifest.SubmissionId;
        }

        /// <summary>
        /// Uses the same ALDENO-code-to-name translation as the constructor and replaces any
        /// piggyback state already held.
        /// </summary>
        internal void AddPiggybackState(WebServiceComms.TransmissionManifestReturnBundleEFilePiggybackState manifest)
        {
            AddPiggybackState(manifest.ClientEfileId, GeneratedNameDescAldenoType<int, Jurisdiction>.ParseAldenoType(JurisdictionType.ParseAldenoType(manifest.Jurisdiction).Name));
        }

        internal void AddVersionItems(WebServiceComms.TransmissionManifestReturnBundleEFileVersion[] manifestVersionItems)
        {
            foreach (WebServiceComms.TransmissionManifestReturnBundleEFileVersion manifest in manifestVersionItems)
            {
                // An Unprotected value the manifest does not flag as specified is read as false.
                bool unprotected = manifest.UnprotectedSpecified ? manifest.Unprotected : false;

                AddVersionItem(manifest.Name, manifest.FileName, VersionType.ParseAldenoType(manifest.Type),
                       manifest.Version, unprotected, PackageType.ParseAldenoType(manifest.PackageType), manifest.SchemaVersion);
            }
        }

        /// <summary>
        /// This manifest path parses enums with ParseAldenoType, while the public params overload
        /// parses them by name.
        /// </summary>
        internal void AddDemographicInformation(WebServiceComms.TransmissionManifestReturnBundleEFileDemographicInfo manifestDemographicInfo)
        {
            AddDemographicInformation(manifestDemographicInfo.TIN, manifestDemographicInfo.SpouseTIN, manifestDemographicInfo.TaxPayerName, manifestDemographicInfo.SpouseName,
            manifestDemographicInfo.LastTimeReturnEdited, manifestDemographicInfo.PrepFees, DisbursementType.ParseAldenoType(manifestDemographicInfo.DisbursementClass),
            manifestDemographicInfo.DCN, manifestDemographicInfo.DependentCount, ExtType.ParseAldenoType(manifestDemographicInfo.ExtensionType), manifestDemographicInfo.EICAmount,
            manifestDemographicInfo.FederalRefund, manifestDemographicInfo.StateRefund, manifestDemographicInfo.TaxPayerDOB, manifestDemographicInfo.CellPhone, manifestDemographicInfo.EmailAddress,
            TextLanguageType.ParseAldenoType(manifestDemographicInfo.TextLanguage), manifestDemographicInfo.TaxPayerIdType, manifestDemographicInfo.TaxPayerIdNumber, 
			manifestDemographicInfo.TaxPayerIdIssueDate, manifestDemographicInfo.TaxPayerIdExpirationDate, manifestDemographicInfo.TaxPayerIdIssuingAgency,
            manifestDemographicInfo.HomePhone, manifestDemographicInfo.WorkPhone, manifestDemographicInfo.EmailOptin, manifestDemographicInfo.SmsTextOptin);
        }

        #endregion internal constructors

        #region public methods
        public PiggybackState AddPiggybackState(IPiggybackStateParams stateParams)
        {
            // Unlike the manifest path, the caller's JurisdictionId is passed straight to
            // ParseAldenoType, with no JurisdictionType step.
            return AddPiggybackState(stateParams.ClientEfileId, GeneratedNameDescAldenoType<int, Jurisdiction>.ParseAldenoType(stateParams.JurisdictionId));
        }

        /// <summary>
        /// Holds at most one piggyback state: each call replaces the previous one, and the new
        /// instance is returned so the caller can keep it.
        /// </summary>
        public PiggybackState AddPiggybackState(string clientEfileId, Jurisdiction jurisdiction)
        {
            _piggybackState = null;
            _piggybackState = new PiggybackState(clientEfileId, jurisdiction);
            return _piggybackState;
        }

        public VersionItem AddVersionItem(IVersionItemParams itemParams)
        {
            // The caller's type values are resolved by Id with ParseId, while the manifest path
            // resolves ALDENO codes with ParseAldenoType.
            return AddVersionItem(itemParams.Name, itemParams.Filename, VersionType.ParseId(itemParams.VersionTypeId),
                itemParams.Version, itemParams.Uprotected, PackageType.ParseId(itemParams.PackageTypeId), itemParams.schemaVersion);
        }

        /// <summary>
        /// Appends without checking for duplicates, so adding the same name twice yields two
        /// version records and two manifest entries.
        /// </summary>
        public VersionItem AddVersionItem(string name, string filename, VersionType versionType, string version, 
            bool unprotected, PackageType packageType, string schemaVersion)
        {
            VersionItem versionItem = new VersionItem(name, filename, versionType, version, unprotected, packageType, schemaVersion);
            _versionItems.Add(versionItem);
            return versionItem;
        }

        public DemographicInformation AddDemographicInformation(IDemographicInfomration itemParams)
        {
            return AddDemographicInformation(
                itemParams.TIN,
                itemParams.SpouseTIN,
                itemParams.TaxPayerName,
                itemParams.SpouseName,
                itemParams.LastTimeReturnEdited,
                itemParams.PrepFees,
                DisbursementType.ParseName(itemParams.DisbursementClass),
                itemParams.DCN,
                itemParams.DependentCount,
                ExtType.ParseName(itemParams.ExtensionType),
                itemParams.EICAmount,
                itemParams.FederalRefund,
                itemParams.StateRefund,
                itemParams.TaxPayerDOB,
                itemParams.CellPhone,
                itemParams.EmailAddress,
                TextLanguageType.ParseName(itemParams.TextLanguage),
                itemParams.TaxPayerIdType,
                itemParams.TaxPayerIdNumber,
                itemParams.TaxPayerIdIssueDate,
                itemParams.TaxPayerIdExpirationDate,
                itemParams.TaxPayerIdIssuingAgency,
                itemParams.HomePhone,
                itemParams.WorkPhone,
                itemParams.EmailOptin,
                itemParams.SmsTextOptin
                );
                
        }
        /// <summary>
        /// Replaces any demographic record already held; the two opt-in values default to null when
        /// omitted.
        /// </summary>
        public DemographicInformation AddDemographicInformation(
                string tin,
                string spouseTin,
                string taxPayerName,
                string spouseName,
                System.DateTime lastTimeReturnEdited,
                float prepFees,
                DisbursementType disbursementClass,
                string dcn,
                int dependentCount,
                ExtType extensionType,
                int eicAmount,
                int federalRefund,
                int stateRefund,
                System.DateTime taxPayerDOB,string cellPhone, string emailAddress, 
                TextLanguageType textLanguage, string taxPayerIdType, string taxPayerIdNumber,
                string taxPayerIdIssueDate, string taxPayerIdExpirationDate, string taxPayerIdIssuingAgency, 
                string homePhone, string workPhone,
                string emailOptin = null, string smsTextOptin = null)
        {
            _demographicInfo = null;
            _demographicInfo = new DemographicInformation(tin, spouseTin, taxPayerName, spouseName,
                lastTimeReturnEdited, prepFees, disbursementClass, dcn, dependentCount,
                extensionType, eicAmount, federalRefund, stateRefund, taxPayerDOB,cellPhone, emailAddress,
                textLanguage, taxPayerIdType, taxPayerIdNumber, taxPayerIdIssueDate, taxPayerIdExpirationDate, 
                taxPayerIdIssuingAgency, homePhone, workPhone, emailOptin, smsTextOptin);

            return _demographicInfo;
        }
        /// <summary>
        /// Short form: the thirteen later fields get fixed values, with DateTime.Now as date of
        /// birth, empty cell phone and e-mail, TextLanguageType.Spanish, and null for every
        /// remaining string.
        /// </summary>
        public DemographicInformation AddDemographicInformation(
                string tin,
                string spouseTin,
                string taxPayerName,
                string spouseName,
                System.DateTime lastTimeReturnEdited,
                float prepFees,
                DisbursementType disbursementClass,
                string dcn,
                int dependentCount,
                ExtType extensionType,
                int eicAmount,
                int federalRefund,
                int stateRefund)
        {
            _demographicInfo = null;
            _demographicInfo = new DemographicInformation(tin, spouseTin, taxPayerName, spouseName,
                lastTimeReturnEdited, prepFees, disbursementClass, dcn, dependentCount,
                extensionType, eicAmount, federalRefund, stateRefund, DateTime.Now, string.Empty, string.Empty, TextLanguageType.Spanish, null, null, null, null, null, null, null, null, null);
            return _demographicInfo;
        }

        #endregion public methods

        #region internal methods

        public AttachmentItem AddAttachmentItem(IAttachmentItemParams itemParams)
        {
            return AddAttachmentItem(itemParams.Name, itemParams.ItemData);
        }

        /// <summary>
        /// Attachments share _packageItems with bank apps and leads data; the Attachments property
        /// and GetAttachmentManifests pick them out by type.
        /// </summary>
        public AttachmentItem AddAttachmentItem(string fileName, IInAdaptor itemData)
        {
            AttachmentItem attachmentItem = new AttachmentItem(fileName, itemData);
            _packageItems.Add(attachmentItem);
            return attachmentItem;
        }

        internal void AddAttachmentItem(WebServiceComms.TransmissionManifestReturnBundleEFileAttachment manifest, IArchiveExtractorWrapper archive)
        {
            AttachmentItem attachmentItem = new AttachmentItem(manifest, archive);
            _packageItems.Add(attachmentItem);
        }

        public BankAppItem AddBankAppItem(IBankAppItemParams bankParams)
        {
            // The bank is looked up from its character code through ParseAldenoType with a string
            // key, unlike the int-keyed lookups used for jurisdictions.
            return AddBankAppItem(bankParams.ClientBankAppId, GeneratedNameDescAldenoType<string, Bank>.ParseAldenoType(bankParams.BankCharacter), bankParams.ItemData);
        }

        /// <summary>
        /// No check for an existing bank app; later ones are still stored, but BankAppItem keeps
        /// returning the first.
        /// </summary>
        public BankAppItem AddBankAppItem(string clientBankAppId, Bank bankName, IInAdaptor data)
        {
            BankAppItem bankApp = new BankAppItem(clientBankAppId, bankName, data );
            _packageItems.Add(bankApp);
            return bankApp;
        }

        internal void AddBankAppItem(WebServiceComms.TransmissionManifestReturnBundleEFileBankApp manifest, IArchiveExtractorWrapper archive)
        {
            BankAppItem bankApp = new BankAppItem(manifest, archive);
            _packageItems.Add(bankApp);
        }

        public LeadsSupplyDataItem AddLeadsSupplyDataItem(ILeadsSupplyDataItemParams itemParams)
        {
            return AddLeadsSupplyDataItem(itemParams.Name, itemParams.ItemData);
        }

        /// <summary>
        /// Appended to the shared _packageItems, so it also takes part in SetFilename and
        /// AddFileToArchive like the other children.
        /// </summary>
        public LeadsSupplyDataItem AddLeadsSupplyDataItem(string name, IInAdaptor itemData)
        {
            LeadsSupplyDataItem leadsItem = new LeadsSupplyDataItem(name, itemData);
            _packageItems.Add(leadsItem);
            return leadsItem;
        }

        internal void AddLeadsSupplyDataItem(WebServiceComms.TransmissionManifestReturnBundleEFileLeadsSupplyData manifest, IArchiveExtractorWrapper archive)
        {
            _packageItems.Add(new LeadsSupplyDataItem(manifest, archive));
        }

        /// <summary>
        /// Every attachment is written, while piggyback and demographic sections become null when
        /// absent. Unprotected, AuditShield, RefundAmount, DebitCard and AuditShieldAddOnFee are
        /// always flagged specified, so defaults go out as real values; InfoReturnCount is flagged
        /// only when non-zero. The two float amounts are widened to decimal here.
        /// </summary>
        internal override object ToReturnBundleItemManifest()
        {
            return new WebServiceComms.TransmissionManifestReturnBundleEFile
            {
                ClientEfileId = this.ClientEfileId,
                Jurisdiction = JurisdictionType.ParseDescription(this.Jurisdiction.Description).AldenoType,
                JurisdictionReturnId = this.JurisdictionReturnId,
                ArchiveFilename = this.ArchiveFilename,
                ServiceCenter = ServiceCenterType.ParseId(this.ServiceCenter.Id).AldenoType,
                ServiceCenterSpecified = ServiceCenter != null,
                EFIN = this.Efin,
                InfoReturnCount = _infoReturnCount,
                InfoReturnCountSpecified = _infoReturnCount != 0,
                MainForm = this.MainForm,
                Period = this.Period.AldenoId,
                ReturnSubType = ReturnSubTypeType.ParseId(this.AldenoReturnType.ReturnSubType).AldenoType,
                ReturnType = ReturnTypeType.ParseId(this.AldenoReturnType.ReturnType).AldenoType,
                Unprotected = this.Unprotected,
                UnprotectedSpecified = true,
                AuditShield = this.AuditShield,
                AuditShieldSpecified = true,
                RefundAmount = (decimal)this.RefundAmount,
                RefundAmountSpecified = true,
                SubmissionId = this.SubmissionId,
                IsMef = _isMef,
                IsAmended = _isAmended,
                RTN = _rtn,
                DepositAccountNumber = _depositAccountNumber,
                DebitCard = _debitCard,
                DebitCardSpecified = true,
                IsABC = _isAbc,
                IPAddress = _ipAddress,
                IPTime = this._ipTime,
                MACAddress = this._macAddress,
                PTIN = this._ptin,
                AuditShieldAddOnFee = (decimal)this.AuditShieldAddOnFee,
                AuditShieldAddOnFeeSpecified = true,
                ElectronicPostmark = this.ElectronicPostmark,
                IsLinked = this.IsLinked,
                PiggybackState = PiggybackState == null ? null : PiggybackState.ToPiggybackManifest(),
                Attachment = GetAttachmentManifests(),
                VersionData = GetVersionManifests(),
                DemographicInfo = DemographicInfo == null ? null : DemographicInfo.ToDemographicInformationManifest(),
                BankApp = _packageItems.GetFirstBundleItemManifest<WebServiceComms.TransmissionManifestReturnBundleEFileBankApp, BankAppItem>(),
                LeadsSupplyData = _packageItems.GetFirstBundleItemManifest<WebServiceComms.TransmissionManifestReturnBundleEFileLeadsSupplyData, LeadsSupplyDataItem>()
            };
        }

        /// <summary>
        /// Each child gets the shared counter by reference in list order, and base.SetFilename then
        /// receives the value they leave behind; the base call's result is what this method
        /// returns.
        /// </summary>
        internal override string SetFilename(ref int count)
        {
            foreach (PackageItem packageItem in _packageItems)
            {
                packageItem.SetFilename(ref count);
            }
            return base.SetFilename(ref count);
        }

        /// <summary>
        /// Filters the shared list by runtime type; when there are no attachments this yields a
        /// zero-length array, not null.
        /// </summary>
        private WebServiceComms.TransmissionManifestReturnBundleEFileAttachment[] GetAttachmentManifests()
        {
            ArrayList attachments = new ArrayList();

            foreach (PackageItem item in _packageItems)
            {
                if (item is AttachmentItem)
                {
                    attachments.Add(item.ToReturnBundleItemManifest());
                }
            }

            // ArrayList.ToArray(Type) casts every element, so each attachment's
            // ToReturnBundleItemManifest must return this attachment manifest type or the call
            // throws InvalidCastException.
            return (WebServiceComms.TransmissionManifestReturnBundleEFileAttachment[])attachments.ToArray(typeof(WebServiceComms.TransmissionManifestReturnBundleEFileAttachment));
        }

        /// <summary>
        /// Builds one manifest per version item in insertion order; an empty list gives a
        /// zero-length array.
        /// </summary>
        public WebServiceComms.TransmissionManifestReturnBundleEFileVersion[] GetVersionManifests()
        {
            ArrayList versionData = new ArrayList();
            foreach (VersionItem item in _versionItems)
            {
                versionData.Add(item.ToVersionDataManifest());
            }

            return (WebServiceComms.TransmissionManifestReturnBundleEFileVersion[])versionData.ToArray(typeof(WebServiceComms.TransmissionManifestReturnBundleEFileVersion));
        }

        /// <summary>
        /// The base call runs first, then each child is written under its own ArchiveFilename as it
        /// stands at call time.
        /// </summary>
        internal override void AddFileToArchive(IArchiveBuilderWrapper archive)
        {
            base.AddFileToArchive(archive);
            foreach (PackageItem item in _packageItems)
            {
                archive.Add(item.ArchiveFilename, item.ItemData);
            }
        }

        #endregion internal methods
    }
}
