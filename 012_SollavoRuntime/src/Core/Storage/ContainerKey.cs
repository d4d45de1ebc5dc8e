using System;
using Sollavo.Core.Values;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// The key of a container's child (a container or a content): the type it was defined under
    /// and its id within that type. Two keys are equal when both parts have the same text, so a
    /// key read back from storage (text only) equals the key it was written under.
    /// </summary>
    public sealed class ContainerKey : IEquatable<ContainerKey>, IComparable<ContainerKey>
    {
        public ContainerKey(Variant itemType, Variant itemId)
        {
            ItemType = itemType;
            ItemId = itemId;
        }

        public static ContainerKey Create(Variant itemType, Variant itemId)
        {
            return new ContainerKey(itemType, itemId);
        }

        public Variant ItemType { get; private set; }

        public Variant ItemId { get; private set; }

        public bool Equals(ContainerKey other)
        {
            return CompareTo(other) == 0;
        }

        public int CompareTo(ContainerKey other)
        {
            if (ReferenceEquals(other, null)) return 1;
            int result = string.CompareOrdinal(ItemType.AsString, other.ItemType.AsString);
            return result != 0 ? result : string.CompareOrdinal(ItemId.AsString, other.ItemId.AsString);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ContainerKey);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (ItemType.AsString.GetHashCode() * 397) ^ ItemId.AsString.GetHashCode();
            }
        }

        public override string ToString()
        {
            return ItemType.AsString + "/" + ItemId.AsString;
        }
    }
}
