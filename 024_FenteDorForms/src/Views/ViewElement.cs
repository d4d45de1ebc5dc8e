using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace FenteDor.Forms.Views {
	/// <summary>
	/// Serves as the base class for all other view elements.
	/// </summary>
	/// <include file="XmlComments/ViewElement.xml" path="ViewElement/ClassDocs/*" />
	[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
	[Serializable]
	public abstract class ViewElement {
#region Protected Members / Fields
		private int _id;
#endregion
#region Constructor
		// no public constructor
#endregion
#region Internal Methods. . .
		internal virtual void Load(BinaryReader reader) {
			// Each subclass reads its fields after the base ones, in the same order Save writes
			// them.
			_id = reader.ReadInt32();
		}

		internal virtual void Save(BinaryWriter writer) {
			writer.Write(_id);
		}
#endregion
#region Public Properties
		/// <summary>
		/// RW: Gets or sets the view element's ID.
		/// </summary>
		/// <value>The ID.</value>
		[XmlAttribute("id")]
		public int Id { set { _id = value; } get { return _id; } }
#endregion
	}
}
