using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using NLog;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core
{
    /// <summary>
    /// Provides routines used for transforming XML
    /// </summary>
    public static class XmlTransformer
    {
        public static readonly Logger Log = LogManager.GetCurrentClassLogger();
        
        /// <summary>
        /// Transforms an XmlDocument object and replaces the existing
        /// XmlDocument with a transformed version.
        /// </summary>
        public static void DoTransformXml(ref XmlDocument xml, string xsltFileName, XsltArgumentList xsltArgs, XsltSettings xsltSettings)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml", "XmlDocument cannot be null");
            }

            if (string.IsNullOrEmpty(xsltFileName))
            {
                throw new ArgumentNullException("xsltFileName");
            }

            if (!File.Exists(xsltFileName))
            {
                throw new FileNotFoundException("XSL Transformation File not found: " + xsltFileName);
            }

            try
            {
                var transform = new XslCompiledTransform();
                // Null resolver: the stylesheet cannot pull in other stylesheets through import or
                // include.
                transform.Load(xsltFileName, xsltSettings, null);
                
                // Transform the XML into a memory stream
                var outputStream = new MemoryStream();
                transform.Transform(new XmlNodeReader(xml), xsltArgs, outputStream);
                // Rewind so Load reads the output from the start instead of from the end.
                outputStream.Position = 0;

                // Re-render the new XML back into the XmlDocument object
                xml.Load(outputStream);
            }
            catch (XsltException ex)
            {
                // Only transform errors are logged; the exception is rethrown with its stack
                // intact. Other exceptions pass through without logging.
                Log.ErrorException("An exception occured during transformation " + xsltFileName, ex);
                throw;
            }
        }
    }
}
