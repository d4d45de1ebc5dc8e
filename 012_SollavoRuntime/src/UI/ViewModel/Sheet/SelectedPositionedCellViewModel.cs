/*
 * Represents a selected cell that has a free position on the sheet. Setting Cell converts the
 * cell's position to device coordinates through the sheet's viewport mapping, then raises
 * notifications for Cell and Description. UniformId builds a child id of the sheet from the cell's
 * sheet-unique id.
 */
using Sollavo.Core.Layout;
using Sollavo.Runtime.Presentation;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    internal class SelectedPositionedCellViewModel : SelectedItemViewModel
    {
        private IPositionedCellPresentation _cell;
        private RectInt _position;
        private bool _isActiveCell;
        public SelectedPositionedCellViewModel(SheetViewModel sheet) : base(sheet)
        {
        }

        public IPositionedCellPresentation Cell
        {
            get { return _cell; }
            set
            {
                _cell = value;
                // Layout is updated before the notifications, so listeners see the new Position
                // together with the new Cell. Cell must not be set to null, because UpdateLayout
                // reads its Position.
                UpdateLayout();
                OnPropertyChanged("Cell");
                OnPropertyChanged("Description");
            }
        }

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

        public override void UpdateLayout()
        {
            base.UpdateLayout();
            Position = Sheet.ViewportMapping.ToDevice(Cell.Position);
        }

        public override string Description
        {
            get
            {
                // Gives the top-left corner with two decimals; for example, left 1.5 and top 0.25
                // inches give "1.50in ,0.25in".
                return _cell.Position.Left.Inches.ToString("F2") + "in ," + _cell.Position.Top.Inches.ToString("F2") + "in";
            }
        }

        public override IUniformId UniformId
        {
            get
            {
                // The cast requires the cell to implement IHasSheetUniqueId; any other cell makes
                // this throw InvalidCastException.
                return Sheet.UniformId.CreateChildId(FormsetUniformIdAxis.ElementView, ((IHasSheetUniqueId)_cell).SheetUniqueId);
            }
        }

        #endregion
    }
}
