/*
 * Holds one acknowledgement row for a client Tin, linked to the BankAckFile it came from. Each row
 * carries raw and formatted text, category and subcategory ids, an optional creation time and xml
 * check id, and a Product. It is marked serializable. Identity rests on Id alone, so Equals and
 * GetHashCode stay consistent only while Id does not change for an object held in a hash-based
 * collection.
 */
using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	using System;

	[Serializable]
	public class BankAck
	{
		/// <summary>
		/// Leaves every property at its default, so Id stays 0 until it is assigned.
		/// </summary>
		public BankAck() {}

		public BankAck( BankAckFile pBankAckFile, string pTin, string pData,
			int pCategory, DateTime? pCreated, int? pXmlCheckId, int pProductId, string pFormattedData, int pSubCategory )
		{
			BankAckFile = pBankAckFile;
			Tin = pTin;
			Data = pData;
			CategoryId = pCategory;
			SubCategoryId = pSubCategory;
			CreatedAt = pCreated;
			XmlCheckId = pXmlCheckId;
			// The product id is cast as it is, with no range check here, so any int passed in
			// becomes the stored Product value.
			this.Product = (Product) pProductId;
			FormattedData = pFormattedData;
		}

		#region Fields

		/// <summary>
		/// BankAck PK
		/// </summary>
		public virtual int Id
		{
			get;
			set;
		}

		/// <summary>
		/// Navigation to BankAckFile
		/// </summary>
		public virtual BankAckFile BankAckFile
		{
			get;
			set;
		}

		/// <summary>
		/// Tin of client
		/// </summary>
		public virtual string Tin
		{
			get;
			set;
		}

		/// <summary>
		/// Data
		/// </summary>
		public virtual string Data
		{
			get;
			set;
		}

		/// <summary>
		/// CategoryId
		/// </summary>
		public virtual int CategoryId
		{
			get;
			set;
		}

		/// <summary>
		/// SubCategoryId
		/// </summary>
		public virtual int SubCategoryId
		{
			get;
			set;
		}

		/// <summary>
		/// CreatedAt
		/// </summary>
		public virtual DateTime? CreatedAt
		{
			get;
			set;
		}

		/// <summary>
		/// The id from the xml check.
		/// </summary>
		public virtual int? XmlCheckId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Product
		/// </summary>
		public virtual Product Product
		{
			get;
			set;
		}
		
		/// <summary>
		/// FormattedData
		/// </summary>
		public virtual string FormattedData
		{
			get;
			set;
		}

		#endregion

		#region Equals and GetHashCode Implementations

		public override bool Equals( object obj )
		{
			// The class declares no == operator, so this is a test of object identity.
			if( this == obj )
			{
				return true;
			}

			BankAck p;
			try
			{
				// A null obj casts to null without throwing and ends at the final return false. An
				// object of another type throws InvalidCastException, which is caught and reported
				// as not equal.
				p = (BankAck) obj;
			}
			catch( Exception )
			{
				return false;
			}

			if( p != null )
			{
				// Only Id decides, so two instances that both still carry Id 0 compare equal.
				return this.Id == p.Id;
			}

			return false;
		}

		public override int GetHashCode()
		{
			int hash = 57;

			// Because an int hashes to its own value, this works out to 1539 * Id in unchecked int
			// arithmetic. For Id 3 that is 4617, and Id 0 gives 0.
			hash =  27 * hash * this.Id.GetHashCode();

			return hash;
		}

		#endregion
	}
}
