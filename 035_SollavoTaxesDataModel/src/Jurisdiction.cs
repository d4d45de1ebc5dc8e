/*
 * Defines a closed set of Jurisdiction values: states, territories, the federal level, several
 * city and county tax bodies, and a few banks and fee collectors. Each is a static readonly
 * instance holding an integer id, a Name, a display Description and a short AldenoType code.
 * Callers pick an instance by field and move it to and from storage as its int id through the two
 * implicit conversions; the int-to-instance direction goes through Generated<int,
 * Jurisdiction>.ParseId. A second block of fields reuses state instances under their postal codes,
 * so both spellings refer to one object. Every constructor is protected, so outside code can only
 * create new values through a subclass.
 */
namespace Sollavo.Taxes.DataModel
{
	using System;
	using System.Runtime.Serialization;
	/// <summary>
	/// Simple constant class for Jurisdiction
	/// </summary>
	[Serializable()]
	public class Jurisdiction : GeneratedNameDescAldenoType<int, Jurisdiction>
	{
		/// <summary>
		/// Protected parameterless constructor that sets none of Id, Name, Description or
		/// AldenoType.
		/// </summary>
		protected Jurisdiction()
		{
		}
		/// <summary>
		/// Serialization constructor that leaves all restoring to the base constructor; unlike the
		/// value constructor below, it assigns none of Name, Description or AldenoType itself.
		/// </summary>
		protected Jurisdiction(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Value constructor used by every static field: the id goes to the base and the three
		/// strings to inherited properties. For DistrictofColumbia this gives Id 10, Name
		/// "DistrictofColumbia" with no spaces, Description "District of Columbia" and AldenoType
		/// "DC".
		/// </summary>
		protected Jurisdiction(int id, string name, string description, string aldenoType) : base(id)
		{
			Name = name;
			Description = description;
			AldenoType = aldenoType;
		}

		/// <summary>
		/// Implicit conversion to the numeric id, so a Jurisdiction can be passed where an int is
		/// expected; Jurisdiction.Texas becomes 51. A null argument throws NullReferenceException
		/// because Id is read without a check.
		/// </summary>
		public static implicit operator int (Jurisdiction jurisdiction)
		{
			return jurisdiction.Id;
		}

		/// <summary>
		/// Implicit conversion from an int id back to an instance, delegated to Generated&lt;int,
		/// Jurisdiction&gt;.ParseId; assigning 52 to a Jurisdiction variable asks that lookup for
		/// the entry whose Id is 52, which here is Federal.
		/// </summary>
		public static implicit operator Jurisdiction(int id)
		{
			return Generated<int, Jurisdiction>.ParseId(id);
		}

		/// <summary>
		/// Ids are fixed numbers, not positions: the implicit int conversion returns exactly this
		/// first constructor argument, so Alabama converts to 1, and changing an id changes what
		/// every caller receives.
		/// </summary>
		public static readonly Jurisdiction Alabama = new Jurisdiction(1, "Alabama", "Alabama", "AL");
		public static readonly Jurisdiction Alaska = new Jurisdiction(2, "Alaska", "Alaska", "AK");
		public static readonly Jurisdiction AmericanSamoa = new Jurisdiction(3, "AmericanSamoa", "American Samoa", "AS");
		public static readonly Jurisdiction Arizona = new Jurisdiction(4, "Arizona", "Arizona", "AZ");
		public static readonly Jurisdiction Arkansas = new Jurisdiction(5, "Arkansas", "Arkansas", "AR");
		public static readonly Jurisdiction California = new Jurisdiction(6, "California", "California", "CA");
		public static readonly Jurisdiction Colorado = new Jurisdiction(7, "Colorado", "Colorado", "CO");
		public static readonly Jurisdiction Connecticut = new Jurisdiction(8, "Connecticut", "Connecticut", "CT");
		public static readonly Jurisdiction Delaware = new Jurisdiction(9, "Delaware", "Delaware", "DE");
		public static readonly Jurisdiction DistrictofColumbia = new Jurisdiction(10, "DistrictofColumbia", "District of Columbia", "DC");
		public static readonly Jurisdiction FederatedStatesofMicronesia = new Jurisdiction(11, "FederatedStatesofMicronesia", "Federated States of Micronesia", "FM");
		public static readonly Jurisdiction Florida = new Jurisdiction(12, "Florida", "Florida", "FL");
		public static readonly Jurisdiction Georgia = new Jurisdiction(13, "Georgia", "Georgia", "GA");
		public static readonly Jurisdiction Guam = new Jurisdiction(14, "Guam", "Guam", "GU");
		public static readonly Jurisdiction Hawaii = new Jurisdiction(15, "Hawaii", "Hawaii", "HI");
		public static readonly Jurisdiction Idaho = new Jurisdiction(16, "Idaho", "Idaho", "ID");
		public static readonly Jurisdiction Illinois = new Jurisdiction(17, "Illinois", "Illinois", "IL");
		public static readonly Jurisdiction Indiana = new Jurisdiction(18, "Indiana", "Indiana", "IN");
		public static readonly Jurisdiction Iowa = new Jurisdiction(19, "Iowa", "Iowa", "IA");
		public static readonly Jurisdiction Kansas = new Jurisdiction(20, "Kansas", "Kansas", "KS");
		public static readonly Jurisdiction Kentucky = new Jurisdiction(21, "Kentucky", "Kentucky", "KY");
		public static readonly Jurisdiction Louisiana = new Jurisdiction(22, "Louisiana", "Louisiana", "LA");
		public static readonly Jurisdiction Maine = new Jurisdiction(23, "Maine", "Maine", "ME");
		public static readonly Jurisdiction MarshallIslands = new Jurisdiction(24, "MarshallIslands", "Marshall Islands", "MH");
		public static readonly Jurisdiction Maryland = new Jurisdiction(25, "Maryland", "Maryland", "MD");
		public static readonly Jurisdiction Massachusetts = new Jurisdiction(26, "Massachusetts", "Massachusetts", "MA");
		public static readonly Jurisdiction Michigan = new Jurisdiction(27, "Michigan", "Michigan", "MI");
		public static readonly Jurisdiction Minnesota = new Jurisdiction(28, "Minnesota", "Minnesota", "MN");
		public static readonly Jurisdiction Mississippi = new Jurisdiction(29, "Mississippi", "Mississippi", "MS");
		public static readonly Jurisdiction Missouri = new Jurisdiction(30, "Missouri", "Missouri", "MO");
		public static readonly Jurisdiction Montana = new Jurisdiction(31, "Montana", "Montana", "MT");
		public static readonly Jurisdiction Nebraska = new Jurisdiction(32, "Nebraska", "Nebraska", "NE");
		public static readonly Jurisdiction Nevada = new Jurisdiction(33, "Nevada", "Nevada", "NV");
		public static readonly Jurisdiction NewHampshire = new Jurisdiction(34, "NewHampshire", "New Hampshire", "NH");
		public static readonly Jurisdiction NewJersey = new Jurisdiction(35, "NewJersey", "New Jersey", "NJ");
		public static readonly Jurisdiction NewMexico = new Jurisdiction(36, "NewMexico", "New Mexico", "NM");
		public static readonly Jurisdiction NewYork = new Jurisdiction(37, "NewYork", "New York", "NY");
		public static readonly Jurisdiction NorthCarolina = new Jurisdiction(38, "NorthCarolina", "North Carolina", "NC");
		public static readonly Jurisdiction NorthDakota = new Jurisdiction(39, "NorthDakota", "North Dakota", "ND");
		public static readonly Jurisdiction CommonwealthofNorthernMarianas = new Jurisdiction(40, "CommonwealthofNorthernMarianas", "Commonwealth of Northern Marianas", "MP");
		public static readonly Jurisdiction Ohio = new Jurisdiction(41, "Ohio", "Ohio", "OH");
		public static readonly Jurisdiction Oklahoma = new Jurisdiction(42, "Oklahoma", "Oklahoma", "OK");
		public static readonly Jurisdiction Oregon = new Jurisdiction(43, "Oregon", "Oregon", "OR");
		public static readonly Jurisdiction Palau = new Jurisdiction(44, "Palau", "Palau", "PW");
		public static readonly Jurisdiction Pennsylvania = new Jurisdiction(45, "Pennsylvania", "Pennsylvania", "PA");
		public static readonly Jurisdiction PuertoRico = new Jurisdiction(46, "PuertoRico", "Puerto Rico", "PR");
		public static readonly Jurisdiction RhodeIsland = new Jurisdiction(47, "RhodeIsland", "Rhode Island", "RI");
		public static readonly Jurisdiction SouthCarolina = new Jurisdiction(48, "SouthCarolina", "South Carolina", "SC");
		public static readonly Jurisdiction SouthDakota = new Jurisdiction(49, "SouthDakota", "South Dakota", "SD");
		public static readonly Jurisdiction Tennessee = new Jurisdiction(50, "Tennessee", "Tennessee", "TN");
		public static readonly Jurisdiction Texas = new Jurisdiction(51, "Texas", "Texas", "TX");
		/// <summary>
		/// Federal sits between Texas and Utah with id 52 and is the one entry whose AldenoType is
		/// "US".
		/// </summary>
		public static readonly Jurisdiction Federal = new Jurisdiction(52, "Federal", "Federal", "US");
		public static readonly Jurisdiction Utah = new Jurisdiction(53, "Utah", "Utah", "UT");
		public static readonly Jurisdiction Vermont = new Jurisdiction(54, "Vermont", "Vermont", "VT");
		public static readonly Jurisdiction VirginIslands = new Jurisdiction(55, "VirginIslands", "Virgin Islands", "VI");
		public static readonly Jurisdiction Virginia = new Jurisdiction(56, "Virginia", "Virginia", "VA");
		public static readonly Jurisdiction Washington = new Jurisdiction(57, "Washington", "Washington", "WA");
		public static readonly Jurisdiction WestVirginia = new Jurisdiction(58, "WestVirginia", "West Virginia", "WV");
		public static readonly Jurisdiction Wisconsin = new Jurisdiction(59, "Wisconsin", "Wisconsin", "WI");
		public static readonly Jurisdiction Wyoming = new Jurisdiction(60, "Wyoming", "Wyoming", "WY");
		/// <summary>
		/// From here on the entries are not single states. Banks and fee collectors carry
		/// one-letter AldenoType codes ("B", "O", "N", "F", "L", "E", "P", "V"), ALDENO carries
		/// "EF", and city, county and regional bodies carry three- or four-letter codes such as
		/// "NYC", "OHR" or "ORLN". Ids in this tail skip 64, 67 and 76.
		/// </summary>
		public static readonly Jurisdiction ChaseBank = new Jurisdiction(61, "ChaseBank", "Chase Bank", "B");
		public static readonly Jurisdiction RepublicBank = new Jurisdiction(62, "RepublicBank", "Republic Bank", "O");
		public static readonly Jurisdiction SBBTBank = new Jurisdiction(63, "SBBTBank", "SBBT Bank", "N");
		public static readonly Jurisdiction ALDENO = new Jurisdiction(65, "ALDENO", "ALDENO", "EF");
		public static readonly Jurisdiction NewYorkCity = new Jurisdiction(66, "NewYorkCity", "New York City", "NYC");
		public static readonly Jurisdiction FeeCollect = new Jurisdiction(68, "FeeCollect", "FeeCollect", "F");
		public static readonly Jurisdiction RefundAdvantageBank = new Jurisdiction(69, "RefundAdvantageBank", "Refund Advantage Bank", "L");
		public static readonly Jurisdiction OhioRITA = new Jurisdiction(70, "OhioRITA", "Ohio RITA", "OHR");
		public static readonly Jurisdiction EPSBank = new Jurisdiction(71, "EPSBank", "EPS Bank", "E");
        /// <summary>
        /// Name here is "Philadelphia City", with a space and identical to Description, whereas
        /// most entries use a space-free Name; code matching on Name must use this exact string.
        /// </summary>
        public static readonly Jurisdiction PhildelphiaCity = new Jurisdiction(72, "Philadelphia City", "Philadelphia City", "PHL");
		/// <summary>
		/// Name is "Detroit", while the field is DetroitCity and Description is "Detroit City";
		/// matching by Name needs "Detroit".
		/// </summary>
		public static readonly Jurisdiction DetroitCity = new Jurisdiction(73, "Detroit", "Detroit City", "DET");
        /// <summary>
        /// Sub-state entries join state and area in the field and Name, use "State - Area" in
        /// Description, and take a four-letter code that starts with the state's postal letters;
        /// OregonLaneCounty gives "ORLN", MissouriStLouis gives "MOSL".
        /// </summary>
        public static readonly Jurisdiction OregonLaneCounty = new Jurisdiction(74, "OregonLaneCounty", "Oregon - Lane County", "ORLN");
        public static readonly Jurisdiction OregonTriCountyMetropolitan = new Jurisdiction(75, "OregonTriCountyMetropolitan", "Oregon - TriCounty Metropolitan", "ORTM");
        public static readonly Jurisdiction MissouriStLouis = new Jurisdiction(77, "MissouriStLouis", "Missouri - St Louis", "MOSL");
        public static readonly Jurisdiction KentuckyLouisville = new Jurisdiction(78, "KentuckyLouisville", "Kentucky - Louisville", "KYLV");
        public static readonly Jurisdiction OregonPortlandMultnomah = new Jurisdiction(79, "OregonPortlandMultnomah", "Oregon - Portland Multnomah", "ORPT");
        /// <summary>
        /// PayLaterBank and PayDashBank close the list with ids 80 and 81. A new value needs an id
        /// that no other entry uses, since two entries sharing an id would convert to the same int.
        /// </summary>
        public static readonly Jurisdiction PayLaterBank = new Jurisdiction(80, "PayLaterBank", "PayLater Bank", "P");
        public static readonly Jurisdiction PayDashBank = new Jurisdiction(81, "PayDashBank", "PayDash Bank", "V");


		// The postal codes name the same jurisdictions (EfileType uses them).
		public static readonly Jurisdiction AL = Alabama;
		/// <summary>
		/// Each alias in this block is a second static field holding the same reference as its
		/// target, not a new instance, so Jurisdiction.CA and Jurisdiction.California are one
		/// object. Each alias name equals its target's AldenoType. These initializers work only
		/// because static fields initialize in textual order; moving an alias above its target
		/// would leave it null.
		/// </summary>
		public static readonly Jurisdiction AR = Arkansas;
		public static readonly Jurisdiction AZ = Arizona;
		public static readonly Jurisdiction CA = California;
		public static readonly Jurisdiction CO = Colorado;
		public static readonly Jurisdiction CT = Connecticut;
		public static readonly Jurisdiction DC = DistrictofColumbia;
		public static readonly Jurisdiction DE = Delaware;
		public static readonly Jurisdiction FL = Florida;
		public static readonly Jurisdiction GA = Georgia;
		public static readonly Jurisdiction HI = Hawaii;
		public static readonly Jurisdiction IA = Iowa;
		public static readonly Jurisdiction ID = Idaho;
		public static readonly Jurisdiction IL = Illinois;
		public static readonly Jurisdiction IN = Indiana;
		public static readonly Jurisdiction KS = Kansas;
		public static readonly Jurisdiction KY = Kentucky;
		public static readonly Jurisdiction LA = Louisiana;
		public static readonly Jurisdiction MA = Massachusetts;
		public static readonly Jurisdiction MD = Maryland;
		public static readonly Jurisdiction ME = Maine;
		public static readonly Jurisdiction MI = Michigan;
		public static readonly Jurisdiction MN = Minnesota;
		public static readonly Jurisdiction MO = Missouri;
		public static readonly Jurisdiction MS = Mississippi;
		public static readonly Jurisdiction MT = Montana;
		public static readonly Jurisdiction NC = NorthCarolina;
		public static readonly Jurisdiction ND = NorthDakota;
		public static readonly Jurisdiction NE = Nebraska;
		public static readonly Jurisdiction NJ = NewJersey;
		public static readonly Jurisdiction NM = NewMexico;
		public static readonly Jurisdiction NY = NewYork;
		/// <summary>
		/// NYC points to NewYorkCity, not NewYork, so NY and NYC are two distinct instances with
		/// ids 37 and 66.
		/// </summary>
		public static readonly Jurisdiction NYC = NewYorkCity;
		public static readonly Jurisdiction OH = Ohio;
		public static readonly Jurisdiction OK = Oklahoma;
		public static readonly Jurisdiction OR = Oregon;
		public static readonly Jurisdiction PA = Pennsylvania;
		public static readonly Jurisdiction PR = PuertoRico;
		public static readonly Jurisdiction RI = RhodeIsland;
		public static readonly Jurisdiction SC = SouthCarolina;
		public static readonly Jurisdiction TN = Tennessee;
		public static readonly Jurisdiction TX = Texas;
		public static readonly Jurisdiction UT = Utah;
		public static readonly Jurisdiction VA = Virginia;
		public static readonly Jurisdiction VT = Vermont;
		public static readonly Jurisdiction WI = Wisconsin;
		public static readonly Jurisdiction WV = WestVirginia;
    }
}
