using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FenteDor.Taxes.Printing
{
    /// <summary>
    /// A directive to print the 9325.
    /// </summary>
    public class PrintDirective9325 : PrintDirective, IXmlSerializable
    {
        /// <summary>
        /// Starts empty rather than null for the parameterless constructor.
        /// </summary>
        string _ackData = string.Empty;

        /// <summary>
        /// default ctor
        /// </summary>
        public PrintDirective9325() { }

        /// <summary>
        /// a ctor with the ack data supplied 
        /// </summary>
        /// <param name="ackData"></param>
        public PrintDirective9325(string ackData)
        {
            _ackData = ackData;
        }

        /// <summary>
        /// Gets and sets the acknowleding data for the 9325.
        /// </summary>
        public string AckData
        {
            get { return _ackData; }
            set { _ackData = value; }
        }

        /// <summary>
        /// So the writer knows which data to gather and is a requirement of the IXmlSerializeable interface
        /// </summary>
        /// <returns></returns>
        public override XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Converts the supplied xml to this type.
        /// </summary>
        /// <param name="reader"></param>
        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            // The type attribute is checked before any element is read.
            base.ReadXml(reader);
            // The element name must stay in step with the one WriteXml writes.
            _ackData = reader.ReadElementString("ackData");
        }

        /// <summary>
        /// Converts this instance to xml.
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }

            base.WriteXml(writer);
            // An empty AckData still writes an ackData element, so ReadXml finds it.
            writer.WriteElementString("ackData", _ackData);
        }
    }
}
