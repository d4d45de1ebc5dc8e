/*
 * Client record with a name, EFIN details, several permission flags and optional fee amounts;
 * identity rests on Id only.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class Client
	{
		public virtual int Id
		{
			get;
			set;
		}
		public virtual string Name
		{
			get;
			set;
		}
		public virtual ClientEfin Efin
		{
			get;
			set;
		}
		public virtual int Pid
		{
			get;
			set;
		}
		public virtual bool AuditShieldExtApproved
		{
			get;
			set;
		}
		public virtual bool AuditShieldBankApproved
		{
			get;
			set;
		}
		public virtual bool ErcAllowed
		{
			get;
			set;
		}
		public virtual bool FeeCollectAllowed
		{
			get;
			set;
		}
		public virtual bool RalAllowed
		{
			get;
			set;
		}
		public virtual string CompanyName
		{
			get;
			set;
		}
		/// <summary>
		/// Nullable, so an unset amount is null and stays distinct from 0.
		/// </summary>
		public virtual double? SbFee
		{
			get;
			set;
		}
		public virtual double? TransmitterFee
		{
			get;
			set;
		}
		public virtual double? TechFee
		{
			get;
			set;
		}

		public override bool Equals( object obj )
		{
			if( this == obj )
			{
				return true;
			}
			Client c;
			try
			{
				// A null obj casts to null and is rejected by the null test below. An object of
				// another type throws, and the bare catch reports it as not equal.
				c = (Client)obj;
			}
			catch
			{
				return false;
			}

			return c != null && this.Id == c.Id;
		}

		public override int GetHashCode()
		{
			// Returns Id itself, which is consistent with the Id-only Equals; Id 42 hashes to 42.
			return this.Id;
		}
	}
}
