/*
 * Base contact contract for XML and protobuf-net. ToXml writes a Contact element with Id and Code
 * attributes, lets subclasses add content through PropertiesToXml, and ends with Tfn and Email.
 * FromXml reads the same fields back and then calls PropertiesFromXml.
 */
using System.Text;
using ProtoBuf;
using System.Xml.XPath;
using System.Xml;

namespace Melrilix.Sync.ContactContracts
{
	/// <summary>
	/// ProtoInclude tags 40 to 42 share a number space with members 1 to 4, so they must stay
	/// distinct, and changing any tag breaks data that was already serialized.
	/// </summary>
	[ProtoContract]
	[ProtoInclude(40, typeof(MelrilixTax.FirmContact))]
	[ProtoInclude(41, typeof(Paperbuster.FirmContact))]
	[ProtoInclude(42, typeof(Atx.FirmContactAtx))]
	public class FirmContact : IContactBuilder
	{
		[ProtoMember(1)]
		public int Id { get; set; }

		[ProtoMember(2)]
		public string TaxFileNumber { get; set; }

		[ProtoMember(3)]
		public string Email { get; set; }

		[ProtoMember(4)]
		public string Code { get; set; }

		public void ToXml(XmlWriter writer)
		{
			writer.WriteStartElement("Contact");

			writer.WriteAttributeString("Id", Id.ToString());
			writer.WriteAttributeString("Code", Code);

			PropertiesToXml(writer);

			writer.WriteElementString("Tfn", TaxFileNumber);

			writer.WriteElementString("Email", Email);

			writer.WriteEndElement();
		}

		public void FromXml(XPathNavigator nav)
		{
			// GetAttribute returns an empty string when Id is absent, so int.Parse throws
			// FormatException for such a contact.
			Id = int.Parse(nav.GetAttribute("Id", string.Empty));
			Code = nav.GetAttribute("Code", string.Empty);

			TaxFileNumber = nav.SelectSingleNode("Tfn").GetString();
			Email = nav.SelectSingleNode("Email").GetString();

			PropertiesFromXml(nav);
		}

		protected virtual void PropertiesFromXml(XPathNavigator nav)
		{
		}

		protected virtual void PropertiesToXml(XmlWriter writer)
		{
		}
	}
}
