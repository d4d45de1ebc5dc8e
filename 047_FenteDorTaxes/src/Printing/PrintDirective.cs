using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FenteDor.Taxes.Printing
{
    /// <summary>
    /// A PrintDirective defines a print job derived from the type of document and its data.
    /// A directive for each print job is apart of the set of PrintJobs.
    /// </summary>
    [Serializable]
    [XmlRoot("printDirective")]
    public class PrintDirective : IXmlSerializable
    {
        /// <summary>
        /// xml ctr
        /// </summary>
        public PrintDirective() { }

        /// <summary>
        /// Gets the schema used by the reader and writer.
        /// </summary>
        /// <remarks>
        /// This always returns <c>null</c>.
        /// </remarks>
        /// <returns>An <see cref="XmlSchema"/>, or <c>null</c>.</returns>
        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Converts the xml encoded data to an object.
        /// </summary>
        /// <param name="reader"></param>
        /// <exception cref="PrintException">
        /// <list type="bullet">
        /// <item>when node "type" is null</item>
        /// <item>when node type does not match the name of the derived class type</item>
        /// </list>
        /// </exception>
        public virtual void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            // The type attribute must equal the runtime class name, case included. A missing
            // attribute fails, and so does XML written by another subclass. Renaming a subclass
            // makes previously written XML unreadable.
            string type = reader.GetAttribute("type");
            if (type != GetType().Name)
            {
                throw new PrintException("Invalid print directive specified", type);
            }
        }

        /// <summary>
        /// Converts the object to an Xml encoded string.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }

            // Subclasses must call this before writing child elements, because XmlWriter accepts
            // attributes only before element content.
            writer.WriteAttributeString("type", GetType().Name);
        }
    }
}
