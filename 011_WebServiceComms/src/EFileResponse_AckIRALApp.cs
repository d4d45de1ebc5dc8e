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
  public class EFileResponseAckIRALApp
  {
    
    /// <remarks/>
    [XmlElementAttribute("IRALAppAck", Form=XmlSchemaForm.Unqualified)]
    public EFileResponseAckIRALAppIRALAppAck[] IRALAppAck;
    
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

	/// <remarks/>
	[XmlTypeAttribute(AnonymousType = true)]
	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[Serializable()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class EFileResponseAckIRALAppIRALAppAck
	{

		/// <remarks/>
    [XmlElementAttribute("IRALAppError", Form=XmlSchemaForm.Unqualified)]
    public EFileResponseAckIRALAppIRALAppAckIRALAppError[] IRALAppError;
    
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
  public class EFileResponseAckIRALAppIRALAppAckIRALAppError
  {
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string CustomDesc;
  }

}
