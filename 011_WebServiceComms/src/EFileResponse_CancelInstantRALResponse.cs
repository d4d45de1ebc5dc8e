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
  public class EFileResponseCancelInstantRALResponse
  {
    /// <remarks/>
    [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
    public string CancelFailed;
    
    /// <remarks/>
    [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
    public EFileResponseCancelInstantRALResponseIRALApp IRALApp;
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
  public class EFileResponseCancelInstantRALResponseIRALApp
  {
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string IRALAppGUID;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string Status;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public System.DateTime StatusDate;
  }
}
