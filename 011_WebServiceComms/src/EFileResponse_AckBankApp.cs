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
  public class EFileResponseAckBankApp
  {
    /// <remarks/>
    [XmlElementAttribute("BankAppAck", Form=XmlSchemaForm.Unqualified)]
    public EFileResponseAckBankAppBankAppAck[] BankAppAck;
    
    /// <remarks/>
    [XmlElementAttribute("Disbursement", Form=XmlSchemaForm.Unqualified)]
    public EFileResponseAckBankAppDisbursement[] Disbursement;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string AckGUID;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string BankAppGUID;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string Status;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime StatusDate;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool StatusDateSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal IRSPayment;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool IRSPaymentSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime IRSPaymentDate;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool IRSPaymentDateSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal StatePayment;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool StatePaymentSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime StatePaymentDate;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool StatePaymentDateSpecified;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal DocFee_Actual;

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool DocFee_ActualSpecified;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime DocFee_Date;

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool DocFee_DateSpecified;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal EFileFee_Actual;

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool EFileFee_ActualSpecified;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime EFileFee_Date;

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool EFileFee_DateSpecified;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal TaxPrepFee_Actual;

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool TaxPrepFee_ActualSpecified;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime TaxPrepFee_Date;

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool TaxPrepFee_DateSpecified;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal ServiceBureauFee_Actual;

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool ServiceBureauFee_ActualSpecified;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime ServiceBureauFee_Date;

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool ServiceBureauFee_DateSpecified;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal TransmitterAddOnFee_Actual;

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool TransmitterAddOnFee_ActualSpecified;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime TransmitterAddOnFee_Date;

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool TransmitterAddOnFee_DateSpecified;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal EROFee_Actual;

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool EROFee_ActualSpecified;

    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime EROFee_Date;

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool EROFee_DateSpecified;
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
  public class EFileResponseAckBankAppBankAppAck
  {

    /// <remarks/>
    [XmlElementAttribute("BankAppError", Form=XmlSchemaForm.Unqualified)]
    public EFileResponseAckBankAppBankAppAckBankAppError[] BankAppError;
    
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
  public class EFileResponseAckBankAppBankAppAckBankAppError
  {
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string CustomDesc;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string fkErrorCode;
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
  public class EFileResponseAckBankAppDisbursement
  {
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string DisbursementGUID;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public int CheckNumber;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool CheckNumberSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime DisbursementDate;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool DisbursementDateSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string Authorization;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal DisbursementAmount;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool DisbursementAmountSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal AccountFee;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool AccountFeeSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal TaxPrepFee;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool TaxPrepFeeSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal EfileFee;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool EfileFeeSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal StateRACFee;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool StateRACFeeSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal Transmitterfee;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool TransmitterfeeSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal DocPrepFee;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool DocPrepFeeSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal ServiceBureauFee;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool ServiceBureauFeeSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal Debt;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool DebtSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal OtherDebt;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool OtherDebtSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal IRSPayment;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool IRSPaymentSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime ClearDate;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool ClearDateSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string DisbursementType;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string SSN;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal RALFee;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool RALFeeSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal AuditShield;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool AuditShieldSpecified;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public decimal TechAccessFee;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool TechAccessFeeSpecified;
  }
}
