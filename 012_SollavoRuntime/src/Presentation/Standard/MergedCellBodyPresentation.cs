/*
 * Stands in for each non-head cell of a merged range. Formats, presentation type hint, merged
 * range and parent navigator are read from the head cell, so the whole range shows one set of
 * formats. Setters and most mutators throw InvalidOperationException, while ApplyCellFormat and
 * ApplyTextFormat silently do nothing. Row and column formats, lock state and the Watched flag
 * belong to this cell's own position.
 */
using System;
using System.Diagnostics;
using Sollavo.Core;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation.Delta;

namespace Sollavo.Runtime.Presentation.Standard
{
    [DebuggerDisplay("MergedCellBody: {CellPosition} of {MergedRange} ")]
    class MergedCellBodyPresentation : IMatrixCellPresentation
    {
        readonly MergedCellHeadPresentation _headCell;
        readonly MatrixPos _position;
        readonly SheetPresentation _sheet;

        internal MergedCellBodyPresentation(
            SheetPresentation sheet,
            MatrixPos position,
            MergedCellHeadPresentation headCell)
        {
            _sheet = sheet;
            _position = position;
            _headCell = headCell;
        }

        /// <summary>
        /// A new exception is built on each use, so every throw carries its own stack trace.
        /// </summary>
        static Exception InvalidOperation
        {
            get { return new InvalidOperationException("This operation not allowed on a merged 'body' cell"); }
        }

        public ISheetPresentation Sheet
        { get { return _sheet; } }

        public ICellFormat CellFormat 
        { get { return _headCell.CellFormat; } }
        public void SetCellFormatByIndex(int idx)
        { throw InvalidOperation; }
        /// <summary>
        /// Does nothing instead of throwing, unlike SetCellFormat and ApplyValueFormat.
        /// </summary>
        public void ApplyCellFormat(CellFormatDelta format)
        { }

        public TextFormat TextFormat
        { get { return _headCell.TextFormat; } }
        public void ApplyTextFormat(TextFormatDelta format)
        { }

        public ValueFormat ValueFormat
        { get { return _headCell.ValueFormat; } }
        public void SetCellFormat(ICellFormat cellFormat)
        { throw InvalidOperation; }
        /// <summary>
        /// Throws, whereas the cell and text format counterparts are ignored.
        /// </summary>
        public void ApplyValueFormat(ValueFormatDelta format)
        { throw InvalidOperation; }

        public CellPresentationType PresentationTypeHint
        {
            get { return _headCell.PresentationTypeHint; }
            set { throw InvalidOperation; }
        }
        /// <summary>
        /// A body cell is never bound, so this is always null.
        /// </summary>
        public IUniformId BoundCellId
        {
            get { return null; }
            set { throw InvalidOperation; }
        }
        /// <summary>
        /// -1 marks the cell as outside any tab order; setting it throws.
        /// </summary>
        public int TabOrder
        {
            get { return -1; }
            set { throw InvalidOperation; }
        }
        public int PresentationGroupId
        {
            get { return -1; }
            set { throw InvalidOperation; }
        }
        /// <summary>
        /// Asking only to look up returns null; asking to create throws, since text belongs to the
        /// head cell.
        /// </summary>
        public IFormattedText GetFormattedText(bool createIfNotFound)
        {
            if (createIfNotFound)
                throw InvalidOperation;
            else
                return null;
        }
        public void ClearFormattedText()
        { throw new NotImplementedException(); }

        /// <summary>
        /// Uses the body cell's own column, not the head's, so each cell of the range reports its
        /// own column width.
        /// </summary>
        public ColFormat Column
        { get { return Sheet.ColFormats.GetFormat(CellPosition.Column); } }

        public RowFormat Row
        { get { return Sheet.RowFormats.GetFormat(CellPosition.Row); } }

        public MatrixPos CellPosition
        { get { return _position; } }

        public bool IsMerged
        { get { return true; } }

        public bool IsMergedHead
        { get { return false; } }

        public MatrixRange MergedRange
        { get { return _headCell.MergedRange; } }

        /// <summary>
        /// Stored on this object and not shared with the head cell.
        /// </summary>
        public CellPresentationLockState LockState { get; set; }

        public bool Watched { get; set; }

        public IUniformId UniformId
        {
            get { throw new NotImplementedException(); }
        }

        public INavigableByUniformId ParentNavigator
        {
            get { return _headCell.ParentNavigator; }
        }

        public IHasUniformId GetChild(IUniformIdSegment segment)
        {
            throw new NotImplementedException();
        }
    }
}
