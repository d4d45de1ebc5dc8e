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
  public class EFileResponseAckBankEnrollment
  {
    /// <remarks/>
    [XmlElementAttribute("BankEnrollmentAck", Form = XmlSchemaForm.Unqualified)]
    public EFileResponseAckBankEnrollmentBankEnrollmentAck[] BankEnrollmentAck;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string EnrollGUID;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string Status;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime StatusDate;
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
  public class EFileResponseAckBankEnrollmentBankEnrollmentAck
  {

    /// <remarks/>
    [XmlElementAttribute("BankEnrollmentError", Form = XmlSchemaForm.Unqualified)]
    public EFileResponseAckBankEnrollmentBankEnrollmentAckBankEnrollmentError[] BankEnrollmentError;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string AckGUID;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string Status;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime StatusDate;
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
  public class EFileResponseAckBankEnrollmentBankEnrollmentAckBankEnrollmentError
  {
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string CustomDesc;
  }
}
