/*
 * Defines a contact hierarchy: a shared layer of phone and bank fields, and six entity kinds that
 * each add names, identifiers and addresses. Each subclass's PropertiesToXml writes a Type
 * attribute, then the shared fields through the base, then its own elements. PropertiesFromXml
 * reads its own fields by element name and then calls the base. A null address is written as an
 * empty element, so after an XML round trip the contact holds an empty FirmAddress where it had
 * none.
 */
using System;
using System.Text;
using ProtoBuf;
using System.Xml;
using System.Xml.XPath;

namespace Melrilix.Sync.ContactContracts.MelrilixTax
{
	/// <summary>
	/// Tags 50 to 55 pick the subtype on the wire and must not collide with this class's members 1
	/// to 7. The members reuse numbers 1 to 7 because protobuf-net scopes member numbers to each
	/// class level.
	/// </summary>
	[ProtoContract]
	[ProtoInclude(50, typeof(FirmContactIndividual))]
	[ProtoInclude(51, typeof(FirmContactCompany))]
	[ProtoInclude(52, typeof(FirmContactPartnership))]
	[ProtoInclude(53, typeof(FirmContactSuperFund))]
	[ProtoInclude(54, typeof(FirmContactTrust))]
	[ProtoInclude(55, typeof(FirmContactSelfManagedSuperFund))]
	public class FirmContact : ContactContracts.FirmContact
	{
		[ProtoMember(1)]
		public string DaytimePhone { get; set; }

		[ProtoMember(2)]
		public string HomePhone { get; set; }

		[ProtoMember(3)]
		public string MobilePhone { get; set; }

		[ProtoMember(4)]
		public string Fax { get; set; }

		[ProtoMember(5)]
		public string Bsb { get; set; }

		[ProtoMember(6)]
		public string AccountNumber { get; set; }

		[ProtoMember(7)]
		public string AccountName { get; set; }
	
		/// <summary>
		/// Bsb is read from the element named BSB, matching the uppercase name PropertiesToXml
		/// writes; renaming only one side loses the value on a round trip.
		/// </summary>
		protected override void PropertiesFromXml(XPathNavigator nav)
		{
			DaytimePhone = nav.SelectSingleNode("DaytimePhone").GetString();
			HomePhone = nav.SelectSingleNode("HomePhone").GetString();
			MobilePhone = nav.SelectSingleNode("MobilePhone").GetString();
			Fax = nav.SelectSingleNode("Fax").GetString();
			Bsb = nav.SelectSingleNode("BSB").GetString();
			AccountNumber = nav.SelectSingleNode("AccountNumber").GetString();
			AccountName = nav.SelectSingleNode("AccountName").GetString();
		}

		/// <summary>
		/// Subclasses have already written their attributes, so this writes only elements, and they
		/// land before Tfn and Email.
		/// </summary>
		protected override void PropertiesToXml(XmlWriter writer)
		{
			writer.WriteElementString("DaytimePhone", DaytimePhone);
			writer.WriteElementString("HomePhone", HomePhone);
			writer.WriteElementString("MobilePhone", MobilePhone);
			writer.WriteElementString("Fax", Fax);
			writer.WriteElementString("BSB", Bsb);
			writer.WriteElementString("AccountNumber", AccountNumber);
			writer.WriteElementString("AccountName", AccountName);
		}
	}

	[ProtoContract]
	public class FirmContactCompany : FirmContact
	{
		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public string Abn { get; set; }
		[ProtoMember(3)]
		public FirmAddress PostalAddress { get; set; }
		[ProtoMember(4)]
		public FirmAddress PhysicalAddress { get; set; }

		/// <summary>
		/// Type must be written before base.PropertiesToXml adds the first child element, because
		/// XmlWriter throws if an attribute follows element content. Every subclass keeps this
		/// order.
		/// </summary>
		protected override void PropertiesToXml(XmlWriter writer)
		{
			writer.WriteAttributeString("Type", "Company");
			base.PropertiesToXml(writer);
			writer.WriteElementString("Name", Name);
			writer.WriteElementString("Abn", Abn);

			(PostalAddress ?? new FirmAddress()).ToXml("PostalAddress", writer);
			(PhysicalAddress ?? new FirmAddress()).ToXml("PhysicalAddress", writer);
		}

