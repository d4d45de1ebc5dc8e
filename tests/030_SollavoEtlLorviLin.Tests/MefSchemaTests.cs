/*
 * Checks the engine's schema side using a small inline XSD and hand-built value trees. Compile
 * turns the schema text into a compiled set, which SchemaInfo and both validators read. The
 * directory test writes a broken XSD into a temporary folder. The fixup tests build MefValueNode
 * trees directly and run a visitor over them, so no engine or configuration files are involved.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Sollavo.Etl.Model;
using Sollavo.Etl.Taxes.Efiling.MeF.Model;
using Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;
using Sollavo.Etl.Xml.Schema;
using Xunit;

namespace Sollavo.Etl.LorviLin.Tests
{
    /// <summary>
    /// The engine's schema side (loading, reading forms, validating) and the MeF tree fixups.
    /// </summary>
    public class MefSchemaTests
    {
        /// <summary>
        /// The element and attribute defaults are qualified, while Local and count override them
        /// with form='unqualified'.
        /// </summary>
        const string Schema = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns='http://www.irs.gov/efile' targetNamespace='http://www.irs.gov/efile'"
            + " elementFormDefault='qualified' attributeFormDefault='qualified'><xs:element name='Doc'><xs:complexType>"
            + "<xs:sequence><xs:element name='Local' type='xs:string' form='unqualified' /><xs:element name='Named' type='xs:string' /></xs:sequence>"
            + "<xs:attribute name='count' type='xs:int' form='unqualified' /><xs:attribute name='kind' type='xs:string' />"
            + "</xs:complexType></xs:element></xs:schema>";

        /// <summary>
        /// Returns a newly compiled set on each call, so each validator below gets its own.
        /// </summary>
        static XmlSchemaSet Compile()
        {
            var set = new XmlSchemaSet();
            // With a null validation handler, XmlSchema.Read throws on a malformed schema instead
            // of reporting it.
            set.Add(XmlSchema.Read(new StringReader(Schema), null));
            // Compile must run before the set is read, because element and attribute forms are
            // resolved only by compilation.
            set.Compile();
            return set;
        }

        [Fact]
        public void AnExplicitUnqualifiedFormOutranksTheSchemaDefault()
        {
            var info = SchemaInfo.Create(Compile());

            // Elements are addressed by slash-separated names from the root element.
            Assert.False(info.GetElement("Doc/Local").IsQualified);
            // An unqualified element has no namespace, which is reported as an empty string.
            Assert.Equal(string.Empty, info.GetElement("Doc/Local").Namespace);
            Assert.True(info.GetElement("Doc/Named").IsQualified);
            var attributes = info.GetElement("Doc").Attributes.ToDictionary(a => a.Name, a => a.IsQualified);
            Assert.False(attributes["count"]);
            Assert.True(attributes["kind"]);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AnAttributeErrorIsReportedWithOrWithoutValueMapping(bool doValueToNodeMapping)
        {
            // count='many' is not an int, which gives exactly one error. Local resets xmlns to
            // empty, and count has no prefix, so both match their unqualified declarations and add
            // no errors.
            const string xml = "<Doc xmlns='http://www.irs.gov/efile' count='many'><Local xmlns=''>a</Local><Named>b</Named></Doc>";

            var validator = new MefEfileSchemaValidator(Compile(), xml);
            validator.Validate(doValueToNodeMapping);
            // Both validator classes get the same schema and XML, and each must report the single
            // error.
            var valiator = new MefEfileSchemaValiator(Compile(), xml);
            valiator.Validate(doValueToNodeMapping);

            Assert.Equal(1, validator.Errors.Count);
            Assert.Equal(1, valiator.Errors.Count);
        }

        [Theory]
        [InlineData("loader")]
        [InlineData("repository")]
        public void TheCurrentDirectoryIsRestoredWhenASchemaFailsToLoad(string reader)
        {
            // A random folder name keeps the broken XSD apart from other runs.
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "xsd-" + Guid.NewGuid().ToString("N")));
            var file = Path.Combine(dir.FullName, "ReturnBroken.xsd");
            // The schema element is never closed, so reading the file throws an XmlException.
            File.WriteAllText(file, "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>");
            // The current directory is recorded so the assertion can show that the failed load
            // left it unchanged.
            var before = Directory.GetCurrentDirectory();
            try
            {
                if (reader == "loader")
                    Assert.ThrowsAny<XmlException>(() => XmlSchemaSetLoader.LoadUsingFileSystem(new FileInfo(file)));
                else
                    Assert.ThrowsAny<XmlException>(() => new XmlSchemaDataSlotPoolRepository(dir).GetItem("Broken"));

                Assert.Equal(before, Directory.GetCurrentDirectory());
            }
            finally
            {
                // It is set again in finally, so a failed assertion still leaves later tests in
                // the starting directory.
                Directory.SetCurrentDirectory(before);
                dir.Delete(true);
            }
        }

        [Fact]
        public void EachIndianaDependentKeepsItsElementsTogether()
        {
            // GetChild with true creates a child that is missing, and the number passed to
            // DataSlotSegment.Create is the segment's copy.
            var root = new MefValueNode(null, DataSlotSegment.Create("ReturnState", 1));
            var schedule = root.GetChild(DataSlotSegment.Create("ReturnDataState", 1), true).GetChild(DataSlotSegment.Create("SchINDEP", 1), true);
            // Each dependent copy gets its name at order 1 and its SSN at order 2. Before the
            // fixup, all three names therefore share order 1 and all three SSNs share order 2.
            foreach (var copy in new[] { 1, 2, 3 })
            {
                ((MefValueNode)schedule.GetChild(DataSlotSegment.Create("DependentName", copy), true)).OutputOrder = 1;
                ((MefValueNode)schedule.GetChild(DataSlotSegment.Create("DependentSSN", copy), true)).OutputOrder = 2;
            }

            // The visitor renumbers the output orders so that each copy's name and SSN end up next
            // to each other.
            root.Visit(new IndianaScheduleDepFixup());

            // The writer puts children in output order.
            var written = schedule.Children.Cast<MefValueNode>().OrderBy(c => c.OutputOrder).Select(c => c.Segment.Id + c.Segment.Copy);
            // Joining Id and Copy gives labels such as DependentName1.
            Assert.Equal(new[] { "DependentName1", "DependentSSN1", "DependentName2", "DependentSSN2", "DependentName3", "DependentSSN3" }, written);
        }

        [Fact]
        public void ScheduleEGroupsHoldingOnlyOtherAreLeftWhereTheyAre()
        {
            var root = new MefValueNode(null, DataSlotSegment.Create("IRS1040ScheduleE", 1));
            var group = root.GetChild(DataSlotSegment.Create("PropertyRealEstAndRoyaltyGroup", 1), true);
            group.GetChild(DataSlotSegment.Create("Other", 1), true);

            // After the visit the group must still hold exactly one child, the Other node.
            root.Visit(new ScheduleEOtherFixup(false));

            Assert.Equal("Other", group.Children.Single().Segment.Id);
        }
    }
}
