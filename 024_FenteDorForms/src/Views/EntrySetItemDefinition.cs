using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;

using FenteDor.Forms.Core;
using FenteDor.Forms.Engine;

namespace FenteDor.Forms.Views
{
    /// <summary>
    /// Serializable class for defining an entry set item
    /// </summary>
    [Serializable]
    public class EntrySetItemDefinition
    {
        #region Private Members
        IEntrySetItemAdaptor _adaptor;
        string _name;
        string _caption;
        /// <summary>
        /// The default of Int32.MaxValue means there is no practical limit on occurrences.
        /// </summary>
        int _maxOccurances = Int32.MaxValue;
        Boolean _backingFormIsStatement;
        string _adaptorTypeName;
        ElementReference _parentPath;
        Collection<EntrySetFieldDefinition> _fields = new Collection<EntrySetFieldDefinition>();
        #endregion
        #region Constructors
        /// <summary>
        /// Default constructor for serialization
        /// </summary>
        public EntrySetItemDefinition()
        {
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="caption">Caption</param>
        public EntrySetItemDefinition(string name, string caption)
            :this(name,caption, Int32.MaxValue, null, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="caption">Caption</param>
        /// <param name="maxOccurances">Max Occurances</param>
        public EntrySetItemDefinition(string name, string caption, int maxOccurances)
            : this(name, caption, maxOccurances, null, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="caption">Caption</param>
        /// <param name="adaptorTypeName">Typename for adaptor</param>
        public EntrySetItemDefinition(string name, string caption, string adaptorTypeName)
            : this(name, caption, Int32.MaxValue, adaptorTypeName, null)
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="caption">Caption</param>
        /// <param name="maxOccurances">Max Occurances</param>
        /// <param name="adaptorTypeName">Typename for adaptor</param>
        public EntrySetItemDefinition(string name, string caption, int maxOccurances, string adaptorTypeName)
            : this(name, caption, maxOccurances, adaptorTypeName, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="caption">Caption</param>
        /// <param name="maxOccurances">Max Occurances</param>
        /// <param name="adaptorTypeName">Typename for adaptor</param>
        /// <param name="parentPath">Parent Path</param>
        public EntrySetItemDefinition(string name, string caption, int maxOccurances, string adaptorTypeName, string parentPath)
        {
            _name = name;
            _caption = caption;
            _maxOccurances = maxOccurances;
            _adaptorTypeName = adaptorTypeName;
            // A null or empty parent path leaves ParentPath null, meaning no parent form.
            if (!String.IsNullOrEmpty(parentPath))
            {
                ParentPathUri = parentPath;
            }
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// GetSets the name
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// GetSets the caption
        /// </summary>
        [XmlAttribute]
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }
        /// <summary>
        /// GetSets the MaxOccurances
        /// </summary>
        [XmlAttribute]
        public int MaxOccurances
        {
            get { return _maxOccurances; }
            set { _maxOccurances = value; }
        }
        /// <summary>
        /// GetSets the backing form is statement flag
        /// </summary>
        [XmlAttribute]
        public Boolean BackingFormIsStatement
        {
            get { return _backingFormIsStatement; }
            set { _backingFormIsStatement = value; }
        }
        /// <summary>
        /// GetSets the adaptor type name
        /// </summary>
        [XmlElement("AdaptorType", IsNullable=true)]
        public string AdaptorTypeName
        {
            get { return _adaptorTypeName; }
            set { _adaptorTypeName = value; }
        }
        /// <summary>
        /// GetSets the parent path
        /// </summary>
        [XmlIgnore]
        public ElementReference ParentPath
        {
            get { return _parentPath; }
            set { _parentPath = value; }
        }
        /// <summary>
        /// GetSets the parent path uri
        /// </summary>
        [XmlElement("ParentPath", IsNullable = true)]
        public string ParentPathUri
        {
            get 
            {
                if (_parentPath == null)
                {
                    return null;
                }
                return _parentPath.ToUri(true).ToString(); 
            }
            set 
            {
                // When set through this property, an empty value becomes ElementReference.Empty
                // instead of null.
                if (String.IsNullOrEmpty(value))
                {
                    _parentPath = ElementReference.Empty;
                    return;
                }
                _parentPath = ElementReference.Parse(new Uri(value)); 
            }
        }
        /// <summary>
        /// GetSets the fields collection
        /// </summary>
        [XmlArray("Fields")]
        [XmlArrayItem(ElementName="Field", IsNullable=false, Type=typeof(EntrySetFieldDefinition))]
        public Collection<EntrySetFieldDefinition> Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }
        /// <summary>
        /// Returns a flag which identifies whether or not an adaptor exists
        /// </summary>
        [XmlIgnore]
        public Boolean HasAdaptor
        {
            // Presence of the adaptor is decided only by a non-empty type name. The adaptor is not
            // created here.
            get { return !String.IsNullOrEmpty(AdaptorTypeName); }
        }
        /// <summary>
        /// Access the fields by name with case insensitive compare.  Access the field identified by name
        /// </summary>
        [XmlIgnore]
        public EntrySetFieldDefinition this[string name]
        {
            get
            {
                foreach (EntrySetFieldDefinition field in _fields)
                {
                    if (String.Compare(name, field.Name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return field;
                    }
                }
                return null;
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Add a field to the collection
        /// </summary>
        /// <param name="field"></param>
        public void Add(EntrySetFieldDefinition field)
        {
            Fields.Add(field);
        }

        #endregion
        #region Internal Methods
        /// <summary>
        /// Gets the entry set item adaptor.  Creates an instance of the adaptor
        /// based on the specified type
        /// </summary>
        internal IEntrySetItemAdaptor Adaptor
        {
            get
            {
                if (_adaptor == null)
                {
                    // Created lazily on first use and cached for the life of the definition. A
                    // type name that cannot be resolved makes CreateInstance fail here.
                    Type t = Type.GetType(AdaptorTypeName);
                    _adaptor = (IEntrySetItemAdaptor)Activator.CreateInstance(t);
                }
                return _adaptor;
            }
        }
        internal EntrySetFieldDefinition GetMatchingField(ElementReference fieldReference)
        {
            foreach(EntrySetFieldDefinition field in _fields)
            {
                // Matches on the same entry, ignoring copy numbers. The first match wins.
                if (field.Path.IsSameEntry(fieldReference))
                {
                    return field;
                }
            }
            return null;
        }
        internal void Write(BinaryWriter writer)
        {
            writer.Write(Name);
            writer.Write(Caption);
            writer.Write(MaxOccurances);
            // Optional values are written as a flag followed by the value only when it is present.
            // Read mirrors this order exactly: name, caption, max, parent, adaptor, fields.
            Boolean hasParentPath = !String.IsNullOrEmpty(ParentPathUri);
            writer.Write(hasParentPath);
            if (hasParentPath)
            {
                writer.Write(ParentPathUri);
            }
            Boolean hasAdaptorType = !String.IsNullOrEmpty(AdaptorTypeName);
            writer.Write(hasAdaptorType);
            if (hasAdaptorType)
            {
                writer.Write(AdaptorTypeName);
            }
            writer.Write(Fields.Count);
            foreach(EntrySetFieldDefinition field in Fields)
            {
                field.Write(writer);
            }
        }
        internal static EntrySetItemDefinition Read(BinaryReader reader)
        {
            EntrySetItemDefinition definition = new EntrySetItemDefinition();
            definition.Name = reader.ReadString();
            definition.Caption = reader.ReadString();
            definition.MaxOccurances = reader.ReadInt32();
            Boolean hasParentPath = reader.ReadBoolean();
            if (hasParentPath)
            {
                // An empty path is never written, so on read this setter always receives a real
                // URI.
                definition.ParentPathUri = reader.ReadString();
            }
            Boolean hasAdaptorType = reader.ReadBoolean();
            if (hasAdaptorType)
            {
                definition.AdaptorTypeName = reader.ReadString();
            }
            int fieldCount = reader.ReadInt32();
            for (int i = 0; i < fieldCount; i++)
            {
                definition.Fields.Add(EntrySetFieldDefinition.Read(reader));
            }
            return definition;
        }
        internal ICollection<Form> GetMatchingForms(Binder binder)
        {
            // With no fields, an empty list is returned without touching the binder.
            if (_fields.Count == 0)
            {
                return new Collection<Form>();
            }
            // verify the references all map to the same form
            ElementReference reference = _fields[0].Path;
            // All fields must point into the same form. Otherwise one form copy could not
            // represent one item.
            foreach (EntrySetFieldDefinition field in Fields)
            {
                if (!field.Path.IsSameForm(reference))
                {
                    throw new EngineException(Properties.Resources.EntrySetItemReferenceRestriction, reference.ToString("N"), field.Path.ToString("N"));
                }
            }

            ICollection<Form> forms = binder.GetFormCopies(reference.ModuleId, reference.FormId);
            if (HasAdaptor)
            {
                // narrow in case it's the case of filtering based on related forms
                forms = Adaptor.Select(forms);
            }
            return forms;
        }
        #endregion
    }
}
