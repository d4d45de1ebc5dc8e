/*
 * Tests for repository creation and the readers that feed mapping scripts. They use fixture
 * folders beside the test binaries: Control with Schemas and Bindings, and US. Some tests instead
 * build throwaway temporary directories holding hand-written template XML. They check schema and
 * module slot pools, module binding pools, BindingPoolRepository keys, and how agency
 * configuration is appended. They also check the data slot processor, which points bindings at a
 * schema's slots, and round-trip its output through the XML binding writer and reader. Temporary
 * directories are deleted in finally blocks, even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Sollavo.Etl.IO.Xml;
using Sollavo.Etl.Processing;
using Sollavo.Etl.Storage;
using Sollavo.Etl.Support.Kman.Data;
using Sollavo.Etl.Support.Lorvilin.Configuration;
using Sollavo.Etl.Support.Scripting;
using Xunit;

namespace Sollavo.Etl.Support.Tests
{
    /// <summary>
    /// The mapping scripts' repositories over an e-file schema and a binding pool, and the
    /// processor that points bindings at the schema's slots.
    /// </summary>
    public class RepositoryTests
    {
        /// <summary>
        /// Fixture root that holds the Schemas and Bindings folders used below.
        /// </summary>
        static readonly string Control = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Control");

        /// <summary>
        /// A slot repository keyed by schema name, as in "IRS1040". Both the schema test and the
        /// processor tests use it.
        /// </summary>
        static IItemRepository<string, IDataSlotPool> SchemaSlots()
        {
            return RepositoryFactory.CreateFileSystemRepository<IItemRepository<string, IDataSlotPool>>(
                RepositoryKind.Slot, RepositoryProvider.Schema, Path.Combine(Control, "Schemas"));
        }

        [Fact]
        public void TheSchemaSlotPoolHoldsEveryElementAndMarksAttributes()
        {
            // ToDictionary throws on a repeated Id, so the pool must also hold each slot path only
            // once.
            var slots = SchemaSlots().GetItem("IRS1040").Items.ToDictionary(s => s.Id);

            Assert.Contains("Return/ReturnData/IRS1040/WagesAmt", slots.Keys);
            // An attribute slot carries the attribute marker on its last segment, while a plain
            // element's last segment has no metadata at all.
            Assert.True(slots["Return/ReturnData/IRS1040/documentId"].LastSegment.Metadata.HasValue(StandardMetadata.DataSlotSegmentIsAttribute));
            Assert.False(slots["Return/ReturnData/IRS1040/WagesAmt"].LastSegment.HasMetadata);
        }

        [Fact]
        public void TheModuleSlotPoolHoldsEachFormEntryAndMarksRepeatingForms()
        {
            var repository = RepositoryFactory.CreateFileSystemRepository<IItemRepository<string, IDataSlotPool>>(
                RepositoryKind.Slot, RepositoryProvider.Kman, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "US"));

            // Assert.Single requires the US folder to give exactly one pool and returns its key.
            var slots = repository.GetItem(Assert.Single(repository.Keys)).Items;

            Assert.Equal(5, slots.Count);
            // Segments are module, module, form, entry. Index 2 is the form segment, whose repeat
            // flag is compared for W2 and for the SSN slot.
            var w2 = slots.Single(s => s.Segments.Select(g => g.Id).SequenceEqual(new[] { "US", "US", "W2", "WAGES" }));
            Assert.True(w2[2].SupportsMultipleCopies());
            Assert.False(slots.Single(s => s.LastSegment.Id == "SSN")[2].SupportsMultipleCopies());
        }

        [Fact]
        public void TheModuleBindingPoolJoinsFormEntriesToTemplatePaths()
        {
            var repository = RepositoryFactory.CreateFileSystemRepository<IItemRepository<string, IBindingPool>>(
                RepositoryKind.Binding, RepositoryProvider.Kman, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "US"));

            var pool = repository.GetItem(Assert.Single(repository.Keys));

            Assert.Equal("IRS1040", pool.Name);
            // Source segment ids joined with ":" make each key. Duplicates would make ToDictionary
            // throw, so the five bindings must have distinct sources.
            var bindings = pool.Items.ToDictionary(b => string.Join(":", b.Source.Segments.Select(g => g.Id)), b => b);
            Assert.Equal(5, bindings.Count);
            // The template's mef:sequence wrapper is not part of the path.
            Assert.Equal("Return/ReturnData/IRSW2/WagesAmt", bindings["US:US:W2:WAGES"].Destination.Id);
            Assert.True(bindings["US:US:W2:WAGES"].Source[2].SupportsMultipleCopies());
            Assert.Equal("Return/ReturnHeader/PrimarySSN", bindings["US:US:F1040:SSN"].Destination.Id);
        }

        [Fact]
        public void ThePoolRepositoryListsEachTemplateOfItsModulesOnce()
        {
            // A random directory under the temp path keeps runs apart, and the template file goes
            // in a US subfolder.
            var root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            File.WriteAllText(Path.Combine(root.CreateSubdirectory("US").FullName, "USefile.xml"),
                "<SuperTemplate><Template sourceDocument=\"IRS1040Return.xsd\"/><Template sourceDocument=\"IRS1040XReturn.xsd\"/></SuperTemplate>");
            try
            {
                // Keys come from each template's sourceDocument. For example, IRS1040Return.xsd
                // gives IRS1040, and IRS1040XReturn.xsd gives IRS1040X.
                Assert.Equal(new[] { "IRS1040", "IRS1040X" }, new BindingPoolRepository(root).Keys.OrderBy(k => k));
            }
            finally
            {
                root.Delete(true);
            }
        }

        [Fact]
        public void ABoundElementOutsideTheTemplatesNamespacesIsIndexed()
        {
            var root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            // The first template binds an element in namespace urn:b, which its defaultNamespace
            // does not declare. Both templates must still yield a key.
            File.WriteAllText(Path.Combine(root.CreateSubdirectory("US").FullName, "USefile.xml"),
                "<SuperTemplate><Template sourceDocument=\"IRS1040Return.xsd\" defaultNamespace=\"urn:a\" xmlns:a=\"urn:a\"><a:Return><b:Nm xmlns:b=\"urn:b\" key=\"1\"/></a:Return></Template>" +
                "<Template sourceDocument=\"IRS1040XReturn.xsd\"><Return><TaxYr key=\"1\"/></Return></Template></SuperTemplate>");
            try
            {
                Assert.Equal(new[] { "IRS1040", "IRS1040X" }, new BindingPoolRepository(root).Keys.OrderBy(k => k));
            }
            finally
            {
                root.Delete(true);
            }
        }

        [Fact]
        public void AKeyUsedThreeTimesInATemplateIsIndexed()
        {
            var root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            // The file's root is a lone Template with no SuperTemplate around it. The same key is
            // used on three sibling elements.
            File.WriteAllText(Path.Combine(root.CreateSubdirectory("US").FullName, "USefile.xml"),
                "<Template sourceDocument=\"IRS1040Return.xsd\" defaultNamespace=\"urn:a\" xmlns:a=\"urn:a\"><a:Return><a:A key=\"1\"/><a:B key=\"1\"/><a:C key=\"1\"/></a:Return></Template>");
            try
            {
                Assert.Equal(new[] { "IRS1040" }, new BindingPoolRepository(root).Keys);
            }
            finally
            {
                root.Delete(true);
            }
        }

        [Fact]
        public void AgencyEntriesAndTargetsGetTheAttachmentMaps()
        {
            // Wraps a fragment in a Configuration that has both repository roots, returning a
            // fresh stream on each call.
            Func<string, Stream> xml = s => new MemoryStream(Encoding.UTF8.GetBytes("<Configuration><BindingRepository Root=\"b\"/><SchemaRepository Root=\"s\"/>" + s + "</Configuration>"));
            var config = new XmlEtlConfigurationReader().Read(xml("<ModuleMaps><Map Module=\"US\" Target=\"IRS1040\" Bindings=\"US1040\" Schemas=\"IRS1040\"/>" +
                "<Map Module=\"CA\" Target=\"CA540\" Bindings=\"CA540\" Schemas=\"CA540\"/></ModuleMaps>" +
                "<AttachmentMaps><Target name=\"IRS1040\"><Map elementPath=\"a\" elementValue=\"b\"/></Target></AttachmentMaps>"));

            // Appends an agency file that adds an attachment map for CA540 and no module maps. The
            // next call adds a US map with an EfileKind.
            XmlAgencyEtlConfigurationReader.AppendAgencyConfig(xml("<ModuleMaps/><AttachmentMaps><Target name=\"CA540\"><Map elementPath=\"a\" elementValue=\"b\"/></Target></AttachmentMaps>"), ref config);
            XmlAgencyEtlConfigurationReader.AppendAgencyConfig(xml("<ModuleMaps><Map Module=\"US\" EfileKind=\"X\" Target=\"IRS1040\" Bindings=\"US1040\" Schemas=\"IRS1040\"/></ModuleMaps>"), ref config);

            // After both appends, every module map must carry the AttachmentMaps option.
            Assert.All(config.ModuleMap.Items, m => Assert.True(m.Options.HasOption("AttachmentMaps")));
        }

        [Fact]
        public void BindingsArePointedAtTheSchemasSlots()
        {
            var slots = SchemaSlots();
            var bindings = RepositoryFactory.CreateFileSystemRepository<IItemRepository<string, IBindingPool>>(
                RepositoryKind.Binding, RepositoryProvider.EtlTarget, Path.Combine(Control, "Bindings"));
            var pool = bindings.GetItem("US1040");

            // Resolves the US1040 bindings against the IRS1040 schema slots, under the export name
            // given in the ExportResult.
            var result = RepositoryFactory.CreateDataSlotProcessor(slots).Process(new ExportResult("Bindings", "US1040"), pool, "IRS1040");

            Assert.True(result.IsSuccess);
            var schemaSlots = slots.GetItem("IRS1040").Items;
            // The processor must keep every binding, in the same order and with the same
            // destination paths.
            Assert.Equal(pool.Items.Select(b => b.Destination.Id), result.Value.Items.Select(b => b.Destination.Id));
            // Contains compares by slot equality, so each resolved destination must equal one of
            // the schema's slots.
            Assert.All(result.Value.Items, b => Assert.Contains(b.Destination, schemaSlots));

            // Written and read back, each destination keeps the schema's repeating segment.
            var file = new MemoryStream();
            new XmlBindingPoolWriter().Write(file, result.Value);
            file.Position = 0;
            var read = new XmlBindingPoolReader(DataSlot.DefaultParser, DataSlot.DefaultParser).Read(file).Items;
            // SelectMany flattens the indexes, so { 2, 2 } means two bindings were read, each with
            // exactly one junction at segment index 2.
            Assert.Equal(new[] { 2, 2 }, read.SelectMany(b => b.Destination.GetCardinalityJunctionSegmentIndexes()));
        }

        [Fact]
        public void AnUnknownSchemaOrAMissingPathIsRefused()
        {
            var empty = new BindingPool("empty");
            // An unknown schema gives a failed result rather than an exception.
            Assert.False(RepositoryFactory.CreateDataSlotProcessor(SchemaSlots()).Process(new ExportResult("x", "y"), empty, "IRS9999").IsSuccess);
            // Leaving out the root path throws instead of returning a repository.
            Assert.Throws<ArgumentNullException>(() => RepositoryFactory.CreateFileSystemRepository(RepositoryKind.Slot, RepositoryProvider.Schema));
            // The Schema kind with the Kman provider gives null.
            Assert.Null(RepositoryFactory.CreateFileSystemRepository(RepositoryKind.Schema, RepositoryProvider.Kman, Control));
        }
    }
}
