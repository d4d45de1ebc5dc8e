/*
 * Flat set of values for one bank product record. It repeats the applicant, contact and
 * application-fee fields of BankAppSummary and adds deposited fees with their dates, RAL deposit
 * amounts, decline and reject codes, cancellation and finance totals. Every member is a plain
 * virtual auto-property with no logic and no checks tying related fields together.
 */
using System;

using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel {
	public class BankProductSummary {
		#region Public Properties

		public virtual string Tin {
			get;
			set;
		}
		public virtual Client EroClient {
			get;
			set;
		}
		public virtual Product Product {
			get;
			set;
		}
		public virtual string Address {
			get;
			set;
		}
		public virtual double AppAuditShieldFee {
			get;
			set;
		}
		public virtual double AppBankFee {
			get;
			set;
		}
		public virtual double AppEfPrepFee {
			get;
			set;
		}
		public virtual double AppRalPrepFee {
			get;
			set;
		}
		public virtual double AppSbFee {
			get;
			set;
		}
		public virtual double AppTaxPrepFee {
			get;
			set;
		}
		public virtual double AppTransmitterFee {
			get;
			set;
		}
		public virtual string CheckName {
			get;
			set;
		}
		public virtual string City {
			get;
			set;
		}
		public virtual string DCN {
			get;
			set;
		}
		public virtual string HomePhone {
			get;
			set;
		}
		public virtual string RalCashCardNumber {
			get;
			set;
		}
		public virtual string RalCashCardNumber2 {
			get;
			set;
		}
		public virtual string RalCashCardNumber3 {
			get;
			set;
		}
		public virtual string SpFirst {
			get;
			set;
		}
		public virtual string SpLast {
			get;
			set;
		}
		public virtual string SpMi {
			get;
			set;
		}
		public virtual string SpTin {
			get;
			set;
		}
		public virtual string State {
			get;
			set;
		}
		public virtual string TpFirst {
			get;
			set;
		}
		public virtual string TpLast {
			get;
			set;
		}
		public virtual string TpMi {
			get;
			set;
		}
		public virtual string WorkPhone {
			get;
			set;
		}
		public virtual string ZipCode {
			get;
			set;
		}
		public virtual string DisbursementMethod {
			get;
			set;
		}
		/// <summary>
		/// The Dep* fields come in amount and date pairs. The dates are not nullable, so an unset
		/// date reads as DateTime.MinValue rather than null, and a zero amount alone does not show
		/// whether a deposit happened.
		/// </summary>
		public virtual DateTime DepAuditShieldFeeDate {
			get;
			set;
		}
		public virtual double DepAuditShieldTelrolixFee {
			get;
			set;
		}
		public virtual double DepEfPrepFee {
			get;
			set;
		}
		public virtual DateTime DepEfPrepFeeDate {
			get;
			set;
		}
		public virtual double DepEroInctFee {
			get;
			set;
		}
		public virtual DateTime DepEroInctFeeDate {
			get;
			set;
		}
		public virtual DateTime DepRalPrepFeeDate {
			get;
			set;
		}
		public virtual double DepRalAppPrepFee {
			get;
			set;
		}
		public virtual double DepSbInctFee {
			get;
			set;
		}
		public virtual DateTime DepSbInctFeeDate {
			get;
			set;
		}
		public virtual double DepSvcBureauFee {
			get;
			set;
		}
		public virtual DateTime DepSvcBureauFeeDate {
			get;
			set;
		}
		public virtual double DepTaxPrepFee {
			get;
			set;
		}
		public virtual DateTime DepTaxPrepFeeDate {
			get;
			set;
		}
		public virtual double DepTransmitterFee {
			get;
			set;
		}
		public virtual DateTime DepTransmitterFeeDate {
			get;
			set;
		}
		public virtual double DepTelrolixInctFee {
			get;
			set;
		}
		public virtual DateTime DepTelrolixInctFeeDate {
			get;
			set;
		}
		/// <summary>
		/// Amount and date for a deposit; as with the Dep* pairs, an unset date reads as
		/// DateTime.MinValue.
		/// </summary>
		public virtual double RalIrsDepositAmt {
			get;
			set;
		}
		public virtual DateTime RalIrsDepositDate {
			get;
			set;
		}
		public virtual double RalStateDepositAmt {
			get;
			set;
		}
		public virtual DateTime RalStateDepositDate {
			get;
			set;
		}
		public virtual bool IsAuditShield {
			get;
			set;
		}
		public virtual double OtcDepositAmt {
			get;
			set;
		}
		/// <summary>
		/// This is the only nullable date in the class, so an accepted time can be absent.
		/// RalAppRejected, RalAppSent and RalCanceled below default to DateTime.MinValue instead.
		/// </summary>
		public virtual DateTime? RalAppAccepted {
			get;
			set;
		}
		public virtual DateTime RalAppRejected {
			get;
			set;
		}
		public virtual DateTime RalAppSent {
			get;
			set;
		}
		/// <summary>
		/// These codes are plain ints, so an unset code reads as 0.
		/// </summary>
		public virtual int RalDeclineCode {
			get;
			set;
		}
		public virtual bool RalDenied {
			get;
			set;
		}
		public virtual string RalDisbMethod {
			get;
			set;
		}
		public virtual double RalPriorYearDebt {
			get;
			set;
		}
		public virtual int RalRejectCode {
			get;
			set;
		}
		/// <summary>
		/// Kept as raw text; unlike BankAppSummary, this class has no typed RalType view over it.
		/// </summary>
		public virtual string RalTypeFinal {
			get;
			set;
		}
		public virtual DateTime RalCanceled {
			get;
			set;
		}
		/// <summary>
		/// The finance totals and RalAPR are doubles, so cent values are subject to binary
		/// floating-point rounding.
		/// </summary>
		public virtual double RalTotalFinAmount {
			get;
			set;
		}
		public virtual double RalTotalFinCharge {
			get;
			set;
		}
		public virtual double RalTotalRefundAmount {
			get;
			set;
		}
		public virtual double RalAPR {
			get;
			set;
		}
		#endregion
	}
}
