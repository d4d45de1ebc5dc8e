/*
 * Adapts a stream-based manifest reader so it reads from a file.
 */
using System.IO;
using Sollavo.Core.IO;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Configuration {
    public class FileInfoSchemaManifestReader : IReader<FileInfo, SchemaManifest> {
        private readonly IReader<Stream, SchemaManifest> _formatReader;

        public FileInfoSchemaManifestReader(IReader<Stream, SchemaManifest> formatReader) {
            _formatReader = formatReader;
        }

        public SchemaManifest Read(FileInfo medium) {
            // Opens read-only with FileShare.Read, so other readers can open the file at the same
            // time; the stream is disposed after the format reader returns.
            using (var stream = medium.Open(FileMode.Open, FileAccess.Read, FileShare.Read)) {
                return _formatReader.Read(stream);
            }
        }
    }
}
