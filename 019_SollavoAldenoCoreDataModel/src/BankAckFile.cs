/*
 * Represents one uploaded acknowledgement file: its text Data, its primary, sub and entity type
 * classifications, the upload id, the creation time, and the BankAck entries that point back to
 * it. The constructor takes the three classifications as ints and casts them. Equality and hashing
 * follow Id only, in the same way as BankAck. Two nested classes hold the same set of name
 * strings.
 */
using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	using System;
	using System.Collections.Generic;
	using System.Xml.Serialization;

	/// <summary>
	/// Binary serialization includes BankAcks even though XmlSerializer skips it.
	/// </summary>
	[Serializable]
	public class BankAckFile
	{
		public BankAckFile() {}

		public BankAckFile( string pData, int pDataSubTypeId, int pDataEntityId, int pUploadId, int pDataTypeId, DateTime? pCreated )
		{
			Data = pData;
			// The three type ids are cast as they are, and nothing here checks that an int matches
			// a defined value.
			DataSubType = (SubType) pDataSubTypeId;
			DataEntity = (EntityType) pDataEntityId;
			UploadId = pUploadId;
			DataType = (PrimaryType) pDataTypeId;
			CreatedAt = pCreated;
		}

		#region Fields

		/// <summary>
		/// Id
		/// </summary>
		public virtual int Id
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
		/// DataSubType
		/// </summary>
		public virtual SubType DataSubType
		{
			get;
			set;
		}

		/// <summary>
		/// DataEntity
		/// </summary>
		public virtual EntityType DataEntity
		{
			get;
			set;
		}

		/// <summary>
		/// Upload ID
		/// </summary>
		public virtual int UploadId
		{
			get;
			set;
		}

		/// <summary>
		/// DataType
		/// </summary>
		public virtual PrimaryType DataType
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
		/// BankAcks
		/// </summary>
		[XmlIgnore]
		public virtual IList<BankAck> BankAcks
		{
			// The setter is private and no member of this class assigns it, so a newly constructed
			// object returns null here until something else fills it. XmlSerializer leaves it out.
			get;
			private set;
		}

		#endregion

		#region Equals and GetHashCode Implementations

		public override bool Equals( object obj )
		{
			if( this == obj )
			{
				return true;
			}

			BankAckFile p;
			try
			{
				// A null obj casts without throwing and ends at return false. Any other type
				// throws, and the exception is caught and reported as not equal.
				p = (BankAckFile) obj;
			}
			catch( Exception )
			{
				return false;
			}

			if( p != null )
			{
				return this.Id == p.Id;
			}

			return false;
		}

		public override int GetHashCode()
		{
			int hash = 57;

			// Equals 1539 * Id in wrapping int arithmetic, which matches the Id-only Equals.
			hash =  27 * hash * this.Id.GetHashCode();

			return hash;
		}

		#endregion

		#region Nested type: MappingNames

		public static class MappingNames
		{
			/// <summary>
			/// Each constant here has an identical twin in PropertyNames. Several of them, such as
			/// DataSubTypeId, carry an Id suffix that the matching C# property here does not have.
			/// </summary>
			public const string BankAckFile = "BankAckFile";
			public const string Id = "Id";
			public const string Data = "Data";
			public const string DataSubTypeId = "DataSubTypeId";
			public const string DataEntityId = "DataEntityId";
			public const string UploadId = "UploadId";
			public const string DataTypeId = "DataTypeId";
			public const string CreatedAt = "CreatedAt";
			public const string BankAcks = "BankAcks";
		}

		#endregion

		#region Nested type: PropertyNames

		public static class PropertyNames
		{
			/// <summary>
			/// Holds the same strings as MappingNames, and a change to one set is not carried over
			/// to the other.
			/// </summary>
			public const string BankAckFile = "BankAckFile";
			public const string Id = "Id";
			public const string Data = "Data";
			public const string DataSubTypeId = "DataSubTypeId";
			public const string DataEntityId = "DataEntityId";
			public const string UploadId = "UploadId";
			public const string DataTypeId = "DataTypeId";
			public const string CreatedAt = "CreatedAt";
			public const string BankAcks = "BankAcks";
		}

		#endregion
	}
}
