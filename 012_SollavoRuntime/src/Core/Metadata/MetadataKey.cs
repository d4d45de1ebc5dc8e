using System;

namespace Sollavo.Core.Metadata
{
    /// <summary>
    /// Names one metadata value. Keys are equal when their names are, so a key built from a
    /// column name finds the value stored under the static key of the same name.
    /// </summary>
    public sealed class MetadataKey : IEquatable<MetadataKey>, IComparable<MetadataKey>
    {
        public string Name { get; set; }

        public Type IntrinsicType { get; set; }

        public bool PersistValue { get; set; }

        public bool Equals(MetadataKey other)
        {
            return other != null && string.Equals(Name, other.Name, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MetadataKey);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        public int CompareTo(MetadataKey other)
        {
            return string.CompareOrdinal(Name, other.Name);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
