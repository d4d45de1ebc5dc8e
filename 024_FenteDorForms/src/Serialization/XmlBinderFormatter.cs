/*
 * Reads and writes a Binder as a nested XML document (binder, package, module, form, entry) behind
 * the IFormatter interface. Serializing a live Binder goes through XmlBinderWriter, which walks
 * packages, modules, forms and entries and emits only what needs saving; any other graph goes to
 * XmlBsdWriter as BinderSerializationData. Deserializing always uses XmlBinderReader. The reader
 * does not rebuild objects; it streams the document into one flat BinderSerializationData of form,
 * entry, override and locked records. It stamps each entry with the most recently read module and
 * form elements, so element order carries the structure.
 */
#region Using directives

using System;
using System.Xml;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using FenteDor.Forms.Engine;
using FenteDor.Forms.StaticData;

#endregion

namespace FenteDor.Forms.Serialization
{
    /// <summary>
    /// Provides the ability to read/write <see cref="T:Binder"/> information to a stream formatted for <see cref="XmlWriter"/>. 
    /// </summary>
    /// <remarks>
    /// In addition to the usual context states, this class also support 'Presistence' which allows user to pass in a <see cref="BinderLoadContext"/>.
    /// </remarks>
    public sealed class XmlBinderFormatter : IFormatter
    {
        /// <summary>
        /// The default context carries no Context object, so the reader receives a null
        /// BinderLoadContext until a caller assigns Context.
        /// </summary>
        private StreamingContext _context = new StreamingContext(StreamingContextStates.Persistence);
        #region IFormatter Members

        void IFormatter.Serialize(Stream serializationStream, object graph)
        {
            // A live Binder gets the full XML walk; everything else is treated as
            // already-flattened serialization data.
            Binder bdr = graph as Binder;
            if (bdr != null)
            {
                XmlBinderWriter bwr = new XmlBinderWriter();
                bwr.WriteBinder(serializationStream, graph as Binder);
            }
            else
            {
                // The as-cast yields null for any graph that is neither type, and that null is
                // passed on to XmlBsdWriter.
                BinderSerializationData bsd = graph as BinderSerializationData;
                XmlBsdWriter writer = new XmlBsdWriter();
                writer.Write(serializationStream, bsd);
            }
        }


        object IFormatter.Deserialize(Stream serializationStream)
        {
            // Null unless the caller placed a BinderLoadContext in the context before calling
            // Deserialize.
            BinderLoadContext ctx = _context.Context as BinderLoadContext;
            XmlBinderReader bwr = new XmlBinderReader(ctx);
            return bwr.ReadData(serializationStream);
        }

        /// <summary>
        /// Binder and SurrogateSelector are not supported: the getters return null and the setters
        /// discard the value.
        /// </summary>
        SerializationBinder IFormatter.Binder
        {
            get { return null; }
            set { }
        }

        StreamingContext IFormatter.Context
        {
            get { return _context; }
            set { _context = value; }
        }

        ISurrogateSelector IFormatter.SurrogateSelector
        {
            get { return null; }
            set { }
        }

        #endregion
    }

    /// <summary>
    /// Single-use reader: its fields hold the current module, current form and the one
    /// BinderSerializationData being filled. A second ReadData on the same instance would add to
    /// the same data.
    /// </summary>
    internal sealed class XmlBinderReader
    {
        #region Construction and Destruction

        public XmlBinderReader(BinderLoadContext loadContext)
        {
            _loadContext = loadContext;
        }


        #endregion

