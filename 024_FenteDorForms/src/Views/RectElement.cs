using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace FenteDor.Forms.Views {
	/// <summary>
	/// Serves as the base class for all view elements that have size and position.
	/// </summary>
	/// <include file="XmlComments/ViewElement.xml" path="RectElement/ClassDocs/*" />
	[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
	[Serializable]
	public abstract class RectElement : ViewElement {
#region Protected Members / Fields
		/// <summary>
		/// The size and position of the element.
		/// </summary>
		/// <include file="XmlComments/ViewElement.xml" path="RectElement/Rect/*" />
		[XmlIgnore]
		public RectangleF Rect;
#endregion
#region Constructor
		// none public
#endregion
#region Internal Methods. . .
		internal override void Load(BinaryReader reader) {
			// The binary order is X, Y, Height, Width, not X, Y, Width, Height; Load and Save must
			// keep the same order.
			base.Load(reader);
			Rect.X = reader.ReadSingle();
			Rect.Y = reader.ReadSingle();
			Rect.Height = reader.ReadSingle();
			Rect.Width = reader.ReadSingle();
		}

		internal override void Save(BinaryWriter writer) {
			base.Save(writer);
			writer.Write(X);
			writer.Write(Y);
			writer.Write(Height);
			writer.Write(Width);
		}
#endregion
#region Public Properties
		/// <summary>
		/// The x position of the element.
		/// </summary>
		/// <value>The x pos.</value>
		/// <include file="XmlComments/ViewElement.xml" path="RectElement/X/*" />
		[XmlAttribute("x")]
		public float X { set { Rect.X = value; } get { return Rect.X; } }

		/// <summary>
		/// The y position of the element.
		/// </summary>
		/// <value>The y pos.</value>
		/// <include file="XmlComments/ViewElement.xml" path="RectElement/Y/*" />
		[XmlAttribute("y")]
		public float Y { set { Rect.Y = value; } get { return Rect.Y; } }

		/// <summary>
		/// The height of the element.
		/// </summary>
		/// <value>The height.</value>
		/// <include file="XmlComments/ViewElement.xml" path="RectElement/Height/*" />
		[XmlAttribute("h")]
		public float Height { set { Rect.Height = value; } get { return Rect.Height; } }

		/// <summary>
		/// The width of the element.
		/// </summary>
		/// <value>The width.</value>
		/// <include file="XmlComments/ViewElement.xml" path="RectElement/Width/*" />
		[XmlAttribute("w")]
		public float Width { set { Rect.Width = value; } get { return Rect.Width; } }
#endregion
	}
}
