/*
 * Holds a fixed catalogue of return kinds as static instances, each pairing a string Id with a
 * numeric return type and subtype. Entries are found two ways. ParseAldenoTypes finds one by its
 * numeric pair through a lazily built dictionary keyed by a private struct. The implicit
 * conversions use the Id instead, through the generated base. The pair lives in a private struct
 * field that only constructors write. On deserialization the pair is not read from the stream but
 * copied from the catalogue entry whose Id was restored, so every Id written out has to match a
 * declared field.
 */
using FenteDor.Core;
using System;
using System.Security;
using System.Collections.Generic;

namespace Sollavo.Taxes.DataModel
{
    /// <summary>
    /// Catalogue of e-file return kinds. Each entry carries an Id of the form "type-subtype" and
    /// the same two numbers in Types, and ParseAldenoTypes finds entries by those numbers, so the pair
    /// must be unique across all static fields.
    /// </summary>
    [Serializable]
    public class AldenoReturnType : GeneratedNameDesc<string, AldenoReturnType>
    {
        /// <summary>
        /// Fallback entry with Id "0". Unlike the other entries, its pair comes from casting the
        /// ReturnType.Individual and ReturnSubType.Return enum members to int rather than from
        /// literals. Its key in the numeric lookup is therefore whatever those members hold, and
        /// changing those enums moves this entry's key.
        /// </summary>
        public static readonly AldenoReturnType Unknown = new AldenoReturnType("0", "Unknown", "Unknown", (int)Sollavo.Taxes.DataModel.ReturnType.Individual, (int)Sollavo.Taxes.DataModel.ReturnSubType.Return);
        /// <summary>
        /// An alias, not a second object. Null and Unknown are the same reference, so any test
        /// against either gives the same answer, and both convert to the string "0".
        /// </summary>
        public static readonly AldenoReturnType Null = Unknown;

