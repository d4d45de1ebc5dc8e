/*
 * Describes groups of entries. EntryGroupInfo holds a group id, its member entry ids and an
 * optional default entry. EntryGroupInfoArray holds the groups of one form with 1-based lookup by
 * position. The array type also writes and reads its groups as int32 values: a group count, then
 * for each group its id, default entry, member count and member ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FenteDor.Forms.StaticData
{
    public sealed class EntryGroupInfo : IEnumerable<int>
    {
        /// <summary>
        /// Marks the absence of a default entry.
        /// </summary>
        public const int NullId = -1;

        private int _id;
        private int[] _members;
        private int _defaultEntry = NullId;

        /// <summary>
        /// The member ids are copied, so later changes to groupIdValues do not reach the group.
        /// groupIdValues must not be null.
        /// </summary>
        public EntryGroupInfo(int groupId, int[] groupIdValues, int defaultEntry)
        {
            _id = groupId;
            _defaultEntry = defaultEntry;
            _members = new int[groupIdValues.Length];
            Array.Copy(groupIdValues, 0, _members, 0, groupIdValues.Length);
        }

        /// <summary>
        /// Creates a group with no default entry.
        /// </summary>
        public EntryGroupInfo(int groupId, int[] groupMembers)
            : this(groupId, groupMembers, NullId)
        {
        }

        public int Id
        {
            get
            {
                return _id;
            }
        }

        public int Count
        {
            get
            {
                return _members.Length;
            }
        }

        /// <summary>
        /// Returns a fresh copy each time, so callers cannot change the group's members.
        /// </summary>
        public int[] Entries
        {
            get
            {
                int[] data = new int[_members.Length];
                Array.Copy(_members, 0, data, 0, data.Length);
                return data;
            }
        }

        public int DefaultEntry
        {
            get
            {
                return _defaultEntry;
            }
            set
            {
                _defaultEntry = value;
            }
        }

        /// <summary>
        /// True when DefaultEntry differs from NullId (-1).
        /// </summary>
        public bool HasDefaultEntry
        {
            get
            {
                return _defaultEntry != NullId;
            }
        }

        #region IEnumerable<int> Members

        /// <summary>
        /// Yields member ids in stored order, which is the order Write emits them.
        /// </summary>
        IEnumerator<int> IEnumerable<int>.GetEnumerator()
        {
            foreach (int id in _members)
            {
                yield return id;
            }
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (int id in _members)
            {
                yield return id;
            }
        }

        #endregion
    }

    /// <summary>
    /// Stores groups in slots 1..Count and leaves slot 0 unused, so indexes start at 1. For
    /// example, three groups give a backing array of length 4, reached as this[1]..this[3].
    /// </summary>
    public class EntryGroupInfoArray
    {
        EntryGroupInfo[] _members;

        internal void Write(BinaryWriter writer)
        {
            // Groups are written in slot order 1..Count. Each group's own Id is written separately
            // from its slot.
            writer.Write(Count);

            for(int i = 1; i <= Count; i++)
            {
                EntryGroupInfo info = this[i];
                writer.Write(info.Id);
                writer.Write(info.DefaultEntry);
                writer.Write(info.Count);

                foreach(int entry in info)
                {
                    writer.Write(entry);
                }

            }
        }

        /// <summary>
        /// A group count of zero yields an array whose Count is 0.
        /// </summary>
        internal static EntryGroupInfoArray Read(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            
            EntryGroupInfo[] arr = new EntryGroupInfo[count];

            for (int i = 0; i < count; i++)
            {
                int groupId = reader.ReadInt32();
                int defaultEntry = reader.ReadInt32();
                int entryCount = reader.ReadInt32();

                int[] entries = new int[entryCount];
                for (int k = 0; k < entryCount; k++)
                {
                    entries[k] = reader.ReadInt32();
                }

                // Each group is placed by read order, not by its stored id. Writing in slot order
                // therefore puts every group back at the same index.
                arr[i] = new EntryGroupInfo(groupId, entries, defaultEntry);
            }
            return new EntryGroupInfoArray(arr);
        }

        public EntryGroupInfoArray(EntryGroupInfo[] groupData)
        {
            _members = new EntryGroupInfo[groupData.Length + 1];
            Array.Copy(groupData, 0, _members, 1, groupData.Length);
        }

        public EntryGroupInfo this[int groupId]
        {
            get
            {
                // Indexes outside 1..Count, including 0, return null instead of throwing.
                if (groupId < 1 || groupId > Count)
                {
                    return null;
                }
                return _members[groupId];
            }
        }

        public int Count
        {
            get
            {
                return _members.Length - 1;
            }
        }
    }
}
