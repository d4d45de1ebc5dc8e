/*
 * Loads an XML configuration file once, when the reader is built, and keeps the parsed document
 * for later reads. Read walks each Form element under the root and turns every Entry inside it
 * into a field entry that carries the form's Name, the field id, the length, the data type and an
 * optional format. ReadUrl returns the text of the root's URL element. Both methods need a
 * document with a root element.
 */
namespace Sollavo.Taxes.BankProducts.Xr.XRProcessor
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Formatting;
    using System.Xml.Linq;

    // the configuration reader
    public class XRConfigReader
    {
        /// <summary>
        /// Read adds to this same list and returns it, so each call appends every entry again to
        /// what earlier calls already added.
        /// </summary>
        private readonly List<XRConfigFieldEntry> configEntries;

        private string url;

        private XDocument xDocument;

        public XRConfigReader(string filename)
        {
            this.configEntries = new List<XRConfigFieldEntry>();
            this.url = string.Empty;

            if (!File.Exists(filename))
            {
                throw new FileNotFoundException(string.Format("XR config {0} file not found!", filename));
            }

            // The stream is closed once the document is parsed, so later reads work from memory
            // and not from the file.
            using (var stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                this.xDocument = XDocument.Load(stream);
            }
        }

        public List<XRConfigFieldEntry> Read()
        {
            var root = this.xDocument.Root;

            if (root == null)
            {
                throw new Exception("Invalid root element!");
            }

            var formElements = root.Elements("Form");

            foreach (var form in formElements)
            {
                // Name, FieldId, Length and Type are required. If one is missing, .Value throws
                // NullReferenceException, and a Length that is not an integer makes int.Parse
                // throw FormatException.
                string formId = form.Attribute("Name").Value;

                // Descendants finds Entry elements at any depth under the form, not only its
                // direct children.
                var myEntries = from e in form.Descendants("Entry") select e;

                foreach (var entry in myEntries)
                {
                    string fieldId = entry.Attribute("FieldId").Value;

                    int dataLen = int.Parse(entry.Attribute("Length").Value);

                    string typeString = entry.Attribute("Type").Value;
                    // Any Type other than numeric or logical, such as "Date", stays fdtString.
                    FieldDataType dataType = FieldDataType.fdtString;

                    if (typeString.Equals("numeric", StringComparison.CurrentCultureIgnoreCase))
                    {
                        dataType = FieldDataType.fdtNumeric;
                    }
                    else if (typeString.Equals("logical", StringComparison.CurrentCultureIgnoreCase))
                    {
                        dataType = FieldDataType.fdtLogical;
                    }

                    // Format is optional and becomes an empty string when absent.
                    string format = string.Empty;
                    var formatAttribute = entry.Attribute("Format");

                    if (formatAttribute != null)
                    {
                        format = formatAttribute.Value;
                    }

                    var config = new XRConfigFieldEntry
                    {
                        FormId = formId,
                        FieldId = fieldId,
                        DataLength = dataLen,
                        DataType = dataType,
                        Format = format,
                    };

                    this.configEntries.Add(config);
                }
            }

            return this.configEntries;
        }

        public string ReadUrl()
        {
            var root = this.xDocument.Root;

            if (root == null)
            {
                throw new Exception("Invalid root element!");
            }

            // Without a URL child, element is null and .Value throws NullReferenceException.
            var element = root.Element("URL");
            return element.Value;
        }
    }
}
