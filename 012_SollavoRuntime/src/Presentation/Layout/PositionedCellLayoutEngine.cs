/*
 * Builds a laid-out cell for a freely positioned cell presentation. The screen rectangle comes
 * from the sheet's viewport mapping, and the text area is the whole cell. The binding and the
 * formatted text are then refreshed, so the returned cell is ready to draw.
 */
namespace Sollavo.Runtime.Presentation.Layout {
	using System.Windows;
	using Calculation.Formatting;
	using Calculation.Values;
	using Core.Layout;
	using Core.Matrix;
	using Core.UniformId;
	using Core.Values;
	using Text;

	public class PositionedCellLayoutEngine {
		private readonly ISheetLayout _sheetLayout;
		private readonly IValueFormattingServices _formattingServices;
		private readonly ICalcModelAdaptor _calcModelAdaptor;

		public PositionedCellLayoutEngine(ISheetLayout sheetLayout, ICalcModelAdaptor calcModelAdaptor, IValueFormattingServices formattingServices) {
			_calcModelAdaptor = calcModelAdaptor;
			_sheetLayout = sheetLayout;
			_formattingServices = formattingServices;
		}

		public LayedOutPositionedCell GetLayout(IPositionedCellPresentation cellPresentation) {
			var result = new LayedOutPositionedCell(_calcModelAdaptor, _formattingServices, cellPresentation.Position, cellPresentation.SheetUniqueId){
				CellPresentation = cellPresentation,
				ScreenLocation = _sheetLayout.ViewportMapping.ToDevice(cellPresentation.Position),
				IsMerged = false,
			};
			// The text occupies the whole cell in both device and model space.
			result.TextRect = result.ScreenLocation;
			result.ModelTextRect = result.ModelDimensions;
			// For example, left 10 and width 6 give a model center of 13.
			result.ModelTextHorizontalCenter = result.ModelDimensions.Left + result.ModelDimensions.Width / 2;
			// The binding is updated before the text, because UpdateFormattedText reads the bound
			// element.
			result.UpdateBinding();
			result.UpdateFormattedText();
			return result;
		}
	}
}
