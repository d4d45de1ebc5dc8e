/*
 * Defines the fixed set of return types, each a static instance with an integer id, a Name, a
 * Description and an AldenoName. The ids run from 1 to 51 with gaps. Implicit conversions turn an
 * instance into its id and an id back into an instance. Three alias fields at the end expose
 * existing instances under other names without creating new values.
 */
namespace Sollavo.Taxes.DataModel
{
	using System; 
	using System.Runtime.Serialization;
	/// <summary>
	/// Represents the S1 column of the DataTypeLookup.xml file in the data warehousing database.  
	/// </summary>
	[Serializable()]
	public class ReturnType : GeneratedNameDescAldenoName<int,ReturnType>
	{	
		/// <summary>
		/// Declaration order does not follow ids: Payroll (8) comes before Individual (1), and ids
		/// 6, 7, 9, 10 and 11 are unused. The id, not the position, is what the int conversion
		/// returns.
		/// </summary>
		public static readonly ReturnType Payroll = new ReturnType(8, "Payroll", "94x Family of returns (941, pin,  940, 944)", "Payroll");
		
		public static readonly ReturnType Fiduciary = new ReturnType(12, "Fiduciary", "1041 Federal family and related state forms", "Fiduciary");

		public static readonly ReturnType SCORP = new ReturnType(13, "SCORP", "1120S  Federal family and related state forms", "SCORP");

		/// <summary>
		/// Name and AldenoName can include spaces, as in "Business Extension".
		/// </summary>
		public static readonly ReturnType BusinessExtension = new ReturnType(14, "Business Extension", "Ext that cover multiple parent returns ie 7004", "Business Extension");

		public static readonly ReturnType BankApp = new ReturnType(15, "BankApp", "Bank applications from efiles", "BankApp"); 	

		public static readonly ReturnType Individual = new ReturnType(1, "Individual", "1040 Federal family and related state forms", "Individual");
		
		public static readonly ReturnType Corporate = new ReturnType(2, "Corporate", "1120  Federal family and related state forms", "Corporate");

		public static readonly ReturnType Partnership = new ReturnType(3, "Partnership", "1065 Federal and related state forms", "Partnership");

		public static readonly ReturnType NonProfit = new ReturnType(4, "NonProfit", "990 Federal and related state returns", "NonProfit");
		
		public static readonly ReturnType InformationReturns = new ReturnType(5, "Information Returns", "Federal 1099 (and corrections)", "Information Returns");
		
		public static readonly ReturnType EmployeeBenefit = new ReturnType(16, "Employee Benefit", "5500 Employee Benefit", "Employee Benefit");

		public static readonly ReturnType NonResident = new ReturnType(19, "NonResident", "OH,NYC etc. NonResident", "NonResident");

		public static readonly ReturnType Unincorporated = new ReturnType(18, "Unincorporated", "NYC Unincorporated Business", "Unincorporated");

		public static readonly ReturnType Privilege = new ReturnType(17, "Privilege", "Business Privilege Return", "Privilege");

		public static readonly ReturnType CorpFeeReport = new ReturnType(20, "CorpFeeReport", "NY Foreign Corporation Fee Report", "CorpFeeReport");

		public static readonly ReturnType OtherBusiness = new ReturnType(21, "OtherBusiness", "NY Unrelated Business Income", "OtherBusiness");


		public static readonly ReturnType BusinessIncome = new ReturnType(22, "Business Income", "Business Income Tax", "Business Income");

		public static readonly ReturnType NetProfits = new ReturnType(23, "Net Profits", "Net Profits Tax", "Net Profits");
		public static readonly ReturnType SchoolDistrict = new ReturnType(24, "School District", "School District", "School District");
        
