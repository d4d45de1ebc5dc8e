/*
 * Holds a named, captioned list of EntrySetItemDefinition objects that can be written to XML (as
 * Name and Caption attributes plus an Items array) or to a binary stream through Save and Load.
 * Save writes the base element data, then the name, the caption, the item count and each item, and
 * Load must read them back in that same order. GetEntryValue turns the definition into an EntrySet
 * value that carries this element's Id.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using FenteDor.Forms.Core;

namespace FenteDor.Forms.Views
{
    /// <summary>
    /// Serializable class for defining a list of items
    /// </summary>
    [Serializable]
    public class EntrySetDefinition : GuiElement
    {
        #region Private Members
        private string _caption = string.Empty;
        private string _name = string.Empty;
        /// <summary>
        /// Starts as an empty collection so that Add, the indexer and Save work on a freshly
        /// constructed instance; the Items setter can replace it.
        /// </summary>
        private Collection<EntrySetItemDefinition> _items = new Collection<EntrySetItemDefinition>();
        #endregion
        #region Constructors
        /// <summary>
        /// Default constructor for serialization
        /// </summary>
        public EntrySetDefinition()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        public EntrySetDefinition(string name)
            : this(name, name)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="caption">Caption</param>
        public EntrySetDefinition(string name, string caption)
        {
            _name = name;
            _caption = caption;
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// GetSets the Caption
        /// </summary>
        [XmlAttribute]
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }
        /// <summary>
        /// Gets the Name
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Gets or sets the items
        /// </summary>
        [XmlArrayItem(ElementName = "Item", IsNullable = false, Type=typeof(EntrySetItemDefinition))]
        [XmlArray("Items")]
        public Collection<EntrySetItemDefinition> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        /// <summary>
        /// Access the item by name with case insensitive compare
        /// </summary>
        [XmlIgnore]
        public EntrySetItemDefinition this[string name]
        {
            get
            {
                foreach (EntrySetItemDefinition item in _items)
                {
                    // Ordinal, case-insensitive match, so "Phone" finds an item named "PHONE";
                    // with duplicate names the first item in list order wins.
                    if (String.Compare(name, item.Name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return item;
                    }
                }
                // Returns null rather than throwing when no item has the name.
                return null;
            }
        }
        #endregion
        #region Internal Methods
        internal override void Load(BinaryReader reader)
        {
            // The base data comes first because Save writes it first; any change to the order must
            // be made in both methods.
            base.Load(reader);
            _name = reader.ReadString();
            _caption = reader.ReadString();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                // Items are appended to the existing list without clearing it, so loading into an
                // instance that already has items keeps those ahead of the loaded ones.
                _items.Add(EntrySetItemDefinition.Read(reader));
            }
        }

        internal override void Save(BinaryWriter writer)
        {
            base.Save(writer);
            // BinaryWriter.Write(string) throws on null, so the name and caption must be set
            // before saving, even though the constructors and setters accept null.
            writer.Write(_name);
            writer.Write(_caption);
            writer.Write(_items.Count);
            foreach (EntrySetItemDefinition definition in _items)
            {
                definition.Write(writer);
            }
        }

        internal override EntryValue GetEntryValue()
        {
            return new EntrySet(Id, this);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Add item
        /// </summary>
        /// <param name="itemDefinition"></param>
        public void Add(EntrySetItemDefinition itemDefinition)
        {
            _items.Add(itemDefinition);
        }
        #endregion
    }
}
