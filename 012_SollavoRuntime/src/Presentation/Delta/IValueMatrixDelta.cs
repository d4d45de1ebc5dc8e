using System.Collections.Generic;

namespace Sollavo.Runtime.Presentation.Delta
{
    /// <summary>
    /// A change to a matrix of values: the changes of its geometry.
    /// </summary>
    public interface IValueMatrixDelta<T>
    {
        IEnumerable<ValueMatrixGeometryDelta> GeometryChanges { get; }
    }
}
