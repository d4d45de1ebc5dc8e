using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace WebServiceComms
{
  // EFileResponse elements that nothing in the build reads: named here so EFileResponse can
  // deserialize them; their content is skipped.
  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  public class EFileResponseGetChecksResponse
  {
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  public class EFileResponseFileReturnResponse
  {
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  public class EFileResponseErrorEnglishResponse
  {
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  public class EFileResponseFileChecksResponse
  {
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  public class EFileResponseGetMessagesResponse
  {
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  public class EFileResponseProcessAcksResponse
  {
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  public class EFileResponseErrorMessage
  {
  }

  /// <remarks/>
  [XmlTypeAttribute(AnonymousType = true)]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [Serializable()]
  public class EFileResponseClientConnectResponseEFINEnrollment
  {
  }
}
