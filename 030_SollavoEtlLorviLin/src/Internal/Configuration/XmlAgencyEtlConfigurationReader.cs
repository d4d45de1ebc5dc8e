/*
 * Merges module maps and attachment maps from an agency XML stream into an existing
 * EtlConfiguration. AppendAgencyConfig parses the stream and turns each child of
 * Configuration/ModuleMaps into a ModuleMapEntry with its Option children. It adds each entry to
 * config.ModuleMap under its key. If Configuration/AttachmentMaps exists, each grandchild adds one
 * AttachmentMap to config.AttachmentMaps. Unlike XmlEtlConfigurationReader.Read, this method gives
 * no module entry an AttachmentMaps option.
 */
namespace Sollavo.Etl.LorviLin.Internal.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    using Taxes.Efiling.MeF.Configuration;

    public static class XmlAgencyEtlConfigurationReader
    {
        public static void AppendAgencyConfig(Stream medium, ref EtlConfiguration config)
        {
            var doc = XDocument.Load(new StreamReader(medium));

            if (doc == null) throw new EtlException("Unable to read an xml document from the passed stream in XmlEtlConfigurationReader");

            // The Select is lazy, so ModuleMapEntry.Create runs once per element only when the
            // foreach below enumerates it. EfileKind is read with "DEFAULT" passed as its fallback
            // value.
            var modMaps = doc.Element("Configuration").Element("ModuleMaps").Elements()

                .Select(
                    e =>
                    ModuleMapEntry.Create(
                        e.GetAttributeValue("Module", true),
                        e.GetAttributeValue("EfileKind", false, "DEFAULT"),
                        e.GetAttributeValue("Target", true),
                        e.GetAttributeValue("Bindings", true),
                        e.GetAttributeValue("Schemas", true),
                        ReadMapOptions(e.Elements())));
                        
            foreach (var mod in modMaps)
                config.ModuleMap.Add(mod.Key, mod);

            var attachmentMapsElement = doc.Element("Configuration").Element("AttachmentMaps");
            // Module maps are already merged at this point, so a document without AttachmentMaps
            // still contributes them.
            if (attachmentMapsElement == null)
                return;

            foreach (var mapElement in attachmentMapsElement.Elements())
            {
                var target = mapElement.GetAttributeAsString("name");
                var documentElement = mapElement.GetAttributeAsString("documentElement");
                var elementRoot = mapElement.GetAttributeAsString("elementRoot");

                // All children of one map element share its name, documentElement and elementRoot
                // attributes. For example, a map element with two children adds two AttachmentMap
                // entries with the same TargetName and roots, each with its own elementValue and
                // elementPath.
                foreach (var child in mapElement.Elements())
                {
                    config.AttachmentMaps.AddMap(ReadAttachmentMap(target, documentElement, elementRoot, child));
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
                ElementPath = child.GetAttributeAsString("elementPath")
            };
        }

        private static Options ReadMapOptions(IEnumerable<XElement> elements)
        {
            var options = new Options();

            if (!elements.Any()) return options;

            XName elementName = "Option";
            // Only direct children named exactly Option, with no XML namespace, count. For
            // example, <Option Name="X">abc</Option> becomes Option("X", "abc"), with the element
            // text as the value. Other child elements are ignored.
            var opts = elements.Where(e => e.Name.Equals(elementName))
                .Select(e => new Option(e.GetAttributeValue("Name", true), e.Value));

            if (opts.Any()) opts.ForEach(options.Add);

            return options;
        }
    }
}
