/*
 * Extends the standard .NET IFormatter with typed Write and Read methods that work on a Stream.
 */
using System.IO;
using System.Runtime.Serialization;

namespace Sollavo.Core.Serialization
{
    public interface IFormatter<T>:IFormatter
    {
        void Write(Stream serializationStream, T obj);
        T Read(Stream serializationStream);
    }
}