		/// <summary>
		/// A missing PostalAddress or PhysicalAddress element yields an empty FirmAddress,
		/// mirroring the empty element that ToXml writes for a null address.
		/// </summary>
		protected override void PropertiesFromXml(XPathNavigator nav)
		{
			Name = nav.SelectSingleNode("Name").GetString();
			Abn = nav.SelectSingleNode("Abn").GetString();
			PostalAddress = FirmAddress.FromXml(nav.SelectSingleNode("PostalAddress"));
			PhysicalAddress = FirmAddress.FromXml(nav.SelectSingleNode("PhysicalAddress"));
			base.PropertiesFromXml(nav);
		}
	}

	/// <summary>
	/// The only subtype with dates and a flag, and these must be converted to and from text for
	/// XML.
	/// </summary>
	[ProtoContract]
	public class FirmContactIndividual : FirmContact
	{
		[ProtoMember(1)]
		public bool ResidentOfAustralia { get; set; }
		[ProtoMember(2)]
		public string Title { get; set; }
		[ProtoMember(3)]
		public string Surname { get; set; }
		[ProtoMember(4)]
		public string GivenNames { get; set; }
		[ProtoMember(5)]
		public FirmAddress PostalAddress { get; set; }
		[ProtoMember(6)]
		public FirmAddress PhysicalAddress { get; set; }
		[ProtoMember(7)]
		public DateTime? DateOfBirth { get; set; }
		[ProtoMember(8)]
		public DateTime? DateOfDeath { get; set; }

		/// <summary>
		/// Element order for an individual: Contact with Id, Code and Type attributes, then
		/// DaytimePhone through AccountName, then ResidentOfAustralia, Title, Surname, GivenNames,
		/// both addresses, DateOfBirth, DateOfDeath, and finally Tfn and Email.
		/// </summary>
		protected override void PropertiesToXml(XmlWriter writer)
		{
			writer.WriteAttributeString("Type", "Individual");
			base.PropertiesToXml(writer);
			writer.WriteElementString("ResidentOfAustralia", ResidentOfAustralia.ToString());
			writer.WriteElementString("Title", Title);
			writer.WriteElementString("Surname", Surname);
			writer.WriteElementString("GivenNames", GivenNames);

			(PostalAddress ?? new FirmAddress()).ToXml("PostalAddress", writer);
			(PhysicalAddress ?? new FirmAddress()).ToXml("PhysicalAddress", writer);

			// The round-trip "o" format keeps full precision and the DateTimeKind. A null date
			// passes a null string to WriteElementString.
			writer.WriteElementString("DateOfBirth", DateOfBirth == null ? null : DateOfBirth.Value.ToString("o"));
			writer.WriteElementString("DateOfDeath", DateOfDeath == null ? null : DateOfDeath.Value.ToString("o"));
		}

		protected override void PropertiesFromXml(XPathNavigator nav)
		{
			// bool.ToString writes "True" or "False", and this comparison with bool.TrueString is
			// case-sensitive, so the text "true" reads as false.
			ResidentOfAustralia = nav.SelectSingleNode("ResidentOfAustralia").GetString() == bool.TrueString;
			Title = nav.SelectSingleNode("Title").GetString();
			Surname = nav.SelectSingleNode("Surname").GetString();
			GivenNames = nav.SelectSingleNode("GivenNames").GetString();
		
			PostalAddress = FirmAddress.FromXml(nav.SelectSingleNode("PostalAddress"));
			PhysicalAddress = FirmAddress.FromXml(nav.SelectSingleNode("PhysicalAddress"));

			DateOfBirth = nav.SelectSingleNode("DateOfBirth").GetDateTime();
			DateOfDeath = nav.SelectSingleNode("DateOfDeath").GetDateTime();
			base.PropertiesFromXml(nav);
		}
	}

	[ProtoContract]
	public class FirmContactPartnership : FirmContact
	{
		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public FirmAddress PostalAddress { get; set; }
		[ProtoMember(3)]
		public string Abn { get; set; }

