/*
 * Declares one service that turns a matrix print-area range into rectangle dimensions.
 */
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.UI.ViewModel
{
    public interface IModelAreaResolutionServices
    {
        RectDimension ResolvePrintArea(MatrixRange printAreaRange);
    }
}
