/*
 * Flat set of values for one bank application: taxpayer and spouse names and TINs, contact
 * details, the ERO client, product, fee amounts and RAL card numbers. Every member is a plain
 * auto-property except RalType, which is a typed view over the string kept in DBRalType.
 */
using System;

using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel {
	public class BankAppSummary {
		#region Public Properties

		public virtual string Tin {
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
		public virtual string BankID {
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
		public virtual Client EroClient {
			get;
			set;
		}
		public virtual string FeeCollectType {
			get;
			set;
		}
		public virtual bool FeeCollect {
			get;
			set;
		}
		public virtual string HomePhone {
			get;
			set;
		}
		public virtual Product Product {
			get;
			set;
		}
		public virtual DateTime? RalAppSent {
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
		/// <summary>
		/// Reading maps "R" to Ral and "C" to Erc; any other text, including null or a lowercase
		/// letter, reads as Unknown. Writing Ral or Erc stores the matching letter. Writing any
		/// other value leaves DBRalType as it was, so setting Unknown after Erc still reads back
		/// Erc.
		/// </summary>
		public virtual RalType RalType {
			get {
				switch (DBRalType) {
				case "R":
					return RalType.Ral;
				case "C":
					return RalType.Erc;
				default:
					return RalType.Unknown;
				}
			}
			set {
				switch (value) {
				case RalType.Ral:
					DBRalType = "R";
					break;
				case RalType.Erc:
					DBRalType = "C";
					break;
				}
			}
		}
		/// <summary>
		/// This is the raw letter behind RalType, and assigning it directly is the only way to
		/// clear it.
		/// </summary>
		public virtual string DBRalType {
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
		#endregion
	}
}
