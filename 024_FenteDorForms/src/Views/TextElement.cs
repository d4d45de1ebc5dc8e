using System;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.IO;
using System.Text;

namespace FenteDor.Forms.Views
{
	/// <summary>
	/// TextElement object.
	/// </summary>
	[Serializable]
	public class TextElement : RectElement
	{
        /// <summary>
        /// Style Definition
        /// </summary>
        [XmlIgnore]
		public StyleDefinition Style;

        /// <summary>
        /// The Id of Style
        /// </summary>
        [XmlAttribute("style")]
		public int StyleId;

        /// <summary>
        /// The Color Style Name
        /// </summary>
        [XmlAttribute("color-style")]
		public string ColorStyleName;

        /// <summary>
        /// The Alignment of the text element
        /// </summary>
        [XmlAttribute("align")]
		public StringAlignment Alignment;

		/// <summary>
		/// Text Property
		/// </summary>
        [XmlText]
		public string Text;


        private StringFormat _drawFormat = new StringFormat(StringFormat.GenericDefault);
		/// <summary>
		/// Scale defaults to 100 and the pad character to '.' when the XML omits them.
		/// </summary>
		private int _scale = 100;   // defaults
		private char _padChar = '.';

	    /// <summary>
        /// Paramterless constructor to intial values
        /// </summary>
        public TextElement()
        {

        }


        /// <summary>
        /// Load method to binary reader
        /// </summary>
        /// <param name="reader">reader to load the data</param>
        internal override void Load(BinaryReader reader)
        {
            base.Load(reader);
            StyleId = reader.ReadInt32();
            ColorStyleName = reader.ReadString();
            Alignment = (StringAlignment)reader.ReadInt32();
            int count = reader.ReadInt32();
            // Text is stored as a byte count followed by UTF-16 bytes, not as a BinaryWriter
            // string, so Load and Save must keep this layout matched.
            byte[] result = reader.ReadBytes(count);
            Text = Encoding.Unicode.GetString(result);
            // Scale is not part of the binary layout; after Load it keeps its default of 100.
            PadChar = reader.ReadChar();
        }

        /// <summary>
        /// Save method of Binary writer
        /// </summary>
        /// <param name="writer">write to save the data</param>
        internal override void Save(BinaryWriter writer)
        {
            base.Save(writer);
            writer.Write(StyleId);
            writer.Write(ColorStyleName);
            writer.Write((int)Alignment);

            // A null Text makes GetBytes throw, so text must be set, even to empty, before saving.
            byte[] buf = Encoding.Unicode.GetBytes(Text);
            writer.Write(buf.Length);
            writer.Write(buf);
            writer.Write(PadChar);
        }

		/// <summary>
		/// DrawFormat property to hold draw format values
		/// </summary>
        [XmlIgnore]
        public StringFormat DrawFormat
        {
            get
            {
                // Alignment sets both horizontal and vertical alignment, so Near places text at
                // the top left and Center centres it both ways.
                _drawFormat.Alignment = Alignment;
                _drawFormat.LineAlignment = Alignment;
                _drawFormat.Trimming = StringTrimming.None;
                // Every caller gets the same StringFormat instance, updated on each read; anyone
                // who needs a separate copy must clone it.
                return _drawFormat;
            }
        }


        /// <summary>
        /// Scale Property.
        /// </summary>
		[XmlAttribute("scale")]
		public int Scale
		{
			get { return _scale; }
			set { _scale = value; }
		}

        /// <summary>
        /// PadChar property
        /// </summary>
		[XmlAttribute]
		public char PadChar
		{
			get { return _padChar; }
			set { _padChar = value; }
		}
	}
}
