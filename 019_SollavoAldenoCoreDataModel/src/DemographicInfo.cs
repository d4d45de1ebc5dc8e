/*
 * Holds return figures for one taxpayer: taxpayer and spouse TINs and names, last edit time,
 * preparation fees, disbursement class, DCN, dependent count, extension type, EIC amount, and
 * federal and state refunds. Two constant classes name the same members, one for mapping and one
 * for property lookups.
 */
using System;

namespace Sollavo.Aldeno.Core.DataModel {
	[Serializable]
	public class DemographicInfo {
		#region Constructors

		public DemographicInfo() { }

		#endregion
		/// <summary>
		/// These names match PropertyNames for every member except EICAmount. That member maps to
		/// "EIC" here but is "EICAmount" there, so code that reads from the wrong class gets the
		/// other name.
		/// </summary>
		public static class MappingNames {

			public const string Id = "Id";
			public const string Tin = "Tin";
			public const string SpouseTin = "SpouseTin";
			public const string TaxPayerName = "TaxPayerName";
			public const string SpouseName = "SpouseName";
			public const string ReturnEdited = "ReturnEdited";
			public const string PrepFees = "PrepFees";
			public const string DisbursementClass = "DisbursementClass";
			public const string DCN = "DCN";
			public const string DependentCount = "DependentCount";
			public const string ExtType = "ExtType";
			public const string EICAmount = "EIC";
			public const string FederalRefund = "FederalRefund";
			public const string StateRefund = "StateRefund";
		}

		public static class PropertyNames {

			public const string Id = "Id";
			public const string Tin = "Tin";
			public const string SpouseTin = "SpouseTin";
			public const string TaxPayerName = "TaxPayerName";
			public const string SpouseName = "SpouseName";
			public const string ReturnEdited = "ReturnEdited";
			public const string PrepFees = "PrepFees";
			public const string DisbursementClass = "DisbursementClass";
			public const string DCN = "DCN";
			public const string DependentCount = "DependentCount";
			public const string ExtType = "ExtType";
			public const string EICAmount = "EICAmount";
			public const string FederalRefund = "FederalRefund";
			public const string StateRefund = "StateRefund";
		}
		#region Public Properties
		public virtual int Id {
			get;
			set;
		}
		public virtual string Tin {
			get;
			set;
		}
		public virtual string SpouseTin {
			get;
			set;
		}
		public virtual string TaxPayerName {
			get;
			set;
		}
		public virtual string SpouseName {
			get;
			set;
		}
		/// <summary>
		/// This date is not nullable, so an unset edit time reads as DateTime.MinValue.
		/// </summary>
		public virtual DateTime ReturnEdited {
			get;
			set;
		}
		/// <summary>
		/// PrepFees is a float, so fee values carry single-precision rounding, while EIC and the
		/// refunds below are whole ints.
		/// </summary>
		public virtual float PrepFees {
			get;
			set;
		}
		public virtual string DisbursementClass {
			get;
			set;
		}
		public virtual string DCN {
			get;
			set;
		}
		public virtual int DependentCount {
			get;
			set;
		}
		public virtual string ExtType {
			get;
			set;
		}
		public virtual int EICAmount {
			get;
			set;
		}
		public virtual int FederalRefund {
			get;
			set;
		}
		public virtual int StateRefund {
			get;
			set;
		}
		#endregion

	}
}
