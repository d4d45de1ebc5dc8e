/*
 * Base for a cell on a sheet that keeps only the formats set on it locally and falls back to the
 * owning form's defaults when none is set. Format changes are built through the parent sheet's
 * form. When Watched is true, each format or bound-cell change is reported to the sheet if the
 * sheet supports cell notifications. Formatted text is created lazily on request.
 */
using System;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation.Delta;

namespace Sollavo.Runtime.Presentation.Standard
{
    public abstract class CellPresentation<TKey> :
        NavigableChildBase<ISheetPresentation, string, TKey>,
        ICellPresentation
        where TKey : IComparable<TKey>, IEquatable<TKey>
    {
        IUniformId _boundCellId;

        ICellFormat _cellFormat;

        FormattedText _formattedText;

        TextFormat _textFormat;

        ValueFormat _valueFormat;

        protected CellPresentation(ISheetPresentation sheet) : base(sheet) { }

        #region Implementation of ICellPresentation

        public ISheetPresentation Sheet
        {
            get { return Parent; }
        }

        public ICellFormat CellFormat
        {
            // A null local format means the cell shows the form's default; the getter never stores
            // that default locally.
            get { return _cellFormat ?? Parent.Form.DefaultCellFormat; }
        }

        public ValueFormat ValueFormat
        {
            get { return _valueFormat ?? Parent.Form.DefaultValueFormat; }
        }

        public TextFormat TextFormat
        {
            get { return _textFormat ?? Parent.Form.DefaultTextFormat; }
        }

        public void SetCellFormat(ICellFormat cellFormat)
        {
            // The cell keeps what CreateLocalCellFormat returns, not the passed object itself.
            _cellFormat = Parent.Form.CreateLocalCellFormat(cellFormat);
        }

        public void SetCellFormatByIndex(int formatIndex)
        {
            _cellFormat = Parent.Form.GetCellFormatByIndex(formatIndex);
        }

        public void ApplyCellFormat(CellFormatDelta format)
        {
            // The delta is applied on top of the effective format, which is the form default when
            // nothing was set locally, and the result becomes the local format.
            _cellFormat = Parent.Form.CreateAppliedCellFormat(CellFormat, format);
            if (Watched)
            {
                NotifyCellChanged();
            }
        }

        public void ApplyTextFormat(TextFormatDelta format)
        {
            _textFormat = Parent.Form.CreateAppliedTextFormat(TextFormat, format);
            if (Watched)
            {
                NotifyCellChanged();
            }
        }

        public void ApplyValueFormat(ValueFormatDelta format)
        {
            // Unlike the cell and text versions, the current value format is not passed in, so the
            // result is built from the delta alone.
            _valueFormat = Parent.Form.CreateAppliedValueFormat(format);
            if (Watched)
            {
                NotifyCellChanged();
            }
        }

        public IUniformId BoundCellId
        {
            get { return _boundCellId; }
            set
            {
                // A portable copy is stored; null clears the binding.
                _boundCellId = value != null ? value.CreatePortableId() : null;
                if (Watched)
                {
                    NotifyCellChanged();
                }
            }
        }

        public CellPresentationType PresentationTypeHint { get; set; }

        /// <summary>
        /// Setting these auto-properties never calls NotifyCellChanged, even when Watched is true.
        /// </summary>
        public int TabOrder { get; set; }

        public IFormattedText GetFormattedText(bool createIfNotFound)
        {
            // Returns null when no text exists and createIfNotFound is false.
            if (_formattedText == null)
            {
                if (createIfNotFound)
                {
                    _formattedText = new FormattedText();
                }
            }
            return _formattedText;
        }

        public void ClearFormattedText()
        {
            _formattedText = null;
        }

        public bool Watched { get; set; }

        public CellPresentationLockState LockState { get; set; }

        public int PresentationGroupId { get; set; }

        private void NotifyCellChanged()
        {
            // A sheet that does not implement ISupportCellNotification gets no notice.
            var supportCellNotification = Parent as ISupportCellNotification;
            if (supportCellNotification != null)
            {
                supportCellNotification.NotifyCellChanged(this);
            }
        }
        #endregion
    }
}
