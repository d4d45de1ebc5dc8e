/*
 * Root directory of the binding repository, and whether ReadFromFile resolves it against the
 * configuration file's folder.
 */
namespace Sollavo.Etl.Support.Lorvilin.Configuration
{
    public class BindingRepositoryConfiguration
    {
        public string RootDirectory { get; set; }
        public bool RootIsRelative { get; set; }
    }
}
