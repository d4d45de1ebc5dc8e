/*
 * Client-side description of a sheet with value equality over Name, Description and Position.
 */
using System;

namespace Sollavo.Runtime.Structure.Forms.Client
{
	public class SheetDescriptor : IEquatable<SheetDescriptor>
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public int Position { get; set; }

		#region Equals and GetHashCode implementation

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
			// An exact type check, so an instance of a derived class never equals a
			// SheetDescriptor.
			if (obj.GetType() != typeof (SheetDescriptor))
			{
				return false;
			}
			return Equals((SheetDescriptor) obj);
		}

		public bool Equals(SheetDescriptor other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return Equals(other.Name, Name) && Equals(other.Description, Description) && other.Position == Position;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Combines the same three fields as Equals with multiply-by-397 and xor. With Name
				// and Description null, the result is just Position: 0, then (0*397)^0 = 0, then
				// (0*397)^Position.
				int result = Name != null ? Name.GetHashCode() : 0;
				result = (result*397) ^ (Description != null ? Description.GetHashCode() : 0);
				result = (result*397) ^ Position;
				return result;
			}
		}

		#endregion
	}
}
