using System.IO;

namespace Sollavo.Etl.IO
{
    /// <summary>
    /// Reads a pool from a stream.
    /// </summary>
    public interface IPoolReader<TPool>
    {
        TPool Read(Stream stream);
    }

    /// <summary>
    /// Writes a pool to a stream.
    /// </summary>
    public interface IPoolWriter<TPool>
    {
        void Write(Stream stream, TPool pool);
    }
}
