/*
 * Wraps a matrix cell presentation so that every member passes through a nested trampoline stored
 * in Inner. The trampoline sends getters and queries to Read and setters, format changes and
 * formatted-text creation to Write, both supplied by TrampolineBaseInner. The base class is handed
 * a factory and a read-only implementation. A few members stay on the wrapper: LockState is stored
 * locally, and UniformId and ParentNavigator are built from Sheet and CellPosition rather than
 * forwarded.
 */
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Delta;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Core.UniformId;
using System;


namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    public partial class MatrixCellPresentationWithTrampoline:  TrampolineBase<IMatrixCellPresentation>, IMatrixCellPresentation
    {
        /// <summary>
        /// The trampoline is created with this wrapper and stored in Inner before the constructor
        /// returns; every forwarding member below dereferences Inner, so none may be used before
        /// this assignment.
        /// </summary>
        public MatrixCellPresentationWithTrampoline(Func<IMatrixCellPresentation> factory, IMatrixCellPresentation readOnlyImp) : base(factory, readOnlyImp)
        {
            Inner = new MatrixCellPresentationTrampoline(this);
        }


        public int TabOrder
        {
            get { return Inner.TabOrder;} set { Inner.TabOrder = value; }
        }

        public int PresentationGroupId
        {
            get { return Inner.PresentationGroupId;} set { Inner.PresentationGroupId = value; }
        }

        public ISheetPresentation Sheet
        {
            get { return Inner.Sheet; }
        }

        public ICellFormat CellFormat
        {
            get { return Inner.CellFormat; }
        }

        public TextFormat TextFormat
        {
            get { return Inner.TextFormat; }
        }

        public ValueFormat ValueFormat
        {
            get { return Inner.ValueFormat; }
        }

        public CellPresentationType PresentationTypeHint
        {
            get { return Inner.PresentationTypeHint; }
            set { Inner.PresentationTypeHint = value; }
        }

        public IUniformId BoundCellId
        {
            get { return Inner.BoundCellId; }
            set { Inner.BoundCellId = value; }
        }

        /// <summary>
        /// Held on the wrapper itself and not forwarded, so a value set here is not seen by the
        /// trampoline's own LockState or by Read or Write.
        /// </summary>
        public CellPresentationLockState LockState { get; set; }
        public void SetCellFormatByIndex(int idx)
        {
            Inner.SetCellFormatByIndex(idx);
        }

        public void ApplyCellFormat(CellFormatDelta format)
        {
            Inner.ApplyCellFormat(format);
        }

        public void ApplyTextFormat(TextFormatDelta format)
        {
            Inner.ApplyTextFormat(format);
        }

        public void ApplyValueFormat(ValueFormatDelta format)
        {
            Inner.ApplyValueFormat(format);
        }

        public IFormattedText GetFormattedText(bool createIfNotFound)
        {
            return Inner.GetFormattedText(createIfNotFound);
        }

        public void ClearFormattedText()
        {
            Inner.ClearFormattedText();
        }

        public bool Watched
        {
            get { return Inner.Watched; }
            set { Inner.Watched = value; }
        }

        public void SetCellFormat(ICellFormat cellFormat)
        {
            Inner.SetCellFormat(cellFormat);
        }

        public ColFormat Column => Inner.Column;

        public RowFormat Row => Inner.Row;

        public MatrixPos CellPosition => Inner.CellPosition;

        public bool IsMerged => Inner.IsMerged;

        public bool IsMergedHead => Inner.IsMergedHead;

        public MatrixRange MergedRange => Inner.MergedRange;


        protected override void InitializeObject(IMatrixCellPresentation inner)
        {
            
        }

        /// <summary>
        /// Computed locally: the sheet's id gets a MatrixCell child segment keyed by CellPosition,
        /// and both Sheet and CellPosition are themselves read through Inner from Read.
        /// </summary>
        public IUniformId UniformId => Sheet.UniformId.CreateChildId(FormsetUniformIdAxis.MatrixCell, CellPosition);

        /// <summary>
        /// Returns the sheet read through Inner, so upward navigation reaches the sheet that Read
        /// reports.
        /// </summary>
        public INavigableByUniformId ParentNavigator => Sheet;

        public IHasUniformId GetChild(IUniformIdSegment segment)
        {
            return Inner.GetChild(segment);
        }

        private partial class MatrixCellPresentationTrampoline : TrampolineBaseInner, IMatrixCellPresentation
        {
            /// <summary>
            /// Passes the outer wrapper to TrampolineBaseInner; the Read and Write used by every
            /// member below come from that base.
            /// </summary>
            public MatrixCellPresentationTrampoline(
                TrampolineBase<IMatrixCellPresentation> wrapper) : base(wrapper)
            {
            }

            /// <summary>
            /// Getter and setter split here: the value is read from Read but assigned on Write, so
            /// a get after a set shows the new value only if Read sees what Write received.
            /// </summary>
            public int TabOrder { get { return Read.TabOrder; } set { Write.TabOrder = value; } }

            public int PresentationGroupId { get { return Read.PresentationGroupId; } set { Write.PresentationGroupId = value; } }
            public ISheetPresentation Sheet { get { return Read.Sheet; } }

            public ICellFormat CellFormat
            {
                get { return Read.CellFormat; }
            }

            public TextFormat TextFormat
            {
                get { return Read.TextFormat; }
            }

            public ValueFormat ValueFormat
            {
                get { return Read.ValueFormat; }
            }

            public CellPresentationType PresentationTypeHint
            {
                get { return Read.PresentationTypeHint; }
                set { Write.PresentationTypeHint = value; }
            }

            public IUniformId BoundCellId
            {
                get { return Read.BoundCellId; }
                set { Write.BoundCellId = value; }
            }

            /// <summary>
            /// Every mutating call, including format-by-index and the three delta applications
            /// below, goes to Write; none touches Read.
            /// </summary>
            public void SetCellFormatByIndex(int idx)
            {
                Write.SetCellFormatByIndex(idx);
            }

            public void ApplyCellFormat(CellFormatDelta format)
            {
                Write.ApplyCellFormat(format);
            }

            public void ApplyTextFormat(TextFormatDelta format)
            {
                Write.ApplyTextFormat(format);
            }

            public void ApplyValueFormat(ValueFormatDelta format)
            {
                Write.ApplyValueFormat(format);
            }

            /// <summary>
            /// With createIfNotFound false the lookup stays on Read and only a null result is
            /// returned; with true the call goes to Write with creation enabled and its result is
            /// passed back unchanged.
            /// </summary>
            public IFormattedText GetFormattedText(bool createIfNotFound)
            {
                if (!createIfNotFound)
                {
                    var res = Read.GetFormattedText(false);
                    if (res != null)
                    { // If the result is not null, we need an implementation
                        throw new NotImplementedException();
                    }
                    return res;
                }
                var rw = Write.GetFormattedText(true);

                return rw;
            }

            public void ClearFormattedText()
            {
                Write.ClearFormattedText();
            }

            public void SetCellFormat(ICellFormat cellFormat)
            {
                Write.SetCellFormat(cellFormat);
            }

            public ColFormat Column => Read.Column;

            public RowFormat Row => Read.Row;

            public MatrixPos CellPosition => Read.CellPosition;

            public bool IsMerged => Read.IsMerged;
            public bool IsMergedHead => Read.IsMergedHead;

            public MatrixRange MergedRange => Read.MergedRange;
            /// <summary>
            /// A separate auto-property from the wrapper's LockState; the wrapper never reads it,
            /// and it is not forwarded to Read or Write.
            /// </summary>
            public CellPresentationLockState LockState { get; set; }
            /// <summary>
            /// Unlike the wrapper, which builds its id from sheet and position, this forwards to
            /// Read; the wrapper never calls it.
            /// </summary>
            public IUniformId UniformId => Read.UniformId;
            public INavigableByUniformId ParentNavigator => Read.ParentNavigator;

            public bool Watched { get { return Read.Watched; } set { Write.Watched = value; } }

            /// <summary>
            /// Child lookup by segment is a read, so it uses Read.
            /// </summary>
            public IHasUniformId GetChild(IUniformIdSegment segment)
            {
                return Read.GetChild(segment);
            }
        }
    }
}
