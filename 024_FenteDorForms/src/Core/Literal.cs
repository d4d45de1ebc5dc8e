namespace FenteDor.Forms.Core
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// The Literal class is used to provide the runtime text behind an item of a list and its associated value once it's been checked.
    /// </summary>
    [Serializable]
    [DebuggerDisplay( "Literal( Value:{Value} Text:{Text} )" )]
    public class Literal
    {
        private String _value = String.Empty;
        private String _text = String.Empty;

        public Literal()
        {
        }

        /// <param name="value">The string representation of the value.</param>
        public Literal ( string value )
        {
            // With one argument the display text and value are the same string.
            _text = value;
            _value = value;
        }

        /// <param name="value">The string representation of the value.</param>
        /// <param name="text">The text on the corresponding button.</param>
        public Literal ( string value, string text )
        {
            _value = value;
            _text = text;
        }

        /// <summary>
        /// Writes the value, then the text; Read must keep the same order.
        /// </summary>
        internal void Write ( BinaryWriter writer )
        {
            // BinaryWriter.Write throws on a null string, so Value and Text must not be null here.
            writer.Write ( Value );
            writer.Write ( Text );
        }

        internal static Literal Read ( BinaryReader reader )
        {
            // Reads in the order Write uses: value first, then text.
            String value = reader.ReadString();
            String text = reader.ReadString();
            return new Literal( value, text );
        }

        /// <summary>
        /// Returns the string representation of the value.
        /// </summary>
        [XmlAttribute ( "value" )]
        public String Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// The text on the corresponding button.
        /// </summary>
        [XmlAttribute ( "text" )]
        public String Text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
