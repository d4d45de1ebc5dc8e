/*
 * Stores schema manifest entries in a dictionary repository, with one key per entry.
 */
using System.Collections.Generic;
using Sollavo.Core;
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Configuration {
    public class SchemaManifest : DictionaryItemRepository<string, SchemaManifestEntry> {
        public SchemaManifest() { }

        public SchemaManifest(IEnumerable<SchemaManifestEntry> entries) {
            AddEntries(entries);
        }

        public void AddEntries(IEnumerable<SchemaManifestEntry> entries) {
            entries.ForEach(e => {
                // An entry with alias "A" and name "N" is stored under "A" only; the name is the
                // key only when the alias is null or empty.
                if (string.IsNullOrEmpty(e.SchemaAlias)) Add(e.Name, e);
                else Add(e.SchemaAlias, e);
            });
        }
    }
}
