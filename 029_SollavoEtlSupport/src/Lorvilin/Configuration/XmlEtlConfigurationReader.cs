/*
 * Parses the main ETL configuration XML into an EtlConfiguration. Read pulls the binding and
 * schema repository settings and builds the module map and the attachment maps. It then gives
 * every entry whose target has attachment maps an AttachmentMaps option, and finally sets the
 * extension repository, using a default when that section is absent. Relative roots are left as
 * written; EtlConfiguration.ReadFromFile resolves them against the file's folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Sollavo.Core.IO;
using Sollavo.Etl.Taxes.Efiling.MeF.Configuration;

namespace Sollavo.Etl.Support.Lorvilin.Configuration
{
    public class XmlEtlConfigurationReader : IReader<Stream, EtlConfiguration>
    {
        public EtlConfiguration Read(Stream medium)
        {
            var doc = XDocument.Load(new StreamReader(medium));
            if (doc == null)
            {
                throw new EtlException("Unable to read an xml document from the passed stream in XmlEtlConfigurationReader");
            }

            // BindingRepository and SchemaRepository are required: their elements are used without
            // a null check, so a missing one throws NullReferenceException. RootIsRelative is read
            // as a bool, with false passed as its fallback.
            var bindings = doc.Element("Configuration").Element("BindingRepository");
            var schemas = doc.Element("Configuration").Element("SchemaRepository");
            var config = new EtlConfiguration
            {
                BindingRepository = new BindingRepositoryConfiguration
                {
                    RootDirectory = bindings.GetAttributeValue("Root", true, null),
                    RootIsRelative = bindings.GetAttributeValue<bool>("RootIsRelative", false, false),
                },
                SchemaRepository = new SchemaRepositoryConfiguration
                {
                    RootDirectory = schemas.GetAttributeValue("Root", true, null),
                    RootIsRelative = schemas.GetAttributeValue<bool>("RootIsRelative", false, false),
                },
                ModuleMap = ReadModuleMap(doc.Element("Configuration").Element("ModuleMaps").Elements().Select(e => e)),
                AttachmentMaps = ReadAttachmentMaps(doc),
            };

            // The option step runs here because it needs both maps, and both are complete only
            // once the initializer has finished.
            config.ModuleMap.Items.ForEach(m =>
                {
                    if (config.AttachmentMaps.HasMapsForTarget(m.TargetName))
                    {
                        m.Options.Add(Option.Create("AttachmentMaps", config.AttachmentMaps));
                    }
                }
            );

            var extensions = doc.Element("Configuration").Element("ExtensionRepository");
            if (extensions != null)
            {
                config.ExtensionRepository = new ExtensionRepositoryConfiguration
                {
                    RootDirectory = extensions.GetAttributeValue("Root", true, null),
                    RootIsRelative = extensions.GetAttributeValue<bool>("RootIsRelative", false, false),
                };
            }
            else
            {
                // With no ExtensionRepository element, the root is "." marked as relative, which
                // ReadFromFile turns into the configuration file's own folder.
                config.ExtensionRepository = new ExtensionRepositoryConfiguration
                {
                    RootDirectory = @".",
                    RootIsRelative = true,
                };
            }

            return config;
        }

        /// <summary>
        /// Each child of AttachmentMaps is one target whose name, documentElement and elementRoot
        /// are copied into every map built from its children. A target with three children
        /// therefore adds three maps that share those three values.
        /// </summary>
        private static AttachmentMaps ReadAttachmentMaps(XDocument doc)
        {
            var maps = new AttachmentMaps();
            var element = doc.Element("Configuration").Element("AttachmentMaps");

            if (element == null)
            {
                return maps;
            }

            foreach (var targetElement in element.Elements())
            {
                var name = targetElement.GetAttributeAsString("name");
                var documentElement = targetElement.GetAttributeAsString("documentElement");
                var elementRoot = targetElement.GetAttributeAsString("elementRoot");

                foreach (var child in targetElement.Elements())
                {
                    maps.AddMap(ReadAttachmentMap(name, documentElement, elementRoot, child));
                }
            }

            return maps;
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
        /// Select builds the entries lazily and ForEach adds them one at a time. What happens on a
        /// repeated key, such as two elements with the same Module and EfileKind, depends on
        /// ModuleMap.Add.
        /// </summary>
        private static ModuleMap ReadModuleMap(IEnumerable<XElement> elements)
        {
            var map = new ModuleMap();

            elements
                .Select(
                    e => ModuleMapEntry.Create(
                        e.GetAttributeValue("Module", true, null),
                        e.GetAttributeValue("EfileKind", false, "DEFAULT"),
                        e.GetAttributeValue("Target", true, null),
                        e.GetAttributeValue("Bindings", true, null),
                        e.GetAttributeValue("Schemas", true, null),
                        ReadMapOptions(e.Elements())))
                .ForEach(e => map.Add(e.Key, e));

            return map;
        }

        /// <summary>
        /// Only Option children count: each takes its name from the Name attribute and its value
        /// from the element's text. The early return also covers an entry element with no children.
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
