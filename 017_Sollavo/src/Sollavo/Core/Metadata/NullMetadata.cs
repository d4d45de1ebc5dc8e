/*
 * An empty, read-only IMetadata<T> for use where no metadata exists, with one shared instance per
 * T in Singleton. Enumeration yields nothing, HasValue returns false and GetMetadataValue returns
 * null. Reading a value through GetValue or the indexer throws MetadataException. Any write
 * through SetValue or the indexer setter throws InvalidOperationException. Clear and DeleteValue
 * do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Metadata {
  public class NullMetadata<T> : IMetadata<T> {
    public static readonly NullMetadata<T> Singleton = new NullMetadata<T>();

    public IEnumerator<IMetadataValue<T>> GetEnumerator() {
      return Enumerable.Empty<IMetadataValue<T>>().GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return GetEnumerator();
    }

    public void Clear() { }

    public T this[MetadataTypeDescriptor key] {
      get { return GetValue(key); }
      set { throw new InvalidOperationException(); }
    }

    public IMetadataValue<T> SetValue(MetadataTypeDescriptor key, T value) {
      throw new InvalidOperationException();
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public IMetadataValue<T> GetMetadataValue(MetadataTypeDescriptor key) {
      return null;
    }

    /// <summary>
    /// Always throws a MetadataException
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    /// <exception cref="MetadataException">Always thrown</exception>
    public T GetValue(MetadataTypeDescriptor key) {
      // The message includes key.ToString(), so the caller can see which descriptor was requested.
      throw new MetadataException(
              "Unable to find the Metadata value for {0}".FormatWith(key.ToString()));
    }

    /// <summary>
    /// Always returns false
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public bool HasValue(MetadataTypeDescriptor key) {
      return false;
    }

    public void DeleteValue(MetadataTypeDescriptor key) {}

    public event EventHandler<MetadataChangedEventArgs<T>> MetadataChanged;
  }
}
