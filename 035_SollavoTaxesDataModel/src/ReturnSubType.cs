/*
 * Defines the fixed set of return sub types, each a static instance with an integer id, a Name, a
 * Description and an AldenoName, plus implicit conversions between an instance and its int id. A
 * block of alias fields at the end gives existing instances extra names, such as Original for
 * Return or _941 for Quarterly, without creating new values. The serialization and value
 * constructors are protected, but the parameterless one is public.
 */
namespace Sollavo.Taxes.DataModel
{
	using System;
	using System.Runtime.Serialization;
	/// <summary>
	/// Kind of informational note about return sub types.
	/// </summary>
	[Serializable()]
	public class ReturnSubType : GeneratedNameDescAldenoName<int, ReturnSubType>
	{

		/// <summary>
		/// Fields are not declared in id order: 3 and 18 come first, 1 and 2 later, and ids 4, 8,
		/// 9, 12 and 13 are unused. The id is fixed per entry and is what the int conversion
		/// returns, so Payment converts to 18.
		/// </summary>
		public static readonly ReturnSubType Correction = new ReturnSubType(3, "Correction", "Corrected 1099 (info) returns", "Correction");
		public static readonly ReturnSubType Payment = new ReturnSubType(18, "Payment", "Payment", "Payment");

        /// <summary>
        /// Name and AldenoName may contain spaces, as in "Annual 944"; for every entry in this
        /// class the two strings are equal.
        /// </summary>
        public static readonly ReturnSubType Annual944 = new ReturnSubType(10, "Annual 944", "Payroll 944 Return Type", "Annual 944");
        public static readonly ReturnSubType Other = new ReturnSubType(11, "Other", "Items that are not returns.", "Other");

		public static readonly ReturnSubType JFile = new ReturnSubType(16, "JFile", "JFile Return", "JFile");

		public static readonly ReturnSubType Return990 = new ReturnSubType(17, "Return990", "990" , "Return990");

		public static readonly ReturnSubType Return = new ReturnSubType(1, "Return", "Return types that are not ext, 94X  types", "Return");
		public static readonly ReturnSubType Extension = new ReturnSubType(2, "Extension", "Individual and Business Return Types", "Extension");

        public static readonly ReturnSubType SBT = new ReturnSubType(14, "SBT", "Special case for MI SBT (Single Business Tax)", "SBT");
        public static readonly ReturnSubType Property = new ReturnSubType(15, "Property", "Property Tax Returns such as MNPR", "Property");
		public static readonly ReturnSubType Annual940 = new ReturnSubType(5, "Annual 940", "Payroll 940 Return Type", "Annual 940");
        public static readonly ReturnSubType Quarterly = new ReturnSubType(6, "Quarterly", "Payroll 941 Return Type", "Quarterly");
        public static readonly ReturnSubType Pin = new ReturnSubType(7, "Pin", "Payroll 94xReg Return Type", "Pin");

        public static readonly ReturnSubType Period = new ReturnSubType(19, "Period", "Period Based 5500 Return", "Period");
        public static readonly ReturnSubType Amended = new ReturnSubType(20, "Amended", "Amended 5500 Return", "Amended");
        public static readonly ReturnSubType AmendedShort = new ReturnSubType(21, "Amended Short", "Amended Short 5500 Return", "Amended Short");

        public static readonly ReturnSubType Grantor = new ReturnSubType(22, "Grantor", "1041 MA2G Return", "Grantor");

        // Added 8/27/2018 for new 943/945 S-Types
		public static readonly ReturnSubType Annual943 = new ReturnSubType(23, "Annual 943", "Payroll 943 Return Type", "Annual 943");
		public static readonly ReturnSubType Annual945 = new ReturnSubType(24, "Annual 945", "Payroll 945 Return Type", "Annual 945");

		// Added 12/06/2019 for nonprofit returns
		public static readonly ReturnSubType Form990T = new ReturnSubType(25, "Form 990T", "Nonprofit T Extension", "Form 990T");
		public static readonly ReturnSubType Form4720 = new ReturnSubType(26, "Form 4720", "Nonprofit Excise Tax Extension", "Form 4720");
		public static readonly ReturnSubType Form1041A = new ReturnSubType(27, "Form 1041A", "Nonprofit Charitable Trust Extension", "Form 1041A");
		public static readonly ReturnSubType Form5227 = new ReturnSubType(28, "Form 5227", "Nonprofit Split-Int Trust Extension", "Form 5227");
		public static readonly ReturnSubType Form6069 = new ReturnSubType(29, "Form 6069", "Nonprofit BlackLung Trust Extension", "Form 6069");
		public static readonly ReturnSubType Form8870 = new ReturnSubType(30, "Form 8870", "Nonprofit Personal Benefit Extension", "Form 8870");

		// Other names of the same sub types (EfileType uses them).
		public static readonly ReturnSubType Original = Return;
		public static readonly ReturnSubType Extended = Extension;
		public static readonly ReturnSubType Estimate = Payment;
		public static readonly ReturnSubType OriginalShort = Period;
		public static readonly ReturnSubType PIN = Pin;
		public static readonly ReturnSubType PropertyTax = Property;
		public static readonly ReturnSubType SingleBusinessTax = SBT;
		/// <summary>
		/// The leading underscore is needed because an identifier cannot start with a digit; _940
		/// maps to Annual940 (id 5) and _941 to Quarterly (id 6).
		/// </summary>
		public static readonly ReturnSubType _940 = Annual940;
		public static readonly ReturnSubType _941 = Quarterly;
		public static readonly ReturnSubType _943 = Annual943;
		public static readonly ReturnSubType _944 = Annual944;
		public static readonly ReturnSubType _945 = Annual945;

		/// <summary>
		/// Public parameterless constructor that sets no id and no strings.
		/// </summary>
		public ReturnSubType()
		{
		}
		protected ReturnSubType(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected ReturnSubType(int id, string name, string description, string aldenoName) : base(id)
		{
			Name = name;
			Description = description;
			AldenoName = aldenoName;
		}

		/// <summary>
		/// Converts to the id; a null argument throws NullReferenceException.
		/// </summary>
		public static implicit operator int(ReturnSubType returnSubType)
		{
			return returnSubType.Id;
		}

		/// <summary>
		/// Goes from an int to an instance through Generated&lt;int, ReturnSubType&gt;.ParseId, so
		/// 16 asks that lookup for JFile.
		/// </summary>
		public static implicit operator ReturnSubType(int id)
		{
			return Generated<int, ReturnSubType>.ParseId(id);
		}
	}
}
