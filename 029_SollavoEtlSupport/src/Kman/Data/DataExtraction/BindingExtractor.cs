using Sollavo.Etl.Support.Kman.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace Sollavo.Etl.Support.Kman.Data.DataExtraction
{
    [DebuggerDisplay("EntryBindingInformation(Template:{TemplateId} SchemaId:{Key.NamespaceId} Key:{Key.Key}, {FormName}/{EntryName})")]
    public class EntryBindingInformation
    {
        public int TemplateId { get; set; }

        public string Module { get; set; }

        // Form - This is the Container of the Fields
        public string FormName { get; set; }

        public bool FormAllowsMultiple { get; set; }

        public string EntryName { get; set; } // AKA Division, Group, Section ... "Form Template", whatever you want to call it

        /// <summary>
        /// Both extractors set this from the "0STM" name prefix, not from the XML.
        /// </summary>
        public bool EntryAllowsMultiple { get; set; } // !!Determines whether EntryName Tag is required. !! Basically, Statement

        public bool IsStatement { get { return EntryAllowsMultiple; } }

        // This is a key determining how to translate the target to the LorviLin namespace/path
        public PathKey Key { get; set; }
    }

    public class BindingExtractor : IDataExtractor
    {
        private readonly int _namespaceId;
        private readonly string _module;

        public BindingExtractor(int namespaceId, string module)
        {
            _namespaceId = namespaceId;
            _module = module;
        }

        /// <summary>
        /// Yields one item per binding element found anywhere under each top-level entry, so an
        /// entry with no bindings yields nothing.
        /// </summary>
        public IEnumerable<EntryBindingInformation> Extract(XDocument doc)
        {
            // A missing form element or a missing form-name or is-spawnable attribute throws
            // NullReferenceException here, before any entry is read.
            var fname = doc.Element("form").Attribute("form-name").Value;

            var formAllowsMultiple = Convert.ToBoolean(doc.Element("form").Attribute("is-spawnable").Value);

            // Unfortunately, the only way to identify STM files is via the name.  The XML still carries the "indexing" for the various "Sections" but
            // because the STM template covers a multitude of actual files, it only allows for a single "Spec" entry.
            var formIsStatement = fname.StartsWith("0STM");

            // Evaluated lazily, so a missing name, efile-template or key attribute, or a
            // non-numeric value, throws only during enumeration.
            return doc.Root.Elements("entry")
                .SelectMany(e =>
                {
                    return e.Descendants("binding")
                        .Select(b => b);
                }, (e, binding) => new { e, binding })
                .Select(b =>
                {
                    // Get the Root Name of the Entry - i.e. Sections (SelfEmploy...), Utility, DPY, etc
                    var ename = b.e.Attribute("name").Value;

                    return new
                    {
                        efileTemplate = Convert.ToInt32(b.binding.Attribute("efile-template").Value),
                        ename,
                        key = Convert.ToInt32(b.binding.Attribute("key").Value)
                    };
                })
                .Select(b =>
                {
                    // Every binding from one file shares the form-level flags and _module; only
                    // the template id, entry name and key vary.
                    return new EntryBindingInformation
                    {
                        TemplateId = b.efileTemplate,
                        Module = _module,
                        FormName = fname,
                        FormAllowsMultiple = formAllowsMultiple,
                        EntryName = b.ename,
                        EntryAllowsMultiple = formIsStatement,
                        Key = new PathKey(_namespaceId, b.key)
                    };
                });
        }
    }
}
