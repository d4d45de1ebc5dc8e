/*
 * Adapts a repository of schema sets to a repository of slot pools. Keys and Count pass straight
 * through. Each GetItem fetches the set again and wraps it in a new pool, so slots are extracted
 * again for each pool. Add and Delete throw, and Clear forwards to the inner repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Xml.Schema
{
	public class XmlSchemaSetDataSlotPoolRepository : IItemRepository<string, IDataSlotPool>, IClearable
	{
		private readonly IItemRepository<string, System.Xml.Schema.XmlSchemaSet> _schemaSetRepository;


		public XmlSchemaSetDataSlotPoolRepository(IItemRepository<string, System.Xml.Schema.XmlSchemaSet> schemaSetRepository)
		{
			_schemaSetRepository = schemaSetRepository;
		}


		public int Count
		{
			get { return _schemaSetRepository.Count; }
		}

		public IEnumerable<string> Keys
		{
			get { return _schemaSetRepository.Keys; }
		}

		public IEnumerable<IDataSlotPool> Items
		{
			// The sequence is lazy: each enumeration loads every schema set again and builds new
			// pools.
			get { return Keys.Select(GetItem); }
		}

		public void Add(string key, IDataSlotPool item)
		{
			throw new InvalidOperationException();
		}

		public IDataSlotPool GetItem(string key)
		{
			var tmpXmlSchemaSet = _schemaSetRepository.GetItem(key);
			return new XmlSchemaSetDataSlotPool(key, tmpXmlSchemaSet);
		}

		public bool Delete(string key)
		{
			throw new InvalidOperationException();
		}

		public void Clear()
		{
			_schemaSetRepository.Clear();
		}
	}
}
