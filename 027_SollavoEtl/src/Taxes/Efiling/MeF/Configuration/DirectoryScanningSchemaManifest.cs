/*
 * Presents the schema manifest entries found in every file with a given extension under a
 * directory as one keyed repository. Each file is opened through a FileInfo reader that wraps the
 * supplied stream-format reader, and the entries from all files are merged into one inner
 * SchemaManifest. Count, Keys, Items, GetItem and Add each run the one-time scan first, so entries
 * added by hand sit alongside scanned ones. Clear and Delete throw instead of removing anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.IO;
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Configuration {
    /// <summary>
    /// Think of this as LazyObject. It will not scan for files until a function requiring a file is
    /// called.
    /// </summary>
    public class DirectoryScanningSchemaManifest : IItemRepository<string, SchemaManifestEntry>, IClearable {
        private readonly DirectoryInfo _rootDirectory;
        private readonly string _fileExtension;
        private readonly bool _scanSubdirectories;
        private readonly IReader<FileInfo, SchemaManifest> _reader;
        private readonly SchemaManifest _inner = new SchemaManifest();
        /// <summary>
        /// Set only after the entries are added, so a scan that throws while reading files leaves
        /// it false and the next member call scans again.
        /// </summary>
        private bool _scanComplete;

        public DirectoryScanningSchemaManifest(DirectoryInfo rootDirectory,
            string fileExtension,
            bool scanSubdirectories,
            IReader<Stream, SchemaManifest> formatReader) {
            _rootDirectory = rootDirectory;
            _fileExtension = fileExtension;
            _scanSubdirectories = scanSubdirectories;
            _reader = new FileInfoSchemaManifestReader(formatReader);
        }

        private void DoScan() {
            if (_scanComplete) return;
            // With extension ".xml" the pattern is "*.xml"; subdirectories are searched only when
            // the constructor flag asks for it.
            var files = _rootDirectory.GetFiles($"*{_fileExtension}", _scanSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            var entries = files.Select(f => _reader.Read(f)).SelectMany(m => m.Items).ToList();
            _inner.AddEntries(entries);
            _scanComplete = true;
        }

        public void Clear() {
            throw new InvalidOperationException();
        }

        public int Count {
            get {
                DoScan();
                return _inner.Count;
            }
        }

        public IEnumerable<string> Keys {
            get {
                DoScan();
                return _inner.Keys;
            }
        }

        public IEnumerable<SchemaManifestEntry> Items {
            get {
                DoScan();
                return _inner.Items;
            }
        }

        public void Add(string key, SchemaManifestEntry item) {
            DoScan();
            _inner.Add(key, item);
        }

        public SchemaManifestEntry GetItem(string key) {
            DoScan();
            return _inner.GetItem(key);
        }

        public bool Delete(string key) {
            throw new InvalidOperationException();
        }
    }
}
