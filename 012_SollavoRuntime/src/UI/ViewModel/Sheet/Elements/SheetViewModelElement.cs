/*
 * View-model types for items drawn on a sheet. Each type adds positional or visual state on top of
 * the notifying base and raises PropertyChanged when that state is set. Rectangles add size and a
 * hit test. Barcodes copy a laid-out barcode once at construction, and borders derive their
 * thickness and dash pattern lazily and cache them. Cell elements wrap an ILayedOutCell:
 * UpdateLayedOutCell swaps the layout and calls the sealed UpdateForDisplay. That method marks the
 * element used, copies geometry, runs the subclass hook CellUpdateForDisplay, and finally raises
 * IsReadOnly through BoundCellUpdated.
 */
using System;
using System.Collections.Generic;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Point = System.Windows.Point;
using Symbology = Neodynamic.SDK.Barcode.Symbology;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
    /// <summary>
    /// Represents a displayable visual item in a sheet (e.g. cells, barcodes etc.)
    /// </summary>
    public class SheetViewModelElement : SheetViewModelElementBase, ISheetViewModelElement
    {
        double _left;
        double _top;
        int _zOrder;

        public SheetViewModelElement(SheetViewModel sheet)
            : base(sheet)
        {
        }

        /// <summary>
        /// Set to true by UpdateForDisplay; nothing in these classes resets it.
        /// </summary>
        public bool Used { get; set; }
        public double Top
        {
            get
            {
                return _top;
            }
            set
            {
                // Equal values return early so bindings are not notified for no-op assignments.
                // Left, ZOrder, Width and Height follow the same rule.
                if (_top == value)
                {
                    return;
                }

                _top = value;
                OnPropertyChanged("Top");
            }
        }

        public double Left
        {
            get
            {
                return _left;
            }
            set
            {
                if (_left == value)
                {
                    return;
                }

                _left = value;
                OnPropertyChanged("Left");
            }
        }

        public int ZOrder
        {
            get
            {
                return _zOrder;
            }
            set
            {
                if (_zOrder == value)
                {
                    return;
                }

                _zOrder = value;
                OnPropertyChanged("ZOrder");
            }
        }

        /// <summary>
        /// The base hook marks the element as Used. CellElementBase seals its override, so cell
        /// subclasses extend it through CellUpdateForDisplay instead.
        /// </summary>
        protected virtual void UpdateForDisplay()
        {
            Used = true;
        }
    }

    public class RectangleElement : SheetViewModelElement
    {
        double _height;
        double _width;

        public RectangleElement(SheetViewModel sheet)
            : base(sheet)
        {
        }

        public double Width
        {
            get
            {
                return _width;
            }
            set
            {
                if (_width == value)
                {
                    return;
                }

                _width = value;
                OnPropertyChanged("Width");
            }
        }

        public double Height
        {
            get
            {
                return _height;
            }
            set
            {
                if (_height == value)
                {
                    return;
                }

                _height = value;
                OnPropertyChanged("Height");
            }
        }

        /// <summary>
        /// Hit test with inclusive edges, in the same coordinates as Left and Top. With Left 10 and
        /// Width 20, any X from 10 to 30 matches, so a point exactly on the right edge counts.
        /// </summary>
        public bool Contains(Point pt)
        {
            return pt.X >= Left && pt.Y >= Top && pt.X <= Left + Width && pt.Y <= Top + Height;
        }
    }

    public class BarcodeElement : RectangleElement
    {
        private readonly LayedOutBarcode _barcode;
        string _code;
        bool _displayCode;
        string _sheetName;
        Symbology _format;
        double _orientation;
        bool _autoGrow;

        /// <summary>
        /// Copies the laid-out barcode's screen rect and settings once. Later changes to that
        /// LayedOutBarcode are not picked up by this element.
        /// </summary>
        public BarcodeElement(SheetViewModel viewModel, LayedOutBarcode barcode)
            : base(viewModel)
        {
            _barcode = barcode;

            Left = _barcode.ScreenRect.Left;
            Top = _barcode.ScreenRect.Top;
            Width = _barcode.ScreenRect.Width;
            Height = _barcode.ScreenRect.Height;
            Code = _barcode.Code;
            DisplayCode = _barcode.DisplayCode;
            Format = _barcode.Format;
            Orientation = _barcode.Orientation;
            AutoGrow = _barcode.AutoGrow;
        }

        public string Code
        {
            get { return _code; }
            // Unlike the position setters, the barcode setters notify on every assignment, whether
            // or not the value changed.
            set
            {
                _code = value;
                OnPropertyChanged("Code");
            }
        }

        public bool DisplayCode
        {
            get { return _displayCode; }
            set
            {
                _displayCode = value;
                OnPropertyChanged("DisplayCode");
            }
        }

        public string SheetName
        {
            get { return _sheetName; }
            set
            {
                _sheetName = value;
                OnPropertyChanged("SheetName");
            }
        }

        public Symbology Format
        {
            get { return _format; }
            set
            {
                _format = value;
                // Raises the name FormattedBarcode rather than Format, so bindings on that name
                // refresh when the symbology is set.
                OnPropertyChanged("FormattedBarcode");
            }
        }

        public double Orientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                OnPropertyChanged("Orientation");
            }
        }

        public bool AutoGrow
        {
            get { return _autoGrow; }
            set
            {
                _autoGrow = value;
                OnPropertyChanged("AutoGrow");
            }
        }
    }

    /// <summary>
    /// Represents a drawable border item which can be displayed around a sheet cell.
    /// </summary>
    public class BorderElement : RectangleElement
    {
        ICellBorderPattern _dashPattern;
        /// <summary>
        /// double.MinValue marks the thickness as not yet computed.
        /// </summary>
        double _borderThickness = double.MinValue;
        List<Tuple<Point, Point>> _borderPoints;

        public BorderElement(SheetViewModel sheet)
            : base(sheet)
        {
        }

        /// <summary>
        /// The desired border style.
        /// </summary>
        public CellBorderStyle Style { get; set; }

        /// <summary>
        /// The desired border color.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Set for horizontal borders. False for vertical borders.
        /// </summary>
        public bool IsHorizontal { get; set; }

        /// <summary>
        /// The thickness of the border line.
        /// </summary>
        public double BorderThickness
        {
            get
            {
                // The first read caches Height for a horizontal border and Width otherwise; for
                // example, a 120 by 2 horizontal border gives 2. Later changes to the size or to
                // IsHorizontal do not alter the cached value, so set them before reading.
                if (_borderThickness == double.MinValue)
                {
                    _borderThickness = IsHorizontal ? Height : Width;
                }

                return _borderThickness;
            }
        }

        /// <summary>
        /// The border pattern to use.
        /// </summary>
        public ICellBorderPattern BorderPattern
        {
            get
            {
                // The pattern is generated from Style on first read and then cached, so Style must
                // be set before the first access.
                if (_dashPattern == null)
                {
                    CellBorderPatternGenerator generator = new CellBorderPatternGenerator();
                    _dashPattern = generator.CreatePattern(Style);
                }

                return _dashPattern;
            }
        }
    }

    /// <summary>
    /// Base for cell views whose geometry and presentation data come from an ILayedOutCell. The
    /// constructor only stores the cell; geometry is copied when UpdateForDisplay runs.
    /// </summary>
    public abstract class CellElementBase : RectangleElement, ISupportsTabNavigation
    {
        bool _isActiveCell;

        protected abstract void CellUpdateForDisplay();

        protected ILayedOutCell LayedOutCell { get; private set; }

        protected CellElementBase(SheetViewModel sheet, ILayedOutCell layedOutCell)
            : base(sheet)
        {
            LayedOutCell = layedOutCell;
        }

        #region ISupportsTabNavigation implementations

        /// <summary>
        /// This property and the pass-through properties below read LayedOutCell on every call, so
        /// they follow whichever layout was set last.
        /// </summary>
        public int TabOrder
        {
            get { return LayedOutCell.CellPresentation.TabOrder; }
        }

        public SheetViewModelElement Element
        {
            get { return this; }
        }

        #endregion

        public ICellPresentation CellPresentation
        {
            get { return LayedOutCell.CellPresentation; }
        }

        public ICellFormat CellFormat
        {
            get { return LayedOutCell.CellPresentation.CellFormat; }
        }

        public ICellBase BoundCell
        {
            get { return LayedOutCell.BoundCell; }
        }

        public IRuntimeElement BoundElement
        {
            get { return LayedOutCell.BoundElement; }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public virtual bool IsActiveCell
        {
            get
            {
                return _isActiveCell;
            }
            set
            {
                _isActiveCell = value;
                OnPropertyChanged("IsActiveCell");
            }
        }

        /// <summary>
        /// Replaces the layout and refreshes in one step, so geometry and the pass-through
        /// properties describe the same cell.
        /// </summary>
        public virtual void UpdateLayedOutCell(ILayedOutCell layedOutCell)
        {
            LayedOutCell = layedOutCell;
            UpdateForDisplay();
        }

        /// <summary>
        /// Raises IsReadOnly so bindings re-read it, including values from any override of that
        /// property.
        /// </summary>
        public virtual void BoundCellUpdated()
        {
            OnPropertyChanged(nameof(IsReadOnly));
        }

        protected sealed override void UpdateForDisplay()
        {
            // With no layout the whole refresh is skipped, so Used is not set either.
            if (LayedOutCell == null)
            {
                return;
            }

            base.UpdateForDisplay();

            Left = LayedOutCell.ScreenLocation.Left;
            Top = LayedOutCell.ScreenLocation.Top;
            // With CenterAcrossCells or word wrap, the width comes from TextRect; for example, a
            // screen width of 50 with a text rect of 120 gives 120. Otherwise the screen width is
            // used.
            Width = LayedOutCell.HorizontalAlignment == HorizontalAlignment.CenterAcrossCells || LayedOutCell.WordWrap ? LayedOutCell.TextRect.Width : LayedOutCell.ScreenLocation.Width; // Withly word wrapped addresses not located in the sheet, width/height of cell destorted
            Height = LayedOutCell.ScreenLocation.Height;
            // The subclass hook runs after the geometry is copied, and BoundCellUpdated runs last,
            // so IsReadOnly is re-queried after the subclass has updated.
            CellUpdateForDisplay();
            BoundCellUpdated();
        }
    }
}