		// Added 5/21/2014 for orion 1099 options
		public static readonly ReturnType US1098 = new ReturnType(25, "1098", "1098 Mortgage Interest Statement", "1098");
        /// <summary>
        /// The form-number entries use a US prefix only on the field, because identifiers cannot
        /// start with a digit. Name and AldenoName hold the bare form code, such as "1098C", while
        /// Description carries the hyphenated form title.
        /// </summary>
        public static readonly ReturnType US1098C = new ReturnType(26, "1098C", "1098-C Motor Vehicles, Boats, and Airplanes", "1098C");
        public static readonly ReturnType US1098T = new ReturnType(27, "1098T", "1098-T Tuition Statement", "1098T");
        public static readonly ReturnType US1099A = new ReturnType(28, "1099A", "1099-A Acquisition/Abandonment: Property", "1099A");
        public static readonly ReturnType US1099B = new ReturnType(29, "1099B", "1099-B Proceeds: Broker, Barter Ex Trans", "1099B");
        public static readonly ReturnType US1099C = new ReturnType(30, "1099C", "1099-C Cancellation of Debt", "1099C");
        public static readonly ReturnType US1099DIV = new ReturnType(31, "1099DIV", "1099-DIV Dividends and Distributions", "1099DIV");
        public static readonly ReturnType US1099G = new ReturnType(32, "1099G", "1099-G Certain Government Payments", "1099G");
        public static readonly ReturnType US1099INT = new ReturnType(33, "1099INT", "1099-INT Interest Income", "1099INT");
        public static readonly ReturnType US1099MISC = new ReturnType(34, "1099MISC", "1099-MISC Miscellaneous Income", "1099MISC");
        public static readonly ReturnType US1099OID = new ReturnType(35, "1099OID", "1099-OID Original Issue Discount", "1099OID");
        /// <summary>
        /// Name is "1099PAT", shorter than the "1099-PATR" in Description, so matching on Name must
        /// use the shorter code.
        /// </summary>
        public static readonly ReturnType US1099PAT = new ReturnType(36, "1099PAT", "1099-PATR Taxable Dist Rec'd from Cooperatives", "1099PAT");
        public static readonly ReturnType US1099R = new ReturnType(37, "1099R", "1099-PATR Taxable Dist Rec'd from Cooperatives", "1099R");
        public static readonly ReturnType US1099S = new ReturnType(38, "1099S", "1099-S Proceeds from Real Estate Trans", "1099S");
        public static readonly ReturnType US5498 = new ReturnType(39, "5498", "5498 IRA Contribution Information", "5498");
        public static readonly ReturnType USW2G = new ReturnType(40, "W2G", "W-2G Certain Gambling Winnings", "W2G");

		// Added 5/2/2016 for new orion 1099 types
        public static readonly ReturnType US1099NEC = new ReturnType(41, "1099NEC", "1099-NEC Non-Employee Compensation", "1099NEC");

		// Added 8/23/2019 for 5227
        public static readonly ReturnType US5227 = new ReturnType(42, "5227", "Split-Interest Trust Information", "5227");

		// Added 9/10/2019 for 1120H,1120L,1120PC,1120REIT,1120RIC
		public static readonly ReturnType US1120H = new ReturnType(43, "1120H", "Homeowners Associations", "1120H");
        public static readonly ReturnType US1120L = new ReturnType(44, "1120L", "Life Insurance Company", "1120L");
        public static readonly ReturnType US1120PC = new ReturnType(45, "1120PC", "Property & Casualty Insurance Company", "1120PC");
        public static readonly ReturnType US1120REIT = new ReturnType(46, "1120REIT", "Real Estate Investment Trusts", "1120REIT");
        public static readonly ReturnType US1120RIC = new ReturnType(47, "1120RIC", "Regulated Investment Companies", "1120RIC");
        
		// Added 08/13/2020 for 1042,1042S
        public static readonly ReturnType US1042 = new ReturnType(48, "1042", "Withholding Tax Foreign Persons", "1042");
        public static readonly ReturnType US1042S = new ReturnType(49, "1042S", "US Source Income Subject to Witholdings", "1042S");

		/// <summary>
		/// Earning's Name drops the field's US prefix: the string is "Earning".
		/// </summary>
		public static readonly ReturnType USEarning = new ReturnType(50, "Earning", "Earnings Tax Return", "Earning");
		
		/// <summary>
		/// USOCC is the one entry whose Name and AldenoName differ: Name is "OCC" but AldenoName is
		/// "Occ". Code reading AldenoName sees the mixed-case form, so a comparison depends on
		/// which property it reads.
		/// </summary>
		public static readonly ReturnType USOCC = new ReturnType(51, "OCC", "Occupational License", "Occ"); 

		// Other names of the same return types (EfileType uses them).
		public static readonly ReturnType SCorp = SCORP;
		public static readonly ReturnType EFiling = BankApp;
		public static readonly ReturnType Information = InformationReturns;
		
		/// <summary>
		/// Converts to the id, so Individual becomes 1; a null argument throws
		/// NullReferenceException.
		/// </summary>
		public static implicit operator int (ReturnType returnType)
		{
			return returnType.Id;
		}
		/// <summary>
		/// Hands int-to-instance conversion to Generated&lt;int, ReturnType&gt;.ParseId; 14 asks
		/// that lookup for BusinessExtension.
		/// </summary>
		public static implicit operator ReturnType(int id)
		{
			return Generated<int, ReturnType>.ParseId(id);
		}
		/// <summary>
		/// Serialization constructor that assigns nothing itself and leaves all restoring to the
		/// base.
		/// </summary>
		protected ReturnType(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Value constructor behind every entry. This class declares no parameterless constructor,
		/// so this and the serialization constructor are the only two.
		/// </summary>
		protected ReturnType(int id, string name, string description, string aldenoName) : base(id)
		{
			Name = name;
			Description = description;
			AldenoName = aldenoName;
		}
	}
}
