/*
 * Stands in for a cell presentation at one matrix position of a sheet and answers as a plain
 * single cell that is not merged. The position and the sheet are fixed at construction. Column and
 * row formats are looked up from the sheet's format tables on each read, so they follow later
 * changes to those tables. Lock state, watch flag and group id are plain stored values that start
 * at their defaults.
 */
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation.Delta;
using Sollavo.Core.UniformId;
using System;
using System.Windows.Controls;

namespace Sollavo.Runtime.Presentation
{
    public class SurrogateCell : IMatrixCellPresentation
    {
        /// <summary>
        /// Both fields are set once by the constructor with no null check, so a null sheet only
        /// fails when Column or Row is read.
        /// </summary>
        private readonly MatrixPos _position;
        private readonly ISheetPresentation _sheet;

        public SurrogateCell(MatrixPos position, ISheetPresentation sheet)
        {
            _position = position;
            _sheet = sheet;
        }

        public ColFormat Column
        {
            get
            {
                // Reads through the Sheet property instead of caching, so each call asks the
                // sheet's column format table for the format at this cell's column.
                return Sheet.ColFormats.GetFormat(CellPosition.Column);
            }
        }

        public RowFormat Row
        {
            get
            {
                // Same lookup as Column, but against the sheet's row format table at this cell's
                // row.
                return Sheet.RowFormats.GetFormat(CellPosition.Row);
            }
        }

        public MatrixPos CellPosition
        {
            get
            {
                return _position;
            }
        }

        public bool IsMerged { get { return false; } }
        public bool IsMergedHead { get { return false; } }
        /// <summary>
        /// The range starts and ends at this cell's own position. For example, a cell at row 3,
        /// column 2 yields the range from (3,2) to (3,2). This matches IsMerged and IsMergedHead
        /// both being false.
        /// </summary>
        public MatrixRange MergedRange { get { return new MatrixRange(_position, _position); } }

        public ISheetPresentation Sheet
        {
            get
            {
                return _sheet;
            }
        }

        public ICellFormat CellFormat
        {
            get { throw new NotImplementedException(); }
        }

        public void SetCellFormat(ICellFormat cellFormat)
        {
            throw new NotImplementedException();
        }

        public void SetCellFormatByIndex(int idx)
        {
            throw new NotImplementedException();
        }

        public void ApplyCellFormat(CellFormatDelta format)
        {
            throw new NotImplementedException();
        }

        public TextFormat TextFormat
        {
            get { throw new NotImplementedException(); }
        }


        public void ApplyTextFormat(TextFormatDelta format)
        {
            throw new NotImplementedException();
        }

        public ValueFormat ValueFormat
        {
            get { throw new NotImplementedException(); }
        }

        public void ApplyValueFormat(ValueFormatDelta format)
        {
            throw new NotImplementedException();
        }

        public CellPresentationType PresentationTypeHint
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public IUniformId BoundCellId
        {
            // Reading gives null, so the surrogate reports no bound cell id.
            get { return null; }
            set { throw new NotImplementedException(); }
        }

        public int TabOrder
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public IFormattedText GetFormattedText(bool createIfNotFound)
        {
            if (createIfNotFound)
            {
                throw new NotImplementedException();
            }

            // When createIfNotFound is false, the surrogate has no formatted text and returns
            // null.
            return null;
        }

        public void ClearFormattedText()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lock state, watch flag and group id are auto-properties that hold the enum's zero value,
        /// false and 0 until they are assigned.
        /// </summary>
        public Sollavo.Runtime.Presentation.CellPresentationLockState LockState
        {
            get;
            set;
        }

        public bool Watched
        {
            get;
            set;
        }

        public int PresentationGroupId
        {
            get;
            set;
        }

        public Sollavo.Core.UniformId.IUniformId UniformId
        {
            get { throw new NotImplementedException(); }
        }

        public Sollavo.Core.UniformId.INavigableByUniformId ParentNavigator
        {
            get { throw new NotImplementedException(); }
        }

        public Sollavo.Core.UniformId.IHasUniformId GetChild(Sollavo.Core.UniformId.IUniformIdSegment segment)
        {
            throw new NotImplementedException();
        }
    }
}
