/*
 * View-model elements that show a picture on a sheet. On each display update, the cell-bound
 * graphic reads its state from the bound cell's calculated raw value. It places itself at the
 * laid-out cell's screen location plus the value's offsets, and takes its width and height from
 * the value where they are non-zero. Its image and aspect flag are derived from that value and
 * cannot be set. The separate image element simply holds an image and an aspect flag that its
 * owner sets.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Calculation;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
    /// <summary>
    /// A "graphic" element of a standard spreadsheet
    /// </summary>
    public class CellGraphicElement : CellElementBase, IImageElement, IRectangleElement, ISheetViewModelElement
    {
        private GraphicResultValue _resultValue;


        public CellGraphicElement(SheetViewModel sheet, ILayedOutCell layedOutCell)
            : base(sheet, layedOutCell)
        {}

        public bool IsEnabled
        {
            get { return _resultValue != null && _resultValue.IsEnabled; }
        }

        public ImageSource Image
        {
            get
            {
                // A new bitmap is decoded from the value's bytes on every read, so each Image
                // change notification rebuilds it.
                if (_resultValue == null || _resultValue.Value == null) return null;

                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = new MemoryStream(_resultValue.Value.Data);
                bitmapImage.EndInit();
                return bitmapImage;
            }
            set { throw new NotSupportedException(); }
        }

        public bool PreserveAspect
        {
            get
            {
                return _resultValue != null && _resultValue.PreserveAspect;
                }
            set {  throw new NotSupportedException();}
        }

        protected override void CellUpdateForDisplay()
        {
            // this will be a case where "resultValue" is xml inherited from the sheet design-time
            _resultValue = GraphicResultValue.FromRawValue(BoundElement.CalculatedValue.RawValue);
            // When the raw value yields no graphic, position and size stay as they were and no
            // change is announced, even though Image and IsEnabled now read as null and false.
            if (_resultValue == null) return;

            // Sizes according to Design-Time spreadsheet intentions (eg not found in excel)
            Left = LayedOutCell.ScreenLocation.Left + _resultValue.XOffset.WpfUnits;
            Top = LayedOutCell.ScreenLocation.Top + _resultValue.YOffset.WpfUnits;
            // A zero dimension keeps the current size, e.g. width 0 with height 40 changes only
            // the height.
            if (_resultValue.Width.WpfUnits != 0)
            {
                Width = _resultValue.Width.WpfUnits;
            }

            if (_resultValue.Height.WpfUnits != 0)
            {
                Height = _resultValue.Height.WpfUnits;
            }

            // For potentially changed usage 
            OnPropertyChanged("IsEnabled");
            // Raising Image makes bindings read the getter again, which decodes a fresh bitmap.
            OnPropertyChanged("Image");
        }
    }

    public class ImageElement : RectangleElement, IImageElement, IRectangleElement, ISheetViewModelElement
    {
        public ImageElement(SheetViewModel sheet)
            : base(sheet)
        {
        }

        public ImageSource Image { get; set; }

        public bool PreserveAspect { get; set; }
    }
}
