using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// Tells whether a row or column of a sheet view shows; a hidden one is laid out with no size.
    /// </summary>
    public interface IRowColVisibilityResolver
    {
        bool GetIsVisible(MatrixAxis axis, int index);
    }
}
