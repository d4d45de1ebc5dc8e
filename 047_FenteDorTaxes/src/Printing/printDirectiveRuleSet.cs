using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FenteDor.Taxes.Printing
{
    /// <summary>
    /// Defines a set of python rules.
    /// </summary>
    [Serializable]
    public class printDirectiveRuleSet : PrintDirective, IXmlSerializable
    {
        /// <summary>
        /// Starts empty; the constructor may replace it with null.
        /// </summary>
        string _xmlRules = string.Empty;

        /// <summary>
        /// Initializes with the python rules.
        /// </summary>
        /// <param name="xmlRules"></param>
        public printDirectiveRuleSet(string xmlRules)
        {
            _xmlRules = xmlRules;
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

            base.ReadXml(reader);
            _xmlRules = reader.ReadInnerXml();
        }

        /// <summary>
        /// Converts this instance to xml.
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }

            base.WriteXml(writer);
            // WriteRaw emits the text unescaped, so _xmlRules must already be well-formed XML or
            // the output breaks.
            writer.WriteRaw(_xmlRules);
        }
    }

}
