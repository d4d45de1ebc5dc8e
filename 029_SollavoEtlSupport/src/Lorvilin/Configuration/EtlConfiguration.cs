/*
 * Loads the main ETL configuration from an XML file and turns relative repository roots into paths
 * under the file's own folder. ReadFromFile returns a configuration with every property unset when
 * the file does not exist, so callers get nulls rather than an exception.
 */
using System.IO;
using Sollavo.Etl.Taxes.Efiling.MeF.Configuration;

namespace Sollavo.Etl.Support.Lorvilin.Configuration
{
    public class EtlConfiguration
    {
        public Options Options { get; set; }
        public ModuleMap ModuleMap { get; set; }
        public BindingRepositoryConfiguration BindingRepository { get; set; }
        public SchemaRepositoryConfiguration SchemaRepository { get; set; }
        public ExtensionRepositoryConfiguration ExtensionRepository { get; set; }
        public AttachmentMaps AttachmentMaps { get; set; }

        public static EtlConfiguration ReadFromFile(string fileName)
        {
            return ReadFromFile(new FileInfo(fileName));
        }

        public static EtlConfiguration ReadFromFile(FileInfo file)
        {
            var config = new EtlConfiguration();

            if (!file.Exists) { return config; }

            var configPath = Path.GetDirectoryName(file.FullName);

            using (var stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var reader = new XmlEtlConfigurationReader();
                config = reader.Read(stream);

                // Roots are resolved only after the whole read. For a file in folder etl, a
                // relative Root of bindings becomes etl\bindings through Path.Combine, and the
                // extension root the reader defaults to "." becomes that folder itself.
                if (config.BindingRepository.RootIsRelative)
                {
                    config.BindingRepository.RootDirectory = Path.Combine(configPath, config.BindingRepository.RootDirectory);
                }

                if (config.SchemaRepository.RootIsRelative)
                {
                    config.SchemaRepository.RootDirectory = Path.Combine(configPath, config.SchemaRepository.RootDirectory);
                }

                if (config.ExtensionRepository.RootIsRelative)
                {
                    config.ExtensionRepository.RootDirectory = Path.Combine(configPath, config.ExtensionRepository.RootDirectory);
                }
            }

            return config;
        }
    }
}
