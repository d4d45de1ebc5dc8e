/*
 * Builds a new EtlConfiguration from a whole configuration XDocument. Read takes the binding and
 * schema repository roots, the module maps and the attachment maps from children of the
 * Configuration element. It then adds an AttachmentMaps option to every module entry whose target
 * has attachment maps. Last, it sets the extension repository and uses "." when that element is
 * absent. The private helpers parse module maps, their Option children and attachment maps the
 * same way XmlAgencyEtlConfigurationReader does.
 */
namespace Sollavo.Etl.LorviLin.Internal.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    using Taxes.Efiling.MeF.Configuration;

    public class XmlEtlConfigurationReader
    {
        public EtlConfiguration Read(XDocument config)
        {
            if (config == null) throw new EtlException("Unable to read an xml document from the passed XDocument in XmlEtlConfigurationReader");

            // Unlike ExtensionRepository below, these two elements have no fallback: the
            // initializer reads their Root and RootIsRelative attributes directly.
            var bindingRepository = config.Element("Configuration").Element("BindingRepository");
            var schemaRepository = config.Element("Configuration").Element("SchemaRepository");

            var etlConfig = new EtlConfiguration
                                {
                                    BindingRepository =
                                        new BindingRepositoryConfiguration
                                            {
                                                RootDirectory = bindingRepository.GetAttributeValue("Root", true),
                                                RootIsRelative =
                                                    bindingRepository.GetAttributeValue<bool>("RootIsRelative")
                                            },
                                    SchemaRepository =
                                        new SchemaRepositoryConfiguration
                                            {
                                                RootDirectory = schemaRepository.GetAttributeValue("Root", true),
                                                RootIsRelative =
                                                    schemaRepository.GetAttributeValue<bool>("RootIsRelative")
                                            },
                                    ModuleMap = ReadModuleMap(config.Element("Configuration").Element("ModuleMaps").Elements().Select(e => e)),
                                    AttachmentMaps = ReadAttachmentMaps(config)
                                };

            // Inject the Attachment maps into any appropriate module maps
            etlConfig.ModuleMap.Items.ForEach(m =>
                {
                    // This runs after the object initializer, so ModuleMap and AttachmentMaps are
                    // both already filled. Each module entry's TargetName is matched against the
                    // name attribute of the attachment map elements.
                    if (etlConfig.AttachmentMaps.HasMapsForTarget(m.TargetName))
                    {
                        // The option holds the whole AttachmentMaps collection, not only the maps
                        // for this target. For example, with maps for targets A and B, a module
                        // targeting A gets an option that still contains B's maps.
                        m.Options.Add(Option.Create("AttachmentMaps", etlConfig.AttachmentMaps));
                    }
                });

            var xmlExtensionRepository = config.Element("Configuration").Element("ExtensionRepository");
            // LorviLinExtensionCatalog checks Directory.Exists on this RootDirectory and, if it
            // exists, searches it for Sollavo.Etl.*.dll. The "." default points that search at the
            // current working directory.
            if (xmlExtensionRepository != null)
            {
                etlConfig.ExtensionRepository =
                    new ExtensionRepositoryConfiguration
                    {
                        RootDirectory = xmlExtensionRepository.GetAttributeValue("Root", true),
                        RootIsRelative =
                            xmlExtensionRepository.GetAttributeValue<bool>("RootIsRelative")
                    };
            }
            else
            {
                //Just set defaults if the file doesn't contain info
                etlConfig.ExtensionRepository = new ExtensionRepositoryConfiguration() { RootDirectory = ".", RootIsRelative = true };
            }
            

            return etlConfig;
        }

        private static AttachmentMaps ReadAttachmentMaps(XDocument doc)
        {
            var attachmentMaps = new AttachmentMaps();
            var attachmentMapsElement = doc.Element("Configuration").Element("AttachmentMaps");

            // A document with no AttachmentMaps element yields an empty collection, not null, so
            // Read can call HasMapsForTarget on it without a check.
            if (attachmentMapsElement == null) return attachmentMaps;
            
            foreach (var mapElement in attachmentMapsElement.Elements())
            {
                var target = mapElement.GetAttributeAsString("name");
                var documentElement = mapElement.GetAttributeAsString("documentElement");
                var elementRoot = mapElement.GetAttributeAsString("elementRoot");

                // Each child of a map element becomes one AttachmentMap. It carries the parent's
                // name, documentElement and elementRoot, plus its own elementValue and
                // elementPath.
                foreach (var child in mapElement.Elements())
                {
                    attachmentMaps.AddMap(ReadAttachmentMap(target, documentElement, elementRoot, child));
                }
            }

            return attachmentMaps;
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

        private static ModuleMap ReadModuleMap(IEnumerable<XElement> elements)
        {
            var modMap = new ModuleMap();

            // Each child of ModuleMaps becomes a ModuleMapEntry stored under its Key. EfileKind is
            // read with "DEFAULT" passed as its fallback value, and the entry's options come from
            // its Option children.
            elements.Select(
                e =>
                ModuleMapEntry.Create(
                    e.GetAttributeValue("Module", true),
                    e.GetAttributeValue("EfileKind", false, "DEFAULT"),
                    e.GetAttributeValue("Target", true),
                    e.GetAttributeValue("Bindings", true),
                    e.GetAttributeValue("Schemas", true),
                    ReadMapOptions(e.Elements())))
                .ForEach(e => modMap.Add(e.Key, e));

            return modMap;
        }

        private static Options ReadMapOptions(IEnumerable<XElement> elements)
        {
            var options = new Options();
            
            if (!elements.Any()) return options;
            
            XName elementName = "Option";
            // The rule matches the agency reader: only direct children named Option count, and
            // each gives Option(Name attribute, element text). An element with no children returns
            // an empty Options.
            var opts = elements.Where(e => e.Name.Equals(elementName))
                .Select(e => new Option(e.GetAttributeValue("Name", true), e.Value));

            if (opts.Any()) opts.ForEach(options.Add);

            return options;
        }
    }
}