        /// <summary>
        /// Each entry passes its Id, short name, description, type and subtype in that order.
        /// Within a type, the subtype numbers line up with the field names: subtype 1 entries are
        /// named Return or Ret, 2 Extension, 3 Correction, 6 Quarterly and 18 Payment. Only the
        /// full pair picks an entry.
        /// </summary>
        public static readonly AldenoReturnType IndividualReturn         = new AldenoReturnType("1-1",  "IndividualReturn"        , "1040 Federal family and related state forms - Return types that are not ext, 94X  types"       , 1 ,1);
        public static readonly AldenoReturnType IndividualExtension      = new AldenoReturnType("1-2",  "IndividualExtension"     , "1040 Federal family and related state forms - Individual and Business Return Types"            , 1 ,2);
        public static readonly AldenoReturnType IndividualQuarterly      = new AldenoReturnType("1-6",  "IndividualQuarterly"     , "1040 Federal family and related state forms - Payroll 941 Return Type"                         , 1 ,6);
        /// <summary>
        /// Subtypes 15 and 16 appear only under type 1, so a pair such as (2, 15) has no entry.
        /// </summary>
        public static readonly AldenoReturnType IndividualProperty       = new AldenoReturnType("1-15", "IndividualProperty"      , "1040 Federal family and related state forms - Property Tax Returns such as MNPR"               , 1 ,15);
        public static readonly AldenoReturnType IndividualJFile          = new AldenoReturnType("1-16", "IndividualJFile"         , "1040 Federal family and related state forms - JFile Return"                                     , 1 ,16);
        /// <summary>
        /// Subtype 18 recurs under types 1, 2, 3, 12, 13, 19, 21, 50 and 51. Because the key holds
        /// both numbers, ParseAldenoTypes(1, 18) gives IndividualPayment and ParseAldenoTypes(2,
        /// 18) gives CorporatePayment.
        /// </summary>
        public static readonly AldenoReturnType IndividualPayment        = new AldenoReturnType("1-18", "IndividualPayment"       , "1040 Federal family and related state forms - Payment"                                          , 1 ,18);
        public static readonly AldenoReturnType CorporateReturn          = new AldenoReturnType("2-1" , "CorporateReturn"         , "1120  Federal family and related state forms - Return types that are not ext, 94X  types"      , 2 ,1);
        public static readonly AldenoReturnType CorporateExtension       = new AldenoReturnType("2-2" , "CorporateExtension"      , "1120  Federal family and related state forms - Individual and Business Return Types"           , 2 ,2);
        public static readonly AldenoReturnType CorporateQuarterly       = new AldenoReturnType("2-6" , "CorporateQuarterly"      , "1120  Federal family and related state forms - Payroll 941 Return Type"                        , 2 ,6);
        /// <summary>
        /// Subtype 14 occurs only in this entry, so 14 is a valid subtype only together with type
        /// 2.
        /// </summary>
        public static readonly AldenoReturnType CorporateSBT             = new AldenoReturnType("2-14", "CorporateSBT"            , "1120  Federal family and related state forms - Special case for MI SBT (Single Business Tax)"  , 2 ,14);
        public static readonly AldenoReturnType CorporatePayment         = new AldenoReturnType("2-18", "CorporatePayment"        , "1120  Federal family and related state forms - Payment"                                         , 2 ,18);
        public static readonly AldenoReturnType PartnershipReturn        = new AldenoReturnType("3-1" , "PartnershipReturn"       , "1065 Federal and related state forms - Return types that are not ext, 94X  types"              , 3 ,1);
        public static readonly AldenoReturnType PartnershipExtension     = new AldenoReturnType("3-2" , "PartnershipExtension"    , "1065 Federal and related state forms - Individual and Business Return Types"                   , 3 ,2);
        public static readonly AldenoReturnType PartnershipQuarterly     = new AldenoReturnType("3-6" , "PartnershipQuarterly"    , "1065 Federal and related state forms - Payroll 941 Return Type"                                , 3 ,6);
        public static readonly AldenoReturnType PartnershipPayment       = new AldenoReturnType("3-18", "PartnershipPayment"      , "1065 Federal and related state forms - Payment"                                                 , 3 ,18);
        public static readonly AldenoReturnType NonProfitReturn          = new AldenoReturnType("4-1" , "NonProfitReturn"         , "990 Federal and related state returns - Return types that are not ext, 94X  types"             , 4 ,1);
        public static readonly AldenoReturnType NonProfitExtension       = new AldenoReturnType("4-2" , "NonProfitExtension"      , "990 Federal and related state returns - Individual and Business Return Types"                  , 4 ,2);
        /// <summary>
        /// Type 4 uses subtypes 25 to 30 for its form-specific entries, and no other type uses
        /// those numbers.
        /// </summary>
        public static readonly AldenoReturnType NonProfitForm990T        = new AldenoReturnType("4-25", "NonProfitForm990T"       , "990 Federal and related state returns - Nonprofit T Extension"                                  , 4 ,25);
        public static readonly AldenoReturnType NonProfitForm4720        = new AldenoReturnType("4-26", "NonProfitForm4720"       , "990 Federal and related state returns - Nonprofit Excise Tax Extension"                        , 4 ,26);
        public static readonly AldenoReturnType NonProfitForm1041A       = new AldenoReturnType("4-27", "NonProfitForm1041A"      , "990 Federal and related state returns - Nonprofit Charitable Trust Extension"                  , 4 ,27);
        public static readonly AldenoReturnType NonProfitForm5227        = new AldenoReturnType("4-28", "NonProfitForm5227"       , "990 Federal and related state returns - Nonprofit Split-Int Trust Extension"                   , 4 ,28);
        public static readonly AldenoReturnType NonProfitForm6069        = new AldenoReturnType("4-29", "NonProfitForm6069"       , "990 Federal and related state returns - Nonprofit BlackLung Trust Extension"                   , 4 ,29);
        public static readonly AldenoReturnType NonProfitForm8870        = new AldenoReturnType("4-30", "NonProfitForm8870"       , "990 Federal and related state returns - Nonprofit Personal Benefit Extension"                   , 4 ,30);
        /// <summary>
        /// Subtype 3 appears with type 5 and with each type from 26 to 41, and with no other type.
        /// </summary>
        public static readonly AldenoReturnType InformationReturnsReturn   = new AldenoReturnType("5-1" , "InformationReturnsReturn"  , "Federal 1099 (and corrections) - Return types that are not ext, 94X  types"                     , 5 ,1);
        public static readonly AldenoReturnType InformationReturnsCorrection = new AldenoReturnType("5-3", "InformationReturnsCorrection", "Federal 1099 (and corrections) - Corrected 1099 (info) returns"                                 , 5 ,3);
        /// <summary>
        /// Type 8 reuses subtype 6 from the other families. (8, 6) and (1, 6) are still different
        /// keys, resolving to PayrollQuarterly and IndividualQuarterly. Subtypes 5, 7, 10, 23 and
        /// 24 appear only under type 8.
        /// </summary>
        public static readonly AldenoReturnType PayrollAnnual940         = new AldenoReturnType("8-5" , "PayrollAnnual940"        , "94x Family of returns (941, pin,  940, 944) - Payroll 940 Return Type"                          , 8 ,5);
        public static readonly AldenoReturnType PayrollQuarterly         = new AldenoReturnType("8-6" , "PayrollQuarterly"        , "94x Family of returns (941, pin,  940, 944) - Payroll 941 Return Type"                          , 8 ,6);
        public static readonly AldenoReturnType PayrollPin               = new AldenoReturnType("8-7" , "PayrollPin"              , "94x Family of returns (941, pin,  940, 944) - Payroll 94xReg Return Type"                       , 8 ,7);
        public static readonly AldenoReturnType PayrollAnnual944         = new AldenoReturnType("8-10", "PayrollAnnual944"        , "94x Family of returns (941, pin,  940, 944) - Payroll 944 Return Type"                          , 8 ,10);
        public static readonly AldenoReturnType PayrollAnnual943         = new AldenoReturnType("8-23", "PayrollAnnual943"        , "94x Family of returns (941, pin,  940, 944) - Payroll 943 Return Type"                          , 8 ,23);
        public static readonly AldenoReturnType PayrollAnnual945         = new AldenoReturnType("8-24", "PayrollAnnual945"        , "94x Family of returns (941, pin,  940, 944) - Payroll 945 Return Type"                          , 8 ,24);
        /// <summary>
        /// Type numbers jump from 8 to 12, and 6 and 7 are also skipped, so no pair with type 6, 7,
        /// 9, 10 or 11 resolves.
        /// </summary>
        public static readonly AldenoReturnType FiduciaryReturn          = new AldenoReturnType("12-1", "FiduciaryReturn"         , "1041 Federal family and related state forms - Return types that are not ext, 94X  types"        , 12 ,1);
        public static readonly AldenoReturnType FiduciaryExtension       = new AldenoReturnType("12-2", "FiduciaryExtension"      , "1041 Federal family and related state forms - Individual and Business Return Types"             , 12 ,2);
        public static readonly AldenoReturnType FiduciaryQuarterly       = new AldenoReturnType("12-6", "FiduciaryQuarterly"      , "1041 Federal family and related state forms - Payroll 941 Return Type"                          , 12 ,6);
        public static readonly AldenoReturnType FiduciaryPayment         = new AldenoReturnType("12-18", "FiduciaryPayment"      , "1041 Federal family and related state forms - Payment"		                                     , 12 ,18);
        /// <summary>
        /// Subtype 22 appears only in this entry, under type 12.
        /// </summary>
        public static readonly AldenoReturnType FiduciaryGrantor         = new AldenoReturnType("12-22", "FiduciaryGrantor"       , "1041 Federal family and related state forms - 1041 MA2G Return"					              , 12 ,22);
        /// <summary>
        /// Type 13 has the same four subtypes as type 3: 1, 2, 6 and 18.
        /// </summary>
        public static readonly AldenoReturnType SCORPReturn              = new AldenoReturnType("13-1", "SCORPReturn"             , "1120S  Federal family and related state forms - Return types that are not ext, 94X  types"       , 13 ,1);
        public static readonly AldenoReturnType SCORPExtension           = new AldenoReturnType("13-2", "SCORPExtension"          , "1120S  Federal family and related state forms - Individual and Business Return Types"            , 13 ,2);
        public static readonly AldenoReturnType SCORPQuarterly           = new AldenoReturnType("13-6", "SCORPQuarterly"          , "1120S  Federal family and related state forms - Payroll 941 Return Type"                         , 13 ,6);
        public static readonly AldenoReturnType SCORPPayment             = new AldenoReturnType("13-18", "SCORPPayment"           , "1120S  Federal family and related state forms - Payment"                                         , 13 ,18);
        /// <summary>
        /// Type 14 has only an extension subtype; asking for 14-1 makes ParseAldenoTypes throw.
        /// </summary>
        public static readonly AldenoReturnType BusinessExtensionExtension = new AldenoReturnType("14-2", "BusinessExtensionExtension"  , "Ext that cover multiple parent returns ie 7004  - Individual and Business Return Types"       , 14 ,2);
        /// <summary>
        /// Types 15, 20, 25 and 42 each have a single entry with subtype 1, so any other subtype
        /// with those types throws in ParseAldenoTypes.
        /// </summary>
        public static readonly AldenoReturnType BankAppReturn            = new AldenoReturnType("15-1", "BankAppReturn"           , "Bank applications from efiles - Return types that are not ext, 94X  types"                       , 15 ,1);
        public static readonly AldenoReturnType EmployeeBenefitReturn    = new AldenoReturnType("16-1", "EmployeeBenefitReturn"   , "5500 Employee Benefit - Return types that are not ext, 94X  types"                              , 16 ,1);
        public static readonly AldenoReturnType EmployeeBenefitExtension = new AldenoReturnType("16-2", "EmployeeBenefitExtension"  , "5500 Employee Benefit Extension - Return types that are not ext, 94X  types"               , 16 ,2);
        /// <summary>
        /// Subtypes 19, 20 and 21 occur only under type 16, giving it five entries in all.
        /// </summary>
        public static readonly AldenoReturnType EmployeeBenefitPeriod    = new AldenoReturnType("16-19", "EmployeeBenefitPeriod"  , "5500 Employee Benefit - Period Based 5500 Return"                                                 , 16 ,19);
        public static readonly AldenoReturnType EmployeeBenefitAmended   = new AldenoReturnType("16-20", "EmployeeBenefitAmended" , "5500 Employee Benefit - Amended 5500 Return"                                               , 16 ,20);
        public static readonly AldenoReturnType EmployeeBenefitAmendedShort = new AldenoReturnType("16-21", "EmployeeBenefitAmendedShort", "5500 Employee Benefit - Amended Short 5500 Return"                                         , 16 ,21);
        public static readonly AldenoReturnType PrivilegeReturn          = new AldenoReturnType("17-1", "PrivilegeReturn"         , "Business Privilege Return - Return types that are not ext, 94X  types"                            , 17 ,1);
        public static readonly AldenoReturnType PrivilegeExtension       = new AldenoReturnType("17-2", "PrivilegeExtension"      , "Business Privilege Return - Individual and Business Return Types"                                , 17 ,2);
        public static readonly AldenoReturnType UnincorporatedReturn     = new AldenoReturnType("18-1", "UnincorporatedReturn"    , "NYC Unincorporated Business - Return types that are not ext, 94X  types"                        , 18 ,1);
        public static readonly AldenoReturnType UnincorporatedExtension  = new AldenoReturnType("18-2", "UnincorporatedExtension" , "NYC Unincorporated Business - Individual and Business Return Types"                     , 18 ,2);
        public static readonly AldenoReturnType UnincorporatedQuarterly  = new AldenoReturnType("18-6", "UnincorporatedQuarterly" , "NYC Unincorporated Business - Payroll 941 Return Type"                                  , 18 ,6);
        public static readonly AldenoReturnType NonResidentReturn        = new AldenoReturnType("19-1", "NonResidentReturn"       , "OH,NYC etc. NonResident - Return types that are not ext, 94X  types"                              , 19 ,1);
        public static readonly AldenoReturnType NonResidentExtension     = new AldenoReturnType("19-2", "NonResidentExtension"    , "OH,NYC etc. NonResident - Individual and Business Return Types"                                   , 19 ,2);
        public static readonly AldenoReturnType NonResidentPayment       = new AldenoReturnType("19-18", "NonResidentPayment"     , "OH,NYC etc. NonResident - Payment"                                                                , 19 ,18);
        public static readonly AldenoReturnType CorpFeeReportReturn      = new AldenoReturnType("20-1", "CorpFeeReportReturn"     , "NY Foreign Corporation Fee Report - Return types that are not ext, 94X  types"                    , 20 ,1);
        public static readonly AldenoReturnType OtherBusinessReturn      = new AldenoReturnType("21-1", "OtherBusinessReturn"     , "NY Unrelated Business Income - Return types that are not ext, 94X  types"                         , 21 ,1);
        public static readonly AldenoReturnType OtherBusinessExtension   = new AldenoReturnType("21-2", "OtherBusinessExtension"  , "NY Unrelated Business Income - Individual and Business Return Types"                      , 21 ,2);
        public static readonly AldenoReturnType OtherBusinessPayment     = new AldenoReturnType("21-18", "OtherBusinessPayment"   , "NY Unrelated Business Income - Payment"                                                           , 21 ,18);
        public static readonly AldenoReturnType BusinessIncomeReturn     = new AldenoReturnType("22-1", "BusinessIncomeReturn"    , "Business Income Return - Return types that are not ext, 94X  types"                               , 22 ,1);
        public static readonly AldenoReturnType BusinessIncomeExtension  = new AldenoReturnType("22-2", "BusinessIncomeExtension" , "Business Income Tax - Individual and Business Return Types"                                  , 22 ,2);
        public static readonly AldenoReturnType NetProfitsTaxReturn      = new AldenoReturnType("23-1", "NetProfitsTaxReturn"     , "Net Profits Tax - Return types that are not ext, 94X  types"                                      , 23 ,1);
        public static readonly AldenoReturnType NetProfitsExtension      = new AldenoReturnType("23-2", "NetProfitsExtension"     , "Net Profits Tax - Individual and Business Return Types"                                           , 23 ,2);
        public static readonly AldenoReturnType SchoolDistrictReturn     = new AldenoReturnType("24-1", "SchoolDistrictReturn"    , "School District Return - Return types that are not ext, 94X  types"                               , 24 ,1);
        public static readonly AldenoReturnType SchoolDistrictExtension  = new AldenoReturnType("24-2", "SchoolDistrictExtension" , "School District - Individual and Business Return Types"                                    , 24 ,2);
        /// <summary>
        /// From here through type 41, each type number has its own single entry with subtype 1.
        /// From type 26 on, each also has a matching subtype 3 entry.
        /// </summary>
        public static readonly AldenoReturnType US1098Ret                = new AldenoReturnType("25-1", "US1098Ret"               , "Federal 1098 Return - 1098 Mortgage Interest Statement"                                           , 25 ,1);
        public static readonly AldenoReturnType US1098CRet               = new AldenoReturnType("26-1", "US1098CRet"              , "Federal 1098C Return - 1098-C Motor Vehicles, Boats, and Airplanes"                               , 26 ,1);
        public static readonly AldenoReturnType US1098CCorrection        = new AldenoReturnType("26-3", "US1098CCorrection"       , "1098-C Motor Vehicles, Boats, and Airplanes - Corrected 1099 (info) returns"                      , 26 ,3);
        public static readonly AldenoReturnType US1098TRet               = new AldenoReturnType("27-1", "US1098TRet"              , "Federal 1098T Return - 1098-T Tuition Statement"                                                  , 27 ,1);
        public static readonly AldenoReturnType US1098TCorrection        = new AldenoReturnType("27-3", "US1098TCorrection"       , "1098-T Tuition Statement - Corrected 1099 (info) returns"                                         , 27 ,3);
        public static readonly AldenoReturnType US1099ARet               = new AldenoReturnType("28-1", "US1099ARet"              , "Federal 1099A Return - 1099-A Acquisition/Abandonment: Property"                                  , 28 ,1);
        public static readonly AldenoReturnType US1099ACorrection        = new AldenoReturnType("28-3", "US1099ACorrection"       , "1099-A Acquisition/Abandonment: Property - Corrected 1099 (info) returns"                         , 28 ,3);
        public static readonly AldenoReturnType US1099BRet               = new AldenoReturnType("29-1", "US1099BRet"              , "Federal 1099B Return - 1099-B Proceeds: Broker, Barter Ex Trans"                                  , 29 ,1);
        public static readonly AldenoReturnType US1099BCorrection        = new AldenoReturnType("29-3", "US1099BCorrection"       , "1099-B Proceeds: Broker, Barter Ex Trans - Corrected 1099 (info) returns"                         , 29 ,3);
        public static readonly AldenoReturnType US1099CRet               = new AldenoReturnType("30-1", "US1099CRet"              , "Federal 1099C Return - 1099-C Cancellation of Debt"                                               , 30 ,1);
        public static readonly AldenoReturnType US1099CCorrection        = new AldenoReturnType("30-3", "US1099CCorrection"       , "1099-C Cancellation of Debt - Corrected 1099 (info) returns"                                      , 30 ,3);
        public static readonly AldenoReturnType US1099DIVRet             = new AldenoReturnType("31-1", "US1099DIVRet"            , "Federal 1099DIV Return - 1099-DIV Dividends and Distributions"                                    , 31 ,1);
        public static readonly AldenoReturnType US1099DIVCorrection      = new AldenoReturnType("31-3", "US1099DIVCorrection"     , "1099-DIV Dividends and Distributions - Corrected 1099 (info) returns"                             , 31 ,3);
        public static readonly AldenoReturnType US1099GRet               = new AldenoReturnType("32-1", "US1099GRet"              , "Federal 1099G Return - 1099-G Certain Government Payments"                                        , 32 ,1);
        public static readonly AldenoReturnType US1099GCorrection        = new AldenoReturnType("32-3", "US1099GCorrection"       , "1099-G Certain Government Payments - Corrected 1099 (info) returns"                               , 32 ,3);
        public static readonly AldenoReturnType US1099INTRet             = new AldenoReturnType("33-1", "US1099INTRet"            , "Federal 1099INT Return - 1099-INT Interest Income"                                                , 33 ,1);
        public static readonly AldenoReturnType US1099INTCorrection      = new AldenoReturnType("33-3", "US1099INTCorrection"     , "1099-INT Interest Income - Corrected 1099 (info) returns"                                         , 33 ,3);
        public static readonly AldenoReturnType US1099MISCRet            = new AldenoReturnType("34-1", "US1099MISCRet"           , "Federal 1099MISC Return - 1099-MISC Miscellaneous Income"                                         , 34 ,1);
        public static readonly AldenoReturnType US1099MISCCorrection     = new AldenoReturnType("34-3", "US1099MISCCorrection"    , "1099-MISC Miscellaneous Income - Corrected 1099 (info) returns"                                   , 34 ,3);
        public static readonly AldenoReturnType US1099OIDRet             = new AldenoReturnType("35-1", "US1099OIDRet"            , "Federal 1099OID Return - 1099-OID Original Issue Discount"                                        , 35 ,1);
        public static readonly AldenoReturnType US1099OIDCorrection      = new AldenoReturnType("35-3", "US1099OIDCorrection"     , "1099-OID Original Issue Discount - Corrected 1099 (info) returns"                                 , 35 ,3);
        public static readonly AldenoReturnType US1099PATRet             = new AldenoReturnType("36-1", "US1099PATRet"            , "Federal 1099PAT Return - 1099-PATR Taxable Dist Rec'd from Cooperatives"                          , 36 ,1);
        public static readonly AldenoReturnType US1099PATCorrection      = new AldenoReturnType("36-3", "US1099PATCorrection"     , "1099-PATR Taxable Dist Recd from Cooperatives - Corrected 1099 (info) returns"                    , 36 ,3);
        public static readonly AldenoReturnType US1099RRet               = new AldenoReturnType("37-1", "US1099RRet"              , "Federal 1099R Return - 1099-R Distributions: Retirement/Ins Contracts Etc"                        , 37 ,1);
        public static readonly AldenoReturnType US1099RCorrection        = new AldenoReturnType("37-3", "US1099RCorrection"       , "1099-R Distributions: Retirement/Ins Contracts Etc - Corrected 1099 (info) returns"               , 37 ,3);
        public static readonly AldenoReturnType US1099SRet               = new AldenoReturnType("38-1", "US1099SRet"              , "Federal 1099S Return - 1099-S Proceeds from Real Estate Trans"                                    , 38 ,1);
        public static readonly AldenoReturnType US1099SCorrection        = new AldenoReturnType("38-3", "US1099SCorrection"       , "1099-S Proceeds from Real Estate Trans - Corrected 1099 (info) returns"                           , 38 ,3);
        public static readonly AldenoReturnType US5498Ret                = new AldenoReturnType("39-1", "US5498Ret"               , "Federal 5498 Return - 5498 IRA Contribution Information"                                          , 39 ,1);
        public static readonly AldenoReturnType US5498Correction         = new AldenoReturnType("39-3", "US5498Correction"        , "5498 IRA Contribution Information - Corrected 1099 (info) returns"                                , 39 ,3);
        public static readonly AldenoReturnType USW2GRet                 = new AldenoReturnType("40-1", "USW2GRet"                , "Federal W2G Return - W-2G Certain Gambling Winnings"                                              , 40 ,1);
        public static readonly AldenoReturnType W2GCorrection            = new AldenoReturnType("40-3", "W2GCorrection"           , "W-2G Certain Gambling Winnings - Corrected 1099 (info) returns"                                   , 40 ,3);
        public static readonly AldenoReturnType US1099NECRet             = new AldenoReturnType("41-1", "US1099NECRet"            , "Federal W2G Return - 1099-NEC Non-Employee Compensation"                                          , 41 ,1);
        public static readonly AldenoReturnType US1099NECCorrection      = new AldenoReturnType("41-3", "US1099NECCorrection"     , "1099-NEC Non-Employee Compensation - Corrected 1099 (info) returns"                               , 41 ,3);
        public static readonly AldenoReturnType US5227Ret                = new AldenoReturnType("42-1", "US5227Ret"               , "Federal 5227 - Split-Interest Trust Information"                                                 , 42 ,1);
        /// <summary>
        /// Types 43 to 47 each have exactly two entries, subtype 1 and subtype 2.
        /// </summary>
        public static readonly AldenoReturnType US1120HRet               = new AldenoReturnType("43-1", "US1120HRet"              , "Federal US1120H Return - Homeowners Associations"                                                 , 43 ,1);
        public static readonly AldenoReturnType US1120HExtension         = new AldenoReturnType("43-2", "US1120HExtension"        , "Homeowners Associations - Extension"                                                              , 43 ,2);
        public static readonly AldenoReturnType US1120LRet               = new AldenoReturnType("44-1", "US1120LRet"              , "Federal US1120L Return - Life Insurance Company"                                                  , 44 ,1);
        public static readonly AldenoReturnType US1120LExtension         = new AldenoReturnType("44-2", "US1120LExtension"        , "Life Insurance Company - Extension"                                                               , 44 ,2);
        public static readonly AldenoReturnType US1120PCRet              = new AldenoReturnType("45-1", "US1120PCRet"             , "Federal 1120PC Return - Property & Casualty Insurance Company"                                    , 45 ,1);
        public static readonly AldenoReturnType US1120PCExtension        = new AldenoReturnType("45-2", "US1120PCExtension"       , "Property & Casualty Insurance Company - Extension"                                                , 45 ,2);
        public static readonly AldenoReturnType US1120REITRet            = new AldenoReturnType("46-1", "US1120REITRet"           , "Federal US1120REIT Return - Real Estate Investment Trusts"                                        , 46 ,1);
        public static readonly AldenoReturnType US1120REITExtension      = new AldenoReturnType("46-2", "US1120REITExtension"     , "Real Estate Investment Trusts - Extension"                                                        , 46 ,2);
        public static readonly AldenoReturnType US1120RICRet             = new AldenoReturnType("47-1", "US1120RICRet"            , "Federal US1120RIC Return - Regulated Investment Companies"                                        , 47 ,1);
        public static readonly AldenoReturnType US1120RICExtension       = new AldenoReturnType("47-2", "US1120RICExtension"      , "Regulated Investment Companies - Extension"                                                       , 47 ,2);
        /// <summary>
        /// Types 48 and 49 are not declared, so any pair using them makes ParseAldenoTypes throw.
        /// </summary>
        public static readonly AldenoReturnType USEarningRet             = new AldenoReturnType("50-1", "USEarningRet"            , "Federal USEarning Return - Earnings Tax Return"                                                   , 50 ,1);
        public static readonly AldenoReturnType USEarningExtension       = new AldenoReturnType("50-2", "USEarningExtension"      , "Earnings Tax Return - Extension"                                                                  , 50 ,2);
        public static readonly AldenoReturnType USEarningPayment         = new AldenoReturnType("50-18", "USEarningPayment"       , "Earnings Tax Return - Payment"                                                                    , 50 ,18);
        /// <summary>
        /// Types 50 and 51 each have subtypes 1, 2 and 18, so for example (51, 18) resolves to
        /// USOCCPayment.
        /// </summary>
        public static readonly AldenoReturnType USOCCRet                 = new AldenoReturnType("51-1", "USOCCRet"                , "Federal USOCC Return - Occupational License"                                                      , 51 ,1);
        public static readonly AldenoReturnType USOCCExtension           = new AldenoReturnType("51-2", "USOCCExtension"          , "Occupational License - Extension"                                                                 , 51 ,2);
        public static readonly AldenoReturnType USOCCPayment             = new AldenoReturnType("51-18", "USOCCPayment"           , "Occupational License - Payment"                                                                   , 51 ,18);
		
