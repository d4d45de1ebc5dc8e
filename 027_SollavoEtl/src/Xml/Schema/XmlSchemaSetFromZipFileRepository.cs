/*
 * Resolves a schema name to a compiled schema set. It reads the manifest entry for the name, then
 * reads the entry's zip container, using the entry's Root as the root schema inside it. By default
 * an InPlaceZipFileSchemaSetReader does the reading. Delete removes the container file from disk
 * as well as the manifest entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.IO;
using Sollavo.Etl.Storage;
using Sollavo.Etl.Taxes.Efiling.MeF.Configuration;
using System.Xml;
using System.Xml.Schema;

namespace Sollavo.Etl.Xml.Schema
{
	public class XmlSchemaSetFromZipFileRepository : IItemRepository<string, XmlSchemaSet>, IClearable
    {
	    private readonly IItemRepository<string, SchemaManifestEntry> _manifest;
	    private readonly IReaderWithContext<FileInfo, XmlSchemaSet, string> _reader;

		public XmlSchemaSetFromZipFileRepository(IItemRepository<string, SchemaManifestEntry> manifest)
            : this(manifest, new InPlaceZipFileSchemaSetReader())
        {
        }


		public XmlSchemaSetFromZipFileRepository(IItemRepository<string, SchemaManifestEntry> manifest, IReaderWithContext<FileInfo, XmlSchemaSet, string> reader)
        {
	        _reader = reader;

			_manifest = manifest;
        }

        public int Count
        {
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

                
        public XmlSchemaSet GetItem(string key)
        {
	        var entry = _manifest.GetItem(key);
	        // An unknown name returns null, while a known name whose file is gone throws.
	        if (entry == null)
		        return null;

	        var file = new FileInfo(entry.ContainerUri);
	        if (!file.Exists)
		        throw new FileNotFoundException("Unable to resolve schema name " + key + " to the file " + file.FullName, file.FullName);

	        // A new set is read and compiled on every call, with nothing cached.
	        return _reader.Read(file, entry.Root);
        }


        public bool Delete(string key)
        {
	        var manifestEntry = _manifest.GetItem(key);
	        if (manifestEntry == null)
		        return false;

	        var file = new FileInfo(manifestEntry.ContainerUri);
	        // A missing file does not stop the delete: the entry is still removed and true is
	        // returned.
	        if (file.Exists)
		        file.Delete();

	        _manifest.Delete(key);
	        return true;
        }

	    public void Clear()
	    {
		    // When several entries share one container, the first delete removes the file and
		    // later ones only drop their entries.
		    Keys.ForEach(k => { Delete(k); });
	    }
    }
}
