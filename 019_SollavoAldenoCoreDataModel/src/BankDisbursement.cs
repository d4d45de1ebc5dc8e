using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	using System;

	/// <summary>
	/// One bank disbursement record. The fee fields hold the individual charges that apply to it.
	/// </summary>
	public class BankDisbursement
	{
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
		/// AuthNumber
		/// </summary>
		public virtual int AuthNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Amount
		/// </summary>
		public virtual double Amount
		{
			// Stored as a double, so sums of amounts can carry binary rounding error.
			get;
			set;
		}
	
		/// <summary>
		/// AuthDate
		/// </summary>
		public virtual DateTime AuthDate
		{
			get;
			set;
		}

		/// <summary>
		/// CheckType
		/// </summary>
		public virtual CheckType CheckType
		{
			get;
			set;
		}

		/// <summary>
		/// CheckClearDate
		/// </summary>
		public virtual DateTime? CheckClearDate
		{
			// Stays null until the check clears.
			get;
			set;
		}

		/// <summary>
		/// DisbClass
		/// </summary>
		public virtual DisbursementClass DisbClass
		{
			get;
			set;
		}

		/// <summary>
		/// WebCheck
		/// </summary>
		public virtual bool WebCheck
		{
			get;
			set;
		}

		/// <summary>
		/// CheckPrintClientId
		/// </summary>
		public virtual int CheckPrintClientId
		{
			get;
			set;
		}

		/// <summary>
		/// Tin
		/// </summary>
		public virtual string Tin
		{
			get;
			set;
		}

		/// <summary>
		/// DisbType
		/// </summary>
		public virtual string DisbType
		{
			get;
			set;
		}

		/// <summary>
		/// CheckNumberCleared
		/// </summary>
		public virtual int CheckNumberCleared
		{
			// Defaults to 0 when no cleared check number has been set.
			get;
			set;
		}

		/// <summary>
		/// CheckPrintEfin
		/// </summary>
		public virtual string CheckPrintEfin
		{
			get;
			set;
		}

		/// <summary>
		/// EroEfin
		/// </summary>
		public virtual string EroEfin
		{
			get;
			set;
		}

		/// <summary>
		/// Bank
		/// </summary>
		public virtual string Bank
		{
			get;
			set;
		}

		/// <summary>
		/// BankAckId
		/// </summary>
		public virtual int BankAckId
		{
			// A plain id rather than a BankAck reference, so no navigation to the ack is loaded.
			get;
			set;
		}

		/// <summary>
		/// Reissue
		/// </summary>
		public virtual bool Reissue
		{
			get;
			set;
		}

		/// <summary>
		/// RalTaxPrepEfFee
		/// </summary>
		public virtual double RalTaxPrepEfFee
		{
			get;
			set;
		}

		/// <summary>
		/// RalTaxPrepFee
		/// </summary>
		public virtual double RalTaxPrepFee
		{
			get;
			set;
		}

		/// <summary>
		/// RalTaxPrepRalFee
		/// </summary>
		public virtual double RalTaxPrepRalFee
		{
			get;
			set;
		}

		/// <summary>
		/// RalThirdPartyRalFee
		/// </summary>
		public virtual double RalThirdPartyRalFee
		{
			get;
			set;
		}

		/// <summary>
		/// LtsbFee
		/// </summary>
		public virtual double LtsbFee
		{
			get;
			set;
		}

		/// <summary>
		/// RalBankFee
		/// </summary>
		public virtual double RalBankFee
		{
			get;
			set;
		}

		/// <summary>
		/// BankDepositFee
		/// </summary>
		public virtual double BankDepositFee
		{
			get;
			set;
		}

		/// <summary>
		/// RalAuditShieldFee
		/// </summary>
		public virtual double RalAuditShieldFee
		{
			get;
			set;
		}

		/// <summary>
		/// XmlCheck
		/// </summary>
		public virtual string XmlCheck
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
		/// Seq
		/// </summary>
		public virtual int? Seq
		{
			// Nullable, so records without a sequence keep null rather than 0.
			get;
			set;
		}

		/// <summary>
		/// CheckData
		/// </summary>
		public virtual byte[] CheckData
		{
			// Raw bytes, kept separately from the XmlCheck string.
			get;
			set;
		}

		#endregion
	}
}
