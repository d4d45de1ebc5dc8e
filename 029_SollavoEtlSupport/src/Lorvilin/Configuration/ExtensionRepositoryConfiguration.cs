/*
 * Root directory of the extension repository, and whether ReadFromFile resolves it against the
 * configuration file's folder.
 */
namespace Sollavo.Etl.Support.Lorvilin.Configuration
{
    public class ExtensionRepositoryConfiguration
    {
        public string RootDirectory { get; set; }
        public bool RootIsRelative { get; set; }
    }
}