        #region Public Methods
        public BinderSerializationData ReadData(Stream stream)
        {
            // Byte-order-mark detection lets the StreamReader pick up the UTF-16 encoding the
            // writer emits. Ignoring DTDs and clearing the resolver means no DTD is processed and
            // no external resource is fetched while reading.
            _reader = new XmlTextReader(new StreamReader(stream, true));
            _reader.Normalization = false;
            _reader.DtdProcessing = DtdProcessing.Ignore;
            _reader.XmlResolver = null;
            try
            {
                FillSerializationData();
                return _serializationData;
            }
            finally
            {
                if (_reader != null)
                {
                    _reader.Close();
                }
            }

        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Entries are stamped with _currentModule and _currentForm, so this depends on a module
        /// and a form element having been read earlier. The name attribute is read without checking
        /// that it exists.
        /// </summary>
        private void ReadEntryElement()
        {
            _reader.MoveToAttribute("name");
            string entryName = _reader.Value;
            // Defaults for absent attributes: self-override enabled, copy 1, not carry-forward,
            // value present.
            EntryStatus entryStatus = EntryStatus.SelfOverrideEnabled;
            bool overrideInfoOnly = false;
            if (_reader.MoveToAttribute("overrideInfoOnly"))
            {
                overrideInfoOnly = Boolean.Parse(_reader.Value);
            }
            int copy = 1;
            if (_reader.MoveToAttribute("copy"))
            {
                copy = Convert.ToInt32(_reader.Value, System.Globalization.CultureInfo.InvariantCulture);
            }
            bool isCarryForward = false;
            if (_reader.MoveToAttribute("carryForwardOnly"))
            {
                isCarryForward = Boolean.Parse(_reader.Value);
            }
            // Boolean.Parse accepts the "True"/"False" text the writer produces, ignoring case;
            // any other text throws FormatException.
            if (_reader.MoveToAttribute("overridden") && Boolean.Parse(_reader.Value))
            {
                entryStatus = entryStatus | EntryStatus.XSDOverridden;
            }
            if (_reader.MoveToAttribute("selfOverrideEnabled") && !Boolean.Parse(_reader.Value))
            {
                entryStatus = entryStatus & ~EntryStatus.SelfOverrideEnabled;
            }
            // Enum.Parse takes the name list the writer produced with ToString, e.g. "X, Y" for
            // two flags. An Optional status adds no override record, and feature is always 0 here.
            if (_reader.MoveToAttribute("requiredStatus"))
            {
                EntryRequiredStatus reqStatus = (EntryRequiredStatus)Enum.Parse(typeof(EntryRequiredStatus), _reader.Value);
                if (reqStatus != EntryRequiredStatus.Optional)
                {
                    _serializationData.OverrideInfo.Add(new OverrideSerializationData(this._currentModule, _currentForm.First, _currentForm.Second, entryName, copy, 0, reqStatus));

                }
            }
            if (_reader.MoveToAttribute("locked") && Boolean.Parse(_reader.Value))
            {
                _serializationData.LockedInfo.Add(new LockedSerializationData(this._currentModule, this._currentForm.First, this._currentForm.Second, entryName, copy, true));
            }
            // overrideInfoOnly="True" marks an element that carries only flags, so no
            // EntrySerializationData is made for it. Otherwise the element's text is taken as the
            // raw value with TypeCode.Empty.
            if (!overrideInfoOnly)
            {
                string entryValue = _reader.ReadString();
                EntrySerializationData dta = new EntrySerializationData(this._currentModule, this._currentForm.First, this._currentForm.Second, entryName, copy, entryStatus, System.TypeCode.Empty, entryValue);
                dta.CarryForwardOnly = isCarryForward;
                _serializationData.EntryInfo.Add(dta);

            }

        }
        /// <summary>
        /// The name and copy attributes are read without checking they exist; a copy that is not an
        /// integer throws FormatException.
        /// </summary>
        private void ReadFormElement()
        {
            _reader.MoveToAttribute("name");
            string frmName = _reader.Value;

            _reader.MoveToAttribute("copy");
            int frmCopy = Convert.ToInt32(_reader.Value, System.Globalization.CultureInfo.InvariantCulture);
            string parentFrmModName = string.Empty;
            string parentFrmName = string.Empty;
            int parentFrmCopy = 0;
            // A parent entry copy defaults to 1 when only parentEntryName is given. The parent
            // entry is read only inside a parentFormName block, so an entry without a parent form
            // is ignored.
            int parentEntryCopy = 1;
            string parentEntryName = string.Empty;
            if (_reader.MoveToAttribute("parentFormName"))
            {
                parentFrmName = _reader.Value;
                // A parent form name without a copy is rejected outright rather than defaulted.
                if (!_reader.MoveToAttribute("parentFormCopy"))
                {
                    throw new BinderSerializationException("Parent Form Data found without Parent Copy information");
                }
                parentFrmCopy = Convert.ToInt32(_reader.Value, System.Globalization.CultureInfo.InvariantCulture);
                if (_reader.MoveToAttribute("parentFormModuleName"))
                {
                    parentFrmModName = _reader.Value;
                }
                else
                {
                    // Missing parent module means the parent lives in the module currently being
                    // read.
                    parentFrmModName = this._currentModule;
                }
                if (_reader.MoveToAttribute("parentEntryName"))
                {
                    parentEntryName = _reader.Value;
                    if (_reader.MoveToAttribute("parentEntryCopy"))
                    {
                        parentEntryCopy = Convert.ToInt32(_reader.Value, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }

            _serializationData.Add(new FormSerializationData(_currentModule, frmName, frmCopy, parentFrmModName, parentFrmName, parentFrmCopy, parentEntryName, parentEntryCopy));
            // Every entry element that follows is attributed to this form until the next form
            // element.
            _currentForm = new Wintellect.PowerCollections.Pair<string, int>(frmName, frmCopy);

        }
        private void ReadModuleElement()
        {
            if (!_reader.MoveToAttribute("name"))
            {
                throw new BinderSerializationException("Unable to read Module name from the Module Element");
            }
            this._currentModule = _reader.Value;
            // A module name ending in 1040 is stored without it, e.g. "AB1040" becomes "AB".
            // Replace removes every occurrence of 1040, not only the trailing one. Later form and
            // entry records carry the shortened name.
            if (this._currentModule.EndsWith("1040"))
            {
                this._currentModule = this._currentModule.Replace("1040","");
            }
            _serializationData.LoadableModules.Add(this._currentModule);

        }
        private void ReadPackageElement()
        {
            if (!_reader.MoveToAttribute("name"))
            {
                throw new BinderSerializationException("Unable to read Package name from the Package Element");
            }
            _serializationData.PackageName = _reader.Value;

        }
        private void ReadBinderElement()
        {
            _reader.MoveToAttribute("id");
            // The id must parse as a Guid, otherwise the Guid constructor throws FormatException.
            _serializationData.BinderId = new Guid(_reader.Value);
            _reader.MoveToAttribute("version");
            _dataFormatVersion = _reader.Value;
            // Type.GetType returns null for a name it cannot find, so only errors that throw reach
            // the catch. Without a type attribute, a fixed type name is used.
            if (_reader.MoveToAttribute("type"))
            {
                string typeName = _reader.Value;
                try
                {
                    _serializationData.Type = Type.GetType(typeName);
                }
                catch (Exception e)
                {
                    throw new EngineException(Properties.Resources.BinderTypeResolutionFailed, e, typeName);
                }
            }
            else
            {
                _serializationData.Type = Type.GetType("FenteDor.Forms.Taxes.TaxReturn, FenteDor.Forms.Taxes");
            }
        }

        private void FillSerializationData()
        {
            // Only Element nodes are dispatched; end elements and text that Read passes over are
            // skipped. Entry text is consumed inside ReadEntryElement itself.
            while (_reader.Read())
            {
                // MoveToContent skips whitespace, comments and processing instructions before the
                // node is examined.
                _reader.MoveToContent();
                // Matching on the lowered local name ignores the namespace and letter case, so
                // "Entry" and "entry" are read alike.
                string elementName = _reader.LocalName.ToLowerInvariant();
                if (_reader.NodeType == XmlNodeType.Element)
                {
                    if (elementName == "entry")
                    {
                        ReadEntryElement();
                    }
                    else if (elementName == "form")
                    {
                        ReadFormElement();
                    }
                    else if (elementName == "module")
                    {
                        ReadModuleElement();
                    }
                    else if (elementName == "package")
                    {
                        ReadPackageElement();
                    }
                    else if (elementName == "binder")
                    {
                        ReadBinderElement();
                    }
                    else
                    {
                        // Any element name outside the five known ones aborts the whole read.
                        throw new EngineException("Invalid element in binder data file");
                    }
                }
            }

        }
        #endregion
        #region Private Fields
        private XmlTextReader _reader;
        BinderSerializationData _serializationData = new BinderSerializationData();
        private string _currentModule = string.Empty;
        private string _dataFormatVersion;

        private Wintellect.PowerCollections.Pair<string, int> _currentForm;
        private BinderLoadContext _loadContext;

        #endregion

    }

    /// <summary>
    /// Writes a live Binder as XML, leaving out entries and forms that carry nothing to save. The
    /// attribute names and value formats mirror what XmlBinderReader parses.
    /// </summary>
    internal sealed class XmlBinderWriter
    {
        private XmlWriter _writer;
        private string _dataFormatVersion = "1.0";

        private void WriteAttribute(string name, string value)
        {
            _writer.WriteStartAttribute(name, null);
            _writer.WriteString(value);
            _writer.WriteEndAttribute();
        }

        private void WriteEntry(Entry entry)
        {
            // An entry is written when its value is saved, its required status is not
            // force-floated, or it is locked. Entries meeting none of these are left out and come
            // back with default state.
            if (entry.ShouldValueBeSaved || (!entry.RequiredForceFloat) || entry.IsLocked)
            {
                _writer.WriteStartElement("entry");
                WriteAttribute("name", entry.Name);
                WriteAttribute("copy", entry.Copy.ToString(System.Globalization.CultureInfo.InvariantCulture));
                // Without a saved value the element is flagged so the reader skips creating an
                // entry value for it.
                bool eo = !entry.ShouldValueBeSaved;
                if (eo)
                {
                    WriteAttribute("overrideInfoOnly", eo.ToString());
                }
                // selfOverrideEnabled is written only as "False" and only for overridden entries;
                // the reader treats its absence as enabled.
                if (entry.IsOverridden)
                {
                    WriteAttribute("overridden", entry.IsOverridden.ToString());
                    if (!entry.IsSelfOverrideEnabled)
                    {
                        WriteAttribute("selfOverrideEnabled", entry.IsSelfOverrideEnabled.ToString());
                    }
                }
                if (entry.IsLocked)
                {
                    WriteAttribute("locked", entry.IsLocked.ToString());
                }
                // The required status is written only when it is not force-floated, matching the
                // reader, which builds override records only from this attribute.
                if (!entry.RequiredForceFloat)
                {
                    WriteAttribute("requiredStatus", entry.RequiredStatus.ToString());
                }
                if (entry.IsCarryForward)
                {
                    WriteAttribute("carryForwardOnly", true.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                if (entry.ShouldValueBeSaved)
                {
                    // The value is formatted with the invariant culture so numbers read back the
                    // same on any machine.
                    _writer.WriteString(entry.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                _writer.WriteEndElement();
            }
        }
        private void WriteForm(Form form)
        {
            _writer.WriteStartElement("form");
            WriteAttribute("name", form.Name);
            WriteAttribute("copy", form.Copy.ToString(System.Globalization.CultureInfo.InvariantCulture));


            if (form.ParentForm != null)
            {
                // The parent module name is always written, so the reader never has to fall back
                // to the current module for forms saved here.
                WriteAttribute("parentFormModuleName", form.ParentForm.Parent.Name);
                WriteAttribute("parentFormName", form.ParentForm.Name);
                WriteAttribute("parentFormCopy", form.ParentForm.Copy.ToString(System.Globalization.CultureInfo.InvariantCulture));
                if (form.ParentEntry != null)
                {
                    WriteAttribute("parentEntryName", form.ParentEntry.Name);
                    WriteAttribute("parentEntryCopy", form.ParentEntry.Copy.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            foreach (Entry entry in form)
            {
                WriteEntry(entry);
            }
            _writer.WriteEndElement();
        }
        private void WriteModule(Module mod)
        {
            _writer.WriteStartElement("module");
            WriteAttribute("name", mod.Name);
            // Both forms must be loaded at copy 1. When they are, every SCH-D-1 form in the module
            // is written whatever its copy, in addition to forms that ShouldBeSaved.
            bool childSch1 = (mod.IsFormLoaded("SCH-D-1", 1) &&
                mod.IsFormLoaded("0WSTD", 1));
            foreach (FenteDor.Forms.Engine.Form form in mod)
            {
                if (form.ShouldBeSaved ||
                    (form.Name == "SCH-D-1" && childSch1)) // SCH-D-1 may not "ShouldBeSaved" but we save it anyway
                {
                    WriteForm(form);
                }
            }
            _writer.WriteEndElement();
        }
        private void WritePackage(Package pkg)
        {
            _writer.WriteStartElement("package");
            WriteAttribute("name", pkg.Name);
            foreach (Module mod in pkg)
            {
                WriteModule(mod);
            }
            _writer.WriteEndElement();
        }


        private void WriteBinder(Binder binder)
        {
            //<binder id="123e4567-e89b-12d3-a456-426655440000">
            _writer.WriteStartElement("binder", "http://returns.example/returndata");
            // Declares with xml:space that whitespace in the document's content is to be preserved
            // by consumers.
            _writer.WriteAttributeString("xml", "space", "http://www.w3.org/XML/1998/namespace", "preserve");
            WriteAttribute("version", _dataFormatVersion);
            WriteAttribute("id", binder.Id.ToString());
            Type bindType = binder.GetType();
            // Builds "Namespace.Name, Assembly", e.g. type N.T in assembly A gives "N.T, A". The
            // reader passes this form to Type.GetType to recreate the binder type.
            string bType = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}, {2}", bindType.Namespace, bindType.Name, bindType.Assembly.GetName().Name);
            WriteAttribute("type", bType);
            // The "u" format writes UTC time in a sortable form; the reader does not look at this
            // attribute.
            WriteAttribute("binderWriteDate", DateTime.UtcNow.ToString("u", System.Globalization.CultureInfo.InvariantCulture));
            foreach (Package package in binder)
            {
                WritePackage(package);
            }
            _writer.WriteEndElement();
        }

        public void WriteBinder(Stream stream, Binder binder)
        {
            // The whole document is built in memory first, so a failure partway through writes
            // nothing to the caller's stream.
            MemoryStream ms = new MemoryStream();

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // Encoding.Unicode is UTF-16 with a byte order mark, which the reader's encoding
            // detection relies on.
            settings.Encoding = System.Text.Encoding.Unicode;
            _writer = XmlWriter.Create(ms, settings);
            try
            {

                _writer.WriteStartDocument();
                WriteBinder(binder);
                _writer.WriteEndDocument();
                byte[] buffer = new byte[4096];
                // Flush must come before rewinding the buffer; otherwise output still held by the
                // writer would be missing from the copy.
                _writer.Flush();
                ms.Position = 0;
                int content;
                // Copies the buffer in 4096-byte chunks. The caller's stream is written to but
                // neither flushed nor closed here.
                while ((content = ms.Read(buffer, 0, 4096)) > 0)
                {
                    stream.Write(buffer, 0, content);
                }
            }
            finally
            {
                if (_writer != null)
                {
                    _writer.Close();
                }
            }
        }
    }
}
