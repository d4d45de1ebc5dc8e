/*
 * Describes a host's metadata store that maps descriptors to values, can be enumerated as metadata
 * values, and raises MetadataChanged when its contents change.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Core.Metadata
{
    /// <summary>
    /// Represents a source of metadata for a specific host.
    /// </summary>
    public interface IMetadata<T>:IEnumerable<IMetadataValue<T>>
    {
        /// <summary>
        /// Indexer shorthand for reading and writing a value by its descriptor.
        /// </summary>
        T this[MetadataTypeDescriptor key] { get;set; }

        void Clear();
        IMetadataValue<T> SetValue(MetadataTypeDescriptor key, T value);
        IMetadataValue<T> GetMetadataValue(MetadataTypeDescriptor key);
        T GetValue(MetadataTypeDescriptor key);
        bool HasValue(MetadataTypeDescriptor key);
        void DeleteValue(MetadataTypeDescriptor key);

        /// <summary>
        /// Event args are typed by the value type T.
        /// </summary>
        event EventHandler<MetadataChangedEventArgs<T>> MetadataChanged;
    }
}
