/*
 * Describes saving an item of type T to a stream and loading one back.
 */
using System.IO;

namespace Sollavo.Core.Serialization
{
    public interface ISerializer<T>
    {
        void Save(Stream stream, T item);
        T Load(Stream stream);
    }
}
