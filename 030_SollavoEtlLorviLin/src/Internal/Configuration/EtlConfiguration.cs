/*
 * Builds the ETL configuration from a directory of *.Config.mefcfg files. The base file is loaded,
 * the ModuleMaps content of every other matching file in that directory is appended to it, and
 * XmlEtlConfigurationReader parses the merged XML. Repository roots flagged as relative are then
 * resolved against the same directory.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Sollavo.Etl.Taxes.Efiling.MeF.Configuration;

namespace Sollavo.Etl.LorviLin.Internal.Configuration
{
    public class EtlConfiguration
    {
        private const string BaseConfigFileName = "Base.Config.mefcfg";

        public Options Options { get; set; }
        public ModuleMap ModuleMap { get; set; }

        public BindingRepositoryConfiguration BindingRepository { get; set; }
        public SchemaRepositoryConfiguration SchemaRepository { get; set; }
        public ExtensionRepositoryConfiguration ExtensionRepository { get; set; }

        public AttachmentMaps AttachmentMaps { get; set; }


        public static EtlConfiguration ReadFromFile(string file)
        {
            if (!File.Exists(file))
            {
                // A missing file yields an empty configuration whose properties are all null.
                return new EtlConfiguration();
            }

            var directoryName = Path.GetDirectoryName(file);
            // A bare file name gives an empty directory, so the current directory is searched; a
            // root path gives null, which throws below.
            if (directoryName?.Length == 0)
            {
                directoryName = ".";
            }
            var files =
                Directory.EnumerateFiles(directoryName ?? throw new System.InvalidOperationException(),
                    "*.Config.mefcfg");

            // The base document is always Base.Config.mefcfg beside the given file, whatever file
            // name was passed.
            var baseFileDocument = XDocument.Load(directoryName + "\\" + BaseConfigFileName);
            foreach (var enumFile in files)
            {
                //Attach the content of the module map of the agency config files to the primary config
                if (Path.GetFileName(enumFile) == BaseConfigFileName)
                {
                    // The enumeration pattern also matches the base file, so it is skipped here to
                    // avoid merging it into itself.
                    continue;
                }

                var agencyFile = XDocument.Load(enumFile);

                // Nodes go under the base document's first ModuleMaps element; if either document
                // lacks one, nothing is added.
                baseFileDocument.Descendants("ModuleMaps").FirstOrDefault()?
                    .Add(agencyFile.Descendants("ModuleMaps").FirstOrDefault()?.Nodes());
            }

            var reader = new XmlEtlConfigurationReader();
            var cfg = reader.Read(baseFileDocument);

            if (cfg.BindingRepository.RootIsRelative)
            {
                // For example, a config in cfg with the relative RootDirectory Bindings becomes
                // cfg\Bindings.
                cfg.BindingRepository.RootDirectory = Path.Combine(directoryName, cfg.BindingRepository.RootDirectory);
            }

            if (cfg.SchemaRepository.RootIsRelative)
            {
                cfg.SchemaRepository.RootDirectory = Path.Combine(directoryName, cfg.SchemaRepository.RootDirectory);
            }

            if (cfg.ExtensionRepository.RootIsRelative)
            {
                cfg.ExtensionRepository.RootDirectory = Path.Combine(directoryName, cfg.ExtensionRepository.RootDirectory);
            }

            return cfg;
        }
    }
}
