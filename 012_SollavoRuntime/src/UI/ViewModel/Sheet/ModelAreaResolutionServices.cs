/*
 * Turns a print-area cell range into model-space dimensions by passing it to the sheet layout
 * given at construction; the layout does all of the work.
 */
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Presentation.Layout;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class ModelAreaResolutionServices : IModelAreaResolutionServices
    {
        private readonly ISheetLayout _sheetLayout;

        public ModelAreaResolutionServices(ISheetLayout sheetLayout)
        {
            _sheetLayout = sheetLayout;
        }

        public RectDimension ResolvePrintArea(MatrixRange printAreaRange)
        {
            return _sheetLayout.MatrixRangeToModelDimensions(printAreaRange);
        }
    }
}
