using Sollavo.Etl.Support.Kman.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Sollavo.Etl.Support.Kman.Data.DataExtraction
{
    public class DataSlotExtractor : IDataExtractor
    {
        /// <summary>
        /// Yields one item per top-level entry, ignoring bindings, so TemplateId is 0, Key is
        /// PathKey.Null and Module stays null.
        /// </summary>
        public IEnumerable<EntryBindingInformation> Extract(XDocument doc)
        {
            // A missing form element or a missing form-name or is-spawnable attribute throws here,
            // before any entry is read.
            var fname = doc.Element("form").Attribute("form-name").Value;

            var formAllowsMultiple = Convert.ToBoolean(doc.Element("form").Attribute("is-spawnable").Value);

            // Unfortunately, the only way to identify STM files is via the name.  The XML still carries the "indexing" for the various "Sections" but
            // because the STM template covers a multitude of actual files, it only allows for a single "Spec" entry.
            var formIsStatement = fname.StartsWith("0STM");

            // Evaluated lazily; an entry without a name attribute throws only during enumeration.
            return doc.Root.Elements("entry")
                .Select(e =>
                {
                    return new
                    {
                        e,
                        ename = e.Attribute("name").Value
                    };
                })
                .Select(b =>
                {
                    return new EntryBindingInformation
                    {
                        TemplateId = 0,
                        FormName = fname,
                        FormAllowsMultiple = formAllowsMultiple,
                        EntryName = b.ename,
                        EntryAllowsMultiple = formIsStatement,
                        Key = PathKey.Null
                    };
                });
        }
    }
}