        /// <summary>
        /// Key for the numeric lookup. The struct declares no Equals or GetHashCode of its own, so
        /// it uses default value-type equality, which compares both numbers. A bundle built fresh
        /// in ParseAldenoTypes therefore matches the stored bundle holding the same two values.
        /// </summary>
        private struct TypeBundle
        {
            public int ReturnType { get; set; }
            public int ReturnSubType { get; set; }
        }

        /// <summary>
        /// Declared as a field, not a property, because the constructor sets its two members one at
        /// a time. On a struct-typed property that assignment would act on a returned copy, and C#
        /// rejects it. Only the two argument-taking constructors write this field, so an instance's
        /// pair stays fixed after construction.
        /// </summary>
        private TypeBundle Types;

        /// <summary>
        /// Backing cache for LookupByAldenoTypes. It stays null until the first numeric lookup, and
        /// the built table is then reused by every later call.
        /// </summary>
        private static IDictionary<TypeBundle, AldenoReturnType> _lookupByAldenoTypes;
        private static IDictionary<TypeBundle, AldenoReturnType> LookupByAldenoTypes
        {
            get
            {
                // The table is built on first use. By the time any static member of the class is
                // reached, the type initializer has already assigned every catalogue field above,
                // so the generator can see all of them.
                if (_lookupByAldenoTypes == null)
                {
                    // Gathers the static AldenoReturnType fields into a table keyed by their Types.
                    // Null and Unknown are the same object with one key, so they add a single
                    // entry.
                    _lookupByAldenoTypes = StaticFieldLookupGenerator.CreateLookup<TypeBundle, AldenoReturnType>(e => e.Types);
                }

                return _lookupByAldenoTypes;
            }
        }

