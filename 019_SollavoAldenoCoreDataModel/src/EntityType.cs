/*
 * Defines a fixed set of entity types. Each one is a static readonly instance that holds a numeric
 * id, a short name, a description and a legacy enumeration string. The base class stores
 * ShortName, Description and LegacyEnumeration, builds ToString from them and finds an entry by
 * its legacy string. ParseId turns an id back into an instance. The two implicit conversions let
 * an entry and its int id stand in for each other, so code can keep only the id and rebuild the
 * entry from it later.
 */
using System.Diagnostics;

namespace Sollavo.Aldeno.Core.DataModel
{
	/// <summary>
	/// The debugger shows an entry by its ShortName only, so IRSAustin appears as "EntityType(
	/// Name: IRS-U )". FedState and MefState entries share short names, so two different entries
	/// can look the same in the debugger view.
	/// </summary>
	[DebuggerDisplay("EntityType( Name: {ShortName} )")]
	public class EntityType
		: GeneratedShortNameDescLegacyEnum<int, EntityType>
	{
		/// <summary>
		/// The constructor is public, unlike the protected one in Jurisdiction, so other code can
		/// build entries that are not among the fields below. It only stores the four values and
		/// checks nothing, so a duplicate id or empty strings are kept as given.
		/// </summary>
		public EntityType(int id, string shortName, string description, string legacyEnumeration) {
			Id = id;
			ShortName = shortName;
			Description = description;
			LegacyEnumeration = legacyEnumeration;
		}

		/// <summary>
		/// Reads Id directly from the argument, so converting a null EntityType reference throws
		/// NullReferenceException. For example, int code = EntityType.IRSOgden gives 3078.
		/// </summary>
		public static implicit operator int(EntityType type) {
			return type.Id;
		}

		/// <summary>
		/// Passes the id to ParseId from the base class, so EntityType e = 3078 yields whatever
		/// ParseId returns for that id. What happens for an id with no entry is decided there, not
		/// in this operator.
		/// </summary>
		public static implicit operator EntityType(int id) {
			return ParseId(id);
		}

		/// <summary>
		/// Null has id 0 and three empty strings, while every other entry uses an id from 3001 to
		/// 3129. It is an ordinary instance, not a null reference, so converting it to int gives 0
		/// without throwing.
		/// </summary>
		public static readonly EntityType Null = new EntityType( 0, string.Empty, string.Empty, string.Empty );
		/// <summary>
		/// Fields are ordered by name but ids are scattered, for example ATX is 3077 and BankOne is
		/// 3014. Code that maps between ids and entries must go by Id, never by field position.
		/// </summary>
		public static readonly EntityType ATX = new EntityType( 3077, "ATX", "ATX Product", "etATX" );
		public static readonly EntityType BankOne = new EntityType( 3014, "B1", "Bank One", "etBankOne" );
		/// <summary>
		/// CA, MA, ME and MN have no FedState or MefState counterpart. NJ (3079) and PA (3080)
		/// exist as their own entries and also appear in both state families, as FedStateNJ 3049,
		/// FedStatePA 3057, MefStateNJ 3110 and MefStatePA 3117.
		/// </summary>
		public static readonly EntityType CA = new EntityType( 3013, "CA", "California", "etCA" );
		public static readonly EntityType DMGR = new EntityType( 3021, "DMGR", "Data Manager", "etDMGR" );
		public static readonly EntityType DOL = new EntityType( 3081, "DOL", "Department of Labor", "etDOL" );
		/// <summary>
		/// FedState is the generic member of its family. The per-state entries use "FS-" plus the
		/// state code as short name and "etFedState" plus the code as legacy name. Their ids fill
		/// 3024 to 3069, except FedStateMD, and they do not follow field order: FedStateAL is 3024
		/// while FedStateAK is 3025.
		/// </summary>
		public static readonly EntityType FedState = new EntityType( 3008, "FEDSTATE", "FedState - Generic", "etFedState" );
		public static readonly EntityType FedStateAK = new EntityType( 3025, "FS-AK", "FedState - Alaska", "etFedStateAK" );
		public static readonly EntityType FedStateAL = new EntityType( 3024, "FS-AL", "FedState - Alabama", "etFedStateAL" );
		public static readonly EntityType FedStateAR = new EntityType( 3027, "FS-AR", "FedState - Arkansas", "etFedStateAR" );
		public static readonly EntityType FedStateAZ = new EntityType( 3026, "FS-AZ", "FedState - Arizona", "etFedStateAZ" );
		public static readonly EntityType FedStateCO = new EntityType( 3028, "FS-CO", "FedState - Colorado", "etFedStateCO" );
		public static readonly EntityType FedStateCT = new EntityType( 3029, "FS-CT", "FedState - Connecticut", "etFedStateCT" );
		public static readonly EntityType FedStateDC = new EntityType( 3031, "FS-DC", "FedState - Dist. of Columbia", "etFedStateDC" );
		public static readonly EntityType FedStateDE = new EntityType( 3030, "FS-DE", "FedState - Delaware", "etFedStateDE" );
		public static readonly EntityType FedStateFL = new EntityType( 3032, "FS-FL", "FedState - Florida", "etFedStateFL" );
		public static readonly EntityType FedStateGA = new EntityType( 3033, "FS-GA", "FedState - Georgia", "etFedStateGA" );
		public static readonly EntityType FedStateHI = new EntityType( 3034, "FS-HI", "FedState - Hawaii", "etFedStateHI" );
		public static readonly EntityType FedStateIA = new EntityType( 3038, "FS-IA", "FedState - Iowa", "etFedStateIA" );
		public static readonly EntityType FedStateID = new EntityType( 3035, "FS-ID", "FedState - Idaho", "etFedStateID" );
		public static readonly EntityType FedStateIL = new EntityType( 3036, "FS-IL", "FedState - Illinois", "etFedStateIL" );
		public static readonly EntityType FedStateIN = new EntityType( 3037, "FS-IN", "FedState - Indiana", "etFedStateIN" );
		public static readonly EntityType FedStateKS = new EntityType( 3039, "FS-KS", "FedState - Kansas", "etFedStateKS" );
		public static readonly EntityType FedStateKY = new EntityType( 3040, "FS-KY", "FedState - Kentucky", "etFedStateKY" );
		public static readonly EntityType FedStateLA = new EntityType( 3041, "FS-LA", "FedState - Louisiana", "etFedStateLA" );
		/// <summary>
		/// FedStateMD's id 3010 lies outside the 3024–3069 range of the other FedState entries and
		/// sits between MA (3009) and ME (3011).
		/// </summary>
		public static readonly EntityType FedStateMD = new EntityType( 3010, "FS-MD", "FedState - Maryland", "etFedStateMD" );
		public static readonly EntityType FedStateMI = new EntityType( 3042, "FS-MI", "FedState - Michigan", "etFedStateMI" );
		public static readonly EntityType FedStateMO = new EntityType( 3044, "FS-MO", "FedState - Missouri", "etFedStateMO" );
		public static readonly EntityType FedStateMS = new EntityType( 3043, "FS-MS", "FedState - Mississippi", "etFedStateMS" );
		public static readonly EntityType FedStateMT = new EntityType( 3045, "FS-MT", "FedState - Montana", "etFedStateMT" );
		public static readonly EntityType FedStateNC = new EntityType( 3052, "FS-NC", "FedState - North Carolina", "etFedStateNC" );
		public static readonly EntityType FedStateND = new EntityType( 3053, "FS-ND", "FedState - North Dakota", "etFedStateND" );
		public static readonly EntityType FedStateNE = new EntityType( 3046, "FS-NE", "FedState - Nebraska", "etFedStateNE" );
		public static readonly EntityType FedStateNH = new EntityType( 3048, "FS-NH", "FedState - New Hampshire", "etFedStateNH" );
		public static readonly EntityType FedStateNJ = new EntityType( 3049, "FS-NJ", "FedState - New Jersey", "etFedStateNJ" );
		public static readonly EntityType FedStateNM = new EntityType( 3050, "FS-NM", "FedState - New Mexico", "etFedStateNM" );
		public static readonly EntityType FedStateNV = new EntityType( 3047, "FS-NV", "FedState - Nevada", "etFedStateNV" );
		public static readonly EntityType FedStateNY = new EntityType( 3051, "FS-NY", "FedState - New York", "etFedStateNY" );
		public static readonly EntityType FedStateOH = new EntityType( 3054, "FS-OH", "FedState - Ohio", "etFedStateOH" );
		public static readonly EntityType FedStateOK = new EntityType( 3055, "FS-OK", "FedState - Oklahoma", "etFedStateOK" );
		public static readonly EntityType FedStateOR = new EntityType( 3056, "FS-OR", "FedState - Oregon", "etFedStateOR" );
		public static readonly EntityType FedStatePA = new EntityType( 3057, "FS-PA", "FedState - Pennsylvania", "etFedStatePA" );
		public static readonly EntityType FedStateRI = new EntityType( 3058, "FS-RI", "FedState - Rhode Island", "etFedStateRI" );
		public static readonly EntityType FedStateSC = new EntityType( 3059, "FS-SC", "FedState - South Carolina", "etFedStateSC" );
		public static readonly EntityType FedStateSD = new EntityType( 3060, "FS-SD", "FedState - South Dakota", "etFedStateSD" );
		public static readonly EntityType FedStateTN = new EntityType( 3061, "FS-TN", "FedState - Tennessee", "etFedStateTN" );
		public static readonly EntityType FedStateTX = new EntityType( 3062, "FS-TX", "FedState - Texas", "etFedStateTX" );
		public static readonly EntityType FedStateUT = new EntityType( 3063, "FS-UT", "FedState - Utah", "etFedStateUT" );
		public static readonly EntityType FedStateVA = new EntityType( 3065, "FS-VA", "FedState - Virginia", "etFedStateVA" );
		public static readonly EntityType FedStateVT = new EntityType( 3064, "FS-VT", "FedState - Vermont", "etFedStateVT" );
		public static readonly EntityType FedStateWA = new EntityType( 3066, "FS-WA", "FedState - Washington", "etFedStateWA" );
		public static readonly EntityType FedStateWI = new EntityType( 3068, "FS-WI", "FedState - Wisconsin", "etFedStateWI" );
		public static readonly EntityType FedStateWV = new EntityType( 3067, "FS-WV", "FedState - West Virginia", "etFedStateWV" );
		public static readonly EntityType FedStateWY = new EntityType( 3069, "FS-WY", "FedState - Wyoming", "etFedStateWY" );
		/// <summary>
		/// Short names do not always echo field names. Household is "HH" and IRS is "IRS-GEN", and
		/// descriptions can differ from fields too, as RefundsNow's description is "Republic".
		/// </summary>
		public static readonly EntityType Household = new EntityType( 3015, "HH", "Household Bank", "etHousehold" );
		public static readonly EntityType IRS = new EntityType( 3020, "IRS-GEN", "Generic IRS", "etIRS" );
		/// <summary>
		/// The IRS site entries use "IRS-" plus one letter. IRSAndover is "IRS-A" and IRSAustin is
		/// "IRS-U", so the letter is not always the first letter of the site name.
		/// </summary>
		public static readonly EntityType IRSAndover = new EntityType( 3003, "IRS-A", "IRS Andover", "etIRSAndover" );
		public static readonly EntityType IRSAustin = new EntityType( 3004, "IRS-U", "IRS Austin", "etIRSAustin" );
		/// <summary>
		/// IRSExt is a second generic IRS entry with its own id 3023, separate from IRS at 3020.
		/// </summary>
		public static readonly EntityType IRSExt = new EntityType( 3023, "IRSEXT-GEN", "Generic IRS Extension", "etIRSExt" );
		public static readonly EntityType IRSFresno = new EntityType( 3075, "IRS-F", "IRS Fresno", "etIRSFresno" );
		public static readonly EntityType IRSKansasCity = new EntityType( 3072, "IRS-K", "IRS Kansas City", "etIRSKansasCity" );
		public static readonly EntityType IRSMemphis = new EntityType( 3006, "IRS-M", "IRS Memphis", "etIRSMemphis" );
		public static readonly EntityType IRSOgden = new EntityType( 3078, "IRS-O", "IRS Ogden", "etIRSOgden" );
		public static readonly EntityType IRSPhiladelphia = new EntityType( 3073, "IRS-P", "IRS Philadelphia", "etIRSPhiladelphia" );
		/// <summary>
		/// The description is the abbreviation "Mass.", so ToString on MA gives "MA - Mass.".
		/// </summary>
		public static readonly EntityType MA = new EntityType( 3009, "MA", "Mass.", "etMA" );
		public static readonly EntityType ME = new EntityType( 3011, "ME", "Maine", "etME" );
		public static readonly EntityType MN = new EntityType( 3012, "MN", "Minnesota", "etMN" );
		/// <summary>
		/// MefState's short name "Mef State" contains a space and is not upper case, unlike
		/// FedState's "FEDSTATE". Its legacy name "etMefState" follows the same pattern as the
		/// FedState family.
		/// </summary>
		public static readonly EntityType MefState = new EntityType( 3082, "Mef State", "MefState - Generic", "etMefState" );
		/// <summary>
		/// MefState entries reuse the FedState short names such as "FS-AK" but have their own ids,
		/// descriptions and "etMefState" legacy names. ShortName alone therefore cannot tell the
		/// two families apart, while ParseLegacyName can. Their ids run without gaps from 3083 (AK)
		/// to 3129 (WY), 47 entries in field order.
		/// </summary>
		public static readonly EntityType MefStateAK = new EntityType( 3083, "FS-AK", "MefState - Alaska", "etMefStateAK" );
		public static readonly EntityType MefStateAL = new EntityType( 3084, "FS-AL", "MefState - Alabama", "etMefStateAL" );
		public static readonly EntityType MefStateAR = new EntityType( 3085, "FS-AR", "MefState - Arkansas", "etMefStateAR" );
		public static readonly EntityType MefStateAZ = new EntityType( 3086, "FS-AZ", "MefState - Arizona", "etMefStateAZ" );
		public static readonly EntityType MefStateCO = new EntityType( 3087, "FS-CO", "MefState - Colorado", "etMefStateCO" );
		public static readonly EntityType MefStateCT = new EntityType( 3088, "FS-CT", "MefState - Connecticut", "etMefStateCT" );
		public static readonly EntityType MefStateDC = new EntityType( 3089, "FS-DC", "MefState - Dist. of Columbia", "etMefStateDC" );
		public static readonly EntityType MefStateDE = new EntityType( 3090, "FS-DE", "MefState - Delaware", "etMefStateDE" );
		public static readonly EntityType MefStateFL = new EntityType( 3091, "FS-FL", "MefState - Florida", "etMefStateFL" );
		public static readonly EntityType MefStateGA = new EntityType( 3092, "FS-GA", "MefState - Georgia", "etMefStateGA" );
		public static readonly EntityType MefStateHI = new EntityType( 3093, "FS-HI", "MefState - Hawaii", "etMefStateHI" );
		public static readonly EntityType MefStateIA = new EntityType( 3094, "FS-IA", "MefState - Iowa", "etMefStateIA" );
		public static readonly EntityType MefStateID = new EntityType( 3095, "FS-ID", "MefState - Idaho", "etMefStateID" );
		public static readonly EntityType MefStateIL = new EntityType( 3096, "FS-IL", "MefState - Illinois", "etMefStateIL" );
		public static readonly EntityType MefStateIN = new EntityType( 3097, "FS-IN", "MefState - Indiana", "etMefStateIN" );
		public static readonly EntityType MefStateKS = new EntityType( 3098, "FS-KS", "MefState - Kansas", "etMefStateKS" );
		public static readonly EntityType MefStateKY = new EntityType( 3099, "FS-KY", "MefState - Kentucky", "etMefStateKY" );
		public static readonly EntityType MefStateLA = new EntityType( 3100, "FS-LA", "MefState - Louisiana", "etMefStateLA" );
		/// <summary>
		/// MefStateMD is 3101, in sequence with its neighbours, whereas FedStateMD is 3010.
		/// </summary>
		public static readonly EntityType MefStateMD = new EntityType( 3101, "FS-MD", "MefState - Maryland", "etMefStateMD" );
		public static readonly EntityType MefStateMI = new EntityType( 3102, "FS-MI", "MefState - Michigan", "etMefStateMI" );
		public static readonly EntityType MefStateMO = new EntityType( 3103, "FS-MO", "MefState - Missouri", "etMefStateMO" );
		public static readonly EntityType MefStateMS = new EntityType( 3104, "FS-MS", "MefState - Mississippi", "etMefStateMS" );
		public static readonly EntityType MefStateMT = new EntityType( 3105, "FS-MT", "MefState - Montana", "etMefStateMT" );
		public static readonly EntityType MefStateNC = new EntityType( 3106, "FS-NC", "MefState - North Carolina", "etMefStateNC" );
		public static readonly EntityType MefStateND = new EntityType( 3107, "FS-ND", "MefState - North Dakota", "etMefStateND" );
		public static readonly EntityType MefStateNE = new EntityType( 3108, "FS-NE", "MefState - Nebraska", "etMefStateNE" );
		public static readonly EntityType MefStateNH = new EntityType( 3109, "FS-NH", "MefState - New Hampshire", "etMefStateNH" );
		public static readonly EntityType MefStateNJ = new EntityType( 3110, "FS-NJ", "MefState - New Jersey", "etMefStateNJ" );
		public static readonly EntityType MefStateNM = new EntityType( 3111, "FS-NM", "MefState - New Mexico", "etMefStateNM" );
		public static readonly EntityType MefStateNV = new EntityType( 3112, "FS-NV", "MefState - Nevada", "etMefStateNV" );
		public static readonly EntityType MefStateNY = new EntityType( 3113, "FS-NY", "MefState - New York", "etMefStateNY" );
		public static readonly EntityType MefStateOH = new EntityType( 3114, "FS-OH", "MefState - Ohio", "etMefStateOH" );
		public static readonly EntityType MefStateOK = new EntityType( 3115, "FS-OK", "MefState - Oklahoma", "etMefStateOK" );
		public static readonly EntityType MefStateOR = new EntityType( 3116, "FS-OR", "MefState - Oregon", "etMefStateOR" );
		public static readonly EntityType MefStatePA = new EntityType( 3117, "FS-PA", "MefState - Pennsylvania", "etMefStatePA" );
		public static readonly EntityType MefStateRI = new EntityType( 3118, "FS-RI", "MefState - Rhode Island", "etMefStateRI" );
		public static readonly EntityType MefStateSC = new EntityType( 3119, "FS-SC", "MefState - South Carolina", "etMefStateSC" );
		public static readonly EntityType MefStateSD = new EntityType( 3120, "FS-SD", "MefState - South Dakota", "etMefStateSD" );
		public static readonly EntityType MefStateTN = new EntityType( 3121, "FS-TN", "MefState - Tennessee", "etMefStateTN" );
		public static readonly EntityType MefStateTX = new EntityType( 3122, "FS-TX", "MefState - Texas", "etMefStateTX" );
		public static readonly EntityType MefStateUT = new EntityType( 3123, "FS-UT", "MefState - Utah", "etMefStateUT" );
		public static readonly EntityType MefStateVA = new EntityType( 3124, "FS-VA", "MefState - Virginia", "etMefStateVA" );
		public static readonly EntityType MefStateVT = new EntityType( 3125, "FS-VT", "MefState - Vermont", "etMefStateVT" );
		public static readonly EntityType MefStateWA = new EntityType( 3126, "FS-WA", "MefState - Washington", "etMefStateWA" );
		public static readonly EntityType MefStateWI = new EntityType( 3127, "FS-WI", "MefState - Wisconsin", "etMefStateWI" );
		public static readonly EntityType MefStateWV = new EntityType( 3128, "FS-WV", "MefState - West Virginia", "etMefStateWV" );
		public static readonly EntityType MefStateWY = new EntityType( 3129, "FS-WY", "MefState - Wyoming", "etMefStateWY" );
		public static readonly EntityType NJ = new EntityType( 3079, "NJ", "New Jersey", "etNJ" );
		public static readonly EntityType PA = new EntityType( 3080, "PA", "Pennsylvania", "etPA" );
		/// <summary>
		/// ToString on RefundsNow gives "RFN - Republic", which uses neither the field name nor the
		/// legacy name.
		/// </summary>
		public static readonly EntityType RefundsNow = new EntityType( 3070, "RFN", "Republic", "etRefundsNow" );
		public static readonly EntityType RiverCity = new EntityType( 3016, "RCB", "River City Bank", "etRiverCity" );
		public static readonly EntityType SB = new EntityType( 3001, "SB", "Northwind Service Bureau", "etSB" );
		public static readonly EntityType SantaBarbara = new EntityType( 3017, "SBBT", "Santa Barbara Bank and Trust", "etSantaBarbara" );
		/// <summary>
		/// StandAloneState is a generic entry like FedState and MefState, but this list has no
		/// per-state entries for it.
		/// </summary>
		public static readonly EntityType StandAloneState = new EntityType( 3022, "SAS", "Stand-Alone State - Generic", "etStandAloneState" );
		/// <summary>
		/// TRE uses the same text for its short name and description, so ToString gives "TRE -
		/// TRE".
		/// </summary>
		public static readonly EntityType TRE = new EntityType( 3018, "TRE", "TRE", "etTRE" );
		public static readonly EntityType LorviLin = new EntityType( 3002, "TW", "LorviLin", "etLorviLin" );
		/// <summary>
		/// Unknown (3019) and Null (0) are separate instances with separate ids, so a test against
		/// one never matches the other.
		/// </summary>
		public static readonly EntityType Unknown = new EntityType( 3019, "UNKNOWN", "Invalid or Unknown Entity", "etUnknown" );
	}
}
