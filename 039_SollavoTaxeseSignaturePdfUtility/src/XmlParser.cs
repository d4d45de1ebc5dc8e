/*
 * Turns the XML string into signature forms with XmlSerializer, prohibiting DTDs and resolving no
 * external resources, then builds every signature's field name before returning the list.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Sollavo.Taxes.eSignature.PdfUtility
{
    using System.Collections.Generic;

    public class XmlParser
    {
        public static List<SignatureForm> ParseXmlDocument(string xml)
        {
            var serializer = new XmlSerializer(typeof(SignatureForms));
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var sr = new StringReader(xml))
            using (var reader = XmlReader.Create(sr, readerSettings))
            {
                var signatureForms = (SignatureForms)serializer.Deserialize(reader);
                // Names must be set here, since PdfUtility uses SignatureName as the field name.
                signatureForms.FillSignatureNames();
                return signatureForms.SignatureFormList;
            }
        }
    }
}
