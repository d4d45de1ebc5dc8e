/*
 * Root directory of the schema repository, and whether ReadFromFile resolves it against the
 * configuration file's folder.
 */
namespace Sollavo.Etl.Support.Lorvilin.Configuration
{
    public class SchemaRepositoryConfiguration
    {
        public string RootDirectory { get; set; }
        public bool RootIsRelative { get; set; }
    }
}
