/*
 * Tests the XElement extension methods Append, Extract and GetAttributeValue. Numbers are written
 * under the current culture and read back under one that uses a comma for decimals. A missing
 * container element is read as an empty list of serializable items.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Sollavo.Tests
{
    public class XmlTests
    {
        /// <summary>
        /// Text is written with Append; the Width check below reads an appended value as an
        /// attribute.
        /// </summary>
        private class Line : IXElementSerializable
        {
            public string Text;
            public XElement ToXElement(string elementName) => new XElement(elementName).Append("Text", Text);
            public XElement ToXElement() => ToXElement("Line");
            public void LoadFromXElement(XElement element) => element.Extract("Text", (string t) => Text = t);
        }

        [Fact]
        public void NumberAttributesReadBackUnderACommaDecimalCulture()
        {
            var element = new XElement("Cell").Append("Width", 1.5);
            element.Add(new XAttribute("Amount", 2.25m));
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as the decimal separator, so a culture-dependent parse would
            // misread "1.5". The finally block restores the thread's previous culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                double width = 0;
                element.Extract("Width", (double w) => width = w);
                Assert.Equal(1.5, width);
                Assert.Equal(1.5, element.GetAttributeValue<double>("Width"));
                Assert.Equal(2.25m, element.GetAttributeValue<decimal>("Amount"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AMissingContainerReadsAsNoItems()
        {
            Line[] lines = null;
            // Assert.Empty fails on null, so Extract must still call the callback with an empty
            // sequence when "Lines" is absent.
            new XElement("Form").Extract<Line>("Lines", "Line", items => lines = items.ToArray());
            Assert.Empty(lines);

            var form = new XElement("Form", new XElement("Lines", new Line { Text = "a" }.ToXElement()));
            form.Extract<Line>("Lines", "Line", items => lines = items.ToArray());
            Assert.Equal("a", lines.Single().Text);
        }
    }
}
