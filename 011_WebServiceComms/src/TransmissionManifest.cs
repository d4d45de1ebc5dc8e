using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace WebServiceComms
{
  // The transmission manifest (manifest.xml of a transmission package), beside its EFile entry in
  // TransmissionManifestReturnBundleEFile.cs.
  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [XmlRoot(Namespace="", IsNullable=false)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifest
  {
    [XmlElementAttribute("ReturnBundle")] public TransmissionManifestReturnBundle[] ReturnBundle;
    [XmlElementAttribute("BankAppFix")] public TransmissionManifestBankAppFix[] BankAppFix;
    [XmlElementAttribute("BankAppUpdate")] public TransmissionManifestBankAppUpdate[] BankAppUpdate;
    public TransmissionManifestCheckPrintRecord CheckPrintRecord;
    [XmlElementAttribute("FeePaymentRecord")] public TransmissionManifestFeePaymentRecord[] FeePaymentRecord;
    public TransmissionManifestSystemSnapshot SystemSnapshot;
    [XmlElementAttribute("Mail")] public TransmissionManifestMail[] Mail;
    [XmlElementAttribute("MiscellaneousFile")] public TransmissionManifestMiscellaneousFile[] MiscellaneousFile;
    [XmlAttributeAttribute()] public string Product;
    [XmlAttributeAttribute()] public string ProductVersion;
    [XmlAttributeAttribute()] public string XmitClientId;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestReturnBundle
  {
    public TransmissionManifestReturnBundleDBUpdate DBUpdate;
    [XmlElementAttribute("EFile")] public TransmissionManifestReturnBundleEFile[] EFile;
    public TransmissionManifestReturnBundleReturnExport ReturnExport;
    public TransmissionManifestReturnBundleJFile JFile;
    public TransmissionManifestReturnBundleDisclosureFlags DisclosureFlags;
    [XmlAttributeAttribute()] public string ClientReturnId;
    [XmlAttributeAttribute()] public string ClientReturnName;
    [XmlAttributeAttribute()] public string TIN;
    [XmlAttributeAttribute()] public string TaxYear;
    [XmlAttributeAttribute()] public string FilingStatus;
    [XmlAttributeAttribute()] public ProcessingDirectiveType ProcessingDirective;
    [XmlIgnoreAttribute()] public bool ProcessingDirectiveSpecified;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestReturnBundleDBUpdate
  {
    [XmlAttributeAttribute()] public string ArchiveFilename;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestReturnBundleJFile
  {
    [XmlAttributeAttribute()] public string ArchiveFilename;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestReturnBundleReturnExport
  {
    [XmlAttributeAttribute()] public string Filename;
    [XmlAttributeAttribute()] public string ArchiveFilename;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestReturnBundleDisclosureFlags
  {
    [XmlAttributeAttribute()] public bool Bank;
    [XmlAttributeAttribute()] public bool AuditShield;
    [XmlAttributeAttribute()] public bool FeeCollect;
    [XmlAttributeAttribute()] public bool RegionalOffice;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestReturnBundleEFileVersion
  {
    [XmlAttributeAttribute()] public string Name;
    [XmlAttributeAttribute()] public string FileName;
    [XmlAttributeAttribute()] public VersionDataType Type;
    [XmlAttributeAttribute()] public string Version;
    [XmlAttributeAttribute()] public bool Unprotected;
    [XmlIgnoreAttribute()] public bool UnprotectedSpecified;
    [XmlAttributeAttribute()] public PackageDataType PackageType;
    [XmlIgnoreAttribute()] public bool PackageTypeSpecified;
    [XmlAttributeAttribute()] public string SchemaVersion;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestReturnBundleEFileAttachment
  {
    [XmlAttributeAttribute()] public string Filename;
    [XmlAttributeAttribute()] public string ArchiveFilename;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestReturnBundleEFileLeadsSupplyData
  {
    [XmlAttributeAttribute()] public string Filename;
    [XmlAttributeAttribute()] public string ArchiveFilename;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestReturnBundleEFileBankApp
  {
    [XmlAttributeAttribute()] public string ClientBankAppId;
    [XmlAttributeAttribute()] public string BankName;
    [XmlAttributeAttribute()] public string ArchiveFilename;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestReturnBundleEFilePiggybackState
  {
    [XmlAttributeAttribute()] public string ClientEfileId;
    [XmlAttributeAttribute()] public JurisdictionClassType Jurisdiction;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestReturnBundleEFileDemographicInfo
  {
    [XmlAttributeAttribute()] public string TIN;
    [XmlAttributeAttribute()] public string SpouseTIN;
    [XmlAttributeAttribute()] public string TaxPayerName;
    [XmlAttributeAttribute()] public string SpouseName;
    [XmlAttributeAttribute()] public DateTime LastTimeReturnEdited;
    [XmlAttributeAttribute()] public float PrepFees;
    [XmlIgnoreAttribute()] public bool PrepFeesSpecified;
    [XmlAttributeAttribute()] public DisbursementClassType DisbursementClass;
    [XmlIgnoreAttribute()] public bool DisbursementClassSpecified;
    [XmlAttributeAttribute()] public string DCN;
    [XmlAttributeAttribute()] public int DependentCount;
    [XmlIgnoreAttribute()] public bool DependentCountSpecified;
    [XmlAttributeAttribute()] public ExtensionType ExtensionType;
    [XmlIgnoreAttribute()] public bool ExtensionTypeSpecified;
    [XmlAttributeAttribute()] public int EICAmount;
    [XmlIgnoreAttribute()] public bool EICAmountSpecified;
    [XmlAttributeAttribute()] public int FederalRefund;
    [XmlIgnoreAttribute()] public bool FederalRefundSpecified;
    [XmlAttributeAttribute()] public int StateRefund;
    [XmlIgnoreAttribute()] public bool StateRefundSpecified;
    [XmlAttributeAttribute()] public DateTime TaxPayerDOB;
    [XmlIgnoreAttribute()] public bool TaxPayerDOBSpecified;
    [XmlAttributeAttribute()] public string CellPhone;
    [XmlAttributeAttribute()] public string EmailAddress;
    [XmlAttributeAttribute()] public TextLanguageClassType TextLanguage;
    [XmlIgnoreAttribute()] public bool TextLanguageSpecified;
    [XmlAttributeAttribute()] public string TaxPayerIdType;
    [XmlAttributeAttribute()] public string TaxPayerIdNumber;
    [XmlAttributeAttribute()] public string TaxPayerIdIssueDate;
    [XmlAttributeAttribute()] public string TaxPayerIdExpirationDate;
    [XmlAttributeAttribute()] public string TaxPayerIdIssuingAgency;
    [XmlAttributeAttribute()] public string HomePhone;
    [XmlAttributeAttribute()] public string WorkPhone;
    [XmlAttributeAttribute()] public string EmailOptin;
    [XmlAttributeAttribute()] public string SmsTextOptin;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestBankAppFix
  {
    [XmlAttributeAttribute()] public string ClientBankAppId;
    [XmlAttributeAttribute()] public string BankName;
    [XmlAttributeAttribute()] public string ArchiveFilename;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestBankAppUpdate
  {
    [XmlAttributeAttribute()] public string ClientBankAppId;
    [XmlAttributeAttribute()] public string BankName;
    [XmlAttributeAttribute()] public string ArchiveFilename;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestCheckPrintRecord
  {
    [XmlAttributeAttribute()] public string BankName;
    [XmlAttributeAttribute()] public string ArchiveFilename;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestFeePaymentRecord
  {
    [XmlAttributeAttribute()] public string ArchiveFilename;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestSystemSnapshot
  {
    [XmlAttributeAttribute()] public string ArchiveFilename;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestMail
  {
    [XmlElementAttribute("ToEFIN")] public string[] ToEFIN;
    [XmlAttributeAttribute()] public string ArchiveFilename;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestMiscellaneousFile
  {
    [XmlArrayItemAttribute("Version", IsNullable=false)] public TransmissionManifestMiscellaneousFileVersion[] VersionData;
    [XmlAttributeAttribute()] public string ArchiveFilename;
  }

  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestMiscellaneousFileVersion
  {
    [XmlAttributeAttribute()] public string Name;
    [XmlAttributeAttribute()] public string FileName;
    [XmlAttributeAttribute()] public VersionDataType Type;
    [XmlAttributeAttribute()] public string Version;
    [XmlAttributeAttribute()] public bool Unprotected;
    [XmlIgnoreAttribute()] public bool UnprotectedSpecified;
    [XmlAttributeAttribute()] public PackageDataType PackageType;
    [XmlIgnoreAttribute()] public bool PackageTypeSpecified;
    [XmlAttributeAttribute()] public string SchemaVersion;
  }
}
