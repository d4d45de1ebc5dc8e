/*
 * Reads an agency XML file and merges its module map entries and attachment maps into a
 * configuration the main reader has already filled. Entries are created and added first, and each
 * gets the AttachmentMaps option if its target already has maps. The agency's attachment maps are
 * added next. A final pass then gives any entry, from the main file or the agency file, that now
 * has maps for its target but lacks the option, that option. The config's ModuleMap and
 * AttachmentMaps must be non-null before the call.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Sollavo.Etl.Taxes.Efiling.MeF.Configuration;

namespace Sollavo.Etl.Support.Lorvilin.Configuration
{
    public static class XmlAgencyEtlConfigurationReader
    {
        public static void AppendAgencyConfig(Stream medium, ref EtlConfiguration config)
        {
            var doc = XDocument.Load(new StreamReader(medium));
            if (doc == null)
            {
                throw new EtlException("Unable to read an xml document from the passed stream in XmlEtlConfigurationReader");
            }

            // The Configuration root and its ModuleMaps child are required here; if either is
            // missing, the chained Element calls throw NullReferenceException.
            var elements = doc.Element("Configuration").Element("ModuleMaps").Elements().Select(e => e);

            // Each child of ModuleMaps becomes one entry. "DEFAULT" is the fallback passed for a
            // missing EfileKind, so such an entry's key ends in .DEFAULT.
            foreach (var kvp in elements.Select(e => ModuleMapEntry.Create(
                                e.GetAttributeValue("Module", true, null),
                                e.GetAttributeValue("EfileKind", false, "DEFAULT"),
                                e.GetAttributeValue("Target", true, null),
                                e.GetAttributeValue("Bindings", true, null),
                                e.GetAttributeValue("Schemas", true, null),
                                ReadMapOptions(e.Elements()))))
            {
                // Agency entries go into the same map as the main file's, so a key clash depends
                // on ModuleMap.Add. As in the main read, an entry whose target has attachment maps
                // gets the whole AttachmentMaps collection as an option.
                if (config.AttachmentMaps.HasMapsForTarget(kvp.TargetName))
                {
                    kvp.Options.Add(Option.Create("AttachmentMaps", config.AttachmentMaps));
                }
                config.ModuleMap.Add(kvp.Key, kvp);
            }

            // Unlike ModuleMaps, the AttachmentMaps section is optional. Without it the method
            // returns here and skips the final option pass.
            var attachMaps = doc.Element("Configuration").Element("AttachmentMaps");

            if (attachMaps == null)
            {
                return;
            }

            // Each child is one target whose name, documentElement and elementRoot are shared by
            // all of its children. Each of those children adds one map with its own elementValue
            // and elementPath.
            foreach (var targetElement in attachMaps.Elements())
            {
                var name = targetElement.GetAttributeAsString("name");
                var documentElement = targetElement.GetAttributeAsString("documentElement");
                var elementRoot = targetElement.GetAttributeAsString("elementRoot");

                foreach (var child in targetElement.Elements())
                {
                    config.AttachmentMaps.AddMap(ReadAttachmentMap(name, documentElement, elementRoot, child));
                }
            }

            // Entries whose target has its first maps from this file get the option too.
            foreach (var entry in config.ModuleMap.Items)
            {
                // The HasOption check stops an entry from getting a second AttachmentMaps option
                // when it already received one at add time or from the main read.
                if (config.AttachmentMaps.HasMapsForTarget(entry.TargetName) && !entry.Options.HasOption("AttachmentMaps"))
                {
                    entry.Options.Add(Option.Create("AttachmentMaps", config.AttachmentMaps));
                }
            }
        }

        private static AttachmentMap ReadAttachmentMap(string target, string documentElement, string elementRoot, XElement child)
        {
            return new AttachmentMap
            {
                TargetName = target,
                ElementValue = child.GetAttributeAsString("elementValue"),
                DocumentElementRoot = documentElement,
                ElementRoot = elementRoot,
                ElementPath = child.GetAttributeAsString("elementPath"),
            };
        }

        /// <summary>
        /// Only children named exactly Option, with no namespace, become options, each named by its
        /// Name attribute and valued by its text. Other children are ignored, and an element with
        /// no children yields an empty Options.
        /// </summary>
        private static Options ReadMapOptions(IEnumerable<XElement> elements)
        {
            var options = new Options();

            if (!elements.Any()) { return options; }

            var elementName = (XName)"Option";
            var opts = elements.Where(e => e.Name.Equals(elementName)).Select(e => new Option(e.GetAttributeValue("Name", true, null), e.Value));

            if (opts.Any())
            {
                opts.ForEach(options.Add);
            }

            return options;
        }
    }
}
