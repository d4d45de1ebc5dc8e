/*
 * Exposes a read-only pool of data slots taken from a compiled schema set. The first read of Count
 * or Items walks every schema in the set with one shared slot processor, drops duplicates and
 * caches the result. A null set gives an empty pool. Renaming, adding and removing all throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Xml.Schema
{
	public class XmlSchemaSetDataSlotPool : IDataSlotPool
	{
		private readonly string _name;
		private readonly XmlSchemaSet _schemaSet;

		private bool _slotsExtracted;
		private readonly IList<DataSlot> _slots = new List<DataSlot>();

		public XmlSchemaSetDataSlotPool(string name, XmlSchemaSet schemaSet)
		{
			_name = name;
			_schemaSet = schemaSet;
		}

		private void ExtractSlots()
		{
			if (_slotsExtracted)
				return;

			if (_schemaSet != null)
			{
				var parser = new XmlSchemaWalker();
				var processor = new DataSlotXmlSchemaProcessor();
				foreach (XmlSchema schema in _schemaSet.Schemas())
				{
					parser.Parse(schema, _schemaSet.GlobalElements, processor);
				}

				// Duplicates are judged by DataSlot's own equality, and the first occurrence keeps
				// its place.
				var tmpSlots = processor.Slots.Distinct().ToList();
				_slots.AddRange(tmpSlots);
			}

			_slotsExtracted = true;
		}

		#region IDataSlotPool Members

		public string Name
		{
			get { return _name; }
			set { throw new InvalidOperationException(); }
		}

		public int Count
		{
			get
			{
				ExtractSlots();
				return _slots.Count;
			}
		}

		public IList<DataSlot> Items
		{
			get
			{
				ExtractSlots();
				// This returns the cached list itself rather than a copy.
				return _slots;
			}
		}

		public void Add(DataSlot item)
		{
			throw new InvalidOperationException();
		}

		public bool Remove(DataSlot item)
		{
			throw new InvalidOperationException();
		}

		#endregion
	}
}
