/*
 * Two read-only adapters over schema sets keyed by name. SchemaDataSlotRepository loads
 * XmlSchemaSets from a directory through a manifest and wraps each one in a new
 * XmlSchemaSetDataSlotPool. XmlSchemaSetSchemaSetInfoRepository builds a SchemaInfo from another
 * repository's schema set each time GetItem is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using Sollavo.Core;
using Sollavo.Etl.Storage;
using Sollavo.Etl.Taxes.Efiling.MeF.Configuration;
using Sollavo.Etl.Xml.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Schema
{
    public class SchemaDataSlotRepository: IItemRepository<string, IDataSlotPool>, IClearable
    {
        private readonly IItemRepository<string, XmlSchemaSet> _ssrepo;

        public SchemaDataSlotRepository(System.IO.DirectoryInfo rootDirectory,  IItemRepository<string, SchemaManifestEntry> manifest)
        {
            _ssrepo = new XmlSchemaSetFromDirectoryOfZipFilesRepository(rootDirectory, manifest);
        }

        public int Count { get { return _ssrepo.Count; } }
        public IEnumerable<string> Keys { get { return _ssrepo.Keys; } }
        /// <summary>
        /// Enumerating Items fetches the schema set for every key and creates a pool for each one.
        /// </summary>
        public IEnumerable<IDataSlotPool> Items { get { return Keys.Select(GetItem); } }

        public void Add(string key, IDataSlotPool item)
        {
            // Add, Delete and Clear all throw, because entries come only from the directory and
            // manifest.
            throw new InvalidOperationException();
        }

        public IDataSlotPool GetItem(string key)
        {
            // There is no caching here: each call creates a new pool around whatever the inner
            // repository returns.
            return new XmlSchemaSetDataSlotPool(key, _ssrepo.GetItem(key));
        }

        public bool Delete(string key)
        {
            throw new InvalidOperationException();
        }

        public void Clear()
        {
            throw new InvalidOperationException();
        }
    }
        
    public class XmlSchemaSetSchemaSetInfoRepository : ItemRepositoryBase<string, SchemaInfo>
    {
        private readonly IItemRepository<string, XmlSchemaSet> _repository;

        public XmlSchemaSetSchemaSetInfoRepository(IItemRepository<string, XmlSchemaSet> repository)
        {
            _repository = repository;
        }

        public override IEnumerable<string> Keys { get { return _repository.Keys; } }

        public override SchemaInfo GetItem(string key)
        {
            var schemaSet = _repository.GetItem(key);
            // A full schema walk runs on every call. If the repository yields null, Create returns
            // an empty SchemaInfo rather than throwing.
            return SchemaInfo.Create(schemaSet);
        }
    }
}
