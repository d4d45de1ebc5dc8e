using System;

namespace Sollavo.Aldeno.Core.DataModel
{
	/// <summary>
	/// Record of one printed check. PriorCheckId links to the check it replaces.
	/// </summary>
	public class CheckPrint
	{
		/// <summary>
		/// Id
		/// </summary>
		public virtual int Id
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
		/// AuthNumber
		/// </summary>
		public virtual int AuthNumber
		{
			get;
			set;
		}

		/// <summary>
		/// CheckPrintDate
		/// </summary>
		public virtual DateTime? CheckPrintDate
		{
			get;
			set;
		}

		/// <summary>
		/// CheckNumber
		/// </summary>
		public virtual int CheckNumber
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
		/// BatchDate
		/// </summary>
		public virtual DateTime? BatchDate
		{
			// Null until the check is batched.
			get;
			set;
		}

		/// <summary>
		/// BatchId
		/// </summary>
		public virtual int BatchId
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
		/// PriorCheckId
		/// </summary>
		public virtual int? PriorCheckId
		{
			// Null when this check does not replace an earlier one.
			get;
			set;
		}

		/// <summary>
		/// BankDisbursementId
		/// </summary>
		public virtual int BankDisbursementId
		{
			get;
			set;
		}

		/// <summary>
		/// Amount
		/// </summary>
		public virtual double Amount
		{
			get;
			set;
		}

		/// <summary>
		/// CheckVoidDate
		/// </summary>
		public virtual DateTime? CheckVoidDate
		{
			// Null unless the check has been voided.
			get;
			set;
		}

		/// <summary>
		/// RelatedId
		/// </summary>
		public virtual int RelatedId
		{
			get;
			set;
		}

		/// <summary>
		/// CheckType
		/// </summary>
		public virtual int CheckType
		{
			// A plain int here, unlike the CheckType enum in BankDisbursement.
			get;
			set;
		}

		/// <summary>
		/// CheckPrintReportingData
		/// </summary>
		public virtual string CheckPrintReportingData
		{
			get;
			set;
		}
	}
}
