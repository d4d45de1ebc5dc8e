/*
 * Checks that contact contract types survive two kinds of serialization. With protobuf-net, a list
 * typed by the FirmContact base must hand back each subtype from three namespaces. With XML, a
 * contact is written by its own ToXml and read into a new instance by FromXml. The helpers chain
 * together: Xml produces the text, Navigator parses it and selects the root Contact element, and
 * RoundTrip feeds that element into a new T. Further tests cover nullable values, a renamed
 * element, the Kind of a UTC date, and refusal of input that lacks an Id or a tax year.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Melrilix.Sync.ContactContracts;
using ProtoBuf;
using Xunit;
using Tax = Melrilix.Sync.ContactContracts.MelrilixTax;
using Paper = Melrilix.Sync.ContactContracts.Paperbuster;
using Atx = Melrilix.Sync.ContactContracts.Atx;

namespace MelrilixSyncContactContracts.Tests
{
    public class ContactTests
    {
        /// <summary>
        /// SelectSingleNode gives null when the text has no root element named Contact, so a
        /// wrongly named root reaches FromXml as null.
        /// </summary>
        static XPathNavigator Navigator(string xml)
        {
            return new XPathDocument(new StringReader(xml)).CreateNavigator().SelectSingleNode("Contact");
        }

        static string Xml(IContactBuilder contact)
        {
            var text = new StringBuilder();
            // The text is read only after the using block ends, because disposing the XmlWriter
            // flushes what it has buffered into the StringBuilder.
            using (var writer = XmlWriter.Create(text))
                contact.ToXml(writer);
            return text.ToString();
        }

        /// <summary>
        /// The new() constraint lets the helper build the empty target. The source object is never
        /// read again, so any field that FromXml does not read keeps its default on the returned
        /// copy.
        /// </summary>
        static T RoundTrip<T>(T contact) where T : IContactBuilder, new()
        {
            var back = new T();
            back.FromXml(Navigator(Xml(contact)));
            return back;
        }

        [Fact]
        public void ContactsOfEachKindComeBackFromProtobufAsTheirOwnType()
        {
            // The list is declared over the base type FirmContact, so protobuf-net serializes
            // through it. The assertions below then show that each item's subtype travels with it.
            var contacts = new List<FirmContact>
            {
                new Tax.FirmContactIndividual { Id = 1, Surname = "Smith", Bsb = "062000", PostalAddress = new FirmAddress { City = "Sydney" } },
                new Paper.FirmContactCompany { Id = 2, Name = "Acme", BalanceDate = 3 },
                new Atx.FirmContactAtx { Id = 3, Ssn = "123456789", LastChangedUtc = new DateTime(2024, 5, 1, 0, 0, 0, DateTimeKind.Utc) },
            };
            var stream = new MemoryStream();
            Serializer.Serialize(stream, contacts);
            // The stream is rewound first; otherwise deserializing would start at the end and read
            // nothing.
            stream.Position = 0;

            var back = Serializer.Deserialize<List<FirmContact>>(stream);

            // Assert.IsType both checks the runtime type and returns the cast value, so one line
            // checks the type and the field.
            Assert.Equal("Smith", Assert.IsType<Tax.FirmContactIndividual>(back[0]).Surname);
            Assert.Equal("Sydney", ((Tax.FirmContactIndividual)back[0]).PostalAddress.City);
            Assert.Equal("062000", ((Tax.FirmContactIndividual)back[0]).Bsb);
            Assert.Equal((short)3, Assert.IsType<Paper.FirmContactCompany>(back[1]).BalanceDate);
            Assert.Equal("123456789", Assert.IsType<Atx.FirmContactAtx>(back[2]).Ssn);
            // Id is read through the base type, which shows that base fields are filled on a
            // derived instance.
            Assert.Equal(3, back[2].Id);
        }

        [Fact]
        public void PhonesAndBankDetailsRoundTripThroughXml()
        {
            var back = RoundTrip(new Tax.FirmContactCompany { Id = 3, Name = "Acme", DaytimePhone = "02 9999 0000", Fax = "02 9999 0001", Bsb = "062000", AccountNumber = "12345678" });
            Assert.Equal("Acme", back.Name);
            Assert.Equal("02 9999 0000", back.DaytimePhone);
            Assert.Equal("02 9999 0001", back.Fax);
            Assert.Equal("062000", back.Bsb);
            Assert.Equal("12345678", back.AccountNumber);
        }

        [Fact]
        public void IndividualXmlRoundTripsAddressesDatesAndBaseFields()
        {
            var born = new DateTime(1980, 2, 3, 0, 0, 0, DateTimeKind.Utc);
            var back = RoundTrip(new Tax.FirmContactIndividual
            {
                Id = 7, Code = "SMI01", TaxFileNumber = "123456782", Email = "a@b.c",
                ResidentOfAustralia = true, Surname = "Smith", DateOfBirth = born, PhysicalAddress = new FirmAddress { Line1 = "1 Main St" },
            });

            Assert.Equal(7, back.Id);
            Assert.Equal("SMI01", back.Code);
            Assert.Equal("123456782", back.TaxFileNumber);
            Assert.True(back.ResidentOfAustralia);
            Assert.Equal(born, back.DateOfBirth);
            // DateOfDeath was never set, so null here shows that an absent date reads back as null
            // and not as a default date.
            Assert.Null(back.DateOfDeath);
            Assert.Equal("1 Main St", back.PhysicalAddress.Line1);
            // PostalAddress was not set on input, yet it comes back non-null: reading gives an
            // address object even when none was written.
            Assert.NotNull(back.PostalAddress);
        }

        [Fact]
        public void CompanyContactTypeRoundTripsThroughXml()
        {
            Assert.Equal("Company", RoundTrip(new Paper.FirmContactCompany { Id = 1, ContactType = "Company" }).ContactType);
        }

        [Fact]
        public void NullableValuesAndRenamedElementsRoundTrip()
        {
            // NoOfEmployees is given, GstPeriod is not, so one instance checks both a present and
            // an absent nullable value.
            var company = RoundTrip(new Paper.FirmContactCompany { Id = 1, ContactType = "Company", NoOfEmployees = 12, ClientFromDate = new DateTime(2020, 1, 1) });
            Assert.Equal(12, company.NoOfEmployees);
            Assert.Null(company.GstPeriod);
            Assert.Equal(new DateTime(2020, 1, 1), company.ClientFromDate);
            Assert.Null(company.DateOfDeath);

            var changed = new DateTime(2024, 5, 1, 10, 30, 0, DateTimeKind.Utc);
            var atx = RoundTrip(new Atx.FirmContactAtx { Id = 2, Ssn = "123456789", Ein = "987654321", LastChangedUtc = changed });
            // The Ssn property is written as an SSN element, so the XML text is checked directly
            // and not only the values that read back.
            Assert.Contains("<SSN>123456789</SSN>", Xml(atx));
            Assert.Equal("987654321", atx.Ein);
            Assert.Equal(changed, atx.LastChangedUtc);
        }

        [Fact]
        public void LastChangedUtcReadsBackAsUtc()
        {
            var changed = new DateTime(2024, 5, 1, 10, 30, 0, DateTimeKind.Utc);
            DateTime back = RoundTrip(new Atx.FirmContactAtx { Id = 2, LastChangedUtc = changed }).LastChangedUtc;
            // DateTime equality compares ticks and ignores Kind, so the next assertion alone would
            // pass even with a Local or Unspecified result.
            Assert.Equal(DateTimeKind.Utc, back.Kind);
            Assert.Equal(changed, back);
        }

        [Fact]
        public void MissingIdOrTaxYearIsRefused()
        {
            // A Contact element with no Id must throw FormatException and not default to zero.
            Assert.Throws<FormatException>(() => new Tax.FirmContactIndividual().FromXml(Navigator("<Contact><Tfn/></Contact>")));
            // The TaxData element has a Tfn attribute but no TaxYear, which the next line expects
            // to be refused.
            var data = new XPathDocument(new StringReader("<TaxData Tfn=\"1\"/>")).CreateNavigator().SelectSingleNode("TaxData");
            Assert.Throws<FormatException>(() => Tax.TaxData.FromXml(data));
            // A null navigator is accepted and gives a TaxData whose TaxYear is 0, unlike an
            // element that is present but lacks its year.
            Assert.Equal(0, Tax.TaxData.FromXml(null).TaxYear);
        }
    }
}
