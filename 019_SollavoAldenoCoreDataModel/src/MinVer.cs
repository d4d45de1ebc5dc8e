using System;

using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	/// <summary>
	/// Minimum required version for one product item, by return type, subtype and jurisdiction.
	/// </summary>
	public class MinVer
	{
		/// <summary>
		/// Pk 
		/// </summary>
		public virtual int Id
		{
			get;
			set;
		}

		/// <summary>
		/// The product with which this item is associated.
		/// </summary>
		public virtual Product Product
		{
			get;
			set;
		}

		/// <summary>
		/// Tells what type of item it is, software or setup.
		/// </summary>
		public virtual string ItemType
		{
			get;
			set;
		}

		/// <summary>
		/// The item to check on.
		/// This is usually a string representation of a ReturnType,
		/// enum or a product name
		/// </summary>
		public virtual string Item
		{
			get;
			set;
		}

		/// <summary>
		/// For use by admin to indicate why
		/// the version has been locked for
		/// an item or download type.
		/// </summary>
		public virtual string ItemDesc
		{
			get;
			set;
		}

		/// <summary>
		/// An enum referencing the Return which the min version applies to
		/// </summary>
		public virtual ReturnType ReturnType
		{
			get;
			set;
		}

		/// <summary>
		/// An enum referencign the ReturnSubtype that the min version applies to
		/// </summary>
		public virtual ReturnSubType ReturnSubType
		{
			get;
			set;
		}

		/// <summary>
		/// The jurisdiction that the min version applies to
		/// </summary>
		public virtual Jurisdiction Jurisdiction
		{
			get;
			set;
		}

		/// <summary>
		/// The minimum version of the item in xxx.xxx.xxx format.
		/// </summary>
		public virtual string MinVersion
		{
			// A string, so comparing two versions needs parsing. A plain string comparison would
			// order "1.10.0" before "1.9.0".
			get;
			set;
		}

		/// <summary>
		/// When the item record was created or updated.
		/// </summary>
		public virtual DateTime? ModifieldAt
		{
			// Updated on each change, not only when the record is created.
			get;
			set;
		}
	}
}
