/*
 * Turns a BinderSerializationData into an indented UTF-16 XML document, nested as binder, package,
 * module, form and entry. Write builds the whole document in memory through the shared _writer
 * field, then copies it to the caller's stream. Before the package is written,
 * UpdateModuleInformation adds the base module and every module that has forms to LoadableModules,
 * the list WritePackage walks. Forms are matched to modules by name and entries to forms by form
 * name and copy, so each level rescans the full lists in the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Globalization;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Serialization
{
    internal sealed class XmlBsdWriter
    {
        #region Private Methods
        /// <summary>
        /// A null namespace keeps the attributes unqualified.
        /// </summary>
        private void WriteAttribute(string name, string value)
        {
            _writer.WriteStartAttribute(name,null);
            _writer.WriteString(value);
            _writer.WriteEndAttribute();
        }

        private bool IsOverridden(EntrySerializationData entry)
        {
            // Overridden set in the status flags marks the value as overridden.
            return (entry.Status & Engine.EntryStatus.Overridden) == Engine.EntryStatus.Overridden;
        }

        private bool IsDefaultValue(EntrySerializationData entry)
        {
            object objValue = entry.EntryValue;

            // Only bool false, an empty string and double zero count as default. Null and any
            // other type, such as an int 0, fall through and count as set.
            if (objValue is bool)
                return ((bool)objValue == false);
            else if (objValue is string)
                return string.IsNullOrEmpty(entry.EntryValue.ToString());
            else if (objValue is Double)
                return ((Double)objValue == 0);

            return false;
        }

        private bool IsSelfOverrideEnabled(EntrySerializationData entry)
        {
            return (entry.Status & Engine.EntryStatus.SelfOverrideEnabled) == Engine.EntryStatus.SelfOverrideEnabled;
        }

        /// <summary>
        /// An overridden value is always written, even an overridden 0.0, while a non-overridden
        /// 0.0 is skipped.
        /// </summary>
        private bool ShouldValueBeSaved(EntrySerializationData entry)
        {
            if (IsOverridden(entry))
                return true;

            return !IsDefaultValue(entry);
        }

        private void WriteEntry(BinderSerializationData data, EntrySerializationData entry)
        {
            _writer.WriteStartElement("entry");
            WriteAttribute("name", entry.EntryName);
            WriteAttribute("copy", entry.EntryCopy.ToString(CultureInfo.InvariantCulture));

            // The carryForwardOnly attribute is written before the text, because XmlWriter rejects
            // attributes after content.
            if (entry.CarryForwardOnly) {
                // Carry-forward-only entries always get their text and never get the override
                // attributes below.
                WriteAttribute("carryForwardOnly", true.ToString(CultureInfo.InvariantCulture));
                _writer.WriteString(Convert.ToString(entry.EntryValue));
            } else {
                // A non-overridden false, empty string or zero gets overrideInfoOnly="True" and no
                // text.
                bool informationOnly = (!ShouldValueBeSaved(entry));
                if (informationOnly)
                {
                    WriteAttribute("overrideInfoOnly", informationOnly.ToString(CultureInfo.InvariantCulture));
                }

                if (IsOverridden(entry))
                {
                    // bool.ToString yields "True". selfOverrideEnabled appears only as "False",
                    // and only on overridden entries whose flag is clear.
                    WriteAttribute("overridden", true.ToString());
                    if (!IsSelfOverrideEnabled(entry))
                    {
                        WriteAttribute("selfOverrideEnabled", false.ToString(CultureInfo.InvariantCulture));
                    }
                }

                // Only the first override record matching form name, form copy, entry name and
                // entry copy is used. requiredStatus is written, as the enum's ToString text, only
                // when its Float flag is set.
                foreach (OverrideSerializationData oi in data.OverrideInfo) {
                    if (oi.FormName == entry.FormName
                        && oi.FormCopy == entry.FormCopy
                        && oi.EntryName == entry.EntryName
                        && oi.EntryCopy == entry.EntryCopy) {
                        if ((oi.RequiredStatus & Engine.EntryRequiredStatus.Float) == Engine.EntryRequiredStatus.Float) {
                            WriteAttribute("requiredStatus", oi.RequiredStatus.ToString());
                        }
                        break;
                    }
                }

                // When the value is skipped, the element carries only attributes.
                if (ShouldValueBeSaved(entry)) {
                    _writer.WriteString(Convert.ToString(entry.EntryValue));
                }
            }
            _writer.WriteEndElement();
        }

        private void WriteForm(BinderSerializationData data, FormSerializationData form)
        {
            _writer.WriteStartElement("form");
            WriteAttribute("name", form.FormName);
            WriteAttribute("copy", form.FormCopy.ToString(CultureInfo.InvariantCulture));

            // Parent attributes appear only for forms with a parent, and the parent entry pair
            // only when a parent entry name is set.
            if (form.HasParent) {
                WriteAttribute("parentFormModuleName", form.ParentFormModuleName);
                WriteAttribute("parentFormName", form.ParentFormName);
                WriteAttribute("parentFormCopy", form.ParentFormCopy.ToString(CultureInfo.InvariantCulture));

                if (!string.IsNullOrEmpty(form.ParentEntryName)) {
                    WriteAttribute("parentEntryName", form.ParentEntryName);
                    WriteAttribute("parentEntryCopy", form.ParentEntryCopy.ToString(CultureInfo.InvariantCulture));
                }
            }
            
            //do the entries
            foreach (EntrySerializationData entry in data.EntryInfo) {
                // Entries are matched by form name and copy only; the module name is not compared.
                if (entry.FormName == form.FormName && entry.FormCopy == form.FormCopy) {
                    WriteEntry(data, entry);
                }
            }

            _writer.WriteEndElement();
        }

        private void WriteModule(BinderSerializationData data, string moduleName)
        {
            _writer.WriteStartElement("module");
            WriteAttribute("name", moduleName);

            //do the forms
            foreach (FormSerializationData form in data.FormInfo) {
                // A module with no matching forms still gets an empty element.
                if (form.ModuleName == moduleName) {
                    WriteForm(data,form);
                }
            }

            _writer.WriteEndElement();
        }

        private void WritePackage(BinderSerializationData data)
        {
            _writer.WriteStartElement("package");
            WriteAttribute("name", data.PackageName);

            //do the modules
            foreach (string module in data.LoadableModules)
            {
                WriteModule(data,module);
            }

            _writer.WriteEndElement();
        }

        private void WriteData(BinderSerializationData data)
        {
            //First write the data's root/envelope element
            _writer.WriteStartElement("binder", "http://returns.example/returndata");   //don't use a prefix, this way any child elements don't require it either
            // Marks whitespace in the document, including entry values, as significant for
            // readers.
            _writer.WriteAttributeString("xml", "space", "http://www.w3.org/XML/1998/namespace", "preserve");
            WriteAttribute("version", _dataFormatVersion);
            WriteAttribute("id", data.BinderId.ToString());
            Type tBinder = data.Type;
            // For a type Binder in namespace A.B from assembly C, this gives "A.B.Binder, C".
            WriteAttribute("type", string.Format(CultureInfo.InvariantCulture, "{0}.{1}, {2}", tBinder.Namespace, tBinder.Name, tBinder.Assembly.GetName().Name));
            // The "u" format writes the current UTC time as a sortable string ending in Z.
            WriteAttribute("binderWriteDate", DateTime.UtcNow.ToString("u", CultureInfo.InvariantCulture));   //GMT universal

            // Must run before WritePackage, which writes only the modules listed in
            // LoadableModules. This call also changes the data that was passed in.
            UpdateModuleInformation(data);

            //package next
            WritePackage(data);       

            _writer.WriteEndElement();
        }

        private void UpdateModuleInformation(BinderSerializationData data)
        {
            string baseModuleName = StaticDataManager.GetPackageStaticData(data.PackageName).BaseModuleName;

            // store unique set of modulenames
            Dictionary<string, object> moduleNames = new Dictionary<string, object>();
            foreach (FormSerializationData fd in data.FormInfo)
            {
                // any modules differs from baseModuleName should be stored in loadableModules collection.
                if (fd.ModuleName != baseModuleName)
                {
                    // The dictionary serves only as a set of names; assigning through the indexer
                    // ignores repeats.
                    moduleNames[fd.ModuleName] = null;
                }
            }

            // add base module to collection if not exists
            if (!data.LoadableModules.Contains(baseModuleName))
            {
                data.LoadableModules.Add(baseModuleName);
            }

            // add other modules name to correct collection if not exists
            foreach (string k in moduleNames.Keys)
            {
                if (!data.LoadableModules.Contains(k))
                {
                    data.LoadableModules.Add(k);
                }
            }
        }
        #endregion

        #region Internal Methods
        internal void Write(Stream stream, BinderSerializationData bds)
        {
            // The document is copied only once it is complete, so an exception while writing
            // leaves the target stream untouched.
            MemoryStream ms = new MemoryStream();
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.Indent = true;
            xws.Encoding = Encoding.Unicode;

            _writer = XmlWriter.Create(ms, xws);
            try {
                _writer.WriteStartDocument();
                WriteData(bds);

                _writer.WriteEndDocument();

                byte[] buffer = new byte[1024 * 4];
                // Flush pushes buffered XML into the memory stream, and the stream must be rewound
                // to 0 before reading. Without either step, the copy would be short or empty.
                _writer.Flush();
                ms.Position = 0;
                int read;
                // Copies in 4096-byte chunks. The target stream is neither flushed nor closed
                // here.
                while ((read = ms.Read(buffer, 0, 4096)) > 0) {
                    stream.Write(buffer, 0, read);
                }
            } finally {
                if (_writer != null) {
                    _writer.Close();
                }
            }
        }
        #endregion

        #region Private Properities
        private string _dataFormatVersion = "1.0";

        private XmlWriter _writer = null;
        #endregion
    }
}
