/*
 * Identifies a path by namespace id and key and compares by both values. It also acts as its own
 * equality comparer for hashed collections.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Etl.Support.Kman.Data
{
    public struct PathKey : IEquatable<PathKey>, IEqualityComparer<PathKey>
    {
        /// <summary>
        /// Equal to default(PathKey).
        /// </summary>
        public static readonly PathKey Null = new PathKey(0, 0);

        public PathKey (int namespaceId, int key) : this()
        {
            NamespaceId = namespaceId;
            Key = key;
        }

        public int NamespaceId { get; private set; }
        public int Key { get; private set; }

        /// <summary>
        /// The comparer members ignore the instance they are called on.
        /// </summary>
        public bool Equals(PathKey x, PathKey y)
        {
            return x.Equals(y);
        }

        public int GetHashCode(PathKey obj)
        {
            return obj.GetHashCode();
        }

        public bool Equals(PathKey other)
        {
            return NamespaceId == other.NamespaceId && Key == other.Key;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // Only a boxed PathKey can be equal; null or any other type gives false.
            if (obj.GetType() != typeof (PathKey)) return false;
            return Equals((PathKey) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The multiply is unchecked, so it wraps on overflow; for example (1, 5) hashes to
                // 397 ^ 5 = 392.
                return (NamespaceId*397) ^ Key;
            }
        }
    }
}
