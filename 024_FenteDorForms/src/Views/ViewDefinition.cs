/*
 * Holds one view's layout (identity and package fields, size, shortcuts, dependencies, styles,
 * lines, text and input controls) and moves it between memory and two stored forms. One is XML,
 * through the serializer attributes on its properties. The other is a compact binary stream,
 * through Load and Save. Save writes the scalar fields in a fixed order, followed by dependencies,
 * styles, lines, texts and controls, and Load reads them back in exactly that order, so the two
 * methods must change together. Controls are written in runs by exact runtime type and rebuilt by
 * reflection. GetDescriptor and GetDefaultViewData derive a lightweight summary and a default set
 * of entry values from the current definition.
 */
namespace FenteDor.Forms.Views
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;
    using FenteDor.Forms.Core;
    using System.Text;
    using System.Globalization;

    /// <summary>
    /// The XML root element is viewdefinition, and properties carrying an Xml attribute make up the
    /// XML form, while the binary form lists its fields explicitly in Save and Load.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "viewdefinition", IsNullable = false)]
    public class ViewDefinition : IDescribable<ViewDescriptor>
    {
        /// <summary>
        /// A fresh Guid is made for every new instance, including the one Load creates, which then
        /// overwrites it from the stream; XML deserialization likewise replaces it when the id
        /// attribute is present.
        /// </summary>
        private Guid _id = Guid.NewGuid();
        [XmlAttribute("id")]
        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        string _packageName;
        [XmlAttribute("package")]
        public string PackageName
        {
            get
            {
                return _packageName;
            }
            set
            {
                _packageName = value;
            }
        }

        string _familyName;
        [XmlAttribute("family")]
        public String FamilyName
        {
            get
            {
                return _familyName;
            }
            set
            {
                _familyName = value;
            }
        }

        /// <summary>
        /// Starts as Guid.Empty until a caller or a deserializer sets it.
        /// </summary>
        Guid _familyId = Guid.Empty;
        [XmlAttribute("familyId")]
        public Guid FamilyId
        {
            get
            {
                return _familyId;
            }
            set
            {
                _familyId = value;
            }
        }

        /// <summary>
        /// Builds a new CultureInfo on every read from CultureName, so a null or unknown culture
        /// name surfaces here as an exception rather than when the name is set; only CultureName is
        /// stored in XML.
        /// </summary>
        [XmlIgnore]
        public CultureInfo Culture
        {
            get
            {
                return new CultureInfo(CultureName);
            }
        }

        string _cultureName;
        [XmlAttribute("culture")]
        public string CultureName
        {
            get
            {
                return _cultureName;
            }
            set
            {
                _cultureName = value;
            }
        }

        string _name;
        [XmlAttribute("name")]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        int _height;
        [XmlAttribute("height")]
        public int Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        int _width;
        [XmlAttribute("width")]
        public int Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        string _shortcut;
        [XmlAttribute("shortcut")]
        public string Shortcut
        {
            get
            {
                return _shortcut;
            }
            set
            {
                _shortcut = value;
            }
        }

        string _displayShortcut;
        [XmlAttribute("displayShortcut")]
        public string DisplayShortcut
        {
            get
            {
                return _displayShortcut;
            }
            set
            {
                _displayShortcut = value;
            }
        }

        /// <summary>
        /// Stored under the XML attribute primaryFormName; descriptors copied from this definition
        /// carry the value that ViewFamily groups views by.
        /// </summary>
        string _primaryForm;
        [XmlAttribute("primaryFormName")]
        public string PrimaryForm
        {
            get
            {
                return _primaryForm;
            }
            set
            {
                _primaryForm = value;
            }
        }

        string _displayName;
        /// <summary>
        /// The XML attribute here is display-name, whereas ViewDescriptor writes its copy of the
        /// same value as displayName.
        /// </summary>
        [XmlAttribute("display-name")]
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }

        string _classification;
        [XmlAttribute("classification")]
        public string Classification
        {
            get
            {
                return _classification;
            }
            set
            {
                _classification = value;
            }
        }

        Collection<ElementReference> _dependencies = new Collection<ElementReference>();
        [XmlArrayItem(ElementName = "dep", IsNullable = false, Type = typeof(ElementReference))]
        [XmlArray("dependencies", IsNullable = false)]
        public Collection<ElementReference> Dependencies
        {
            get
            {
                return _dependencies;
            }
            set
            {
                _dependencies = value;
            }
        }

        Collection<StyleDefinition> _styles = new Collection<StyleDefinition>();
        [XmlArrayItem(ElementName = "style", IsNullable = false, Type = typeof(StyleDefinition))]
        [XmlArray("styles", IsNullable = false)]
        public Collection<StyleDefinition> Styles
        {
            get
            {
                return _styles;
            }
            set
            {
                _styles = value;
            }
        }

        Collection<LineElement> _lineElements = new Collection<LineElement>();
        [XmlArray("lines", IsNullable = false)]
        [XmlArrayItem(ElementName = "line", IsNullable = false, Type = typeof(LineElement))]
        public Collection<LineElement> LineElements
        {
            get
            {
                return _lineElements;
            }
            set
            {
                _lineElements = value;
            }
        }

        Collection<TextElement> _textElements = new Collection<TextElement>();
        [XmlArrayItem(ElementName = "text", IsNullable = false, Type = typeof(TextElement))]
        [XmlArray("textdata", IsNullable = false)]
        public Collection<TextElement> TextElements
        {
            get
            {
                return _textElements;
            }
            set
            {
                _textElements = value;
            }
        }

        /// <summary>
        /// Only the three mapped element types can appear in the XML form, and XmlSerializer throws
        /// on any other GuiElement subclass when serializing; the binary form accepts any concrete
        /// GuiElement type that can be resolved by name.
        /// </summary>
        Collection<GuiElement> _guiElements = new Collection<GuiElement>();
        [XmlArray("controls", IsNullable = false)]
        [XmlArrayItem(ElementName = "editbox", IsNullable = false, Type = typeof(EditBoxElement))]
        [XmlArrayItem(ElementName = "entryset", IsNullable = false, Type = typeof(EntrySetDefinition))]
        [XmlArrayItem(ElementName = "checkbox", IsNullable = false, Type = typeof(CheckBoxElement))]
        public Collection<GuiElement> GuiElements
        {
            get
            {
                return _guiElements;
            }
            set
            {
                _guiElements = value;
            }
        }

        /// <summary>
        /// Neither the XML form (XmlIgnore) nor the binary Save writes this flag, so a definition
        /// produced by either Load starts with it false.
        /// </summary>
        bool _maskSpecificationsResolved;
        [XmlIgnore]
        public bool MaskSpecificationsResolved
        {
            get
            {
                return _maskSpecificationsResolved;
            }
            set
            {
                _maskSpecificationsResolved = value;
            }
        }

        public ViewDefinition()
        {

        }

        /// <summary>
        /// Asks each control, in GuiElements order, for its entry value, so the resulting array
        /// lines up index for index with the controls; viewCopy is passed to ViewData unchanged,
        /// together with a freshly built descriptor.
        /// </summary>
        internal ViewData GetDefaultViewData(int viewCopy)
        {
            List<EntryValue> entries = new List<EntryValue>(GuiElements.Count);
            foreach (GuiElement element in GuiElements)
            {
                entries.Add(element.GetEntryValue());
            }
            return new ViewData(GetDescriptor(), viewCopy, entries.ToArray());
        }

        /// <summary>
        /// Uses copy number 1.
        /// </summary>
        internal ViewData GetDefaultViewData()
        {
            return GetDefaultViewData(1);
        }

        /// <summary>
        /// Reads an Int32 count and then that many references through ElementReference.Read; a
        /// count of zero or below yields an empty collection because the loop does not run.
        /// </summary>
        private static Collection<ElementReference> LoadDependencies(BinaryReader reader)
        {
            Collection<ElementReference> items =
                new Collection<ElementReference>();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                items.Add(ElementReference.Read(reader));
            }
            return items;
        }

        /// <summary>
        /// Shared reader for styles, lines and texts: an Int32 count, then for each item a new
        /// TElement that consumes its own fields through Load. The new() constraint is what lets
        /// the element be created before its data is read.
        /// </summary>
        private static Collection<TElement> LoadViewElement<TElement>(BinaryReader reader)
            where TElement : ViewElement, new()
        {
            Collection<TElement> items =
                new Collection<TElement>();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                TElement item = new TElement();
                item.Load(reader);
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Format: an Int32 number of type groups. Each group holds a type name string, an Int32
        /// count and that many elements. Controls come back in the order the groups were written.
        /// </summary>
        private static Collection<GuiElement> LoadGuiElements(BinaryReader reader)
        {
            Collection<GuiElement> items =
                new Collection<GuiElement>();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                // The name was written with Type.ToString(), which carries no assembly name, so
                // Type.GetType only finds types in the calling assembly or the core library; a
                // control type declared in any other assembly makes the check below throw.
                string elementType = reader.ReadString();
                Type elementsType = Type.GetType(elementType);
                // Checked before the group's count is read, so an unknown, abstract or unrelated
                // type stops the load with InvalidDataException and none of that group's elements
                // are consumed.
                if (elementsType == null || elementsType.IsAbstract || !typeof(GuiElement).IsAssignableFrom(elementsType))
                {
                    throw new InvalidDataException("Unexpected element type in view data: " + elementType);
                }
                int elementsCount = reader.ReadInt32();
                for (int j = 0; j < elementsCount; ++j)
                {
                    // Activator.CreateInstance needs a public parameterless constructor on each
                    // concrete control type.
                    GuiElement item = (GuiElement)Activator.CreateInstance(elementsType);
                    item.Load(reader);
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// Mirrors LoadDependencies: the count first, then each reference writes itself.
        /// </summary>
        private void SaveDependencies(BinaryWriter writer)
        {
            writer.Write(Dependencies.Count);
            foreach (ElementReference item in Dependencies)
            {
                item.Write(writer);
            }
        }

        /// <summary>
        /// Mirrors LoadViewElement; each element's Save must write exactly what its Load reads, or
        /// every field after it is misread.
        /// </summary>
        private static void SaveViewElement<TElement>(BinaryWriter writer, ICollection<TElement> items)
            where TElement : ViewElement
        {
            writer.Write(items.Count);
            foreach (TElement item in items)
            {
                item.Save(writer);
            }
        }

        private void SaveGuiElements(BinaryWriter writer)
        {
            // Groups consecutive controls of the same exact runtime type so that each run's type
            // name is written once. For example, three edit boxes followed by one checkbox give two
            // groups with counts 3 and 1. Groups keep the controls' order.
            List<KeyValuePair<Type, List<GuiElement>>> itemsByType = new List<KeyValuePair<Type, List<GuiElement>>>();
            foreach (GuiElement item in GuiElements)
            {
                Type itemType = item.GetType();
                List<GuiElement> items;
                // Only the last group is compared, so a type that reappears after another type
                // starts a new group: edit box, checkbox, edit box gives three groups, each with a
                // count of 1.
                if (itemsByType.Count > 0 && itemsByType[itemsByType.Count - 1].Key == itemType)
                {
                    items = itemsByType[itemsByType.Count - 1].Value;
                }
                else
                {
                    items = new List<GuiElement>();
                    itemsByType.Add(new KeyValuePair<Type, List<GuiElement>>(itemType, items));
                }
                items.Add(item);
            }
            writer.Write(itemsByType.Count);
            foreach (KeyValuePair<Type, List<GuiElement>> kvp in itemsByType)
            {
                // Type.ToString() gives the namespace-qualified name without the assembly, which
                // is the form LoadGuiElements passes to Type.GetType.
                writer.Write(kvp.Key.ToString());
                List<GuiElement> items = kvp.Value;
                writer.Write(items.Count);
                foreach (GuiElement item in items)
                {
                    item.Save(writer);
                }
            }
        }

        /// <summary>
        /// The BinaryReader is never disposed, so the caller's stream stays open and is left
        /// positioned after the last control.
        /// </summary>
        public static ViewDefinition Load(Stream data)
        {
            ViewDefinition viewDefinition = new ViewDefinition();
            // Strings are read as UTF-8, matching BinaryWriter's default encoding used by Save.
            BinaryReader reader = new BinaryReader(data, Encoding.UTF8);
            // Guids travel in their string form and are parsed here; a malformed string throws
            // FormatException.
            viewDefinition._id = new Guid(reader.ReadString());
            viewDefinition._packageName = reader.ReadString();
            viewDefinition._familyName = reader.ReadString();
            viewDefinition._familyId = new Guid(reader.ReadString());
            viewDefinition._cultureName = reader.ReadString();
            viewDefinition._name = reader.ReadString();
            // Height is read before width, the same order Save writes them.
            viewDefinition._height = reader.ReadInt32();
            viewDefinition._width = reader.ReadInt32();
            // An unset shortcut was saved as an empty string, so after a round trip these come
            // back as "" rather than null.
            viewDefinition._shortcut = reader.ReadString();
            viewDefinition._displayShortcut = reader.ReadString();
            viewDefinition._primaryForm = reader.ReadString();
            viewDefinition._displayName = reader.ReadString();
            viewDefinition._classification = reader.ReadString();

            // Each setter replaces the empty collection created by the field initializer with the
            // one read from the stream.
            viewDefinition.Dependencies = LoadDependencies(reader);
            viewDefinition.Styles = LoadViewElement<StyleDefinition>(reader);
            viewDefinition.LineElements = LoadViewElement<LineElement>(reader);
            viewDefinition.TextElements = LoadViewElement<TextElement>(reader);
            viewDefinition.GuiElements = LoadGuiElements(reader);

            return viewDefinition;
        }

        /// <summary>
        /// Wraps the bytes in a MemoryStream that is disposed once Load returns.
        /// </summary>
        public static ViewDefinition Load(byte[] data)
        {
            using (Stream stream = new MemoryStream(data))
            {
                return Load(stream);
            }
        }

        /// <summary>
        /// Writes in the order that Load reads. BinaryWriter.Write(string) throws on null, so an
        /// unset shortcut is written as an empty string and every other string property must be
        /// set before saving. The writer is neither flushed nor disposed, so the caller's stream
        /// stays open.
        /// </summary>
        public void Save(Stream data)
        {
            BinaryWriter writer = new BinaryWriter(data);
            // Guid.ToString() gives the hyphenated form that new Guid(string) in Load parses back.
            writer.Write(_id.ToString());
            writer.Write(_packageName);
            writer.Write(_familyName);
            writer.Write(_familyId.ToString());
            writer.Write(_cultureName);
            writer.Write(_name);
            writer.Write(_height);
            writer.Write(_width);
            writer.Write(_shortcut ?? string.Empty);
            writer.Write(_displayShortcut ?? string.Empty);
            writer.Write(_primaryForm);
            writer.Write(_displayName);
            writer.Write(_classification);

            SaveDependencies(writer);
            SaveViewElement<StyleDefinition>(writer, Styles);
            SaveViewElement<LineElement>(writer, LineElements);
            SaveViewElement<TextElement>(writer, TextElements);
            SaveGuiElements(writer);
        }

        /// <summary>
        /// Linear search by Id. When ids repeat it returns the first match, and it returns null
        /// when Styles has been set to null or no style has that id.
        /// </summary>
        public StyleDefinition GetStyle(int id)
        {
            if (Styles == null)
            {
                return null;
            }
            foreach (StyleDefinition style in Styles)
            {
                if (style.Id == id)
                {
                    return style;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns a new ViewDescriptor on each call, filled by PopulateFrom from this definition's
        /// current values; later changes to the definition do not reach descriptors made earlier.
        /// </summary>
        public ViewDescriptor GetDescriptor()
        {
            ViewDescriptor descriptor = new ViewDescriptor();
            descriptor.PopulateFrom(this);
            return descriptor;
        }
    }
}
