/*
 * A named format that pairs a content writer with its options.
 */
using Sollavo.Etl.IO;

namespace Sollavo.Etl
{
    public interface ISerializationFormat
    {
        string Name { get; }

        ITargetContentWriter Writer { get; }

        Options Options { get; }
    }
}
