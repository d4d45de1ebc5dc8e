/*
 * Holds an address as seven string fields and converts it to and from an XML element whose child
 * elements use the same names. The contact classes nest it under a named element through ToXml and
 * FromXml, and protobuf-net serializes it by the member numbers.
 */
using System.Text;
using ProtoBuf;
using System.Xml;
using System.Xml.XPath;

namespace Melrilix.Sync.ContactContracts
{
	[ProtoContract]
	public class FirmAddress
	{
		[ProtoMember(1)]
		public string Line1 { get; set; }
		[ProtoMember(2)]
		public string Line2 { get; set; }
		[ProtoMember(3)]
		public string Line3 { get; set; }
		[ProtoMember(4)]
		public string City { get; set; }
		[ProtoMember(5)]
		public string State { get; set; }
		[ProtoMember(6)]
		public string Postcode { get; set; }
		[ProtoMember(7)]
		public string Country { get; set; }

		/// <summary>
		/// SelectSingleNode yields null when an address element is missing. A null navigator
		/// produces an empty address rather than null, so callers always get an object back.
		/// </summary>
		public static FirmAddress FromXml(XPathNavigator nav)
		{
			if (nav == null)
				return new FirmAddress();

			var result = new FirmAddress();
			result.Line1 = nav.SelectSingleNode("Line1").GetString();
			result.Line2 = nav.SelectSingleNode("Line2").GetString();
			result.Line3 = nav.SelectSingleNode("Line3").GetString();
			result.City = nav.SelectSingleNode("City").GetString();
			result.State = nav.SelectSingleNode("State").GetString();
			result.Postcode = nav.SelectSingleNode("Postcode").GetString();
			result.Country = nav.SelectSingleNode("Country").GetString();

			return result;
		}

		public void ToXml(string element, XmlWriter writer)
		{
			writer.WriteStartElement(element);
			writer.WriteElementString("Line1", Line1);
			writer.WriteElementString("Line2", Line2);
			writer.WriteElementString("Line3", Line3);
			writer.WriteElementString("City", City);
			writer.WriteElementString("State", State);
			writer.WriteElementString("Postcode", Postcode);
			writer.WriteElementString("Country", Country);
			writer.WriteEndElement();
		}
	}
}
