/*
 * Stores the page order of each form group and the table of groups. Both are indexed from 1 by
 * keeping an unused slot 0 in each internal array. FormGroupInfo maps a position in a group to a
 * form id and answers first, last, previous and next queries. FormGroupInfoArray looks groups up
 * by id and reads and writes them as a flat sequence of Int32 values.
 */
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace FenteDor.Forms.StaticData
{
    #region class FormGroupInfo

    /// <summary>
    /// Example: memberIds {10, 20, 30} become _members {0, 10, 20, 30}, so position 1 is 10 and
    /// GetPageNumber(3) is 30.
    /// </summary>
    public class FormGroupInfo
    {
        private int _id;
        /// <summary>
        /// Internal so FormGroupInfoArray.Write can read it; Write skips slot 0.
        /// </summary>
        internal int[] _members;

        public FormGroupInfo(int groupId, int[] memberIds)
        {
            _id = groupId;
            _members = new int[memberIds.Length + 1];
            Array.Copy(memberIds, 0, _members, 1, memberIds.Length);
        }

        public int Id
        {
            get { return _id; }
        }

        public Nullable<int> this[int pageNumber]
        {
            get
            {
                return GetPageNumber(pageNumber);
            }
        }

        /// <summary>
        /// Valid positions run from 1 to the member count. With three members, 0 or 4 give null.
        /// </summary>
        public Nullable<int> GetPageNumber(int pageNumber)
        {
            if (pageNumber <= 0 || pageNumber >= _members.Length)
            {
                return null;
            }
            return _members[pageNumber];
        }

        /// <summary>
        /// With no members, _members holds only slot 0, so GetFirstPage throws
        /// IndexOutOfRangeException and GetLastPage returns 0.
        /// </summary>
        public int GetFirstPage()
        {
            return _members[1];
        }

        public int GetLastPage()
        {
            return _members[_members.Length - 1];
        }

        /// <summary>
        /// Takes a position, not a form id: position 3 returns _members[2], which is 20 in the
        /// example above. A position greater than the member count plus one throws instead of
        /// returning null.
        /// </summary>
        public Nullable<int> GetPreviousPage(int currentPageNumber)
        {
            if (currentPageNumber <= 1)
            {
                return null;
            }
            return _members[currentPageNumber - 1];
        }

        /// <summary>
        /// Position 3 of three returns null, while position 0 passes the check and returns the
        /// first member.
        /// </summary>
        public Nullable<int> GetNextPage(int currentPageNumber)
        {
            if (currentPageNumber >= _members.Length - 1)
            {
                return null;
            }
            return _members[currentPageNumber + 1];
        }

        public int[] GetFormsInGroup()
        {
            int[] members = new int[_members.Length - 1];
            Array.Copy(_members, 1, members, 0, members.Length);
            return members;
        }
    }

    #endregion

    #region class FormGroupInfoArray

    public class FormGroupInfoArray
    {
        private FormGroupInfo[] _members;

        /// <summary>
        /// Writes the group count, then for each group its id, member count and member ids,
        /// skipping slot 0 at both levels. Read expects this layout.
        /// </summary>
        internal void Write(BinaryWriter writer)
        {
            writer.Write(_members.Length - 1);
            for (int i = 1; i < _members.Length; i++)
            {
                FormGroupInfo fgi = _members[i];
                writer.Write(fgi.Id);
                int[] members = fgi._members;
                writer.Write(members.Length - 1);
                for (int j = 1; j < members.Length; j++)
                {
                    writer.Write(members[j]);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        internal static FormGroupInfoArray Read(BinaryReader reader)
        {
            // Zero groups give null, not an empty array, so writing an empty array and reading it
            // back yields null.
            int count = reader.ReadInt32();
            if (count == 0)
            {
                return null;
            }
            FormGroupInfo[] members = new FormGroupInfo[count];
            for (int i = 0; i < count; i++)
            {
                int gid = reader.ReadInt32();
                int count1 = reader.ReadInt32();
                int[] ids = new int[count1];
                for (int j = 0; j < count1; j++)
                {
                    ids[j] = reader.ReadInt32();
                }
                // gid - 1 assumes ids run from 1 to count; the constructor then shifts by one, so
                // group gid lands at slot gid. A gid above count throws, and a repeated gid
                // overwrites an earlier group, leaving another slot null.
                members[gid - 1] = new FormGroupInfo(gid, ids);
            }
            return new FormGroupInfoArray(members);
        }

        public FormGroupInfoArray(FormGroupInfo[] groupData)
        {
            _members = new FormGroupInfo[groupData.Length + 1];
            Array.Copy(groupData, 0, _members, 1, groupData.Length);
        }

        public FormGroupInfo this[int groupId]
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Additional bounds checking is good")]
            get
            {
                if (groupId <= 0 || groupId >= _members.Length)
                {
                    return null;
                }
                return _members[groupId];
            }
        }
    }

    #endregion
}
