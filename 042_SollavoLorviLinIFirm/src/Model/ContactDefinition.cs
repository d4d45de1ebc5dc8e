using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Sollavo.LorviLin.IFirm.Model
{
	///<summary>
	/// Represents the contents of a contactdefinition.xml
	///</summary>
	[Serializable]
	[XmlRoot("TwContactDefinitions")]
	public class ContactDefinitions
	{
		// ReSharper disable once UnusedAutoPropertyAccessor.Global
		/// <summary>
		/// List of definitions
		/// </summary>
		[XmlElement("Definition")]
		public Definition[] Definitions { get; set; }
	}

	/// <summary>
	/// Represents a definition element
	/// </summary>
	[Serializable]
	public class Definition
	{
		/// <summary>
		/// Entity type, and one of "Fiduciary|Partnership|CCorp|SCorp|Individual".
		/// </summary>
		[XmlAttribute("Entity")]
		public string EntityType { get; set; }

		// ReSharper disable once UnusedAutoPropertyAccessor.Global
		/// <summary>
		/// List of mapped contact definition fields
		/// </summary>
		[XmlElement("DefinitionField")]
		public DefinitionField[] Fields { get; set; }

		/// <summary>
		/// Referes to the package type for this contact.
		///
		/// See <see cref="PackageType"/> for possible values
		/// </summary>
		[XmlAttribute("PackageType")]
		public string PackageType { get; set; }
	}

	/// <summary>
	/// Represents a given mapped field for a given entity type
	/// </summary>
	[Serializable]
	public class DefinitionField
	{
		/// <summary>
		/// Name attribute
		/// </summary>
		[XmlAttribute("Name")]
		public string Name { get; set; }

		/// <summary>
		/// Full name of the diagnoostic form
		/// </summary>
		[XmlElement("FormName")]
		public string FormName { get; set; }

		/// <summary>
		/// Corresponds to the entry name on the above diagnostic form
		/// </summary>
		[XmlElement("FormEntryName")]
		public string FormEntryName { get; set; }

		/// <summary>
		/// Validation Type for this field entry - non-LorviLin use
		/// </summary>
		[XmlElement("FormEntryValType")]
		public string FormEntryValType { get; set; }
	}
}
