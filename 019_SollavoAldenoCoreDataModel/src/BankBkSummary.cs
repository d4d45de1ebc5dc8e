using System;

namespace Sollavo.Aldeno.Core.DataModel
{
	/// <summary>
	/// Per-TIN summary of deposited fees and refunds. Each amount is a double paired with a
	/// nullable date.
	/// </summary>
	public class BankBkSummary
	{
		/// <summary>
		/// Tin
		/// </summary>
		public virtual string Tin
		{
			get;
			set;
		}

		/// <summary>
		/// DepAuditShieldFeeDate
		/// </summary>
		public virtual DateTime? DepAuditShieldFeeDate
		{
			get;
			set;
		}

		/// <summary>
		/// DepAuditShieldTelrolixFee
		/// </summary>
		public virtual double DepAuditShieldTelrolixFee
		{
			get;
			set;
		}

		/// <summary>
		/// DepEfPrepFee
		/// </summary>
		public virtual double DepEfPrepFee
		{
			get;
			set;
		}

		/// <summary>
		/// DepEfPrepFeeDate
		/// </summary>
		public virtual DateTime? DepEfPrepFeeDate
		{
			get;
			set;
		}

		/// <summary>
		/// DepEroInctFee
		/// </summary>
		public virtual double DepEroInctFee
		{
			get;
			set;
		}

		/// <summary>
		/// DepEroInctFeeDate
		/// </summary>
		public virtual DateTime? DepEroInctFeeDate
		{
			get;
			set;
		}

		/// <summary>
		/// DepRalPrepFeeDate
		/// </summary>
		public virtual DateTime? DepRalPrepFeeDate
		{
			get;
			set;
		}

		/// <summary>
		/// DepRalAppPrepFee
		/// </summary>
		public virtual double DepRalAppPrepFee
		{
			get;
			set;
		}

		/// <summary>
		/// DepSbInctFee
		/// </summary>
		public virtual double DepSbInctFee
		{
			get;
			set;
		}

		/// <summary>
		/// DepSbInctFeeDate
		/// </summary>
		public virtual DateTime? DepSbInctFeeDate
		{
			get;
			set;
		}

		/// <summary>
		/// DepSvcBureauFee
		/// </summary>
		public virtual double DepSvcBureauFee
		{
			get;
			set;
		}

		/// <summary>
		/// DepSvcBureauFeeDate
		/// </summary>
		public virtual DateTime? DepSvcBureauFeeDate
		{
			get;
			set;
		}

		/// <summary>
		/// DepTaxPrepFee
		/// </summary>
		public virtual double DepTaxPrepFee
		{
			get;
			set;
		}

		/// <summary>
		/// DepTaxPrepFeeDate
		/// </summary>
		public virtual DateTime? DepTaxPrepFeeDate
		{
			get;
			set;
		}

		/// <summary>
		/// DepTransmitterFee
		/// </summary>
		public virtual double DepTransmitterFee
		{
			get;
			set;
		}

		/// <summary>
		/// DepTransmitterFeeDate
		/// </summary>
		public virtual DateTime? DepTransmitterFeeDate
		{
			get;
			set;
		}

		/// <summary>
		/// DepTelrolixInctFee
		/// </summary>
		public virtual double DepTelrolixInctFee
		{
			get;
			set;
		}

		/// <summary>
		/// DepTelrolixInctFeeDate
		/// </summary>
		public virtual DateTime? DepTelrolixInctFeeDate
		{
			get;
			set;
		}

		/// <summary>
		/// RalIrsDepositAmt
		/// </summary>
		public virtual double RalIrsDepositAmt
		{
			// Refund deposit amounts sit beside the fee deposits. A zero amount and a null date
			// are separate conditions.
			get;
			set;
		}

		/// <summary>
		/// RalIrsDepositDate
		/// </summary>
		public virtual DateTime? RalIrsDepositDate
		{
			get;
			set;
		}

		/// <summary>
		/// RalStateDepositAmt
		/// </summary>
		public virtual double RalStateDepositAmt
		{
			get;
			set;
		}

		/// <summary>
		/// RalStateDepositDate
		/// </summary>
		public virtual DateTime? RalStateDepositDate
		{
			get;
			set;
		}

		public virtual bool IsAuditShield
		{
			get;
			set;
		}
	}
}
