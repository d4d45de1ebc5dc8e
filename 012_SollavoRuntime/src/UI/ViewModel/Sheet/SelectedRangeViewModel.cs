/*
 * Represents one selected matrix range. Setting Range turns the range into a screen rectangle
 * through the sheet layout, then raises notifications for Range and Description. The same class
 * also serves as the active-cell marker when IsActiveCell is set; Description then shows only the
 * range's first cell. The four directional properties ask the layout for the next visible position
 * beyond the range's edges.
 */
using System.Windows;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.Validation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class SelectedRangeViewModel : SelectedItemViewModel
    {
        private MatrixRange _range;
        private RectInt _position;
        private bool _isActiveCell;
        public SelectedRangeViewModel(SheetViewModel sheet) : base(sheet)
        {
        }

        public MatrixRange Range
        {
            get { return _range; }
            set
            {
                _range = value;
                // Position is recomputed before the notifications, so bindings reacting to Range
                // already see a matching rectangle.
                UpdateLayout();
                OnPropertyChanged("Range");
                OnPropertyChanged("Description");
            }
        }

        public ViewPosId HeadCellViewPosId()
        {
            return Sheet.SheetLayout.GetViewPosId(_range.Cell1);
        }

        public override bool IntersectsRange(MatrixRange range)
        {
            return Range.Intersects(range);
        }

        #region Overrides of SelectedItemViewModel

        public override void UpdateLayout()
        {
            base.UpdateLayout();
            // The sheet layout must implement IMatrixViewLayout; any other layout makes this cast
            // throw InvalidCastException.
            Position = ((IMatrixViewLayout)Sheet.SheetLayout).MatrixRangeToScreenLocation(Range);
        }

        #endregion

        public RectInt Position
        {
            get { return _position; }
            set
            {
                _position = value;
                OnPropertyChanged("Position");
            }
        }

        public bool IsActiveCell
        {
            get { return _isActiveCell; }
            set
            {
                _isActiveCell = value;
                OnPropertyChanged("IsActiveCell");
            }
        }

        #region Overrides of SelectedItemViewModel

        public override string Description
        {
            get
            {
                // The active-cell marker shows only its head cell, Cell1; an ordinary selection
                // shows the whole range.
                if (_isActiveCell)
                {
                    return Range.Cell1.ToString();
                }
                return Range.ToString();
            }
        }

        public override IUniformId UniformId
        {
            get
            {
                // The id is keyed on the view position of Cell1, so two ranges with the same head
                // cell produce the same id.
                return Sheet.UniformId.CreateChildId(FormsetUniformIdAxis.ElementView, HeadCellViewPosId());
            }
        }

        #endregion

        /// <summary>
        /// Right and Below step from Cell2, while Above and Left step from Cell1, so Cell1 is
        /// treated as the top-left corner and Cell2 as the bottom-right.
        /// </summary>
        public MatrixPos ToRight
        {
            get { return Sheet.SheetLayout.GetNextVisiblePosInDirection(Range.Cell2, MatrixDirection.Right); }
        }
        public MatrixPos Above
        {
            get { return Sheet.SheetLayout.GetNextVisiblePosInDirection(Range.Cell1, MatrixDirection.Above); }
        }
        public MatrixPos Below
        {
            get { return Sheet.SheetLayout.GetNextVisiblePosInDirection(Range.Cell2, MatrixDirection.Below); }
        }
        public MatrixPos ToLeft
        {
            get { return Sheet.SheetLayout.GetNextVisiblePosInDirection(Range.Cell1, MatrixDirection.Left); }
        }
    }
}
