using System;
using System.CodeDom.Compiler;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace WebServiceComms
{
  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
  public class EFileResponseAckEFile
  {
    /// <remarks/>
    [XmlElementAttribute("EFileAck", Form=XmlSchemaForm.Unqualified)]
    public EFileResponseAckEFileEFileAck[] EFileAck;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string EFileGUID;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string Status;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime StatusDate;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string DebtCode;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string EICIndicator;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string ProcessingSite;
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
  public class EFileResponseAckEFileEFileAck
  {
    /// <remarks/>
    [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
    public string EFileAckData;
    
    /// <remarks/>
    [XmlElementAttribute("Error", Form=XmlSchemaForm.Unqualified)]
    public EFileResponseAckEFileEFileAckError[] Error;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string AckGUID;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string Status;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime AckDate;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string PINIndicator;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string PINDescription;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string DebtCode;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string StateAbbr;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal RefundAmount;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool RefundAmountSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string SSNEIN;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string AcceptanceCode;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string ReturnID;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string NumberofErrors;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string PaymentAckLiteral;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string DOBValidityCode;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string SOCode;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string StatePacket;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string EICIndicator;
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
  public class EFileResponseAckEFileEFileAckError
  {
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string fkErrorCode;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string Form;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public int Occurrence;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool OccurrenceSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string SequenceNumber;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public int Severity;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool SeveritySpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public int Version;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool VersionSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string Range;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public int RowOffset;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool RowOffsetSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public int ColumnOffset;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool ColumnOffsetSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string CustomDesc;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string XPath;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string Title;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string Desc;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string FieldName;
  }
}
