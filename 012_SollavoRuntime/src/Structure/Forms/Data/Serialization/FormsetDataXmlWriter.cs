/*
 * Writes a formset's data as one XML document. A Formset root holds the formset's own cells, then
 * a Forms element with one Form per form; each Form holds its cells and a Sheets element with one
 * Sheet per sheet and that sheet's cells. Write walks this tree depth first and writes straight to
 * the XmlWriter passed in, which is neither flushed nor closed here. For a cell, only its id and,
 * when set, its entered value are written.
 */
using System;
using System.Xml;
using Sollavo.Core.Collections;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Data.Serialization
{
    public class FormsetDataXmlWriter
    {
        private readonly XmlWriter _writer;

        public FormsetDataXmlWriter(XmlWriter writer)
        {
            _writer = writer;
        }

        public void Write(IFormsetData data)
        {
            // Emits the XML declaration before the root element.
            _writer.WriteStartDocument();
            // One root holds the formset's cells and its forms.
            _writer.WriteStartElement("Formset");

            WriteCells(data.Cells);

            _writer.WriteStartElement("Forms");

            foreach (var form in data.Forms.Items)
            {
                WriteForm(form);
            }

            // Closes Forms; the next call closes Formset, and WriteEndDocument then closes
            // anything still open.
            _writer.WriteEndElement();

            _writer.WriteEndElement();
            _writer.WriteEndDocument();
        }

        private void WriteForm(IFormData form)
        {
            _writer.WriteStartElement("Form");
            _writer.WriteStartAttribute("Name");
            _writer.WriteString(form.Id.Name);
            _writer.WriteEndAttribute();

            _writer.WriteStartAttribute("Instance");
            // The instance id is written as its ToString text, so a reader has to parse it back
            // from that form.
            _writer.WriteString(form.Id.InstanceId.ToString());
            _writer.WriteEndAttribute();

            WriteCells(form.Cells);
            WriteSheets(form.Sheets);

            _writer.WriteEndElement();
        }

        private void WriteSheets(IItemProvider<string, ISheetData> sheets)
        {
            _writer.WriteStartElement("Sheets");

            foreach (var sheet in sheets.Items)
            {
                WriteSheet(sheet);
            }

            _writer.WriteEndElement();
        }

        private void WriteSheet(ISheetData sheet)
        {
            _writer.WriteStartElement("Sheet");
            _writer.WriteStartAttribute("Name");
            _writer.WriteString(sheet.Id);
            _writer.WriteEndAttribute();

            WriteCells(sheet.Cells);

            _writer.WriteEndElement();
        }

        /// <summary>
        /// Generic over the owner type so one method handles formset, form and sheet cells.
        /// </summary>
        private void WriteCells<TOwner, TOwnerId>(IItemProvider<string, INamedCellData<TOwner, TOwnerId>> cells)
            where TOwner : INavigable<TOwnerId>, IHasModifiedFlag
            where TOwnerId : IEquatable<TOwnerId>, IComparable<TOwnerId>
        {
            // The Cells element is written even with no cells, so an empty collection still gives
            // an empty Cells element.
            _writer.WriteStartElement("Cells");

            foreach (var cell in cells.Items)
            {
                WriteCell(cell);
            }

            _writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one attribute on the element currently open, so it must run before that element
        /// gets any child content.
        /// </summary>
        private void WriteAttribute(string name, string value)
        {
            _writer.WriteStartAttribute(name);
            _writer.WriteString(value);
            _writer.WriteEndAttribute();
        }

        private void WriteCell(INamedCellData cell)
        {
            _writer.WriteStartElement("Cell");
            WriteAttribute("Id", cell.Id);

            // An unset entered value writes no EnteredValue attribute at all, so such a cell has
            // only its Id.
            if (!cell.EnteredValue.IsUnset)
            {
                var value = RuntimeValueProxy.Proxy.AsMxPrefixedString(cell.EnteredValue);
                WriteAttribute("EnteredValue", value);
            }
            _writer.WriteEndElement();
        }
    }
}
