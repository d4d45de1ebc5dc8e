/*
 * Runs the e-file job end to end against a private copy of the deployed Control/Mef tree. The
 * constructor copies that tree into a fresh temporary folder and builds the engine from the copied
 * configuration. Each test loads pipe-separated binder entries into a source adaptor, asks the
 * engine for an e-file, and then either reads the e-file XML or traces an element back to its
 * entry through the XPath mapper. xUnit creates a new instance for each test, so every test gets
 * its own folder and engine, and Dispose deletes that folder afterwards. Result lists here count
 * from 1, so a Count of 1 is read back as element [1].
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Sollavo.Etl.LorviLin.Internal;
using Sollavo.Etl.LorviLin.Internal.Configuration;
using Sollavo.Etl.LorviLin.Interop;
using Xunit;

namespace Sollavo.Etl.LorviLin.Tests
{
    /// <summary>
    /// The e-file job as the desktop program runs it: engine from a configuration, the pool's slots
    /// answered from the binder, CreateEfile; then the reject lookup on the decorated e-file.
    /// </summary>
    public class EfileTests : IDisposable
    {
        /// <summary>
        /// Every element read from EfileData is qualified with this namespace, so lookups combine
        /// it with the local name.
        /// </summary>
        static readonly XNamespace Efile = "http://www.irs.gov/efile";
        /// <summary>
        /// A new GUID per instance keeps repeated or parallel runs from sharing a folder; the "N"
        /// format drops the dashes.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "etl-" + Guid.NewGuid().ToString("N"));
        readonly IEngineAdaptor _engine;

        /// <summary>
        /// Each entry is a colon-separated path ending in Form[copy]:Entry[copy], then = and the
        /// value, and is closed by a pipe. The trailing pipe lets tests append more entries by
        /// plain concatenation.
        /// </summary>
        const string Binder = "US:M:F1040[1]:SWID[1]=00000000|US:M:F1040[1]:SSN[1]=123-45-6789|US:M:F1040[1]:NAME[1]=Jordan Sample|"
                            + "US:M:F1040[1]:TAXYEAR[1]=2024|US:M:F1040[1]:WAGES[1]=52000|US:M:F1040[1]:SIGNED[1]=04/10/2025|";

        public EfileTests()
        {
            // The source is the Control/Mef tree deployed beside the test assembly; copying the
            // whole tree keeps the configuration and the folders it names together under _dir.
            var source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Control", "Mef");
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // source.Length + 1 strips the source folder and its separator, so a file at
                // source/Sub/x.xsd lands at _dir/Sub/x.xsd.
                var target = Path.Combine(_dir, file.Substring(source.Length + 1));
                // The first file also creates _dir itself; for a folder that already exists the
                // call does nothing.
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            var factory = new EtlEngineFactory();
            var configuration = factory.CreateConfiguration();
            // The configuration is named by full path here; how a bare name is resolved against
            // the working folder is checked in its own test below.
            configuration.ConfigFile = Path.Combine(_dir, "Base.Config.mefcfg");
            _engine = factory.CreateEngine(configuration);
        }

        public void Dispose()
        {
            // The recursive delete removes the whole copied tree after each test.
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The shared three-step path: a fresh adaptor for US/DEFAULT, the binder text loaded into
        /// its slots, then CreateEfile with that adaptor. Tests that need the adaptor itself repeat
        /// these steps inline.
        /// </summary>
        IEtlEfileResult CreateEfile(string binderData)
        {
            var adaptor = _engine.CreateSourceConnectorAdaptor("US", "DEFAULT");
            adaptor.SetBinderData(binderData);
            return _engine.CreateEfile("US", "DEFAULT", adaptor);
        }

        [Fact]
        public void CreateEfileWritesTheBinderValuesInTheSchemaTypesForms()
        {
            var adaptor = _engine.CreateSourceConnectorAdaptor("US", "DEFAULT");
            // GetPoolData lists the pool's slot names separated by pipes, with no copy indexes;
            // WAGES must be among them before any binder data is set.
            Assert.Contains("US:M:F1040:WAGES", adaptor.GetPoolData().Split('|'));
            // PHONE and DIGITAL appear only in this test, so the PhoneNum and DigitalAssetsInd
            // checked below come from these two entries.
            adaptor.SetBinderData(Binder + "US:M:F1040[1]:PHONE[1]=555-010-0199|US:M:F1040[1]:DIGITAL[1]=1|");

            var result = _engine.CreateEfile("US", "DEFAULT", adaptor);

            Assert.Equal(0, result.EntryErrors.Count);
            Assert.Equal("2024v1.0", result.SchemaVersion);
            Assert.Equal("1040", result.SubmissionType);
            var root = XElement.Parse(result.EfileData);
            var header = root.Element(Efile + "ReturnHeader");
            // SoftwareId does not echo the binder's SWID entry. SSN and phone are written with
            // their dashes removed, as the schema types require.
            Assert.Equal("24000001", (string)header.Element(Efile + "SoftwareId"));
            Assert.Equal("123456789", (string)header.Element(Efile + "PrimarySSN"));
            Assert.Equal("5550100199", (string)header.Element(Efile + "PhoneNum"));
            // ReturnTs must equal the timestamp reported on the result, so both are taken from one
            // value.
            Assert.Equal(result.ReturnTimestamp, (string)header.Element(Efile + "ReturnTs"));
            Assert.Equal("2024v1.0", (string)root.Attribute("returnVersion"));
            var data = root.Element(Efile + "ReturnData");
            // documentCnt counts the forms under ReturnData; only IRS1040 is filed here, which
            // gives 1.
            Assert.Equal("1", (string)data.Attribute("documentCnt"));
            var form = data.Element(Efile + "IRS1040");
            Assert.NotNull(form.Attribute("documentId"));
            Assert.Equal("52000", (string)form.Element(Efile + "WagesAmt"));
            // A checkbox entry of 1 is written as X, and the signature date is rewritten from
            // month/day/year into year-month-day.
            Assert.Equal("X", (string)form.Element(Efile + "DigitalAssetsInd"));
            Assert.Equal("2025-04-10", (string)form.Element(Efile + "SignatureDt"));
        }

        [Fact]
        public void EachCopyOfARepeatingFormGetsItsOwnElementAndItsRejectPointsAtIt()
        {
            // Three W2 copies are given. The third holds only WAGES, yet still gets its own
            // element.
            var result = CreateEfile(Binder + "US:M:W2[1]:EMPLOYER[1]=Harbor Freight Lines|US:M:W2[1]:WAGES[1]=30000|"
                + "US:M:W2[2]:EMPLOYER[1]=Maple Dental Group|US:M:W2[2]:WAGES[1]=15000|US:M:W2[3]:WAGES[1]=7000|");

            var w2s = XElement.Parse(result.EfileData).Element(Efile + "ReturnData").Elements(Efile + "IRSW2").ToList();
            // Elements follow copy order, which the wages 30000, 15000, 7000 show.
            Assert.Equal(new[] { "30000", "15000", "7000" }, w2s.Select(w => (string)w.Element(Efile + "WagesAmt")));
            Assert.Equal("Maple Dental Group", (string)w2s[1].Element(Efile + "EmployerNm"));
            // The [2] in the path picks the second IRSW2. The mapper reads the decorated e-file,
            // which carries the binder references, and so reports W2 copy 2.
            var reject = _engine.CreateXPathMapper().GetElementReferences(
                "efile:Return/efile:ReturnData/efile:IRSW2[2]/efile:WagesAmt", "15000", result.DecoratedEfileData)[1];
            Assert.Equal("W2", reject.EntryReference.Form);
            Assert.Equal(2, reject.EntryReference.FormCopy);
        }

        [Fact]
        public void RejectLookupFindsTheBinderEntryOfAnEfileElement()
        {
            // The mapper needs DecoratedEfileData, not EfileData, to trace an element back to its
            // entry.
            var decorated = CreateEfile(Binder).DecoratedEfileData;

            var rejects = _engine.CreateXPathMapper().GetElementReferences(
                "efile:Return/efile:ReturnData/efile:IRS1040/efile:WagesAmt", "52000", decorated);

            // There is a single match, read at index 1.
            Assert.Equal(1, rejects.Count);
            var reject = rejects[1];
            // Package, Form and Entry together identify the binder entry; only Form and Entry
            // appear in the binder text itself.
            Assert.Equal("INDIVIDUAL", reject.EntryReference.Package);
            Assert.Equal("F1040", reject.EntryReference.Form);
            Assert.Equal("WAGES", reject.EntryReference.Entry);
            Assert.Equal("52000", reject.Value);
        }

        [Fact]
        public void WithoutADecoratedEfileTheRejectIsLookedUpInTheModulesBindings()
        {
            // This overload takes the module in place of a decorated e-file and searches the
            // module's bindings, so no e-file has to be created first.
            var rejects = _engine.CreateXPathMapper().GetElementReferences("US", "DEFAULT",
                "efile:Return/efile:ReturnHeader/efile:PrimarySSN", "123456789");

            Assert.Equal(1, rejects.Count);
            Assert.Equal("SSN", rejects[1].EntryReference.Entry);
            // On this path the entry copy comes back as 0.
            Assert.Equal(0, rejects[1].EntryReference.EntryCopy);
        }

        [Fact]
        public void AnUncheckedBoxAndAnEmptyEntryAreLeftOut()
        {
            // DIGITAL=0 and an empty PHONE produce no element at all, not an empty one.
            var form = XElement.Parse(CreateEfile(Binder + "US:M:F1040[1]:DIGITAL[1]=0|US:M:F1040[1]:PHONE[1]=|").EfileData)
                .Element(Efile + "ReturnData").Element(Efile + "IRS1040");

            Assert.Null(form.Element(Efile + "DigitalAssetsInd"));
            // The plain Binder has no PHONE entry, so PhoneNum must be absent there too.
            Assert.Null(XElement.Parse(CreateEfile(Binder).EfileData).Element(Efile + "ReturnHeader").Element(Efile + "PhoneNum"));
        }

        [Fact]
        public void SchemaErrorsComeBackAgainstTheBinderEntry()
        {
            // A 40-character name fails schema validation. The error is mapped back to the NAME
            // entry on F1040.
            var result = CreateEfile(Binder.Replace("Jordan Sample", new string('N', 40)));

            Assert.Equal(1, result.EntryErrors.Count);
            var error = result.EntryErrors[1];
            Assert.Equal("NAME", error.EntryReference.Entry);
            Assert.Equal("F1040", error.EntryReference.Form);
        }

        [Fact]
        public void AConfigurationNamedWithoutAFolderIsReadFromTheWorkingFolder()
        {
            // The working folder is shared by the whole process, so it is restored in finally even
            // if the read throws.
            var workingFolder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = _dir;
            EtlConfiguration cfg;
            try
            {
                // The bare file name is resolved against the working folder, which is _dir at this
                // point.
                cfg = EtlConfiguration.ReadFromFile("Base.Config.mefcfg");
            }
            finally
            {
                Environment.CurrentDirectory = workingFolder;
            }

            // The copied configuration maps exactly one module, and its target is MEF.IND.
            Assert.Equal("MEF.IND", cfg.ModuleMap.Items.Single().TargetName);
            // The schema repository's root is a relative path that must exist under _dir.
            Assert.True(Directory.Exists(Path.Combine(_dir, cfg.SchemaRepository.RootDirectory)));
        }

        [Fact]
        public void UnknownModulesAndMissingDataAreRefused()
        {
            // An unknown module throws as soon as an adaptor is requested.
            Assert.Throws<EtlException>(() => _engine.CreateSourceConnectorAdaptor("ZZ", "DEFAULT"));

            // Errors that point at no binder entry are in the result's Errors, not its EntryErrors.
            var adaptor = _engine.CreateSourceConnectorAdaptor("US", "DEFAULT");
            // CreateEfile with module ZZ does not throw. The cast to EtlEfileResult gives access
            // to its Errors list.
            var unknown = (EtlEfileResult)_engine.CreateEfile("ZZ", "DEFAULT", adaptor);
            Assert.Equal(0, unknown.EntryErrors.Count);
            Assert.Contains("Unable to resolve the target", unknown.Errors[1].Error);

            // An empty binder gives a general "no data" error in the same list.
            adaptor.SetBinderData(string.Empty);
            Assert.Contains("no data", ((EtlEfileResult)_engine.CreateEfile("US", "DEFAULT", adaptor)).Errors[1].Error);
        }
    }
}
