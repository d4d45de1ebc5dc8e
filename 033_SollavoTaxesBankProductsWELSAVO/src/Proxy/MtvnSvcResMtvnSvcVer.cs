using System;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
{
	/// <summary>
	/// Envelope version of a reply: the requests are built with MtvnSvcVer "1.0".
	/// </summary>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWSvcRes")]
	public enum MtvnSvcResMtvnSvcVer
	{
		/// <remarks/>
		[System.Xml.Serialization.XmlEnumAttribute("1.0")]
		Item10,
	}
}
