/*
 * A contact record whose name, identifier, address, phone, date and entity-type fields can be
 * serialized two ways: through protobuf-net by the numbered member tags, and as XML through the
 * two hooks it overrides from FirmContact. PropertiesToXml writes one child element per property,
 * and PropertiesFromXml reads each one back by the same element name, so the two name lists must
 * stay in step.
 */
using System;
using System.Text;

using System.Xml;
using System.Xml.XPath;

namespace Melrilix.Sync.ContactContracts.Atx
{
    [global::ProtoBuf.ProtoContract]
    public class FirmContactAtx : FirmContact
    {
        /// <summary>
        /// Tags 1 to 18 identify each property in the protobuf wire format, so renumbering or
        /// reusing a tag breaks reading of data written under the old numbers.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public string Name { get; set; }

        [global::ProtoBuf.ProtoMember(2)]
        public string LastName { get; set; }

        [global::ProtoBuf.ProtoMember(3)]
        public string FirstName { get; set; }

        [global::ProtoBuf.ProtoMember(4)]
        public string Ssn { get; set; }

        [global::ProtoBuf.ProtoMember(5)]
        public string Ein { get; set; }

        [global::ProtoBuf.ProtoMember(6)]
        public string Addressee { get; set; }

        [global::ProtoBuf.ProtoMember(7)]
        public string Address { get; set; }

        [global::ProtoBuf.ProtoMember(8)]
        public string City { get; set; }

        [global::ProtoBuf.ProtoMember(9)]
        public string State { get; set; }

        [global::ProtoBuf.ProtoMember(10)]
        public string Postcode { get; set; }

        [global::ProtoBuf.ProtoMember(11)]
        public string WorkPhone { get; set; }

        [global::ProtoBuf.ProtoMember(12)]
        public string HomePhone { get; set; }

        [global::ProtoBuf.ProtoMember(13)]
        public string CellPhone { get; set; }

        [global::ProtoBuf.ProtoMember(14)]
        public string Fax { get; set; }

        [global::ProtoBuf.ProtoMember(15)]
        public DateTime? DateOfDeath { get; set; }

        [global::ProtoBuf.ProtoMember(16)]
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// This is not nullable, unlike the two dates above, so it is always written and the reader
        /// always expects to parse it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(17)]
        public DateTime LastChangedUtc { get; set; }

        [global::ProtoBuf.ProtoMember(18)]
        public string EntityType { get; set; }

        /// <summary>
        /// Writes the properties as child elements in a fixed order at the writer's current
        /// position. SSN and EIN are element names that differ from the property names Ssn and Ein.
        /// </summary>
        protected override void PropertiesToXml(XmlWriter writer)
        {
            writer.WriteElementString("Name", this.Name);
            writer.WriteElementString("LastName", this.LastName);
            writer.WriteElementString("FirstName", this.FirstName);
            writer.WriteElementString("SSN", this.Ssn);
            writer.WriteElementString("EIN", this.Ein);
            writer.WriteElementString("Addressee", this.Addressee);
            writer.WriteElementString("Address", this.Address);
            writer.WriteElementString("City", this.City);
            writer.WriteElementString("State", this.State);
            writer.WriteElementString("Postcode", this.Postcode);
            writer.WriteElementString("WorkPhone", this.WorkPhone);
            writer.WriteElementString("HomePhone", this.HomePhone);
            writer.WriteElementString("CellPhone", this.CellPhone);
            writer.WriteElementString("Fax", this.Fax);
            // The two DateTime? values go through the WriteNullableElement helper because
            // WriteElementString takes only strings.
            writer.WriteNullableElement("DateOfDeath", this.DateOfDeath);
            writer.WriteNullableElement("DateOfBirth", this.DateOfBirth);

            // The "O" round-trip format keeps all seven fractional digits and the Kind marker,
            // such as a trailing Z for a Utc value, so PropertiesFromXml can restore the same
            // instant and Kind.
            writer.WriteElementString("LastChangedUtc", this.LastChangedUtc.ToString("O"));
            writer.WriteElementString("EntityType", this.EntityType);
        }

        /// <summary>
        /// Looks up each element by name under nav, so the order of elements in the input does not
        /// matter. The names must match the ones PropertiesToXml writes.
        /// </summary>
        protected override void PropertiesFromXml(XPathNavigator nav)
        {
            this.Name = nav.SelectSingleNode("Name").GetString();
            this.LastName = nav.SelectSingleNode("LastName").GetString();
            this.FirstName = nav.SelectSingleNode("FirstName").GetString();
            this.Ssn = nav.SelectSingleNode("SSN").GetString();
            this.Ein = nav.SelectSingleNode("EIN").GetString();
            this.Addressee = nav.SelectSingleNode("Addressee").GetString();
            this.Address = nav.SelectSingleNode("Address").GetString();
            this.City = nav.SelectSingleNode("City").GetString();
            this.State = nav.SelectSingleNode("State").GetString();
            this.Postcode = nav.SelectSingleNode("Postcode").GetString();
            this.WorkPhone = nav.SelectSingleNode("WorkPhone").GetString();
            this.HomePhone = nav.SelectSingleNode("HomePhone").GetString();
            this.CellPhone = nav.SelectSingleNode("CellPhone").GetString();
            this.Fax = nav.SelectSingleNode("Fax").GetString();
            this.DateOfDeath = nav.ReadNullableElementDateTime("DateOfDeath");
            this.DateOfBirth = nav.ReadNullableElementDateTime("DateOfBirth");

            // This parses with the same "O" format. RoundtripKind restores the DateTimeKind from
            // the suffix instead of treating the value as local time. ParseExact throws
            // FormatException on text in any other shape.
            this.LastChangedUtc = DateTime.ParseExact(nav.SelectSingleNode("LastChangedUtc").GetString(),
                "O",
                null,
                System.Globalization.DateTimeStyles.RoundtripKind);
            this.EntityType = nav.SelectSingleNode("EntityType").GetString();
        }
    }
}
