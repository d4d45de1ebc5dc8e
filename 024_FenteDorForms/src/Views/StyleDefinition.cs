using System;
using System.Xml.Serialization;
using System.Drawing;
using System.IO;
using System.Xml;

namespace FenteDor.Forms.Views
{
	/// <summary>
	/// StyleDefinition object.
	/// </summary>
	[Serializable]
	public class StyleDefinition : ViewElement
	{
        /// <summary>
        /// Get or set the Font Family
        /// </summary>
        [XmlAttribute("font-family")]
		public string FontFamily;

        /// <summary>
        /// Font Style 
        /// </summary>
        [XmlAttribute("font-style")]
		public FontStyle Style;

        /// <summary>
        /// Size of the font
        /// </summary>
        [XmlAttribute("size")]
		public float Size;

        /// <summary>
        /// Unit of the Font
        /// </summary>
        [XmlAttribute("unit")]
		public GraphicsUnit Unit;

        /// <summary>
        /// Defines the Scale
        /// </summary>
        [XmlAttribute("scale")]
		public int Scale;

        /// <summary>
        /// Implements paramterless constructor
        /// </summary>
        public StyleDefinition()
        {
        }

        /// <summary>
        /// StyleDefinition constructor which takes some paremters to defines a style definition
        /// </summary>
        /// <param name="id">identifier id</param>
        /// <param name="fontFamily">Font Family Name</param>
        /// <param name="style">Font Style</param>
        /// <param name="size">Font Size</param>
        /// <param name="unit">Font Unit</param>
        public StyleDefinition(int id, string fontFamily, FontStyle style, float size, GraphicsUnit unit)
            : this()
        {
            this.Id = id;
            this.FontFamily = fontFamily;
            this.Style = style;
            this.Size = size;
            this.Unit = unit;

        }

        /// <summary>
        /// Load method of Binary reader
        /// </summary>
        /// <param name="reader">reader to load the data</param>
        internal override void Load(BinaryReader reader)
        {
            base.Load(reader);
            this.FontFamily = reader.ReadString();
            // Enum values are stored by name, so renaming a FontStyle or GraphicsUnit member
            // breaks data saved earlier. Flag combinations round-trip as comma-separated names
            // such as "Bold, Italic".
            this.Style = (FontStyle)Enum.Parse(typeof(FontStyle), reader.ReadString(), false);
            this.Size = reader.ReadSingle();
            this.Unit = (GraphicsUnit)Enum.Parse(typeof(GraphicsUnit), reader.ReadString(), false);
            this.Scale = reader.ReadInt32();
        }


        /// <summary>
        /// Save method of Binary Writer
        /// </summary>
        /// <param name="writer">writer to save the reader</param>
        internal override void Save(BinaryWriter writer)
        {
            base.Save(writer);
            // A null FontFamily makes BinaryWriter.Write throw, so a style must have a family
            // before it is saved.
            writer.Write(this.FontFamily);
            writer.Write(this.Style.ToString());
            writer.Write(this.Size);
            writer.Write(this.Unit.ToString());
            writer.Write(this.Scale);
        }

		/// <summary>
		/// Returns the Font
		/// </summary>
		public Font GetFont()
		{
			// Each call creates a new GDI+ Font, and the caller owns it and must dispose it.
			return new Font(FontFamily, Size, Style, Unit);
		}
	}
}
