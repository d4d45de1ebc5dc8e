using System.Collections.Generic;
using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Presentation.Delta
{
    /// <summary>
    /// A change to a matrix of values: the changes of its geometry, then the changed items by
    /// position.
    /// </summary>
    public interface IValueMatrixDelta<T>
    {
        IEnumerable<ValueMatrixGeometryDelta> GeometryChanges { get; }

        IMatrix<T> ItemChanges { get; }

        void AddGeometryChange(ValueMatrixGeometryDelta change);
    }
}
