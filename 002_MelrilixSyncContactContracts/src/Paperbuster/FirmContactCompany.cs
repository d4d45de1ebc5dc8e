/*
 * Represents a firm's company contact as a FirmContact subclass: identity and name fields, the
 * assigned partner and manager, phones, GST settings, client-status flags, key dates and three
 * addresses. The numbered ProtoMember tags make it serializable with protobuf-net, while the two
 * overrides supply the XML body for the base class's hooks. PropertiesToXml and PropertiesFromXml
 * use matching names, so one reads what the other writes: a Type attribute carries ContactType,
 * scalars are child elements, and each address is nested under its own element.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using ProtoBuf;

namespace Melrilix.Sync.ContactContracts.Paperbuster
{
    [ProtoContract]
    public class FirmContactCompany : FirmContact
    {
        /// <summary>
        /// Tags 1 to 44 are each member's wire identity. They do not follow the XML element order
        /// and must stay unique and unchanged for already serialized data to decode.
        /// </summary>
        [ProtoMember(1)]
        public string Name { get; set; }
        [ProtoMember(2)]
        public string Abn { get; set; }
        [ProtoMember(3)]
        public string Acn { get; set; }
        /// <summary>
        /// May be null; PropertiesToXml substitutes a new FirmAddress so FirmAddress.ToXml still
        /// runs for PostalAddress, and PhysicalAddress and OtherAddress get the same treatment.
        /// </summary>
        [ProtoMember(4)]
        public FirmAddress PostalAddress { get; set; }

        [ProtoMember(5)]
        public string LastName { get; set; }
        [ProtoMember(6)]
        public string FirstName { get; set; }
        [ProtoMember(7)]
        public string Addressee { get; set; }
        [ProtoMember(8)]
        public string Salutation { get; set; }
        [ProtoMember(9)]
        public string Partner { get; set; }
        [ProtoMember(10)]
        public string PartnerTitle { get; set; }
        [ProtoMember(11)]
        public string Manager { get; set; }
        [ProtoMember(12)]
        public string ManagerTitle { get; set; }

        [ProtoMember(13)]
        public FirmAddress PhysicalAddress { get; set; }
        [ProtoMember(14)]
        public FirmAddress OtherAddress { get; set; }

        [ProtoMember(15)]
        public string Title { get; set; }
        [ProtoMember(16)]
        public string WorkPhone { get; set; }
        [ProtoMember(17)]
        public string HomePhone { get; set; }
        [ProtoMember(18)]
        public string CellPhone { get; set; }
        [ProtoMember(19)]
        public string Fax { get; set; }
        [ProtoMember(20)]
        public string WebAddress { get; set; }
        /// <summary>
        /// Nullable numbers and dates are written with WriteNullableElement and read back with
        /// ReadNullableElementInt or ReadNullableElementDateTime under the same element name.
        /// </summary>
        [ProtoMember(21)]
        public int? ClientType { get; set; }
        [ProtoMember(22)]
        public int? ClientTypeSubCategory { get; set; }

        /// <summary>
        /// Stored as short but read through the int reader; see the cast in PropertiesFromXml.
        /// </summary>
        [ProtoMember(23)]
        public short? BalanceDate { get; set; }

        [ProtoMember(24)]
        public string GstRegistered { get; set; }
        [ProtoMember(25)]
        public string PrepareGst { get; set; }
        [ProtoMember(26)]
        public string GstBasis { get; set; }
        [ProtoMember(27)]
        public int? GstPeriod { get; set; }
        [ProtoMember(28)]
        public int? NextGstCycle { get; set; }
        [ProtoMember(29)]
        public DateTime? ClientFromDate { get; set; }
        [ProtoMember(30)]
        public DateTime? ClientUntilDate { get; set; }
        [ProtoMember(31)]
        public int? NoOfEmployees { get; set; }
        /// <summary>
        /// Non-nullable flags are always written as bool.ToString text, True or False, which
        /// bool.Parse reads back case-insensitively; a null read falls back to false.
        /// </summary>
        [ProtoMember(32)]
        public bool IsClient { get; set; }
        [ProtoMember(33)]
        public bool IsProspect { get; set; }
        [ProtoMember(34)]
        public bool IsSupplier { get; set; }
        [ProtoMember(35)]
        public DateTime? InBusinessSince { get; set; }
        [ProtoMember(36)]
        public string NonResidentClient { get; set; }
        [ProtoMember(37)]
        public DateTime? DateOfDepartureAndArrival { get; set; }
        [ProtoMember(38)]
        public DateTime? DateOfDeath { get; set; }
        [ProtoMember(39)]
        public DateTime? DateOfBirth { get; set; }

        [ProtoMember(40)]
        public string MailingName { get; set; }
        /// <summary>
        /// Written as plain digits and parsed back with short.Parse, defaulting to 0 when the read
        /// string is null.
        /// </summary>
        [ProtoMember(41)]
        public short AnnualAccountsMonth { get; set; }

        [ProtoMember(42)]
        public bool ClientPortalEnabled { get; set; }

        /// <summary>
        /// Serialized as the Type attribute on the contact element, not as a child element.
        /// </summary>
        [ProtoMember(43)]
        public string ContactType { get; set; }

        [ProtoMember(44)]
        public bool DontUpload { get; set; }
        
        /// <summary>
        /// Writes the Type attribute, then one element per scalar property in a fixed order, then
        /// the three addresses. Each address falls back to a new empty FirmAddress when null, so
        /// FirmAddress.ToXml is called for all three.
        /// </summary>
        protected override void PropertiesToXml(XmlWriter writer)
        {
            // Attributes must come before any child content on the open element, so an XmlWriter
            // would throw if this call moved below the WriteElementString calls.
            writer.WriteAttributeString("Type", ContactType);
            writer.WriteElementString("Name", Name);
            writer.WriteElementString("Abn", Abn);
            writer.WriteElementString("Acn", Acn);
            writer.WriteElementString("LastName", LastName);
            writer.WriteElementString("FirstName", FirstName);
            writer.WriteElementString("Addressee", Addressee);
            writer.WriteElementString("Salutation", Salutation);
            writer.WriteElementString("Partner", Partner);
            writer.WriteElementString("PartnerTitle", PartnerTitle);
            writer.WriteElementString("Manager", Manager);
            writer.WriteElementString("ManagerTitle", ManagerTitle);
            writer.WriteElementString("Title", Title);
            writer.WriteElementString("WorkPhone", WorkPhone);
            writer.WriteElementString("HomePhone", HomePhone);
            writer.WriteElementString("CellPhone", CellPhone);
            writer.WriteElementString("Fax", Fax);
            writer.WriteElementString("WebAddress", WebAddress);
            writer.WriteNullableElement("ClientType", ClientType);
            writer.WriteNullableElement("ClientTypeSubCategory", ClientTypeSubCategory);
            writer.WriteNullableElement("BalanceDate", BalanceDate);
            writer.WriteElementString("GstRegistered", GstRegistered);
            writer.WriteElementString("PrepareGst", PrepareGst);
            writer.WriteElementString("GstBasis", GstBasis);
            writer.WriteNullableElement("GstPeriod", GstPeriod);
            writer.WriteNullableElement("NextGstCycle", NextGstCycle);
            writer.WriteNullableElement("ClientFromDate", ClientFromDate);
            writer.WriteNullableElement("ClientUntilDate", ClientUntilDate);
            writer.WriteNullableElement("NoOfEmployees", NoOfEmployees);
            writer.WriteElementString("IsClient", IsClient.ToString());
            writer.WriteElementString("IsProspect", IsProspect.ToString());
            writer.WriteElementString("IsSupplier", IsSupplier.ToString());
            writer.WriteNullableElement("InBusinessSince", InBusinessSince);
            writer.WriteElementString("NonResidentClient", NonResidentClient);
            writer.WriteNullableElement("DateOfDepartureAndArrival", DateOfDepartureAndArrival);
            writer.WriteNullableElement("DateOfDeath", DateOfDeath);
            writer.WriteNullableElement("DateOfBirth", DateOfBirth);
            writer.WriteElementString("MailingName", MailingName);
            writer.WriteElementString("AnnualAccountsMonth", AnnualAccountsMonth.ToString());
            writer.WriteElementString("ClientPortalEnabled", ClientPortalEnabled.ToString());
            writer.WriteElementString("DontUpload", DontUpload.ToString());

            (PostalAddress ?? new FirmAddress()).ToXml("PostalAddress", writer);
            (PhysicalAddress ?? new FirmAddress()).ToXml("PhysicalAddress", writer);
            (OtherAddress ?? new FirmAddress()).ToXml("OtherAddress", writer);
        }

        /// <summary>
        /// Looks up each value by child name relative to nav, so nav must sit on the contact
        /// element itself. Element order in the input does not matter, and absent elements are left
        /// to GetString or the nullable readers.
        /// </summary>
        protected override void PropertiesFromXml(XPathNavigator nav)
        {
            // @Type selects the attribute that PropertiesToXml writes, not a child element.
            ContactType = nav.SelectSingleNode("@Type").GetString();
            Name = nav.SelectSingleNode("Name").GetString();
            Abn = nav.SelectSingleNode("Abn").GetString();
            Acn = nav.SelectSingleNode("Acn").GetString();
            LastName = nav.SelectSingleNode("LastName").GetString();
            FirstName = nav.SelectSingleNode("FirstName").GetString();
            Addressee = nav.SelectSingleNode("Addressee").GetString();
            Salutation = nav.SelectSingleNode("Salutation").GetString();
            Partner = nav.SelectSingleNode("Partner").GetString();
            PartnerTitle = nav.SelectSingleNode("PartnerTitle").GetString();
            Manager = nav.SelectSingleNode("Manager").GetString();
            ManagerTitle = nav.SelectSingleNode("ManagerTitle").GetString();
            Title = nav.SelectSingleNode("Title").GetString();
            WorkPhone = nav.SelectSingleNode("WorkPhone").GetString();
            HomePhone = nav.SelectSingleNode("HomePhone").GetString();
            CellPhone = nav.SelectSingleNode("CellPhone").GetString();
            Fax = nav.SelectSingleNode("Fax").GetString();
            WebAddress = nav.SelectSingleNode("WebAddress").GetString();
            ClientType = nav.ReadNullableElementInt("ClientType");
            ClientTypeSubCategory = nav.ReadNullableElementInt("ClientTypeSubCategory");
            // Narrowing cast from int? to short?: null stays null, and in the default unchecked
            // context an out-of-range value wraps, e.g. 40000 becomes -25536.
            BalanceDate = (short?)nav.ReadNullableElementInt("BalanceDate");
            GstRegistered = nav.SelectSingleNode("GstRegistered").GetString();
            PrepareGst = nav.SelectSingleNode("PrepareGst").GetString();
            GstBasis = nav.SelectSingleNode("GstBasis").GetString();
            GstPeriod = nav.ReadNullableElementInt("GstPeriod");
            NextGstCycle = nav.ReadNullableElementInt("NextGstCycle");
            ClientFromDate = nav.ReadNullableElementDateTime("ClientFromDate");
            ClientUntilDate = nav.ReadNullableElementDateTime("ClientUntilDate");
            NoOfEmployees = nav.ReadNullableElementInt("NoOfEmployees");
            // The ?? default covers only a null string. Any text other than true or false,
            // ignoring case and surrounding whitespace, makes bool.Parse throw FormatException.
            IsClient = bool.Parse(nav.SelectSingleNode("IsClient").GetString() ?? "false");
            IsProspect = bool.Parse(nav.SelectSingleNode("IsProspect").GetString() ?? "false");
            IsSupplier = bool.Parse(nav.SelectSingleNode("IsSupplier").GetString() ?? "false");
            InBusinessSince = nav.ReadNullableElementDateTime("InBusinessSince");
            NonResidentClient = nav.SelectSingleNode("NonResidentClient").GetString();
            DateOfDepartureAndArrival = nav.ReadNullableElementDateTime("DateOfDepartureAndArrival");
            DateOfDeath = nav.ReadNullableElementDateTime("DateOfDeath");
            DateOfBirth = nav.ReadNullableElementDateTime("DateOfBirth");
            MailingName = nav.SelectSingleNode("MailingName").GetString();
            // A null string parses as 0, while text such as "40000" makes short.Parse throw
            // OverflowException and non-numeric text throws FormatException.
            AnnualAccountsMonth = short.Parse(nav.SelectSingleNode("AnnualAccountsMonth").GetString() ?? "0");
            ClientPortalEnabled = bool.Parse(nav.SelectSingleNode("ClientPortalEnabled").GetString() ?? "false");
            DontUpload = bool.Parse(nav.SelectSingleNode("DontUpload").GetString() ?? "false");

            // SelectSingleNode returns null when the element is missing, and that null goes
            // straight to FirmAddress.FromXml, which decides what an absent address becomes.
            PostalAddress = FirmAddress.FromXml(nav.SelectSingleNode("PostalAddress"));
            PhysicalAddress = FirmAddress.FromXml(nav.SelectSingleNode("PhysicalAddress"));
            OtherAddress = FirmAddress.FromXml(nav.SelectSingleNode("OtherAddress"));
        }
    }
}
