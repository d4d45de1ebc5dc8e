using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.Serialization;
using FenteDor.Forms.Core;
using FenteDor.Forms.Core.DataValidation;

namespace FenteDor.Forms.Views {
	/// <summary>
	/// Serves as the base class for all gui view elements.
	/// </summary>
	/// <include file="XmlComments/ViewElement.xml" path="GuiElement/ClassDocs/*" />
	[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
	[Serializable]
	public abstract class GuiElement : RectElement {
		private ElementReference _elementReference = ElementReference.Empty;
		private List<MaskSpecification> _maskSpecifications = new List<MaskSpecification>();
		/// <summary>
		/// Written in place of a path when no reference is held; Load treats this exact text as no
		/// path and keeps the empty reference.
		/// </summary>
		private const string nullIndicator = "null";
#region Private Members
		private int _section;
		private int _tabOrder;
		private int _maxLength;
		private int _entryGroupId; // backing entry id.
#endregion
#region Constructor
		//not publically available.
#endregion
#region Internal Methods. . .
		internal abstract EntryValue GetEntryValue();

		internal override void Load(BinaryReader reader) {
			base.Load(reader);
			_section = reader.ReadInt32();
			_tabOrder = reader.ReadInt32();
			_maxLength = reader.ReadInt32();
			_entryGroupId = reader.ReadInt32();
			// A path reading other than the null marker is parsed into the element reference; an
			// empty path gives the empty reference.
			String pathData = reader.ReadString();
			if (nullIndicator != pathData) {
				Path = pathData;
			}
		}

		internal override void Save(BinaryWriter writer) {
			base.Save(writer);
			writer.Write(_section);
			writer.Write(_tabOrder);
			writer.Write(_maxLength);
			writer.Write(_entryGroupId);
			// ElementReference starts as Empty, so the marker is written only after a null
			// reference is assigned explicitly.
			if (null != _elementReference) {
				writer.Write(Path);
			} else {
				writer.Write(nullIndicator);
			}
		}
#endregion
#region Public Properties
		/// <summary>
		/// RW: Gets or sets the section.
		/// </summary>
		/// <value>The section.</value>
		[XmlAttribute("section")]
		public int Section { set { _section = value; } get { return _section; } }

		/// <summary>
		/// RW: Gets or sets the tab order.
		/// </summary>
		/// <value>The tab order.</value>
		[XmlAttribute("tabOrder")]
		public int TabOrder { set { _tabOrder = value; } get { return _tabOrder; } }

		/// <summary>
		/// RW: Gets or sets the max length.
		/// </summary>
		/// <value>The max length.</value>
		[XmlAttribute("maxLength")]
		public int MaxLength { set { _maxLength = value; } get { return _maxLength; } }

		/// <summary>
		/// RW: Gets or sets the entry group id.
		/// </summary>
		/// <value>The entry group id.</value>
		[XmlAttribute("entryGroupId")]
		public int EntryGroupId { set { _entryGroupId = value; } get { return _entryGroupId; } }

		/// <summary>
		/// RW: Gets or sets the element reference.
		/// </summary>
		/// <value>The element reference.</value>
		[XmlIgnore]
		public ElementReference ElementReference { set { _elementReference = value; } get { return _elementReference; } }

		/// <summary>
		/// RW: Gets or sets the path.
		/// </summary>
		/// <value>The path.</value>
		[XmlAttribute("path")]
		public string Path {
			get { return ElementReference.ToString(); }
			set {
				if (string.IsNullOrEmpty(value)) {
					ElementReference = ElementReference.Empty;
				} else {
					ElementReference = ElementReference.Parse(value);
				}
			}
		}

		/// <summary>
		/// readonly Gets the mask specifications.
		/// </summary>
		/// <value>The mask specifications.</value>
		[XmlIgnore]
		public System.Collections.Generic.ICollection<MaskSpecification> MaskSpecifications { get { return _maskSpecifications; } }
#endregion
	}
}
