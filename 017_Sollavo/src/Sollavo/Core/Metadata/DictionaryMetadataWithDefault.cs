/*
 * Dictionary metadata whose GetValue returns a fallback instead of throwing for a missing key: the
 * supplied provider's result, or default(T) when there is none. The fallback is not stored. The
 * base indexer getter behaves the same way because it calls this virtual GetValue.
 */
using System;

namespace Sollavo.Core.Metadata
{
  public class DictionaryMetadataWithDefault<T> : DictionaryMetadata<T>
  {
    private readonly Func<MetadataTypeDescriptor, T> defaultProvider;

    public DictionaryMetadataWithDefault()
      : this(null)
    {
    }

    public DictionaryMetadataWithDefault(Func<MetadataTypeDescriptor, T> defaultProvider )
    {
      this.defaultProvider = defaultProvider;
    }

    public override T GetValue(MetadataTypeDescriptor key)
    {
      IMetadataValue<T> v = GetMetadataValue(key);
      if (v != null)
      {
        return v.Value;
      }

      if (defaultProvider != null)
      {
        return defaultProvider(key);
      }
      return default(T);

    }
  }
}
