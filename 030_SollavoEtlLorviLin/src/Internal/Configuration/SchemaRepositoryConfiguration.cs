/*
 * Holds the schema repository root and whether it is relative.
 */
namespace Sollavo.Etl.LorviLin.Internal.Configuration
{
    public class SchemaRepositoryConfiguration
    {
        public string RootDirectory { get; set; }
        public bool RootIsRelative { get; set; }
    }
}