        /// <summary>
        /// Read-only view of the stored type number. Together with ReturnSubType it exposes the
        /// pair without any way to change it.
        /// </summary>
        public int ReturnType
        {
            get
            {
                return Types.ReturnType;
            }
        }

        public int ReturnSubType
        {
            get
            {
                return Types.ReturnSubType;
            }
        }

        /// <summary>
        /// Sets neither Id nor Name nor Description here and leaves Types at its default of 0 and
        /// 0.
        /// </summary>
        protected AldenoReturnType() {}

        /// <summary>
        /// Deserialization path. The base restores its own state, and the numeric pair is taken
        /// from the catalogue entry with the restored Id rather than read from the stream. The
        /// stored Id therefore has to be one that some static field uses for the pair to be found.
        /// </summary>
        protected AldenoReturnType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) 
        {
            // LookupById comes from the generated base and is indexed by the Id just restored. For
            // example, "12-22" yields FiduciaryGrantor, whose 12 and 22 are copied into Types
            // below.
            var type = LookupById[Id];
            Types = new TypeBundle
            {
                ReturnType = type.ReturnType,
                ReturnSubType = type.ReturnSubType
            };
        }
        
        /// <summary>
        /// Every static field above is built through this constructor. The Id string and the two
        /// numbers arrive as separate arguments, and nothing here checks that they agree, so an Id
        /// like "2-6" must be written by hand alongside 2 and 6.
        /// </summary>
        protected AldenoReturnType(string id, string shortName, string description, int returnType, int returnSubType) : base(id)
        {
            Name = shortName;
            Description = description;
            Types.ReturnType = returnType;
            Types.ReturnSubType = returnSubType;
        }

