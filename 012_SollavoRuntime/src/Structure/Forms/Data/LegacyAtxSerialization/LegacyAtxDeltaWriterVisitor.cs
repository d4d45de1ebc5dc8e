/*
 * Serializes form data into a legacy XML delta layout through a caller-supplied XmlTextWriter.
 * Visit(IFormsetData) opens an mxReturn element and then either writes every form in full or, when
 * WriteRetOnly is set, writes for each form only an mxBook pointing at a .VTD file named after its
 * table. Each full form becomes an mxBook holding a dlBookDelta, which contains an optional
 * comment type table, a dlData block and a dlSheets block. In each dlData block, VisitArrays first
 * writes array-valued cells as dlArray. Visit(INamedCellData) then writes the scalar cells as
 * dlCell. Whichever entry point runs first writes the XML declaration, once per visitor.
 */
using System;
using System.IO;
using System.Xml;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.ValueArray;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Data.LegacyAtxSerialization
{
    public class LegacyAtxDeltaWriterVisitor
    {
        /// <summary>
        /// Supplied by the caller. The visitor writes elements into it but never closes it, flushes
        /// it or ends the document.
        /// </summary>
        private readonly XmlTextWriter _writer;
        /// <summary>
        /// Set for each form by CheckIfFormHasComments before the form body is written. It is true
        /// when any form-level cell or sheet cell carries a user comment.
        /// </summary>
        private bool FormHasComments { get; set; }
        /// <summary>
        /// When true, a cell whose calculated value is set is saved with that value and a cv="T"
        /// marker instead of its entered value.
        /// </summary>
        public bool SaveCalculatedValues = false;
        /// <summary>
        /// Visiting a formset also visits each form, and both call CheckWriteStartDocument. This
        /// flag makes sure the XML declaration is emitted only once.
        /// </summary>
        private bool _wroteStartDocument = false;
        public bool WriteRetOnly;

        public LegacyAtxDeltaWriterVisitor(XmlTextWriter writer)
        {
            _writer = writer;
        }

        private void CheckWriteStartDocument()
        {
            if (!_wroteStartDocument)
            {
                _writer.WriteStartDocument();
                _wroteStartDocument = true;
            }
        }

        public void Visit(IFormsetData formset)
        {
            CheckWriteStartDocument();
            
            // In this mode each book holds an empty dlBookDelta. Its file attribute is the table
            // name with a .VTD extension, e.g. table SCHED gives SCHED.VTD. No cell data is
            // written.
            if (WriteRetOnly)
            {
                _writer.WriteStartElement("mxReturn");
                WriteReturnName(formset);
                foreach (var form in formset.Forms.Items)
                {
                    WriteBookStartElement(form);
                    _writer.WriteStartElement("dlBookDelta");
                    _writer.WriteAttributeString("file", Path.ChangeExtension(form.Id.TableName, ".VTD"));
                    _writer.WriteEndElement();
                    // Closes the mxBook that WriteBookStartElement leaves open.
                    _writer.WriteEndElement();
                }
                _writer.WriteEndElement();
            }
            else
            {
                _writer.WriteStartElement("mxReturn");
                WriteReturnName(formset);
                foreach (var form in formset.Forms.Items)
                {
                    Visit(form);
                }
                _writer.WriteEndElement();
            }
        }

        private void WriteReturnName(IFormsetData formset)
        {
            // When the formset has no Name metadata, the name attribute is omitted.
            IMetadataValue name = formset.MetadataValues.GetItem(StandardMetadataTypes.Name);
            if (name != null)
            {
                _writer.WriteAttributeString("name", name.Value.AsString);
            }
        }

        /// <summary>
        /// Opens mxBook and leaves it open, so callers write its content and close it. The master
        /// attribute is the master name plus .VTS. Viewable is 0 for the HIDDENWB and ACTIVITY
        /// masters and 1 for all others, and saved is always 1.
        /// </summary>
        private void WriteBookStartElement(IFormData form)
        {
            _writer.WriteStartElement("mxBook");
            _writer.WriteAttributeString("book", form.Id.TableName);
            _writer.WriteAttributeString("master", form.MasterId.Name + ".VTS");
            _writer.WriteAttributeString("year", form.MasterId.Year.ToString());
            string viewable = form.MasterId.Name == "HIDDENWB" || form.MasterId.Name == "ACTIVITY" ? "0" : "1";
            _writer.WriteAttributeString("viewable", viewable);
            _writer.WriteAttributeString("saved", "1");
        }

        public void Visit(IFormData form)
        {
            CheckWriteStartDocument();
            WriteBookStartElement(form);
            
            _writer.WriteStartElement("dlBookDelta");

            // Must run before any cell is written. Every dlComment carries type 1, and that type
            // is declared by the dlCommentType entry written just below, ahead of the data.
            CheckIfFormHasComments(form);
            if (FormHasComments)
            {
                _writer.WriteStartElement("dlCommentTypes");
                _writer.WriteStartElement("dlCommentType");
                _writer.WriteAttributeString("idx", "1");
                _writer.WriteAttributeString("name", "USER");
                _writer.WriteEndElement();
                _writer.WriteEndElement();
            }

            // An empty cell or sheet collection produces no dlData or dlSheets element at all.
            if (0 < form.Cells.Count)
            {
                _writer.WriteStartElement("dlData");
                // Two passes over the same cells: the first writes only arrays and the second only
                // scalars, so every dlArray precedes every dlCell within dlData.
                foreach (INamedCellData<IFormData, FormKey> cell in form.Cells.Items)
                    VisitArrays(cell);
                foreach (INamedCellData<IFormData, FormKey> cell in form.Cells.Items)
                    // Visit() skips array cells, which were written above
                    Visit(cell);
                _writer.WriteEndElement();
            }
            if (0 < form.Sheets.Count)
            {
                _writer.WriteStartElement("dlSheets");
                foreach (ISheetData sheet in form.Sheets.Items)
                    Visit(sheet);
                _writer.WriteEndElement();
            }
            
            // Closes dlBookDelta, then the mxBook opened by WriteBookStartElement.
            _writer.WriteEndElement();

            _writer.WriteEndElement();
        }

        /// <summary>
        /// Unlike the form-level block, a sheet always gets a dlData element, even when it has no
        /// cells.
        /// </summary>
        public void Visit(ISheetData sheet)
        {
            _writer.WriteStartElement("dlSheet");
            _writer.WriteAttributeString("name", sheet.Name);
            _writer.WriteStartElement("dlData");
            foreach (INamedCellData<ISheetData, string> cell in sheet.Cells.Items)
            {
                VisitArrays(cell);
            }
            foreach (INamedCellData<ISheetData, string> cell in sheet.Cells.Items)
            {
                // Visit() skips array cells, which were written above
                Visit(cell);
            }
            _writer.WriteEndElement();
            _writer.WriteEndElement();
        }

        /// <summary>
        /// A cell counts as an array when its calculated value is an array reference, a value array
        /// or a cell data array. Each of these is read as an ICellDataArray and written by
        /// Visit(cell, array), while scalar cells are ignored here.
        /// </summary>
        public void VisitArrays(INamedCellData cell)
        {
            // if this cell is an array, visit it to write its contents and don't process it further
            if (cell.CalculatedValue.IsArrayRef() || cell.CalculatedValue.IsValueArray() || cell.CalculatedValue.IsCellDataArray())
            {
                var array = cell.CalculatedValue.ActualValue<ICellDataArray>();
                Visit(cell, array);
            }
        }

        public void Visit(INamedCellData cell)
        {
            // Uses the same three tests as VisitArrays, so each cell is written by exactly one of
            // the two passes.
            if (cell.CalculatedValue.IsArrayRef() || cell.CalculatedValue.IsValueArray() || cell.CalculatedValue.IsCellDataArray())
            {
                // These were visited separately
                return;
            }

            _writer.WriteStartElement("dlCell");
            _writer.WriteAttributeString("name", cell.Id);
            RawValue rawValue = cell.Value;
            // An unset calculated value falls back to the entered value with no cv attribute. A
            // set one replaces it: entered 5 with calculated 7 writes cv="T" and a val built from
            // 7.
            if (SaveCalculatedValues && !cell.CalculatedValue.IsUnset)
            {
                rawValue = cell.CalculatedValue;
                _writer.WriteAttributeString("cv", "T");
            }
            _writer.WriteAttributeString("val", RuntimeValueProxy.Proxy.AsMxPrefixedString(rawValue));
            VisitComment(cell.MetadataValues);
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a dlComment child only when the metadata holds a user comment. Its text is the
        /// comment value as a string, and its type matches the single comment type declared in the
        /// form header.
        /// </summary>
        private void VisitComment(IItemProvider<MetadataKey, IMetadataValue> metadataValues)
        {
            var comment = metadataValues.GetItem(StandardRuntimeMetadata.UserComment);
            if (comment != null)
            {
                _writer.WriteStartElement("dlComment");
                const string commentType = "1"; // hardcoding to "1" since this is ugly
                _writer.WriteAttributeString("type", commentType);
                _writer.WriteString(comment.Value.AsString);
                _writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one dlArray with its dimensions and column definitions. It then writes a dlRec
        /// for each row that holds at least one entered value, with a dlCol for each entered
        /// element. Rows and columns are 1-based. Empty elements are dropped, so readers recover
        /// positions from the optional rec and col attributes.
        /// </summary>
        public void Visit(INamedCellData cell, ICellDataArray array)
        {
            _writer.WriteStartElement("dlArray");

            _writer.WriteAttributeString("name", cell.Id);
            
            // a cell data array is written as "data", any other array as "derived"
            var arraySemantics = cell.CalculatedValue.IsCellDataArray()
                ? "data"
                : "derived";
            _writer.WriteAttributeString("type", arraySemantics);

            _writer.WriteAttributeString("rows", array.NumRows.ToString());
            _writer.WriteAttributeString("cols", array.NumCols.ToString());

            foreach (string columnName in array.ColumnNames)
            {
                _writer.WriteStartElement("dlColDef");
                _writer.WriteAttributeString("name", columnName);
                _writer.WriteEndElement();
            }
            
            // Set after a row that wrote nothing, so the next written row carries an explicit rec
            // number. A row that follows a written row omits rec.
            bool writeRecNum = false;
            for (int row = 1; row <= array.NumRows; row++)
            {
                // firstNonNullRow stays true until the row's first entered element opens the
                // dlRec. skippedNulls records a gap before the current column.
                bool firstNonNullRow = true;
                bool skippedNulls = false;
                for (int col = 1; col <= array.NumCols; col++)
                {
                    ICellData cellData = array.GetItem(new MatrixPos(row, col));
                    // LegacyAtx deltas don't save the null values, so don't try
                    if (cellData == null || cellData.EnteredValue.IsEmpty)
                    {
                        skippedNulls = true;
                        continue;
                    }
                    if (firstNonNullRow)
                    {
                        _writer.WriteStartElement("dlRec");
                        if (writeRecNum)
                        {
                            _writer.WriteAttributeString("rec", row.ToString());
                        }
                        firstNonNullRow = false;
                    }
                    _writer.WriteStartElement("dlCol");
                    // The col attribute appears only after a gap. For example, with columns 1 and
                    // 3 filled and column 2 empty, the first dlCol has no col and the second has
                    // col="3".
                    if (skippedNulls)
                    {
                        _writer.WriteAttributeString("col", col.ToString());
                        skippedNulls = false;
                    }
                    // Array elements always save their entered value; SaveCalculatedValues does
                    // not apply here.
                    _writer.WriteAttributeString("val", RuntimeValueProxy.Proxy.AsMxPrefixedString(cellData.EnteredValue));
                    VisitComment(cellData.MetadataValues);
                    _writer.WriteEndElement();
                }
                // Example: with rows 1 and 3 filled and row 2 empty, row 1 is written without rec,
                // row 2 writes nothing and row 3 gets rec="3".
                if (firstNonNullRow)
                {
                    // No non-null values in this row. Don't write rec start tag since MicroXl was not writing null element cells
                    writeRecNum = true;
                }
                else
                {
                    writeRecNum = false;
                    // Closes the dlRec opened for this row.
                    _writer.WriteEndElement();
                }
            }
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Resets FormHasComments, then returns at the first user comment found on a form cell or
        /// on any sheet cell.
        /// </summary>
        public void CheckIfFormHasComments(IFormData form)
        {
            FormHasComments = false;
            if (0 < form.Cells.Count)
            {
                foreach (INamedCellData<IFormData, FormKey> cell in form.Cells.Items)
                {
                    var comment = cell.MetadataValues.GetItem(StandardRuntimeMetadata.UserComment);
                    if (comment != null)
                    {
                        FormHasComments = true;
                        return;
                    }
                }
            }

            if (0 < form.Sheets.Count)
            {
                foreach (ISheetData sheet in form.Sheets.Items)
                {
                    foreach (INamedCellData<ISheetData, string> cell in sheet.Cells.Items)
                    {
                        var comment = cell.MetadataValues.GetItem(StandardRuntimeMetadata.UserComment);
                        if (comment != null)
                        {
                            FormHasComments = true;
                            return;
                        }
                    }
                }
            }
        }
    }
}
