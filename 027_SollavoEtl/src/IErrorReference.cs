using Sollavo.Core.Metadata;

namespace Sollavo.Etl
{
    /// <summary>
    /// Marks what an error points at (a slot, a value id).
    /// </summary>
    public interface IErrorReference
    {
    }

    /// <summary>
    /// An item carrying metadata (slots, segments, bindings).
    /// </summary>
    public interface IHasMetadata
    {
        bool HasMetadata { get; }

        IMetadata Metadata { get; }
    }
}
