/*
 * Wraps a Guid as a serializable formset identifier whose equality, hashing, ordering and == look
 * only at that Guid. Subclasses such as FormsetBackupId therefore compare equal to a plain
 * FormsetId with the same Guid. Parsing and custom formatting are delegated to parser and
 * formatter objects, with StorageFormsetIdParser as the default parser.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sollavo.Runtime.Structure.Forms.StoredFormset;
using Sollavo.Runtime.Structure.Forms.StoredFormset.Storage;

namespace Sollavo.Runtime.Structure.Forms.Client
{
    [DataContract]
    public class FormsetId : IEquatable<FormsetId>, IComparable<FormsetId>
    {
        #region Constructor

        public FormsetId()
        {
            Id = Guid.Empty;
        }

        public FormsetId(Guid id)
        {
            Id = id;
        }

        #endregion

        #region Interface

        /// <summary>
        /// Equal to a default-constructed FormsetId, since both hold Guid.Empty; == between them is
        /// true even though they are distinct objects.
        /// </summary>
        public static readonly FormsetId Null = new FormsetId(Guid.Empty);

        [DataMember(Order = 1)]
        public Guid Id { get; set; }

        public static FormsetId New()
        {
            return new FormsetId(Guid.NewGuid());
        }

        public string ToString(IFormsetIdFormatter formatter)
        {
            return formatter.Format(this);
        }

        public static FormsetId Parse(string s, IFormsetIdParser parser)
        {
            return parser.Parse(s);
        }

        public static FormsetId Parse(string s)
        {
            return Parse(s, new StorageFormsetIdParser());
        }

        #endregion

        #region Overrides

        public override bool Equals(object obj)
        {
            // Object.Equals returns false here, because this instance is not null.
            if (obj == null)
                return base.Equals(obj);

            if (!(obj is FormsetId))
                return false;

            return Equals((FormsetId)obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            // The "B" format gives the hyphenated Guid wrapped in braces.
            return Id.ToString("B");
        }

        #endregion

        #region Operators

        public static implicit operator FormsetId(Guid id)
        {
            return new FormsetId { Id = id };
        }

        public static implicit operator Guid(FormsetId ri)
        {
            return ri.Id;
        }

        public static bool operator ==(FormsetId id1, FormsetId id2)
        {
            // The same reference, including both being null, is equal; exactly one null is not.
            if (ReferenceEquals(id1, id2))
                return true;

            if ((object)id1 == null || (object)id2 == null)
                return false;

            return id1.Id == id2.Id;
        }

        public static bool operator !=(FormsetId id1, FormsetId id2)
        {
            return !(id1 == id2);
        }

        #endregion

        #region IEquatable / IComparable

        public bool Equals(FormsetId other)
        {
            return Id == other.Id;
        }

        public int CompareTo(FormsetId other)
        {
            // Orders by the default Guid comparer, so sort order follows Guid.CompareTo.
            return Comparer<Guid>.Default.Compare(Id, other.Id);
        }

        #endregion
    }
}
