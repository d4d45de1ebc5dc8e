/*
 * Lazily loads one template XML file into an in-memory index of templates, their namespaces and
 * key-bound element paths. It also loads form imports, template aliases and a parent-import
 * mapping from a package config file in the same directory. Public getters call Refresh, which
 * runs BuildIndex only while the cache is marked stale. BuildIndex reads the package config first,
 * because template names pass through its aliases, then parses the template file and finally scans
 * directories for entry bindings. Clear empties the indexes and marks the cache stale, so the next
 * access rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Support.Kman.Data.DataExtraction;
using System.Xml;
using System.Xml.Linq;

namespace Sollavo.Etl.Support.Kman.Data
{
    /// <summary>
    /// One instance covers a single template file; its state stays empty until the first member
    /// that calls Refresh.
    /// </summary>
    public class SuperTemplateInformationCache
    {
        #region Member Variables

        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();
        private readonly FileInfo _templateFile;
        /// <summary>
        /// Starts true so nothing is read in the constructor. It turns false after every BuildIndex
        /// run, even when the file is missing or the template dictionary fails to build, and only
        /// Clear sets it back.
        /// </summary>
        private bool _stale;
        /// <summary>
        /// Entry bindings found by directory scans, grouped by the template id each binding
        /// reports.
        /// </summary>
        private readonly Dictionary<int, IList<EntryBindingInformation>> _bindingsByTemplate = new Dictionary<int, IList<EntryBindingInformation>>();
        /// <summary>
        /// Form imports from the package config, keyed case-insensitively by target template name.
        /// </summary>
        private readonly Dictionary<string, List<FormImport>> _formImports = new Dictionary<string, List<FormImport>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps a PackageAlias From value to its To value; ExtractName applies it to template
        /// names.
        /// </summary>
        private readonly Dictionary<string, string> _templateAliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// IgnoreImports flag per alias target, keyed by the To value.
        /// </summary>
        private readonly Dictionary<string, bool> _ignoreImports = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Templates keyed by their 1-based position in the template file; BuildIndex replaces the
        /// whole dictionary.
        /// </summary>
        private Dictionary<int, TemplateInformation> _templates = new Dictionary<int, TemplateInformation>();
        private readonly ParentImport _parentImport = new ParentImport();
        /// <summary>
        /// Key that ExtractNamespace looks up for elements with no namespace; it is overwritten
        /// with the default namespace's name the first time a lookup falls back to the default.
        /// </summary>
        private string _defaultNamespaceName = "$D$E$F$A$U$L$T$";

        #endregion

        #region Construction

        public SuperTemplateInformationCache(FileInfo templateFile)
        {
            _templateFile = templateFile;
            _stale = true;
        }
        #endregion

        /// <summary>
        /// Filled in only while BuildIndex reads the package config, and this getter does not call
        /// Refresh, so read it after a member that triggers a build.
        /// </summary>
        public ParentImport ParentImport
        {
            get { return _parentImport; }
        }

        /// <summary>
        /// Returns a new, still unloaded cache for the parent import directory, or null when there
        /// is none; a directory named XY gives XY/XYefile.xml. Like ParentImport, it reflects the
        /// package config only after this cache has been built.
        /// </summary>
        public SuperTemplateInformationCache GetParentCache()
        {
            if (!_parentImport.Exists)
                return null;

            var parent = new FileInfo(Path.Combine(_parentImport.Directory.FullName, "{0}efile.xml".FormatWith(_parentImport.Directory.Name)));
            return new SuperTemplateInformationCache(parent);
        }

        public IDictionary<int, IList<EntryBindingInformation>> BindingsByTemplate
        {
            get
            {
                Refresh();
                return _bindingsByTemplate;
            }
        }

        public IEnumerable<TemplateInformation> Templates
        {
            get
            {
                Refresh();
                return _templates.Values;
            }
        }

        /// <summary>
        /// Every public accessor except ParentImport and IgnoreImports goes through here, so the
        /// file is read on first use rather than at construction.
        /// </summary>
        private void Refresh()
        {
            if (_stale)
                BuildIndex();
        }

        /// <summary>
        /// Returns an empty sequence rather than null when no import targets the template. The
        /// lookup uses TemplateInformation.Name, which is already alias-resolved, and ignores case.
        /// </summary>
        public IEnumerable<FormImport> GetFormImportsForTemplate(TemplateInformation information)
        {
            Refresh();
            var r = _formImports.TryFind(information.Name);
            if (!r.IsSuccess)
                return Enumerable.Empty<FormImport>();
            return r.Value;
        }

        /// <summary>
        /// Does nothing when already stale. Aliases and ignore flags are left in place here;
        /// ReadPackageConfig resets them on the next build.
        /// </summary>
        public void Clear()
        {
            if (_stale)
                return;

            Log.Debug("Clearing TemplateIndex for Template File: {0}", _templateFile.FullName);
            _bindingsByTemplate.Clear();
            _formImports.Clear();
            _templates.Clear();
            _stale = true;
        }

        /// <summary>
        /// Linear, case-insensitive scan returning the first match or null; it goes through
        /// Templates, so it triggers a build.
        /// </summary>
        public TemplateInformation GetTemplateInformation(string name)
        {
            return Templates.FirstOrDefault(ti => ti.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Ids are 1-based positions of Template elements, so the first template is id 1; returns
        /// null when the id is absent.
        /// </summary>
        public TemplateInformation GetTemplateInformation(int id)
        {
            Refresh();
            var r = _templates.TryFind(id);
            return r.IsSuccess ? r.Value : null;
        }

        /// <summary>
        /// Builds a slash path from the root down to this element, for example
        /// "/Return/ReturnData/Form/Line". The SuperTemplate, Template and TELROLIXChangeLog wrappers
        /// are left out, and so is any element whose namespace maps to the "mef" prefix.
        /// </summary>
        private static string GetFullName(XElement element, IDictionary<string, NamespaceInfo> namespaceLookup = null)
        {
            // Walking upward and pushing onto a stack reverses the order, so popping yields the
            // segments root first.
            var pathNodes = new Stack<string>();
            for (var i = element; i != null; i = i.Parent)
            {
                var name = i.Name.LocalName;
                if (CanProcessNamespace(name))
                {
                    // With a lookup, a known namespace becomes its prefix, or empty for the
                    // default; otherwise the raw namespace URI is what gets compared with mef.
                    var ns = GetNamespace(namespaceLookup, i);
                    if (ns != "mef")
                        pathNodes.Push(name);
                }
            }

            var sb = new StringBuilder();
            while (pathNodes.Count > 0)
            {
                sb.AppendFormat("/{0}", pathNodes.Pop());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Called with element local names, not namespaces. The comparison is ordinal and
        /// case-sensitive, so differently cased names such as template are kept.
        /// </summary>
        private static bool CanProcessNamespace(IEquatable<string> ns)
        {
            return !ns.Equals("SuperTemplate") &&
                   !ns.Equals("Template") &&
                   !ns.Equals("TELROLIXChangeLog");
        }

        /// <summary>
        /// Builds a map from namespace URI to NamespaceInfo, with ids counting up from 1 in the
        /// order they are found.
        /// </summary>
        private static IDictionary<string, NamespaceInfo> GetNamespaces(XElement element)
        {
            var defaultNs = element.GetAttributeValue("defaultNamespace", false, string.Empty);
            var index = 0;
            // Prefixed declarations (xmlns:p) on the element itself come first; two prefixes bound
            // to the same URI would make ToDictionary throw.
            var dictionary = element.Attributes().Where(ea => ea.Name.NamespaceName.Equals("http://www.w3.org/2000/xmlns/"))
                                     .Select(ea => new {ea, name = ea.Name.LocalName})
                                     .Select(b => new NamespaceInfo {Id = ++index, Name = b.ea.Value, Prefix = b.name, IsDefault = b.ea.Value.Equals(defaultNs)})
                .ToDictionary(q => q.Name, q => q);

            var newInfos = new Dictionary<string, NamespaceInfo>();
            var document = element.Document;
            if (document == null) return dictionary;
            var root = document.Root;
            if (root == null) return dictionary;
            var descendants = root.DescendantsAndSelf();
            if (descendants == null) return dictionary;
            // Next, unprefixed xmlns attributes anywhere in the document are collected, with xmlns
            // as their Prefix. The inner loop adds a URI to newInfos when an existing entry has a
            // different name, and GetOrAdd keeps entries already present.
            foreach (var attribute in from n in descendants from x in n.Attributes("xmlns") select x)
            {
                var ns = attribute.Value;
                if (ns == null) continue;
                foreach (var existingKey in dictionary)
                {
                    if (!existingKey.Value.Name.Equals(ns) && !newInfos.ContainsKey(ns))
                    {
                        var namespaceInfo = new NamespaceInfo {Id = ++index, Name = attribute.Value, Prefix = attribute.Name.LocalName, IsDefault = attribute.Value.Equals(defaultNs)};
                        newInfos.GetOrAdd(namespaceInfo.Name, namespaceInfo);
                    }
                }
            }

            foreach (var newInfo in newInfos)
            {
                dictionary.GetOrAdd(newInfo.Key, newInfo.Value);
            }

            // A defaultNamespace value not declared anywhere still gets an entry with an empty
            // prefix, so ExtractNamespace can fall back to it.
            if (!string.IsNullOrEmpty(defaultNs) && !dictionary.ContainsKey(defaultNs))
                dictionary[defaultNs] = new NamespaceInfo {Id = ++index, Name = defaultNs, Prefix = string.Empty, IsDefault = true};
            return dictionary;
        }

        /// <summary>
        /// Full rebuild: package config, template parse, duplicate-key filtering, then the
        /// entry-binding scan; the early return keeps a direct call from repeating work.
        /// </summary>
        private void BuildIndex()
        {
            if (!_stale) return;

            Log.Debug("Rebuilding TemplateIndex for Template File: {0}", _templateFile.FullName);
            Clear();
            // A missing file is not an error: the cache becomes non-stale with empty indexes, so
            // the warning appears once per Clear.
            if (!_templateFile.Exists)
            {
                Log.Warn("TemplateIndex rebuild requested to identify pools using {0} but file was not found. Defaulting to no pools available from this repo.", _templateFile.FullName);
                _stale = false;
                return;
            }

            // Must run before parsing, because ExtractName, called inside the query below,
            // resolves names through the aliases this loads.
            ReadPackageConfig();
            using (var reader = XmlReader.Create(_templateFile.Open(FileMode.Open, FileAccess.Read, FileShare.Read)))
            {
                var document = XDocument.Load(reader);
                // A SuperTemplate root yields one template per Template child; any other root is a
                // single template. Three Template children get Index 1, 2 and 3. Each descendant
                // with a key attribute becomes a binding, and a nonzero type attribute marks its
                // leaf as an attribute. Bindings with no resolvable namespace are dropped.
                // Convert.ToInt32 throws on a non-numeric key, outside the try below.
                var templateBindingPathInformationLists = (document.Root.Name.LocalName == "SuperTemplate" ? document.Root.Elements("Template") : EnumerableExtensions.Return(document.Root))
                    .Select((e, i) => new {Index = i + 1, Template = e, Source = e.GetAttributeValue("sourceDocument", true, null), Namespaces = GetNamespaces(e)})
                    .ToList()
                    .Select(t => new
                    {
                        t.Index, Name = ExtractName(t.Source), TemplateNamespaces = t.Namespaces, Bindings = t.Template.Descendants().Select(dn => new {dn, attribute = dn.Attribute("key")}).Select(b => new {b.dn, keyAttr = b.attribute, isAttr = Convert.ToBoolean(b.dn.GetAttributeAsInt("type", 0))}).Where(
                            b => b.keyAttr != null).Select(b => new TemplateBindingPathInformation {ModuleName = _templateFile.Directory.Name, Namespace = ExtractNamespace(b.dn, t.Namespaces), TemplatePathKey = Convert.ToInt32(b.keyAttr.Value), Path = GetFullName(b.dn, t.Namespaces), LeafIsAttribute = b.isAttr}).Where(b => b.Namespace != null).ToList()
                    }).ToList();

                // Keys seen more than once within one template are logged and collected here.
                // Because toSkip is shared, such a key is later removed from every template, and
                // every occurrence goes, not just the extra ones.
                var toSkip = new Dictionary<PathKey, object>();
                // Only templates with more bindings than distinct keys are checked, for example 10
                // bindings with 9 distinct keys.
                foreach (var t in templateBindingPathInformationLists
                    .Select(t => new {t, distinctKeys = t.Bindings.Select(b => b.Key).Distinct().Count()}).Where(b => b.t.Bindings.Count != b.distinctKeys).Select(b => b.t))
                {
                    // Re-keys the namespaces by id so the log message can show the URI for the
                    // key's NamespaceId.
                    var namespaceLookup = t.TemplateNamespaces.ToDictionary(tns => tns.Value.Id, tns => tns.Value);
                    var existingPaths = new Dictionary<PathKey, object>();
                    foreach (var binding in t.Bindings)
                    {
                        if (!existingPaths.ContainsKey(binding.Key))
                        {
                            existingPaths.Add(binding.Key, null);
                        }
                        else
                        {
                            toSkip[binding.Key] = null;
                            var ns = namespaceLookup[binding.Key.NamespaceId].Name;
                            Log.Error("Duplicate key of {0} in namespace {1} detected for {2} in {3}", binding.Key.Key, ns, t.Name, _templateFile.FullName);
                        }
                    }
                }

                try
                {
                    // If building these dictionaries throws, the error is logged and _templates
                    // keeps its previous contents, while the build still completes and the cache
                    // is marked fresh.
                    var datasources = templateBindingPathInformationLists.Select(t => new TemplateInformation
                    {
                        Id = t.Index,
                        Name = t.Name,
                        Namespaces = t.TemplateNamespaces.Values.ToList(),
                        Paths = t.Bindings.Where(bd => !toSkip.ContainsKey(bd.Key))
                            .ToDictionary(bd => bd.Key, bd => bd)
                    }).ToList();

                    _templates = datasources.ToDictionary(ti => ti.Id, ti => ti);
                }
                catch (Exception ex)
                {
                    Log.ErrorException(string.Format("Failed to create template dictionary for {0}", _templateFile.FullName), ex);
                }
            }

            // Update entry bindings
            RebuildBindingsByTemplate();

            _stale = false;
        }

        private NamespaceInfo ExtractNamespace(XElement dn, IDictionary<string, NamespaceInfo> namespaces)
        {
            if (dn == null) throw new ArgumentNullException("dn");

            var ns = dn.Name.NamespaceName;
            // Elements with no namespace are looked up under _defaultNamespaceName.
            ns = String.IsNullOrEmpty(ns) ? _defaultNamespaceName : ns;

            // Template files whose names start with one of these four prefixes map every element
            // to one fixed namespace, whatever the element declares.
            if (_templateFile.Name.StartsWith("CAC") || _templateFile.Name.StartsWith("CAS") || _templateFile.Name.StartsWith("CAP") || _templateFile.Name.StartsWith("CAefile"))
            {
                ns = "http://www.ftb.ca.gov/efile";
            }

            NamespaceInfo result;
            if (namespaces.TryGetValue(ns, out result))
                return result;

            // Unknown namespaces fall back to the template's default namespace. Null is returned
            // when there is none, and the caller drops that binding.
            var r = namespaces.Values.FirstOrDefault(nsi => nsi.IsDefault);
            if (r != null)
                _defaultNamespaceName = r.Name;

            return r;
        }

        /// <summary>
        /// Always resets the three config maps first, so a missing directory or config file leaves
        /// no form imports, aliases or ignore flags.
        /// </summary>
        private void ReadPackageConfig()
        {
            _formImports.Clear();
            _templateAliases.Clear();
            _ignoreImports.Clear();
            var directoryName = _templateFile.DirectoryName;
            if (String.IsNullOrEmpty(directoryName))
                return;
            var packageConfigFile = new FileInfo(Path.Combine(directoryName, "MEFFormImports.xml"));
            if (!packageConfigFile.Exists)
                return;
            var formImports = ReadPackageConfigFile(packageConfigFile);
            foreach (var import in formImports)
            {
                _formImports.GetOrAdd(import.ImportToTemplateName).Add(import);
            }
        }

        /// <summary>
        /// Parses the config file and returns its form imports; as side effects it fills the alias
        /// and ignore maps and the parent import.
        /// </summary>
        private IEnumerable<FormImport> ReadPackageConfigFile(FileInfo file)
        {
            var imports = new List<FormImport>();
            XDocument document = null;
            using (var file_stream = file.OpenRead())
            {
                document = XDocument.Load(file_stream);
            }

            if (document == null)
                return imports;

            // Aliases with an empty From or To are skipped with a warning. A repeated From, or a
            // repeated To, makes Dictionary.Add throw, with case ignored.
            var aliases = document.Descendants("PackageAlias");
            foreach (var alias in aliases)
            {
                string aliasFrom = alias.GetAttributeAsString("From");
                string aliasTo = alias.GetAttributeAsString("To");

                if (string.IsNullOrEmpty(aliasFrom) || string.IsNullOrEmpty(aliasTo))
                {
                    Log.Warn("MeF Package Config file {0} has missing, invalid or Package Alias attributes.", file.FullName);
                    continue;
                }

                _templateAliases.Add(aliasFrom, aliasTo);
                var ignoreImports = alias.GetAttributeAsBool("IgnoreImports", false);
                _ignoreImports.Add(aliasTo, ignoreImports);
            }

            var fgImports = document.Descendants("Import");
            foreach (var import in fgImports)
            {
                string from = import.GetAttributeAsString("FromTemplate");
                string formName = import.GetAttributeAsString("FormName");
                string to = import.GetAttributeAsString("ToTemplates");

                if (string.IsNullOrEmpty(from) || string.IsNullOrEmpty(formName) || string.IsNullOrEmpty(to))
                {
                    Log.Warn("MeF Form Import file {0} has missing, invalid or empty import attributes.", file.FullName);
                    continue;
                }

                // One FormImport is made per target, and empty entries are dropped: ToTemplates
                // "A;;B" yields imports to A and B.
                string[] packages = to.Split(new []{';'}, StringSplitOptions.RemoveEmptyEntries);
                imports.AddRange(packages.Select(import_to => new FormImport {FormName = formName, ImportFromTemplateName = from, ImportToTemplateName = import_to}));
            }

            // Only the first ParentImport element is read. Dir resolves against the parent of the
            // template file's directory, so a template in root/M with Dir P points at root/P;
            // ParentTemplate defaults to 1.
            var parentImport = document.Descendants("ParentImport").FirstOrDefault();
            if (parentImport != null)
            {
                var dir = parentImport.GetAttributeAsString("Dir");
                var root = _templateFile.Directory.Parent.FullName;
                _parentImport.Directory = new DirectoryInfo(Path.Combine(root, dir));
                _parentImport.ParentTemplate = parentImport.GetAttributeAsInt("ParentTemplate", 1);
                // Trailing slashes are trimmed from both roots.
                _parentImport.FromRoot = parentImport.GetAttributeAsString("FromRoot").TrimEnd('/');
                _parentImport.ToRoot = parentImport.GetAttributeAsString("ToRoot").TrimEnd('/');
                // Each child element adds one mapping for a parent form's element plus up to three
                // sub-element pairs.
                foreach (var import in parentImport.Elements())
                {
                    var parentForm = import.GetAttributeAsString("ParentForm");
                    var fromElement = import.GetAttributeAsString("FromElement");
                    var toElement = import.GetAttributeAsString("ToElement");
                    var fromSub1 = import.GetAttributeAsString("FromSubElementOne");
                    var toSub1 = import.GetAttributeAsString("ToSubElementOne");
                    var fromSub2 = import.GetAttributeAsString("FromSubElementTwo");
                    var toSub2 = import.GetAttributeAsString("ToSubElementTwo");
                    var fromSub3 = import.GetAttributeAsString("FromSubElementThree");
                    var toSub3 = import.GetAttributeAsString("ToSubElementThree");
                    _parentImport.Add(parentForm, fromElement, toElement, fromSub1, toSub1, fromSub2, toSub2, fromSub3, toSub3);
                }
            }
            return imports;
        }

        /// <summary>
        /// Removes every occurrence of Return and .xsd, then swaps in an alias when one matches,
        /// ignoring case; FooReturn.xsd becomes Foo, or the alias configured for Foo.
        /// </summary>
        private string ExtractName(string source)
        {
            var withOutFeatures = source.Replace("Return", string.Empty).Replace(".xsd", string.Empty);
            string alias;
            if (_templateAliases.TryGetValue(withOutFeatures, out alias))
                return alias;
            return withOutFeatures;
        }

        /// <summary>
        /// Aliases that are not configured yield false, the value TryGetValue leaves in b.
        /// </summary>
        public bool IgnoreImports(string alias)
        {
            bool b;
            _ignoreImports.TryGetValue(alias, out b);
            return b;
        }

        /// <summary>
        /// Yields the prefix used by GetFullName's mef check: empty for the default namespace, the
        /// declared prefix otherwise, and the raw URI when there is no lookup or no match.
        /// </summary>
        private static string GetNamespace(IDictionary<string, NamespaceInfo> namespaceLookup, XElement node)
        {
            if (namespaceLookup == null)
                return node.Name.NamespaceName;

            NamespaceInfo ns;
            if (!namespaceLookup.TryGetValue(node.Name.NamespaceName, out ns))
                return node.Name.NamespaceName;

            return ns.IsDefault ? string.Empty : ns.Prefix;
        }

        /// <summary>
        /// Scans each namespace URI at most once across all templates, using the NamespaceInfo id
        /// from the first template that lists it; the fixed mef namespace is never scanned.
        /// </summary>
        private void RebuildBindingsByTemplate()
        {
            var uniqueNamespaces = new HashSet<string>();
            foreach (var templateInfo in _templates.Values)
            {
                foreach (var namespaceInfo in templateInfo.Namespaces)
                {
                    if (uniqueNamespaces.Contains(namespaceInfo.Name)) continue;
                    if (namespaceInfo.Name.Equals("http://www.lorvilin.com/efile/mef")) continue;

                    // A default namespace is scanned in this template file's own directory.
                    if (!uniqueNamespaces.Contains(namespaceInfo.Name) && namespaceInfo.IsDefault)
                    {
                        ScanForEntryBindings(_templateFile.Directory, namespaceInfo.Id);
                        uniqueNamespaces.Add(namespaceInfo.Name);
                    }
                    else if (namespaceInfo.Name.Equals("http://www.irs.gov/efile") && !namespaceInfo.IsDefault && !uniqueNamespaces.Contains(namespaceInfo.Name))
                    {
                        // The fixed efile namespace, when it is not the default, is scanned in a
                        // sibling directory named by the parent package's short name; other
                        // non-default namespaces are not scanned.
                        var package = PackageInformation.GetParentPackage(_templateFile.Directory.Name);
                        var path = new DirectoryInfo(Path.Combine(_templateFile.Directory.Parent.FullName, package.ShortName));
                        ScanForEntryBindings(path, namespaceInfo.Id);
                        uniqueNamespaces.Add(namespaceInfo.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Appends discovered bindings into lists grouped by the template id each binding reports;
        /// the module name given to the extractor is the scanned directory's name.
        /// </summary>
        private void ScanForEntryBindings(DirectoryInfo scanLocation, int schemaNamespaceId)
        {
            var moduleName = scanLocation.Name;
            var extractor = new ScanningExtractor(scanLocation, new BindingExtractor(schemaNamespaceId, moduleName));
            var discoveredBindings = extractor.Extract();

            foreach (var entryBinding in discoveredBindings)
            {
                _bindingsByTemplate.GetOrAdd(entryBinding.TemplateId, () => new List<EntryBindingInformation>()).Add(entryBinding);
            }
        }
    }
}
