using System.IO;
using System.Linq;
using System.Xml.Linq;
using Sollavo.Core.IO;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Configuration {
    /// <summary>
    /// Reads a schema manifest: a root element with one &lt;Schema/&gt; element per entry, whose
    /// attributes carry the entry's properties (Name, SchemaAlias, Version, ContainerType,
    /// ContainerUri, Root, ...).
    /// </summary>
    public class XmlSchemaManifestReader : IReader<Stream, SchemaManifest> {
        public SchemaManifest Read(Stream medium) {
            var root = XElement.Load(medium);
            return new SchemaManifest(root.Elements("Schema").Select(e => new SchemaManifestEntry {
                Name = (string)e.Attribute("Name"),
                SchemaAlias = (string)e.Attribute("SchemaAlias"),
                Version = (string)e.Attribute("Version"),
                ReleaseDate = (string)e.Attribute("ReleaseDate"),
                ReturnType = (string)e.Attribute("ReturnType"),
                SubmissionType = (string)e.Attribute("SubmissionType"),
                ContainerType = (string)e.Attribute("ContainerType"),
                ContainerUri = (string)e.Attribute("ContainerUri"),
                Root = (string)e.Attribute("Root")
            }).ToList());
        }
    }
}
