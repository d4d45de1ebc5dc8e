/*
 * A generic base for client-side form descriptors that gives value equality over their settable
 * properties. The self-referencing TDescriptor parameter lets Equals take the concrete descriptor
 * type. The properties are mutable, so changing one after the object is used as a hash key changes
 * its hash code.
 */
using System;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Client
{
	public class FormDescriptorBase<TDescriptor> : IEquatable<TDescriptor> where TDescriptor : FormDescriptorBase<TDescriptor>
	{
		public FormMasterId MasterId { get; set; }
		public string Mastername { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public bool CanDuplicate { get; set; }
		public FormAvailability Availability { get; set; }
		public int Version { get; set; }

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// An exact type match is required, so a subclass of TDescriptor never equals a plain
			// TDescriptor instance.
			if (obj.GetType() != typeof (TDescriptor))
			{
				return false;
			}
			return Equals((TDescriptor) obj);
		}

		public bool Equals(TDescriptor other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			// MasterId is not compared, so descriptors differing only in MasterId are equal; the
			// string fields use null-tolerant object.Equals.
			return Equals(other.Mastername, Mastername) && Equals(other.Name, Name) && Equals(other.Description, Description) && other.CanDuplicate.Equals(CanDuplicate) && Equals(other.Availability, Availability) && other.Version == Version;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Multiply-by-397-and-xor combine over the same fields as Equals, unchecked so
				// overflow wraps; a null string contributes 0.
				int result = Mastername != null ? Mastername.GetHashCode() : 0;
				result = (result*397) ^ (Name != null ? Name.GetHashCode() : 0);
				result = (result*397) ^ (Description != null ? Description.GetHashCode() : 0);
				result = (result*397) ^ CanDuplicate.GetHashCode();
				result = (result*397) ^ Availability.GetHashCode();
				result = (result*397) ^ Version;
				return result;
			}
		}
	}
}
