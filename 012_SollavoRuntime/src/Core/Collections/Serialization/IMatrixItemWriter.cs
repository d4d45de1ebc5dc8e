using Sollavo.Core.Matrix;

namespace Sollavo.Core.Collections.Serialization
{
    /// <summary>
    /// Writes the items of a matrix to a stream.
    /// </summary>
    public interface IMatrixItemWriter<TItem>
    {
        void Write(IMatrix<TItem> matrix);
    }
}