		protected override void PropertiesToXml(XmlWriter writer)
		{
			writer.WriteAttributeString("Type", "Partnership");
			base.PropertiesToXml(writer);
			writer.WriteElementString("Name", Name);
			writer.WriteElementString("Abn", Abn);

			(PostalAddress ?? new FirmAddress()).ToXml("PostalAddress", writer);
		}

		protected override void PropertiesFromXml(XPathNavigator nav)
		{
			Name = nav.SelectSingleNode("Name").GetString();
			Abn = nav.SelectSingleNode("Abn").GetString();
			PostalAddress = FirmAddress.FromXml(nav.SelectSingleNode("PostalAddress"));
			base.PropertiesFromXml(nav);
		}
	}

	[ProtoContract]
	public class FirmContactSelfManagedSuperFund : FirmContact
	{
		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public string Abn { get; set; }
		[ProtoMember(3)]
		public FirmAddress PostalAddress { get; set; }
		[ProtoMember(4)]
		public string Sfn { get; set; }
		
		/// <summary>
		/// Writes the same element shape as FirmContactSuperFund; only the Type attribute value,
		/// SMSF, differs.
		/// </summary>
		protected override void PropertiesToXml(XmlWriter writer)
		{
			writer.WriteAttributeString("Type", "SMSF");
			base.PropertiesToXml(writer);
			writer.WriteElementString("Name", Name);
			writer.WriteElementString("Abn", Abn);
			writer.WriteElementString("Sfn", Sfn);

			(PostalAddress ?? new FirmAddress()).ToXml("PostalAddress", writer);
		}

		/// <summary>
		/// Nothing here reads Type back. The class of the instance on which FromXml is called
		/// decides which fields are read, so the caller must pick the matching subclass.
		/// </summary>
		protected override void PropertiesFromXml(XPathNavigator nav)
		{
			Name = nav.SelectSingleNode("Name").GetString();
			Abn = nav.SelectSingleNode("Abn").GetString();
			Sfn = nav.SelectSingleNode("Sfn").GetString();
			PostalAddress = FirmAddress.FromXml(nav.SelectSingleNode("PostalAddress"));
			base.PropertiesFromXml(nav);
		}
	}

	[ProtoContract]
	public class FirmContactSuperFund : FirmContact
	{
		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public string Abn { get; set; }
		[ProtoMember(3)]
		public FirmAddress PostalAddress { get; set; }
		[ProtoMember(4)]
		public string Sfn { get; set; }

		protected override void PropertiesToXml(XmlWriter writer)
		{
			writer.WriteAttributeString("Type", "SuperFund");
			base.PropertiesToXml(writer);
			writer.WriteElementString("Name", Name);
			writer.WriteElementString("Abn", Abn);
			writer.WriteElementString("Sfn", Sfn);

			(PostalAddress ?? new FirmAddress()).ToXml("PostalAddress", writer);
		}

		protected override void PropertiesFromXml(XPathNavigator nav)
		{
			Name = nav.SelectSingleNode("Name").GetString();
			Abn = nav.SelectSingleNode("Abn").GetString();
			Sfn = nav.SelectSingleNode("Sfn").GetString();
			PostalAddress = FirmAddress.FromXml(nav.SelectSingleNode("PostalAddress"));
			base.PropertiesFromXml(nav);
		}
	}

	[ProtoContract]
	public class FirmContactTrust : FirmContact
	{
		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public FirmAddress PostalAddress { get; set; }

		/// <summary>
		/// A trust writes no Abn or Sfn, only Name and a postal address after the shared fields.
		/// </summary>
		protected override void PropertiesToXml(XmlWriter writer)
		{
			writer.WriteAttributeString("Type", "Trust");
			base.PropertiesToXml(writer);
			writer.WriteElementString("Name", Name);

			(PostalAddress ?? new FirmAddress()).ToXml("PostalAddress", writer);
		}

		/// <summary>
		/// Calling the base last still fills the shared phone and bank fields, because each lookup
		/// finds its element by name, not by position.
		/// </summary>
		protected override void PropertiesFromXml(XPathNavigator nav)
		{
			Name = nav.SelectSingleNode("Name").GetString();
			PostalAddress = FirmAddress.FromXml(nav.SelectSingleNode("PostalAddress"));
			base.PropertiesFromXml(nav);
		}
	}
}
