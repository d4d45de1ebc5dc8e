using Sollavo.Core.Metadata;

namespace Sollavo.Core.Identity
{
    /// <summary>
    /// Describes a stored thing by its id and its metadata, without loading it.
    /// </summary>
    public interface IDescriptor<TId> : IHasMetadata
    {
        TId Id { get; }
    }
}
