/*
 * Holds one electronic filing: its raw bytes, clients, type, product, jurisdictions, linked
 * BankApp, federal and state acks, bank routing details, a status and many tracking ids.
 * EfileStatus supplies the numeric codes that Status takes. DataString is a UTF-8 text view over
 * the Data bytes. Equality and hashing follow Id alone, as in BankAck.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	#region Enums
	/// <summary>
	/// The values are explicit and leave gaps, so any code that converts between these and integers
	/// depends on the exact numbers. Renumbering a member changes what an existing integer means,
	/// and an integer with no member still casts to EfileStatus without error.
	/// </summary>
	public enum EfileStatus
	{
		Open = 10,
		OpenTPro = 11,
		Released = 20,
		Submitted = 40,
		RejectedDupSsn = 100,
		Accepted = 110,
		RetryAccepted = 130,
		Rejected = 140,
		RetryRejected = 145,
		RetryFormatError = 147,
		RejectedFormatError = 150,
		RetrySchemaError = 152,
		RejectedSchemaError = 155,
		RetryAuthError = 157,
		RejectedAuthError = 160,
		RetryIntegrityError = 162,
		RejectedIntegrityError = 165,
		RetryExtensionAccepted = 261,
		ExtensionAccepted = 281,
		UpoComplete = 390,
		Deleted = 400,
		ReturnRetrieve = 562,
		WaitForFsbAck = 7000,
		WaitForStateAck = 7050
	}
	#endregion

	public class Efile
	{
		#region Members
		public virtual int Id
		{
			get;
			set;
		}

		public virtual byte[] Data
		{
			get;
			set;
		}

		public virtual string DataString
		{
			get
			{
				// Decodes the whole array on every read. A null Data makes Encoding.GetString
				// throw ArgumentNullException, and bytes that are not valid UTF-8 come back as
				// replacement characters.
				return Encoding.UTF8.GetString( Data );
			}

			set
			{
				// Replaces Data with a new array, and a null value throws ArgumentNullException.
				// Reading the text and writing it back can change any bytes that were not valid
				// UTF-8.
				Data = Encoding.UTF8.GetBytes( value );
			}
		}

		public virtual Client XmitClient
		{
			get;
			set;
		}

		public virtual Client EroClient
		{
			get;
			set;
		}

		public virtual EfileType EfileType
		{
			get;
			set;
		}

		public virtual Product Product
		{
			get;
			set;
		}

		public virtual string Tin
		{
			get;
			set;
		}

		public virtual Jurisdiction Jurisdiction
		{
			get;
			set;
		}

		public virtual Jurisdiction FedStateJurisdiction
		{
			get;
			set;
		}

		public virtual BankApp BankApp
		{
			get;
			set;
		}

		public virtual int XmitId
		{
			get;
			set;
		}

		public virtual int Period
		{
			get;
			set;
		}

		public virtual string FileName
		{
			get;
			set;
		}

		public virtual string EroEfin
		{
			get;
			set;
		}

		public virtual string ServiceCenter
		{
			get;
			set;
		}

		public virtual Ack Ack
		{
			get;
			set;
		}

        public virtual Ack StateAck
        {
            get;
            set;
        }

		public virtual DateTime? FsbAckDate
		{
			get;
			set;
		}

		public virtual int? EftCount
		{
			get;
			set;
		}
		public virtual DateTime? CreatedAt
		{
			get;
			set;
		}

		public virtual bool AuditShield
		{
			get;
			set;
		}

		public virtual string SubmissionId
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a new Efile has no status rather than the first enum member.
		/// </summary>
		public virtual EfileStatus? Status
		{
			get;
			set;
		}

		public virtual int? BatchId
		{
			get;
			set;
		}

		public virtual bool IsStateOnly
		{
			get;
			set;
		}

		public virtual DateTime? Processed
		{
			get;
			set;
		}

		public virtual string ClientReturnId
		{
			get;
			set;
		}

		public virtual string ClientEfileId
		{
			get;
			set;
		}

		public virtual int DbUpdateId
		{
			get;
			set;
		}

		public virtual int Disclosures
		{
			get;
			set;
		}

		public virtual string Dcn
		{
			get;
			set;
		}

		public virtual char? AcceptanceCode
		{
			get;
			set;
		}

		public virtual int DemoInfoId
		{
			get;
			set;
		}

		public virtual bool? IsMef
		{
			get;
			set;
		}

        /// <summary>
        /// Gets or sets the RTN.
        /// </summary>
        /// <value>The RTN.</value>
        public virtual string Rtn
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the deposit account number.
        /// </summary>
        /// <value>The deposit account number.</value>
        public virtual string DepositAccountNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the debit card.
        /// </summary>
        /// <value>The debit card.</value>
        public virtual bool? DebitCard
        {
            get;
            set;
        }

        [XmlIgnore]
        public virtual IList<FrontDoorLock> FrontDoorLocks
        {
            // The setter is private and this class never assigns it, so it reads null on a new
            // object. XmlSerializer skips it.
            get;
            private set;
        }
        #endregion

        public virtual bool IsFedIndividual
        {
            get;
            set;
        }

		#region Equals and GetHashCode Implementations
		public override bool Equals( object obj )
		{
			if ( this == obj )
			{
				return true;
			}

			Efile p;
			try
			{
				// A null obj casts to null and falls through to false. Another type throws, and
				// the exception is caught and reported as not equal.
				p = (Efile)obj;
			}
			catch( Exception )
			{
				return false;
			}

			if ( p != null )
			{
				return this.Id == p.Id;
			}

			return false;
		}

		public override int GetHashCode()
		{
			int hash = 57;
			// Gives 1539 * Id in wrapping int arithmetic, so Id 0 hashes to 0.
			hash =  27 * hash * this.Id.GetHashCode();
			return hash;
		}
		#endregion
	}
}
