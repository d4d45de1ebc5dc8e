/*
 * Carries one schema manifest record as plain string properties; SchemaManifest keys it by
 * SchemaAlias when that is non-empty and by Name otherwise.
 */
namespace Sollavo.Etl.Taxes.Efiling.MeF.Configuration {
    public class SchemaManifestEntry {
        public string Name { get; set; }
        public string SchemaAlias { get; set; }
        public string Version { get; set; }
        public string ReleaseDate { get; set; }
        public string ReturnType { get; set; }
        public string SubmissionType { get; set; }
        public string ContainerType { get; set; }
        public string ContainerUri { get; set; }
        public string Root { get; set; }
    }
}
