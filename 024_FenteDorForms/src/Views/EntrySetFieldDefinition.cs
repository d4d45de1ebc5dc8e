using System;
using System.IO;
using System.Xml.Serialization;
using FenteDor.Forms.Core;
namespace FenteDor.Forms.Views
{
    /// <summary>
    /// Serializable class for defining entry set fields
    /// </summary>
    [Serializable]
    public class EntrySetFieldDefinition
    {
        string _name;
        string _caption;
        ElementReference _path;
        bool _isHidden;
        bool _requiresCustomProcessing;
        GuiElement _element;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public EntrySetFieldDefinition()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="caption">Caption</param>
        /// <param name="path">Path URI</param>
        public EntrySetFieldDefinition(string name, string caption, string path)
            : this(name, caption, path, false, false)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="caption">Caption</param>
        /// <param name="path">Path Reference</param>
        public EntrySetFieldDefinition(string name, string caption, ElementReference path)
            : this(name, caption, path, false, false)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="caption">Caption</param>
        /// <param name="path">Path URI</param>
        public EntrySetFieldDefinition(string name, string caption, string path, bool isHidden)
            : this(name, caption, path, isHidden, false)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="caption">Caption</param>
        /// <param name="path">Path URI</param>
        /// <param name="isHidden">Is Hidden flag</param>
        /// <param name="requiresCustomProcessing">Reqires Custom Processing</param>
        public EntrySetFieldDefinition(string name, string caption, string path, bool isHidden, bool requiresCustomProcessing)
        {
            _name = name;
            _caption = caption;
            // Goes through PathUri so the string is parsed into an ElementReference here, at
            // construction time.
            PathUri = path;
            _isHidden = isHidden;
            _requiresCustomProcessing = requiresCustomProcessing;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="caption">Caption</param>
        /// <param name="path">Path Reference</param>
        /// <param name="isHidden">Is Hidden</param>
        /// <param name="requiresCustomProcessing">Reqires Custom Processing</param>
        public EntrySetFieldDefinition(string name, string caption, ElementReference path, bool isHidden, bool requiresCustomProcessing)
        {
            _name = name;
            _caption = caption;
            _path = path;
            _isHidden = isHidden;
            _requiresCustomProcessing = requiresCustomProcessing;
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
        /// Gets the Caption
        /// </summary>
        [XmlAttribute]
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }
        /// <summary>
        /// Gets the path
        /// </summary>
        [XmlIgnore]
        public ElementReference Path
        {
            get { return _path; }
            set { _path = value; }
        }
        /// <summary>
        /// GetSets the path URI for serialization
        /// </summary>
        [XmlAttribute("Path")]
        public string PathUri
        {
            // The serialized form of Path. This getter assumes Path is set, and the setter needs
            // an absolute URI string.
            get { return _path.ToUri(true).ToString(); }
            set { _path = ElementReference.Parse(new Uri(value)); }
        }
        /// <summary>
        /// Gets the Element definition for this items
        /// </summary>
        [XmlElement("GuiElement", IsNullable=true)]
        public GuiElement Element
        {
            get { return _element; }
            set { _element = value; }
        }
        /// <summary>
        /// GetSets the IsHidden flag.  Used for referencing an add-element
        /// when using dynamic pages in the editor
        /// </summary>
        [XmlAttribute("Hidden")]
        public bool IsHidden
        {
            get { return _isHidden; }
            set { _isHidden = value; }
        }
        /// <summary>
        /// GetSets the Requires Custom Processing flag.  When true, the 
        /// itemFactory will be called to fill and save the fields
        /// </summary>
        [XmlAttribute("RequiresCustomProcessing")]
        public bool RequiresCustomProcessing
        {
            get { return _requiresCustomProcessing; }
            set { _requiresCustomProcessing = value; }
        }
        internal void Write(BinaryWriter writer)
        {
            writer.Write(Name);
            writer.Write(Caption);
            // The path is written as text in the "B" format, and Read turns it back with
            // ElementReference.Parse. Both sides have to agree on that format.
            writer.Write(Path.ToString("B"));
            writer.Write(IsHidden);
            writer.Write(RequiresCustomProcessing);
            // A flag is written before the element so Read knows whether a type name and element
            // data follow. With no element, nothing more is written.
            Boolean hasElement = (Element != null);
            writer.Write(hasElement);
            if (hasElement)
            {
                // The runtime type name is stored so Read can create the same concrete GuiElement
                // subclass before it loads that element's own data.
                writer.Write(Element.GetType().ToString());
                Element.Save(writer);
            }
        }
        internal static EntrySetFieldDefinition Read(BinaryReader reader)
        {
            EntrySetFieldDefinition field = new EntrySetFieldDefinition();
            field.Name = reader.ReadString();
            field.Caption = reader.ReadString();
            field.Path = ElementReference.Parse(reader.ReadString());
            field.IsHidden = reader.ReadBoolean();
            field.RequiresCustomProcessing = reader.ReadBoolean();
            bool hasElement = reader.ReadBoolean();
            if (hasElement)
            {
                string typeName = reader.ReadString();
                // Type.GetType takes this name as written. A type that cannot be resolved gives
                // null, and CreateInstance then fails.
                Type elementType = Type.GetType(typeName);
                field.Element = (GuiElement)Activator.CreateInstance(elementType);
                field.Element.Load(reader);
            }
            return field;
        }
    }
}
