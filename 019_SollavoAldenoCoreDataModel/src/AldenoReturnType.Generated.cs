/*
 * Defines a fixed catalogue of return-type entries, each pairing a string Id with a numeric return
 * type and subtype, and lets callers reach an entry from either form. Each static readonly field
 * is one entry. ParseAldenoTypes packs the two numbers into a TypeBundle and looks it up in a
 * dictionary that is created on first use, falling back to Null. The implicit conversions move
 * between an entry and its string Id, with the string-to-entry direction handed to the inherited
 * ParseId.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Xml.Serialization;
using FenteDor.Core;

namespace Sollavo.Aldeno.Core.DataModel
{
	public class AldenoReturnType : GeneratedNameDesc<string, AldenoReturnType>
	{
		/// <summary>
		/// Holds both numbers as one struct value; it is the dictionary key for ParseAldenoTypes
		/// and the backing store for the ReturnType and ReturnSubType properties.
		/// </summary>
		private TypeBundle Types;
		/// <summary>
		/// Stays null until LookupByAldenoTypes first runs, and is shared by every entry because it
		/// is static.
		/// </summary>
		private static IDictionary<TypeBundle, AldenoReturnType> _lookupByAldenoTypes;
		protected AldenoReturnType(
			string id,
			string shortName,
			string description,
			int returnType,
			int returnSubType
			)
		{
			Id = id;
			Name = shortName;
			Description = description;
			// Types is a field rather than a property, so these setters change the struct in
			// place; through a property they would act on a copy and would not compile.
			Types.ReturnType = returnType;
			Types.ReturnSubType = returnSubType;
		}
		private static IDictionary<TypeBundle, AldenoReturnType> LookupByAldenoTypes
		{
			get
			{
				// Building the dictionary lazily means it is normally first built from a call such
				// as ParseAldenoTypes, by which time the entry fields below have been initialised.
				if (_lookupByAldenoTypes == null)
				{
					// The selector p => p.Types makes each entry's number pair its key.
					_lookupByAldenoTypes = StaticFieldLookupGenerator.CreateLookup<TypeBundle, AldenoReturnType>(p => p.Types);
				}
				return _lookupByAldenoTypes;
			}
		}
		
		public int ReturnType { get { return Types.ReturnType; } }

		public int ReturnSubType { get { return Types.ReturnSubType; } }

		public static AldenoReturnType ParseAldenoTypes(int returnType, int returnSubType)
		{
			AldenoReturnType rv;
			// TypeBundle is a struct of two ints, so its default equality compares both values and
			// a freshly built key with the same pair matches the stored one; for example, (2, 6)
			// finds CorporateQuarterly.
			var key = new TypeBundle { ReturnSubType = returnSubType, ReturnType = returnType };
			if (LookupByAldenoTypes.TryGetValue(key, out rv))
			{
				return rv;
			}
			// A pair with no entry, such as (99, 99), gives Null, which is the same object as
			// Unknown, rather than a null reference.
			return Null;
		}
		/// <summary>
		/// Unknown takes its numbers from the Sollavo.Taxes.DataModel enums instead of literals,
		/// and its Id "0" does not follow the "type-subtype" form used by the other entries.
		/// </summary>
		public static readonly AldenoReturnType Unknown = new AldenoReturnType("0","Unknown", "Unknown", (int)Sollavo.Taxes.DataModel.ReturnType.Individual, (int)Sollavo.Taxes.DataModel.ReturnSubType.Return);
		/// <summary>
		/// Static initializers run in textual order, so Null must stay below Unknown; if it were
		/// placed above, it would be a null reference.
		/// </summary>
		public static readonly AldenoReturnType Null = Unknown;
		/// <summary>
		/// Each Id spells out the pair that follows it as "type-subtype", so "2-6" goes with 2 and
		/// 6; the string form and the numeric form therefore name the same entry.
		/// </summary>
		public static readonly AldenoReturnType BankAppReturn = new AldenoReturnType( "15-1", "BankAppReturn", "Bank applications from efiles - Return types that are not ext, 94X  types", 15, 1);
		public static readonly AldenoReturnType BusinessExtensionExtension = new AldenoReturnType( "14-2", "BusinessExtensionExtension", "Ext that cover multiple parent returns ie 7004  - Individual and Business Return Types", 14, 2);
		public static readonly AldenoReturnType CorporateReturn = new AldenoReturnType( "2-1", "CorporateReturn", "1120  Federal family and related state forms - Return types that are not ext, 94X  types", 2, 1);
		public static readonly AldenoReturnType CorporateExtension = new AldenoReturnType( "2-2", "CorporateExtension", "1120  Federal family and related state forms - Individual and Business Return Types", 2, 2);
		public static readonly AldenoReturnType CorporateQuarterly = new AldenoReturnType( "2-6", "CorporateQuarterly", "1120  Federal family and related state forms - Payroll 941 Return Type", 2, 6);
		public static readonly AldenoReturnType CorporateSBT = new AldenoReturnType( "2-14", "CorporateSBT", "1120  Federal family and related state forms - Special case for MI SBT (Single Business Tax)", 2, 14);
		public static readonly AldenoReturnType CorporatePayment = new AldenoReturnType( "2-18", "CorporatePayment", "1120  Federal family and related state forms - Payment", 2, 18);
		public static readonly AldenoReturnType EmployeeBenefitReturn = new AldenoReturnType( "16-1", "EmployeeBenefitReturn", "5500 Employee Benefit - Return types that are not ext, 94X  types", 16, 1);
		public static readonly AldenoReturnType EmployeeBenefitPeriod = new AldenoReturnType( "16-19", "EmployeeBenefitPeriod", "5500 Employee Benefit - Period Based 5500 Return", 16, 19);
		public static readonly AldenoReturnType EmployeeBenefitAmended = new AldenoReturnType( "16-20", "EmployeeBenefitAmended", "5500 Employee Benefit - Amended 5500 Return", 16, 20);
		public static readonly AldenoReturnType EmployeeBenefitAmendedShort = new AldenoReturnType( "16-21", "EmployeeBenefitAmendedShort", "5500 Employee Benefit - Amended Short 5500 Return", 16, 21);
		public static readonly AldenoReturnType FiduciaryReturn = new AldenoReturnType( "12-1", "FiduciaryReturn", "1041 Federal family and related state forms - Return types that are not ext, 94X  types", 12, 1);
		public static readonly AldenoReturnType FiduciaryGrantor = new AldenoReturnType( "12-22", "FiduciaryGrantor", "1041 Federal family and related state forms - MA2G Subtype", 12, 22);
		public static readonly AldenoReturnType IndividualReturn = new AldenoReturnType( "1-1", "IndividualReturn", "1040 Federal family and related state forms - Return types that are not ext, 94X  types", 1, 1);
		public static readonly AldenoReturnType IndividualExtension = new AldenoReturnType( "1-2", "IndividualExtension", "1040 Federal family and related state forms - Individual and Business Return Types", 1, 2);
		public static readonly AldenoReturnType IndividualProperty = new AldenoReturnType( "1-15", "IndividualProperty", "1040 Federal family and related state forms - Property Tax Returns such as MNPR", 1, 15);
		public static readonly AldenoReturnType IndividualJFile = new AldenoReturnType( "1-16", "IndividualJFile", "1040 Federal family and related state forms - JFile Return", 1, 16);
		public static readonly AldenoReturnType IndividualPayment = new AldenoReturnType( "1-18", "IndividualPayment", "1040 Federal family and related state forms - Payment", 1, 18);
		public static readonly AldenoReturnType InformationReturnsReturn = new AldenoReturnType( "5-1", "InformationReturnsReturn", "Federal 1099 (and corrections) - Return types that are not ext, 94X  types", 5, 1);
		public static readonly AldenoReturnType InformationReturnsCorrection = new AldenoReturnType( "5-3", "InformationReturnsCorrection", "Federal 1099 (and corrections) - Corrected 1099 (info) returns", 5, 3);
		public static readonly AldenoReturnType NonProfitReturn = new AldenoReturnType( "4-1", "NonProfitReturn", "990 Federal and related state returns - Return types that are not ext, 94X  types", 4, 1);
		public static readonly AldenoReturnType NonProfitExtension = new AldenoReturnType( "4-2", "NonProfitExtension", "990 Federal and related state returns - Individual and Business Return Types", 4, 2);
		public static readonly AldenoReturnType PartnershipReturn = new AldenoReturnType( "3-1", "PartnershipReturn", "1065 Federal and related state forms - Return types that are not ext, 94X  types", 3, 1);
		public static readonly AldenoReturnType PartnershipExtension = new AldenoReturnType( "3-2", "PartnershipExtension", "1065 Federal and related state forms - Individual and Business Return Types", 3, 2);
		public static readonly AldenoReturnType PartnershipPayment = new AldenoReturnType( "3-18", "PartnershipPayment", "1065 Federal and related state forms - Payment", 3, 18);
		public static readonly AldenoReturnType PayrollAnnual940 = new AldenoReturnType( "8-5", "PayrollAnnual940", "94x Family of returns (941, pin,  940, 944) - Payroll 940 Return Type", 8, 5);
		public static readonly AldenoReturnType PayrollQuarterly = new AldenoReturnType( "8-6", "PayrollQuarterly", "94x Family of returns (941, pin,  940, 944) - Payroll 941 Return Type", 8, 6);
		public static readonly AldenoReturnType PayrollPin = new AldenoReturnType( "8-7", "PayrollPin", "94x Family of returns (941, pin,  940, 944) - Payroll 94xReg Return Type", 8, 7);
		public static readonly AldenoReturnType PayrollAnnual944 = new AldenoReturnType( "8-10", "PayrollAnnual944", "94x Family of returns (941, pin,  940, 944) - Payroll 944 Return Type", 8, 10);
		public static readonly AldenoReturnType SCORPReturn = new AldenoReturnType( "13-1", "SCORPReturn", "1120S  Federal family and related state forms - Return types that are not ext, 94X  types", 13, 1);
		public static readonly AldenoReturnType SCORPExtension = new AldenoReturnType( "13-2", "SCORPExtension", "1120S  Federal family and related state forms - Individual and Business Return Types", 13, 2);
		
		/// <summary>
		/// Lets a string Id stand wherever an entry is expected; the result is whatever the
		/// inherited ParseId returns for that string.
		/// </summary>
		public static implicit operator AldenoReturnType(string id)
		{
			return ParseId(id);
		}

		/// <summary>
		/// Gives back the entry's Id; converting a null entry throws a NullReferenceException here.
		/// </summary>
		public static implicit operator string(AldenoReturnType aldenoReturnType)
		{
			return aldenoReturnType.Id;
		}
		/// <summary>
		/// A private key type whose two auto-properties are its only fields, and these are what
		/// default struct equality and hashing compare.
		/// </summary>
		private struct TypeBundle
		{
			public int ReturnType { get; set; }
			public int ReturnSubType { get; set; }
		}
	}
}