        /// <summary>
        /// Maps a numeric pair to the catalogue entry stored under it. For example, (8, 7) gives
        /// PayrollPin and (16, 20) gives EmployeeBenefitAmended. Pairs with no declared field, such
        /// as (8, 1), end in an ArgumentException rather than falling back to Unknown.
        /// </summary>
        public static AldenoReturnType ParseAldenoTypes(int returnType, int returnSubType)
        {
            AldenoReturnType type;
            // The order of the properties in the initializer does not matter, because the key is
            // matched on both values.
            var args = new TypeBundle{ ReturnSubType = returnSubType, ReturnType = returnType};
            // TryGetValue reports a miss instead of throwing KeyNotFoundException, so the only
            // failure a caller sees is the ArgumentException below.
            if (LookupByAldenoTypes.TryGetValue(args, out type))
            {
                return type;
            }

            // Both inputs go into the message. A call with (48, 1), for instance, reports
            // returnType 48 and returnSubType 1.
            throw new ArgumentException(string.Format("Invalid returnType and returnSubType parameters. returnType is {0} and returnSubType is {1}", returnType, returnSubType));
        }

        /// <summary>
        /// Throws NullReferenceException when aldenoReturnType is null, since Id is read without a
        /// check.
        /// </summary>
        public static implicit operator string(AldenoReturnType aldenoReturnType)
        {
            return aldenoReturnType.Id;
        }

        /// <summary>
        /// Lets a stored Id such as "1-1" be assigned straight to an AldenoReturnType variable, with
        /// parsing left to the generated base.
        /// </summary>
        public static implicit operator AldenoReturnType(string id)
        {
            return Generated<string, AldenoReturnType>.ParseId(id);
        }
    }

}
