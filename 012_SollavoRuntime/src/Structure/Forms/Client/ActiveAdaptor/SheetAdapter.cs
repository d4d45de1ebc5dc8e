/*
 * Adapts an active sheet to the client ISheet interface. Reads pass through to the wrapped sheet,
 * and cells are returned as CellAdapter wrappers created on demand. The owning FormAdapter
 * supplies the parent navigator and handles renames through its own sheet collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor
{
    [System.Diagnostics.DebuggerDisplay("Name: {Name}")]
    public class SheetAdapter : ISheet, INavigableByUniformId, IHasUniformId, IHasMetadata, Core.IHasInner<object>
    {
        private readonly FormAdapter _form;
        private readonly IActiveSheet _inner;

        public SheetAdapter(FormAdapter form, IActiveSheet sheet)
        {
            _form = form;
            _inner = sheet;
        }

        public IActiveSheet Inner
        {
            get { return _inner; }
        }

        public string Name
        {
            get { return _inner.Name;}
            // Renaming goes through the form's sheet collection, keyed by the current name, so
            // that collection's key stays in step with the sheet.
            set { _form.Inner.Sheets.ChangeKey(_inner.Name, value);}
        }

        public long Id
        {
            get { return _inner.Index; }
            // Id maps to the sheet's index and cannot be assigned.
            set { throw new NotSupportedException(); }
        }

        public IEnumerable<ICell> Cells
        {
            // The selection is lazy, so each enumeration creates new CellAdapter instances rather
            // than reusing earlier ones.
            get { return _inner.SpreadsheetCells.Items.Select(Wrap); }
        }

        /// <summary>
        /// Null in gives null out, so lookups that find no cell return null to the client.
        /// </summary>
        internal CellAdapter Wrap(IActiveMatrixCell cell)
        {
            if (cell == null) return null;
            return new CellAdapter(this, cell);
        }

        public ICell Cell(int row, int col)
        {
            return Wrap(_inner.SpreadsheetCells.GetItem(row, col, true));
        }

        public ICell Cell(string reference)
        {
            var pos = MatrixPos.Parse(reference);
            // The text reference is first parsed into a row and column by MatrixPos.Parse.
            return Wrap(_inner.SpreadsheetCells.GetItem(pos.Row,pos.Column, true));
        }

        public IEnumerable<ICell> GetCells(Func<ICell, bool> filter)
        {
            throw new NotSupportedException();
        }

        public IForm Form
        {
            get { return _form; }
        }

        public IMetadata Metadata
        {
            // A new MetadataAdapter is built on each read over the sheet's metadata values.
            get { return new Core.Metadata.MetadataAdapter(_inner.MetadataValues);}
        }

        /// <summary>
        /// Returns null both when the name fails to parse and when it does not resolve to a cell. A
        /// resolved cell is wrapped via the adapter the form creates for the cell's Parent, not
        /// directly by this sheet.
        /// </summary>
        public ICell GetCellByLocalName(string name)
        {
            IReference masterRef;
            if (!_inner.ParseReference(name, false, out masterRef))
                return null;
            IActiveMatrixCell matchingCell;
            if (_inner.TryResolveToCell(masterRef, out matchingCell))
                return _form.Wrap(matchingCell.Parent).Wrap(matchingCell);
            return null;
        }

        public IObservable<ICell> ObserveCellValue(IEnumerable<string> cellNames)
        {
            throw new NotSupportedException();
        }

        #region INavigableByUniformId

        public IUniformId UniformId
        {
            get { return _inner.UniformId; }
        }

        public INavigableByUniformId ParentNavigator
        {
            get { return _form; }
        }

        public IHasUniformId GetChild(IUniformIdSegment segment)
        {
            // The axis id is narrowed to ushort before the cast to FormsetDomainAxes. Only the
            // Cell axis is accepted and any other throws; a child that is not an active matrix
            // cell yields null.
            var domAxis = (FormsetDomainAxes)(ushort)segment.Axis.AxisId;
            switch (domAxis)
            {
                case FormsetDomainAxes.Cell:
                    var cell = _inner.GetChild(segment) as IActiveMatrixCell;
                    if (cell == null) return null;
                    return Wrap(cell);
                default:
                    throw new ArgumentOutOfRangeException("segment", "Invalid Axis");
            }
        }

        #endregion
        #region IHasInner

        /// <summary>
        /// The explicit implementation exposes the same wrapped sheet typed as object for generic
        /// unwrapping.
        /// </summary>
        object Core.IHasInner<object>.Inner
        {
            get { return _inner; }
        }

        #endregion
    }
}
