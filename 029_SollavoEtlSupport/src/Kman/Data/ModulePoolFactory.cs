/*
 * Builds pools for one package and module. Data slot pools come from entries scanned under a
 * directory. Binding pools pair each entry's source slot with the slot parsed from its template
 * path. A template's bindings merge its own entries, entries inherited through a parent import and
 * entries pulled in by form imports, and earlier sources win on a repeated source id. Parent
 * imports rewrite the parent template's paths in place before conversion, and ExportUtils supplies
 * the id format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sollavo.Core.Diagnostics;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Etl.Support.Kman.Data.DataExtraction;
using Sollavo.Etl.Taxes;

namespace Sollavo.Etl.Support.Kman.Data
{
    public class ModulePoolFactory
    {
		private readonly string _moduleName;
		private readonly string _packageName;
		private readonly DirectoryInfo _root;

	    public ModulePoolFactory(DirectoryInfo root, string packageName, string moduleName)
        {
			_root = root;
		    _packageName = packageName;
		    _moduleName = moduleName;
        }

		#region Getters	
		/// <summary>
		/// The bindings of the named template, with its imports, as a pool named after it.
		/// </summary>
		public IBindingPool GetBindingPool(SuperTemplateInformationCache cache, string templateName)
		{
			var information = cache.GetTemplateInformation(templateName);
			var pool = new BindingPool(information.Name);
			GetBindings(cache, information).ForEach(pool.Add);
			return pool;
		}

		/// <summary>
		/// The slots of the module's entries, as a pool named after the module.
		/// </summary>
		public IDataSlotPool GetDataSlotPool()
		{
			var pool = new DataSlotPool(_moduleName);
			GetDataSlots().ForEach(pool.Add);
			return pool;
		}

		private IEnumerable<DataSlot> GetDataSlots()
		{
			var extractor = new ScanningExtractor(_root, new DataSlotExtractor());
			var bindings = extractor.Extract();
			var sourceParser = new LorviLinDataSlotParser(KManExtensionNamespace.Base);
			// Each extracted entry gets the id package:module:form:entry; for example package P,
			// module M, form F and entry E give P:M:F:E. The Select is deferred until the pool
			// enumerates it.
			return bindings.Select(b => new {twid = ExportUtils.CreateIdFromLorviLinInfo(_packageName, _moduleName, b.FormName, b.EntryName), b})
				.Select(b => AssignMetadata(DataSlot.Parse(b.twid, sourceParser), b.b));
		}
			
		private IEnumerable<Binding> GetBindings(SuperTemplateInformationCache cache, TemplateInformation information)
		{
			// get bindings defined for the given template
			var bindingsByTemplate = cache.BindingsByTemplate;
			IEnumerable<EntryBindingInformation> extractedImports = ExtractImports(cache, information);
			// Import conversion is lazy and first runs in the loop near the end, so these bindings
			// are merged last.
			IEnumerable<Binding> externalBindings = ConvertToBindings(cache, extractedImports);

			// Falls back to a new empty list when the template id has no entries, so a template
			// without its own bindings still proceeds.
			var bindingList = bindingsByTemplate.GetOrAdd(information.Id, () => new List<EntryBindingInformation>());
			var keys = new HashSet<PathKey>();

			// Repeated path keys are only logged; every entry, duplicate or not, still goes on to
			// conversion.
			foreach(var binding in bindingList){
				if(keys.Contains(binding.Key)){
					Log.Error("Duplicate binding of Key:{0}  Module:{1}:{2}:{3}", binding.Key.Key, binding.Module, binding.FormName, binding.EntryName);
				}
				else{
					keys.Add(binding.Key);
				}
			}

			// ToDictionary throws if two of the template's own bindings share a source id.
			var allBindings = ConvertToBindings(cache, bindingList).ToDictionary(b => b.Source,  b => b);

			// Parent bindings are merged only when the parent import is complete (see Exists) and
			// this template does not ignore imports.
			if(cache.ParentImport.Exists && !cache.IgnoreImports(information.Name)){
				var parentCache = cache.GetParentCache();
				var parentTemplate = parentCache.Templates.FirstOrDefault(ti => ti.Id == cache.ParentImport.ParentTemplate);
				if(parentTemplate != null){
					// Mutates the parent cache's template paths in place, so the parent bindings
					// converted next carry the rewritten roots.
					AdjustParentImports(parentTemplate, cache.ParentImport);
					var parentEntries = GetParentEntries(parentCache, parentTemplate, cache.ParentImport);
					var parentBindings = ConvertToBindings(parentCache, parentEntries);
					// A parent binding is added only when its source id is still free, so own
					// bindings take precedence.
					foreach(var parentBinding in parentBindings){
						if(!allBindings.ContainsKey(parentBinding.Source)){
							allBindings.Add(parentBinding.Source, parentBinding);
						}
					}
				}
			}

			// Import bindings also fill only free source ids, making the order own, parent,
			// imported decide which binding wins.
			foreach(var externalBinding in externalBindings){
				if(!allBindings.ContainsKey(externalBinding.Source)){
					allBindings.Add(externalBinding.Source, externalBinding);
				}
			}

			return allBindings.Values;
		}

		/// <summary>
		/// Each import yields a prefix pair FromRoot/from to ToRoot/to; for example roots A and B
		/// with from F and to G turn A/F/x into B/G/x.
		/// </summary>
		private static void AdjustParentImports(TemplateInformation ti, ParentImport parentImport) {
			var fixes = parentImport.Imports.Select(t => Tuple.Create(parentImport.FromRoot + "/" + t.Item2, parentImport.ToRoot + "/" + t.Item3, t.Item4)).ToArray();

			foreach(var pathInfo in ti.Paths.Values){
				foreach(var fix in fixes){
					// Because of the break, only the first matching import applies. Replace swaps
					// every occurrence of the prefix text, not only the leading one, and each
					// extra rename pair is applied only when neither side equals string.Empty.
					if(pathInfo.Path.StartsWith(fix.Item1)){
						pathInfo.Path = pathInfo.Path.Replace(fix.Item1, fix.Item2);
						if(fix.Item3.Item1 != string.Empty && fix.Item3.Item2 != string.Empty)
							pathInfo.Path = pathInfo.Path.Replace(fix.Item3.Item1, fix.Item3.Item2);
						if(fix.Item3.Item3 != string.Empty && fix.Item3.Item4 != string.Empty)
							pathInfo.Path = pathInfo.Path.Replace(fix.Item3.Item3, fix.Item3.Item4);
						if(fix.Item3.Item5 != string.Empty && fix.Item3.Item6 != string.Empty)
							pathInfo.Path = pathInfo.Path.Replace(fix.Item3.Item5, fix.Item3.Item6);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Keeps parent entries whose form name is one of the imports' parent forms, compared
		/// case-sensitively, and returns an empty list when the parent template has no bindings;
		/// two imports naming the same parent form make ToDictionary throw.
		/// </summary>
		private IEnumerable<EntryBindingInformation> GetParentEntries(SuperTemplateInformationCache cache, TemplateInformation template, ParentImport parentImport)
		{
			var extractedImports = new List<EntryBindingInformation>();
			var bindings = cache.BindingsByTemplate.TryFind(template.Id);
			if(!bindings.IsSuccess) return extractedImports;
			var form1DiffList = parentImport.Imports.ToDictionary(t => t.Item1, t=>t);

			foreach (var entry in bindings.Value)
			{
				if (form1DiffList.ContainsKey(entry.FormName))
				{
					extractedImports.Add(entry);
				}
			}

			return extractedImports;
		}

		private static IEnumerable<EntryBindingInformation> ExtractImports(SuperTemplateInformationCache cache, TemplateInformation information)
		{
			var importedEntries = new List<EntryBindingInformation>();
			var bindingsByTemplate = cache.BindingsByTemplate;
			

			var imports = cache.GetFormImportsForTemplate(information);

			foreach (var import in imports)
			{
				var importFromTemplate = cache.GetTemplateInformation(import.ImportFromTemplateName);
				             
				if(importFromTemplate != null) {
					var importFromBindings =  bindingsByTemplate.TryFind(importFromTemplate.Id);   

					if(importFromBindings.IsSuccess) {
						// The loop variable is copied for the filter lambda, which AddRange runs
						// immediately, and the form name match ignores case.
						FormImport importInfo = import;
						var entries = importFromBindings.Value.Where(ebi => ebi.FormName.Equals(importInfo.FormName, StringComparison.OrdinalIgnoreCase));
						importedEntries.AddRange(entries);
					}
				}
			}
			return importedEntries;
		}

		private IEnumerable<Binding> ConvertToBindings(SuperTemplateInformationCache cache, IEnumerable<EntryBindingInformation> bindingList)
		{
			var sourceParser = new LorviLinDataSlotParser(KManExtensionNamespace.Base);
			var destParser = new XPathDataSlotParser(KManExtensionNamespace.Base);

			// Each entry is resolved against its own template by TemplateId, and entries whose key
			// has no path there are dropped silently. The source id uses the entry's own module
			// rather than this factory's. The destination slot is parsed from the template path as
			// XPath.
			return bindingList
				.Select(b => new { b, ti = cache.GetTemplateInformation(b.TemplateId) })
				.Select(tb => new { tb.b, tb.ti, pathQuery = tb.ti.GetPath(tb.b.Key) })
				.Where(tbdq => tbdq.pathQuery.IsSuccess).Select(tbdq => new { tbdq.b, tbdq.ti, tbdq.pathQuery, twid = ExportUtils.CreateIdFromLorviLinInfo(_packageName, tbdq.b.Module, tbdq.b.FormName, tbdq.b.EntryName) })
				.Select(tbdq => new { tbdq.b, tbdq.ti, tbdq.pathQuery, tbdq.twid, templateBindingInfo = tbdq.pathQuery.Value })
				.Select(tbdq => new Binding(AssignMetadata(DataSlot.Parse(tbdq.twid, sourceParser), tbdq.b), AssignMetadata(DataSlot.Parse(tbdq.templateBindingInfo.Path, destParser), tbdq.templateBindingInfo), null, null));
		}

		private static DataSlot AssignMetadata(DataSlot slot, EntryBindingInformation bindingInformation)
		{
			// The flag goes on the third segment (index 2), with statement forms getting the
			// spawnable-statement key instead; a slot with fewer than three segments makes the
			// indexer throw.
			if (bindingInformation.FormAllowsMultiple)
			{
				var allowsMultiple = bindingInformation.IsStatement ? TaxesStandardMetadata.DataSlotSegmentIsLorviLinSpawnableStatement :
																						StandardMetadata.DataSlotSegmentAllowsMultiple;
				slot.Segments.ToList()[2].Metadata.SetValue(allowsMultiple, Variant.Create(true));
			}

			return slot;
		}

		private static DataSlot AssignMetadata(DataSlot slot, TemplateBindingPathInformation bindingInformation)
		{
			if (bindingInformation.LeafIsAttribute)
			{
				slot.LastSegment.Metadata.SetValue(StandardMetadata.DataSlotSegmentIsAttribute, Variant.Create(true));
			}

			return slot;
		}

        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();
		#endregion
    }

	internal class ExportUtils {
        #region Utilities

		public static string CleanKManXmlPathValue(string value)
		{
			// Removes every occurrence of each token anywhere in the value, matching ordinally and
			// case-sensitively; mef:case1/ cannot match inside mef:case10/ because the slash
			// follows the 1.
			return value.Replace("efile:", string.Empty)
			            .Replace("mef:sequence/", string.Empty)
			            .Replace("mef:choice/", string.Empty)
			            .Replace("mef:case1/", string.Empty)
			            .Replace("mef:case2/", string.Empty)
			            .Replace("mef:case3/", string.Empty)
			            .Replace("mef:case4/", string.Empty)
			            .Replace("mef:case5/", string.Empty)
			            .Replace("mef:case6/", string.Empty)
			            .Replace("mef:case7/", string.Empty)
			            .Replace("mef:case8/", string.Empty)
			            .Replace("mef:case9/", string.Empty)
			            .Replace("mef:case10/", string.Empty);
		}
        public static string CreateIdFromLorviLinInfo(string package, string module, string form, string entry)
        {
            return string.Format("{0}:{1}:{2}:{3}", package, module, form, entry);
        }

		public static string ExtractModuleName(string prefix)
		{
			// Prefixes of two or fewer characters come back unchanged, otherwise the first two are
			// kept, e.g. ABX gives AB.
			if (prefix.Length <= 2) return prefix;
			return prefix.Substring(0, 2);
		}

		public static PackageInformation ExtractPackage(string prefix)
		{
			// A two-character prefix is read as a short package name, with None mapped to
			// Individual; otherwise the third character is parsed, so a zero- or one-character
			// prefix throws from Substring.
			if (prefix.Length == 2)
			{
				var package = PackageInformation.ParseShortName(prefix);
				if (package == PackageInformation.None) package = PackageInformation.Individual;
				return package;
			}

			return PackageInformation.ParseCharString(prefix.Substring(2, 1));
		}
		#endregion
	}
}
