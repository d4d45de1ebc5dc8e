using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Diagnostics;

namespace WebServiceComms
{
  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [XmlRootAttribute(Namespace = "", IsNullable = false)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  [DebuggerStepThroughAttribute()]
  [DesignerCategoryAttribute("code")]
  public class EFileResponse
  {
    
    /// <remarks/>
    [XmlElementAttribute("GetChecksResponse", typeof(EFileResponseGetChecksResponse), Form=XmlSchemaForm.Unqualified)]
    [XmlElementAttribute("FileReturnResponse", typeof(EFileResponseFileReturnResponse), Form=XmlSchemaForm.Unqualified)]
    [XmlElementAttribute("CancelInstantRALResponse", typeof(EFileResponseCancelInstantRALResponse), Form=XmlSchemaForm.Unqualified)]
    [XmlElementAttribute("ClientConnectResponse", typeof(EFileResponseClientConnectResponse), Form=XmlSchemaForm.Unqualified)]
    [XmlElementAttribute("ErrorEnglishResponse", typeof(EFileResponseErrorEnglishResponse), Form=XmlSchemaForm.Unqualified)]
    [XmlElementAttribute("FileChecksResponse", typeof(EFileResponseFileChecksResponse), Form=XmlSchemaForm.Unqualified)]
    [XmlElementAttribute("GetMessagesResponse", typeof(EFileResponseGetMessagesResponse), Form=XmlSchemaForm.Unqualified)]
    [XmlElementAttribute("ProcessAcksResponse", typeof(EFileResponseProcessAcksResponse), Form=XmlSchemaForm.Unqualified)]
    public object Item;
    
    /// <remarks/>
    [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
    public EFileResponseErrorMessage[] ErrorMessage;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public long CallID;
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool CallIDSpecified;
  }

}
