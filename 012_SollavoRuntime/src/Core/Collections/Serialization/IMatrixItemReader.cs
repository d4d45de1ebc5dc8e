using Sollavo.Core.Matrix;

namespace Sollavo.Core.Collections.Serialization
{
    /// <summary>
    /// Reads the items of a matrix from a stream into it.
    /// </summary>
    public interface IMatrixItemReader<TItem>
    {
        void Read(IMatrix<TItem> matrix);
    }
}
