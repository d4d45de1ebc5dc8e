/*
 * Holds the list of carry-forward mappings loaded from XML, and answers which mappings apply to a
 * prior-year entry through a lazily built multi-valued lookup. Load deserializes with DTDs
 * prohibited and no resolver, and Save writes the same format back. GetMappings builds the lookup
 * on its first call, keyed by package, module, form, entry name and entry copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Wintellect.PowerCollections;
using FenteDor.Forms.Serialization;

namespace FenteDor.Forms.CarryForward
{
    [Serializable]
    [XmlRoot("MappingTable")]
    public class MappingTable
	{
		#region Private members
		/// <summary>
		/// The false argument rejects duplicate values under one key. Keys compare
		/// case-insensitively, so several maps can share a source key while names differ only in
		/// case.
		/// </summary>
		private MultiDictionary<string, Mapping> _lookup = new MultiDictionary<string, Mapping>(false, StringComparer.OrdinalIgnoreCase);

		private Collection<Mapping> _mappings = new Collection<Mapping>();

		private Collection<string> _errors = new Collection<string>();

		/// <summary>
		/// The lookup is built once, on the first GetMappings call. Mappings added or assigned
		/// after that call are not indexed, so the table must be filled first.
		/// </summary>
		private bool _lookupLoaded = false;

		private string _packageName;

		private string _moduleName;

		private void LoadLookup()
		{
			if (_lookupLoaded)
				return;

			foreach (Mapping map in Mappings)
			{
				_lookup.Add(GetMapKey(map), map);
			}
			_lookupLoaded = true;
		}

		private static string GetMapKey(Mapping map)
		{
			// Example: a map with package "P", module "M", form "F", entry "E" and copy 1 gives
			// the key "P.M.F.E.1"; null names format as empty segments.
			return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.{4}", map.FromPackageName, map.FromModuleName, map.FromFormName, map.FromEntryName, map.FromEntryCopy);
		}

		private string GetMapKey(EntrySerializationData esd)
		{
			// Uses the table's own PackageName rather than anything on the entry, so a map is
			// found only when its FromPackageName equals this table's PackageName, ignoring case.
			return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.{4}", this.PackageName, esd.ModuleName, esd.FormName, esd.EntryName, esd.EntryCopy);
		}
		#endregion

		[System.Xml.Serialization.XmlAttribute()]
		public string PackageName
		{
			get { return this._packageName ; } 
			set { this._packageName  = value;} 
		}

		[System.Xml.Serialization.XmlAttribute()]
		public string ModuleName
		{
			get { return this._moduleName ; } 
			set { this._moduleName  = value;} 
		}

        [System.Xml.Serialization.XmlArrayItem(ElementName = "map", IsNullable = false, Type = typeof(Mapping))]
        [System.Xml.Serialization.XmlArray("mappings")]
        public Collection<Mapping> Mappings
        {
            get { return this._mappings; }
            // A null assignment, from code or from the serializer, is stored as an empty
            // collection, so Mappings is never null.
            set { this._mappings = value ?? new Collection<Mapping>(); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Collection<string> Errors
        {
            get { return this._errors; }
        }

        public static MappingTable Load(Stream data)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MappingTable));
            // Prohibits DTD processing and leaves no external resolver, so the XML reader resolves
            // no external entities.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(data, settings))
            {
                return (MappingTable)serializer.Deserialize(reader);
            }
        }

        public void AssignMappings(IEnumerable<Mapping> mappings)
        {
            _mappings = new Collection<Mapping>();
            foreach (Mapping map in mappings)
            {
                _mappings.Add(map);
            }
        }

        public void Save(Stream data)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MappingTable));
            serializer.Serialize(data, this);
        }

        public void Save(string fileName)
        {
            using (FileStream stream = new FileInfo(fileName).Create())
            {
                this.Save(stream);
            }
        }

        public ICollection<Mapping> GetMappings(EntrySerializationData esd)
        {
            LoadLookup();
            string key = GetMapKey(esd);
            // Returns a new empty list on a miss rather than null, so callers can test Count
            // directly.
            if (!_lookup.ContainsKey(key))
                return new List<Mapping>();

            return _lookup[key];
        }
    }
}
