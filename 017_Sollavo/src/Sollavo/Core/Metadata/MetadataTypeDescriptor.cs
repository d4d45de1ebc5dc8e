/*
 * Describes a kind of metadata by its name and numeric Id, together with its intrinsic type and
 * two flags, and carries its own Variant metadata store. Equality, hashing and ordering use only
 * Name and Id. That is how descriptors serve as keys in DictionaryMetadata and as matches in
 * ListMetadata.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Sollavo.Core.Metadata
{
	[DebuggerDisplay("MetadataTypeDescriptor(Name:{Name}, Id:{Id}, IntrinsicType:{IntrinsicType}, DynamiclyCreated:{DynamiclyCreated}, PersistValue:{PersistValue})")]
	public sealed class MetadataTypeDescriptor :
		IMetadataProvider<Values.Variant>, IEquatable<MetadataTypeDescriptor>, IComparable<MetadataTypeDescriptor>
	{
		private readonly IMetadata<Values.Variant> _metadata = new DictionaryMetadata<Values.Variant>();

		public IMetadata<Values.Variant> Metadata
		{
			get { return _metadata; }
		}

		public string Name { get; set; }

		public int Id { get; set; }

		public Type IntrinsicType { get; set; }

		public bool DynamiclyCreated { get; set; }

		public bool PersistValue { get; set; }

		/// <summary>
		/// Orders by Name using culture-sensitive string comparison, then by Id, so descriptors
		/// with equal names sort by number.
		/// </summary>
		public int CompareTo(MetadataTypeDescriptor other)
		{
			if (ReferenceEquals(this, other))
			{
				return 0;
			}
			int result = Name.CompareTo(other.Name);
			if (result != 0)
			{
				return result;
			}
			return Id.CompareTo(other.Id);
		}

		public bool Equals(MetadataTypeDescriptor other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			// Static object.Equals treats two null names as equal; IntrinsicType and the flags
			// play no part.
			return Equals(other.Name, Name) && other.Id == Id;
		}

		public static IEnumerable<string> GetSupportedNamedValues<T>()
		{
			return GetSupportedNamedValues(typeof (T));
		}

		/// <summary>
		/// Returns the ValueName of each NamedValueAttribute on the type, including attributes
		/// inherited from base types.
		/// </summary>
		public static IEnumerable<string> GetSupportedNamedValues(Type type)
		{
			return from attr in type.GetCustomAttributes(typeof (NamedValueAttribute), true).Cast<NamedValueAttribute> ()
			       select attr.ValueName;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != typeof (MetadataTypeDescriptor)) return false;
			return Equals((MetadataTypeDescriptor) obj);
		}

		/// <summary>
		/// Hashes the same two fields Equals uses: Name's hash times 397, XOR Id, with unchecked
		/// letting the product wrap. Name and Id are settable, so changing either after the
		/// descriptor is used as a dictionary key leaves that entry unreachable.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				return ((Name != null ? Name.GetHashCode() : 0)*397) ^ Id;
			}
		}

		public static bool operator ==(MetadataTypeDescriptor left, MetadataTypeDescriptor right)
		{
			// object.Equals returns true for two nulls and false for one null before calling the
			// overridden Equals, so == never dereferences a null operand.
			return Equals(left, right);
		}

		public static bool operator !=(MetadataTypeDescriptor left, MetadataTypeDescriptor right)
		{
			return !Equals(left, right);
		}
	}
}
