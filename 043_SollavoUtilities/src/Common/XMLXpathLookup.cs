using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Sollavo.Utilities.Common
{
    /// <summary>
    /// A class that allows easy access to XML via Xpath.
    /// </summary>
    public class XmlXpathLookup
    {
        private XPathNavigator _navigator;
        private XPathDocument _document;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlXpathLookup"/> class.
        /// </summary>
        /// <param name="xmlStream">The XML stream.</param>
        public XmlXpathLookup(Stream xmlStream)
        {
            // The reader settings refuse a DTD and resolve no external resources.
            _document = new XPathDocument(XmlReader.Create(xmlStream, CreateReaderSettings()));
            _navigator = _document.CreateNavigator();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlXpathLookup"/> class.
        /// </summary>
        /// <param name="xml">The XML.</param> 
        public XmlXpathLookup(string xml)
        {
            MemoryStream stream = new MemoryStream();
            // The text is encoded as UTF-8 so the reader can decode the stream.
            byte[] buffer = Encoding.UTF8.GetBytes(xml);
            stream.Write(buffer,0, buffer.Length);
            stream.Position = 0;

            _document = new XPathDocument(XmlReader.Create(stream, CreateReaderSettings()));
            _navigator = _document.CreateNavigator();
        }

        /// <summary>
        /// Creates reader settings that do not resolve external entities.
        /// </summary>
        /// <returns>The reader settings.</returns>
        private static XmlReaderSettings CreateReaderSettings()
        {
            var settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            return settings;
        }

        /// <summary>
        /// Gets the value by XPath.
        /// </summary>
        /// <param name="xPath">The X path.</param>
        /// <returns>XPathNavigator</returns>
        private XPathNavigator GetSingleNodeNavigator(string xPath)
        {
            XPathNavigator result = _navigator.SelectSingleNode(xPath);
            if(result == null)
            {
                // A missing node is reported as an exception rather than a null result.
                throw new NullReferenceException(string.Format("xPath {0} did not return a valid node from xml", xPath));
            }

            return result;
        }

        /// <summary>
        /// Determines whether a node exists at the specified xPath.
        /// </summary>
        /// <param name="xPath">The X path.</param>
        /// <returns>
        ///     <c>true</c> if a node exists at the specified xPath; otherwise, <c>false</c>.
        /// </returns>
        public bool NodeExists(string xPath)
        {
            XPathNavigator result = _navigator.SelectSingleNode(xPath);
            return !(result == null);
        }

        /// <summary>
        /// Gets a string value by xPath.
        /// </summary>
        /// <param name="xPath">The X path.</param>
        /// <returns>The value</returns>
        public string GetStringValueByXpath(string xPath)
        {
            XPathNavigator result = GetSingleNodeNavigator(xPath);

            return result.Value;
        }

        /// <summary>
        /// Gets a double value by xPath.
        /// </summary>
        /// <param name="xPath">The X path.</param>
        /// <returns>The value</returns>
        public double GetDoubleValueByXpath(string xPath)
        {
            XPathNavigator result = GetSingleNodeNavigator(xPath);

            // An empty element such as <a/> gives 0 instead of a parse failure; an element with
            // non-numeric text still throws.
            if(!result.IsEmptyElement)
                return result.ValueAsDouble;

            return 0;
        }

        /// <summary>
        /// Gets a DateTime value by xPath.
        /// </summary>
        /// <param name="xPath">The X path.</param>
        /// <returns>The value</returns>
        public DateTime GetDateTimeValueByXpath(string xPath)
        {
            XPathNavigator result = GetSingleNodeNavigator(xPath);

            if(!result.IsEmptyElement)
                return result.ValueAsDateTime;

            // An empty element gives DateTime.MinValue.
            return DateTime.MinValue;
        }

        /// <summary>
        /// Gets an int value by xPath.
        /// </summary>
        /// <param name="xPath">The X path.</param>
        /// <returns>The value</returns>
        public int GetIntValueByXpath(string xPath)
        {
            XPathNavigator result = GetSingleNodeNavigator(xPath);

            if (!result.IsEmptyElement)
                return result.ValueAsInt;

            return 0;
        }

        /// <summary>
        /// Gets a boolean value by xPath.
        /// </summary>
        /// <param name="xPath">The X path.</param>
        /// <returns>The value</returns>
        public bool GetBooleanValueByXpath(string xPath)
        {
            XPathNavigator result = GetSingleNodeNavigator(xPath);

            // Empty elements are not special-cased here, so their empty text goes straight to the
            // boolean conversion.
            return result.ValueAsBoolean;
        }
    }
}
