using System;
using System.CodeDom.Compiler;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace WebServiceComms
{
  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
  public class EFileResponseClientConnectResponse
  {
    
    /// <remarks/>
    [XmlElementAttribute("Registration", Form=XmlSchemaForm.Unqualified)]
    public EFileResponseClientConnectResponseRegistration[] Registration;
    
    /// <remarks/>
    [XmlElementAttribute("EFINEnrollment", Form=XmlSchemaForm.Unqualified)]
    public EFileResponseClientConnectResponseEFINEnrollment[] EFINEnrollment;
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
  public class EFileResponseClientConnectResponseRegistration
  {
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string Product;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string RegisteredType;
  }
}
