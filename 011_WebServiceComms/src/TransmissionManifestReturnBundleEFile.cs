using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace WebServiceComms
{
  /// <remarks/>
  [XmlType(AnonymousType=true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class TransmissionManifestReturnBundleEFile
  {
    
    /// <remarks/>
    [XmlArrayItemAttribute("Version", IsNullable=false)]
    public TransmissionManifestReturnBundleEFileVersion[] VersionData;
    
    /// <remarks/>
    [XmlElementAttribute("Attachment")]
    public TransmissionManifestReturnBundleEFileAttachment[] Attachment;

    /// <remarks/>
    public TransmissionManifestReturnBundleEFileBankApp BankApp;

    /// <remarks/>
    public TransmissionManifestReturnBundleEFilePiggybackState PiggybackState;
    
    /// <remarks/>
    public TransmissionManifestReturnBundleEFileDemographicInfo DemographicInfo;

    /// <remarks/>
    public TransmissionManifestReturnBundleEFileLeadsSupplyData LeadsSupplyData;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string ClientEfileId;

    /// <remarks/>
    [XmlIgnore()]
    public Guid EFileGUIDasGUID
    {
      get { return new Guid(ClientEfileId); }
    }

    /// <remarks/>
    [XmlIgnore()]
    public string EFileGUIDasUTSGUID
    {
      get { return new Guid(ClientEfileId).ToString("N"); }
    }

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string JurisdictionReturnId;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public JurisdictionClassType Jurisdiction;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public ReturnTypeClassType ReturnType;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public ReturnSubTypeClassType ReturnSubType;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string ArchiveFilename;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public ServiceCenterClassType ServiceCenter;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool ServiceCenterSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public byte Period;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public RefundTypeClassType RefundType;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool RefundTypeSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal RefundAmount;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool RefundAmountSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string MainForm;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string EFIN;

    [XmlAttribute()]
    public ProcessingSiteCodeClassType ProcessingSiteCode;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool ProcessingSiteCodeSpecified;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string SubmissionId;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public uint InfoReturnCount;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool InfoReturnCountSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public bool Unprotected;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool UnprotectedSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public bool AuditShield;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool AuditShieldSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal AuditShieldAddOnFee;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool AuditShieldAddOnFeeSpecified;

    /// <remarks/>
    [DefaultValueAttribute(false)]
    [XmlAttributeAttribute()]
    public bool IsMef = false;

    /// <remarks/>
    [DefaultValueAttribute(false)]
    [XmlAttributeAttribute()]
    public bool IsAmended = false;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string RTN;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string DepositAccountNumber;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public bool DebitCard;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool DebitCardSpecified;
    
    /// <remarks/>
    [DefaultValueAttribute(false)]
    [XmlAttributeAttribute()]
    public bool IsABC = false;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string IPAddress;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public DateTime IPTime;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string MACAddress;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string PTIN;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public DateTime ElectronicPostmark;

    /// <remarks/>
    [DefaultValueAttribute(false)]
    [XmlAttributeAttribute()]
    public bool IsLinked = false;
  }
}
