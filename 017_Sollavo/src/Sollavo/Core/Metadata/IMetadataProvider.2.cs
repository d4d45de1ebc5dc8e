namespace Sollavo.Core.Metadata
{
    /// <summary>
    /// Represents an object which supports metadata.
    /// </summary>
    public interface IMetadataProvider<T>
    {
        /// <summary>
        /// The attached <see cref="IMetadata"/> instance.
        /// </summary>
        IMetadata<T> Metadata { get; }
    }
}
