using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FenteDor.Taxes.Printing
{
    /// <summary>
    /// Defines a print directive derived from a named form that will be pulled from the local file system.
    /// </summary>
    [Serializable]
    [XmlRoot("printDirective")]
    public class PrintDirectiveNamedForm : PrintDirective, IXmlSerializable
    {
        /// <summary>
        /// Default ctr.
        /// </summary>
        public PrintDirectiveNamedForm() : this(string.Empty, 1) { }
        
        /// <summary>
        /// Ctr with default copies value.
        /// </summary>
        /// <param name="formName"></param>
        public PrintDirectiveNamedForm(string formName) : this(formName, 1) { }

        /// <summary>
        /// Ctr with params.
        /// </summary>
        /// <param name="formName"></param>
        /// <param name="copies"></param>
        public PrintDirectiveNamedForm(string formName, int copies)
        {
            // Shorter constructors pass 1 copy and, for the default, an empty form name.
            FormName = formName;
            Copies = copies;
        }
        
        /// <summary>
        /// The number of copies of the named form.
        /// </summary>
        public int Copies { get; set; }
        
        /// <summary>
        /// The name of the form.
        /// </summary>
        public string FormName { get; set; }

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
            this.FormName = reader.ReadElementString("formName");
            // Elements are read in sequence, so they must come as formName then copies, the order
            // WriteXml uses. A non-integer copies value throws FormatException.
            this.Copies = Convert.ToInt32(reader.ReadElementString("copies"));
        }

        /// <summary>
        /// Converts this instance to xml.
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }

            base.WriteXml(writer);
            writer.WriteElementString("formName", this.FormName);
            writer.WriteElementString("copies", this.Copies.ToString());
        }
    }
}
