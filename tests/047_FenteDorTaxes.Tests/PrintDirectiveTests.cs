/*
 * Writes a print directive rule set to XML inside a wrapper element, reads it into an empty rule
 * set, and writes it again. The Write helper supplies the enclosing printDirective element and
 * leaves out the XML declaration, so the directive writes only its own content. Comparing the two
 * strings tests the round trip without depending on how the rules are held.
 */
using System.IO;
using System.Xml;
using FenteDor.Taxes.Printing;
using Xunit;

namespace FenteDor.Taxes.Tests
{
    public class PrintDirectiveTests
    {
        static string Write(PrintDirective directive)
        {
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("printDirective");
                directive.WriteXml(writer);
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        [Fact]
        public void ARuleSetReadsBackTheRulesItWrote()
        {
            string xml = Write(new printDirectiveRuleSet("<rule form=\"1040\">print</rule><rule form=\"W2\">skip</rule>"));

            var read = new printDirectiveRuleSet(null);
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                reader.MoveToContent();
                read.ReadXml(reader);
            }

            Assert.Equal(xml, Write(read));
        }
    }
}
