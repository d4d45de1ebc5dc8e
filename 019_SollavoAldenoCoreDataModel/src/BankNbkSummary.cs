namespace Sollavo.Aldeno.Core.DataModel
{
	using System;

	/// <summary>
	/// Per-TIN bank status summary covering acceptance, rejection, cancellation and the financed
	/// amounts.
	/// </summary>
	public class BankNbkSummary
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
		/// OtcDepositAmt
		/// </summary>
		public virtual double OtcDepositAmt
		{
			get;
			set;
		}

		/// <summary>
		/// RalAppAccepted
		/// </summary>
		public virtual DateTime? RalAppAccepted
		{
			// Each of these dates stays null until the event it records has happened.
			get;
			set;
		}

		/// <summary>
		/// RalAppRejected
		/// </summary>
		public virtual DateTime? RalAppRejected
		{
			get;
			set;
		}

		/// <summary>
		/// RalDeclineCode
		/// </summary>
		public virtual int RalDeclineCode
		{
			// Code fields default to 0 when no code is set.
			get;
			set;
		}

		/// <summary>
		/// RalDenied
		/// </summary>
		public virtual bool RalDenied
		{
			get;
			set;
		}

		/// <summary>
		/// RalDisbMethod
		/// </summary>
		public virtual string RalDisbMethod
		{
			get;
			set;
		}

		/// <summary>
		/// RalPriorYearDebt
		/// </summary>
		public virtual double RalPriorYearDebt
		{
			get;
			set;
		}

		/// <summary>
		/// RalRejectCode
		/// </summary>
		public virtual int RalRejectCode
		{
			get;
			set;
		}

		/// <summary>
		/// RalTypeFinal
		/// </summary>
		public virtual string RalTypeFinal
		{
			get;
			set;
		}

		/// <summary>
		/// RalCanceled
		/// </summary>
		public virtual DateTime? RalCanceled
		{
			get;
			set;
		}

		/// <summary>
		/// RalTotalFinAmount
		/// </summary>
		public virtual double RalTotalFinAmount
		{
			get;
			set;
		}

		/// <summary>
		/// RalTotalFinCharge
		/// </summary>
		public virtual double RalTotalFinCharge
		{
			get;
			set;
		}

		/// <summary>
		/// RalTotalRefundAmount
		/// </summary>
		public virtual double RalTotalRefundAmount
		{
			get;
			set;
		}

		/// <summary>
		/// RalAPR
		/// </summary>
		public virtual double RalAPR
		{
			get;
			set;
		}
	}
}
