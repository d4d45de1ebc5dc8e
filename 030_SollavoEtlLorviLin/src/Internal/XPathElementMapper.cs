/*
 * Maps an e-file XPath back to LorviLin entry references, wrapped as reject details that carry the
 * given value. The path comes from the sfsmef:twl attribute of a decorated e-file, read from a
 * file or an XML string. Without decorated data, it comes from the bindings in a module's binding
 * pool whose destination matches. That route loads configuration and the engine once through
 * Initialize and caches pools per module key. Both routes split the path into segments and build
 * results through ConvertToReject and GetSegmentInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Sollavo.Etl.LorviLin.Internal.Configuration;
using Sollavo.Etl.LorviLin.Interop;
using Sollavo.Etl.Processing;
using Sollavo.Etl.Storage;
using System.Linq;
using System.Xml.Serialization;
using Sollavo.Etl.LorviLin.Internal;

namespace Sollavo.Etl.LorviLin.Internal
{
    public class XPathElementMapper : IXPathElementMapper
    {
        /// <summary>
        /// Pools keyed like US.DEFAULT; an entry is added only after a successful engine lookup.
        /// </summary>
        private readonly Dictionary<string, IBindingPool> _bindingPools = new Dictionary<string, IBindingPool>();
        private IEngineAdaptor _engine;
        /// <summary>
        /// Stays null until the first binding lookup and serves as the flag that Initialize has
        /// run.
        /// </summary>
        private EtlConfiguration _etlConfiguration;

        public ILorviLinRejectDetail GetElementReference(string xPath, string value, string decoratedEfile = "")
        {
            ILorviLinRejectDetail reference = null;
            // Here decoratedEfile is loaded as a file path or URI, unlike efileDecoratedData in
            // GetElementReferences, which is XML text.
            var xdoc = XDocument.Load(decoratedEfile);
            var docNavigator = xdoc.CreateNavigator();
            var namespaceManager = new XmlNamespaceManager(docNavigator.NameTable);
            namespaceManager.AddNamespace("efile", "http://www.irs.gov/efile");
            namespaceManager.AddNamespace("sfsmef", "http://www.taxvendor.example/efile/mef");

            // Only the first matching node is examined. If it lacks a twl attribute, null is
            // returned without trying later matches.
            foreach (XPathNavigator nav in docNavigator.Select(xPath, namespaceManager))
            {
                nav.MoveToFirstAttribute();
                while (!nav.Name.Equals("sfsmef:twl"))
                {
                    if (!nav.MoveToNextAttribute())
                    {
                        return reference;
                    }
                }

                // The twl value must have at least four slash-separated parts, e.g. US/M/F[2]/E.
                // Parts without an index get copy 1.
                reference = ConvertToReject(nav.Value.Split("/".ToCharArray()).ToArray(), value);
                break;
            }
            return reference;
        }

        public ILorviLinRejectDetailCollection GetElementReferences(string xPath, string value, string efileDecoratedData = "")
        {
            return GetElementReferences(string.Empty, string.Empty, xPath, value, efileDecoratedData);
        }

        public ILorviLinRejectDetailCollection GetElementReferences(string moduleName, string efileKind, string xPath, string value, string efileDecoratedData = "")
        {            
            if (string.IsNullOrEmpty(efileDecoratedData))
            {
                if (_etlConfiguration == null)
                {
                    Initialize();
                }

                // Strips every efile: prefix and appends a slash, e.g. efile:Return/efile:X
                // becomes Return/X/, for comparison with each destination formatted by
                // XPathDataSlotFormatter.
                var xPathN = xPath.Replace("efile:", string.Empty) + "/";

                // Each matching binding contributes one reject. Sources are formatted by
                // LorviLinDataSlotFormatter, split on colons and converted with default copy 0.
                // The LINQ query is deferred until enumerated.
                return new ComLorviLinRejectDetailCollection(
                    GetBindingPool(moduleName, efileKind)
                        .Items
                        .Where(b => b.Destination.ToString(new XPathDataSlotFormatter()).Equals(xPathN))
                        .Select(b => b.Source.ToString(new LorviLinDataSlotFormatter()))
                        .Select(s => new {seg = s, segs = s.Split(":".ToCharArray()).ToArray()})
                        .Select(b => ConvertToReject(b.segs, value, 0)));
            }
            else
            {
                XElement xdoc;
                XmlNameTable xmlNameTable;

                // An XmlReader is used so its name table can be reused by the namespace manager
                // below.
                using (var sr = new StringReader(efileDecoratedData))
                using (var reader = XmlReader.Create(sr))
                {
                    xdoc = XElement.Load(reader);
                    xmlNameTable = reader.NameTable;
                    reader.Close();
                }

                var namespaceManager = new XmlNamespaceManager(xmlNameTable);
                namespaceManager.AddNamespace("efile", "http://www.irs.gov/efile");
                namespaceManager.AddNamespace("sfsmef", "http://www.taxvendor.example/efile/mef");

                // XElement.Load returns the root element, so efile:Return/ becomes ./ to make the
                // path relative to it, e.g. efile:Return/efile:X becomes ./efile:X/@sfsmef:twl.
                // Only the first attribute found is used.
                var sourceTwlAttr = ((IEnumerable)xdoc.XPathEvaluate(xPath.Replace("efile:Return/", "./") + "/@sfsmef:twl", namespaceManager)).Cast<XAttribute>().FirstOrDefault();

                if (sourceTwlAttr != null && !string.IsNullOrEmpty(sourceTwlAttr.Value))
                {
                    var twlSegs = sourceTwlAttr.Value.Split("/".ToCharArray()).ToArray();
                    var reject = ConvertToReject(twlSegs, value);
                    
                    return new ComLorviLinRejectDetailCollection(new List<ILorviLinRejectDetail>{reject});
                }
            }
            
            // Reached only when the decorated XML has no non-empty twl attribute.
            return null;
        }

        private static ILorviLinRejectDetail ConvertToReject(string[] segs, string value, int defaultCopy = 1)
        {
            // Every occurrence of US in the first part becomes INDIVIDUAL, and the second part is
            // the module. Fewer than four parts throws IndexOutOfRangeException.
            var pkg = segs[0].Replace("US", "INDIVIDUAL");
            var mod = segs[1];
            string entryId;
            int entryCopy;
            GetSegmentInfo(segs[2], out entryId, out entryCopy, defaultCopy);
            string formId;
            int formCopy;
            GetSegmentInfo(segs[3], out formId, out formCopy, defaultCopy);

            // The third part fills the reference's form and form copy, the fourth its entry and
            // entry copy.
            return new LorviLinRejectDetail(new LorviLinEntryReference(pkg, mod, entryId, entryCopy, formId, formCopy),
                value);
        }

        private static void GetSegmentInfo(string seg, out string segment, out int segmentCopy, int defaultCopy)
        {
            // Splitting on both brackets and dropping empty entries turns F[2] into F and 2.
            // Without brackets the copy stays defaultCopy; an unparsable index leaves 0, because
            // TryParse sets its out value on failure. An empty part throws in First.
            var pair = seg.Split("[]".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            segment = pair.First();
            segmentCopy = defaultCopy;
            if (pair.Count() > 1)
            {
                int.TryParse(pair[1], out segmentCopy);
            }
        }

        /// <summary>
        /// Looks for Base.Config.mefcfg under Control\Mef, then under Sollavo.Etl.Configuration,
        /// below the application base directory. If neither exists, the configuration stays empty
        /// and no engine is created.
        /// </summary>
        private void Initialize()
        {
            var factory = new EtlEngineFactory();
            var cfg = factory.CreateConfiguration();

            bool found = false;

            var file = AppDomain.CurrentDomain.BaseDirectory + "\\Control\\Mef\\Base.Config.mefcfg";
            if (File.Exists(file))
            {
                found = true;
            }
            else
            {
                file = AppDomain.CurrentDomain.BaseDirectory + "\\Sollavo.Etl.Configuration\\Base.Config.mefcfg";
                if (File.Exists(file))
                {
                    found = true;
                }
            }

            // Set even when no file is found, so Initialize is not retried on later calls.
            _etlConfiguration = new EtlConfiguration();
            if (found)
            {
                cfg.ConfigFile = file;
                _engine = factory.CreateEngine(cfg);
                _etlConfiguration = ReadConfiguration(cfg);
            }
        }

        /// <summary>
        /// Reads the file's configuration, then appends each agency file matching the pattern in
        /// the extension root, which ReadFromFile has already made absolute when flagged relative.
        /// </summary>
        private static EtlConfiguration ReadConfiguration(IConfiguration configuration)
        {
            var filename = configuration.ConfigFile;
            var cfg = EtlConfiguration.ReadFromFile(filename);

            //Inject the agency configurations found in the extension repository
            foreach (var file in Directory.EnumerateFiles(cfg.ExtensionRepository.RootDirectory,
                EtlAgencyConfiguration.AgencyConfigFilenamePattern))
            {
                EtlAgencyConfiguration.AppendToEtlConfiguration(new FileInfo(file), ref cfg);
            }

            var options = configuration.Options as IOptionsAdaptorReader;
            // This replaces whatever Options the file reader produced with the adaptor's options,
            // or with empty Options.
            cfg.Options = options != null ? options.Options : new Options();
         
            return cfg;
        }

        private IBindingPool GetBindingPool(string moduleName, string efileKind)
        {
            // Missing module name and kind default to US and DEFAULT.
            if (string.IsNullOrEmpty(moduleName))
            {
                moduleName = "US";
            }
            if(string.IsNullOrEmpty(efileKind))
            {
                efileKind = "DEFAULT";
            }

            var key = ModuleMapEntry.ToKey(moduleName, efileKind);
            if (_bindingPools.ContainsKey(key))
            {
                return _bindingPools[key];
            }
            
            var moduleEntry = _etlConfiguration.ModuleMap.GetItem(key);
            if (moduleEntry == null)
            {
                throw
                    new EtlException(
                        "Unable to convert the module {0} to the correct binding.".FormatWith(moduleName));
            }
            
            if (_engine != null)
            {
                try
                {
                    // Only the first binding name is used. Any failure in the EngineAdaptor cast
                    // or the Default repository lookup is rethrown as EtlException with the cause
                    // attached.
                    var bindingPool = ((EngineAdaptor) _engine).Engine
                        .GetService<IItemRepository<string, IBindingPool>>("Default")
                        .GetItem(moduleEntry.BindingNames.First());

                    _bindingPools.Add(key, bindingPool);
                    return bindingPool;
                }
                catch (Exception e)
                {
                    throw new EtlException("Unable to get binding pool for the module {0}.".FormatWith(moduleName), e);
                }
            }

            // Without an engine nothing is cached, so each call repeats the lookup.
            return null;
        }
    }
}
