/*
 * Serves schema sets from zip files listed in a manifest, with paths resolved under a root
 * directory. Construction keeps only manifest entries whose zip file exists at that moment and
 * logs a warning for each missing one. That filtered manifest supplies Keys and Count and is
 * shared with an inner zip-file repository that does the loading. Every write operation throws,
 * including Clear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Storage;
using Sollavo.Etl.Taxes.Efiling.MeF.Configuration;
using System.Xml;
using System.Xml.Schema;


namespace Sollavo.Etl.Xml.Schema
{
    public class XmlSchemaSetFromDirectoryOfZipFilesRepository : IItemRepository<string, System.Xml.Schema.XmlSchemaSet>, IClearable
    {
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();
        private readonly DirectoryInfo _rootDirectory;

        private readonly IItemRepository<string, XmlSchemaSet> _innerRepo;
        private readonly IItemRepository<string, SchemaManifestEntry> _manifest;

        /// <summary>
        /// If the manifest file does not exist under the root, the repository is simply empty.
        /// </summary>
        public XmlSchemaSetFromDirectoryOfZipFilesRepository(DirectoryInfo rootDirectory, string manifestFileName)
        {
            _rootDirectory = rootDirectory;

            // Load the manifest from the file...
            _manifest = ReadManifest(manifestFileName);

            _innerRepo = new XmlSchemaSetFromZipFileRepository(_manifest);
            
        }

        public XmlSchemaSetFromDirectoryOfZipFilesRepository(DirectoryInfo rootDirectory, IItemRepository<string, SchemaManifestEntry> manifest)
        {
            _rootDirectory = rootDirectory;

            // Set the manifest...
            _manifest = new SchemaManifest(GetManifestItemsThatArePresent(manifest));

            _innerRepo = new XmlSchemaSetFromZipFileRepository(_manifest);
        }

        /// <summary>
        /// The manifest stream is closed before filtering, and the filtering checks the zip files
        /// on disk rather than the manifest.
        /// </summary>
        private IItemRepository<string, SchemaManifestEntry> ReadManifest(string manifestFileName)
        {
            var manifestFileInfo = new FileInfo(Path.Combine(_rootDirectory.FullName, manifestFileName));
            if (!manifestFileInfo.Exists)
                return new SchemaManifest();

            SchemaManifest manifest;

            using (var input = manifestFileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var reader = new XmlSchemaManifestReader();
                manifest = reader.Read(input);
            }
            
            return new SchemaManifest(GetManifestItemsThatArePresent(manifest));
        }

        private IEnumerable<SchemaManifestEntry> GetManifestItemsThatArePresent(IItemRepository<string, SchemaManifestEntry> manifest)
        {
            // ContainerUri is rebased onto the root, so "forms/a.zip" becomes root/forms/a.zip.
            // Path.Combine keeps an already rooted path as it is.
            var tmpList = manifest.Items.Select(me => new SchemaManifestEntry
            {
                Name = me.Name,
                SchemaAlias = me.SchemaAlias,
                ContainerType = me.ContainerType,
                ContainerUri = Path.Combine(_rootDirectory.FullName, me.ContainerUri),
                ReleaseDate = me.ReleaseDate,
                Root = me.Root,
                Version = me.Version
            });

            // tmpList is a deferred query, so each filter reruns the projection and its
            // File.Exists calls. The kept entries are checked again whenever the returned sequence
            // is enumerated.
            var tmpFilteredList = tmpList.Where(mi => File.Exists(mi.ContainerUri));

            var tmpContainerUriIssueList = tmpList.Where(mi => !File.Exists(mi.ContainerUri));
            if (tmpContainerUriIssueList.Any())
                tmpContainerUriIssueList.ForEach(mi => Log.Warn("XmlSchemaRepository manifest contains an entry '{0}' with a file name of '{1}' but the file is not found", mi.Name, mi.ContainerUri));
            
            return tmpFilteredList;
        }


        public void Clear()
        {
            throw new InvalidOperationException();
        }

        public int Count
        {
            // Count and Keys come from the filtered manifest, so they cover only the entries whose
            // container file was found.
            get { return _manifest.Count; }
        }

        public IEnumerable<string> Keys
        {
            get { return _manifest.Keys; }
        }

        public IEnumerable<XmlSchemaSet> Items
        {
            get { return Keys.Select(GetItem); }
        }

        public void Add(string key, XmlSchemaSet item)
        {
            throw new InvalidOperationException();
        }

                
        /// <summary>
        /// The inner repository shares the filtered manifest, so an unknown key gives whatever that
        /// repository returns for an unknown key.
        /// </summary>
        public XmlSchemaSet GetItem(string key)
        {
            return _innerRepo.GetItem(key);
        }


        public bool Delete(string key)
        {
            throw new InvalidOperationException();
        }
    }
}
