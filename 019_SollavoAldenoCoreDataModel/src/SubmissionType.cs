/*
 * Defines a fixed list of SubmissionType values, each carrying an id, a form name, a category
 * (CORP, EO, IND or PART) and an optional jurisdiction and package. The protected constructor
 * turns the nullable jurisdiction and package ids into Jurisdiction and Package objects by
 * casting, leaving a property null when its id is absent, and the protected setters keep all four
 * values fixed outside the class and its subclasses. The implicit operators convert to int through
 * Id and from int through the inherited ParseId.
 */
using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
    public class SubmissionType : Generated<int, SubmissionType>
    {
        /// <summary>
        /// Name is not unique: 20S, MBT, 7004, 65, Form2, NYCEXT and MD510 each appear on more than
        /// one entry, so identify an entry by Id, not Name.
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Category does not fix the package: CORP entries use packages 11, 10, 2 and 7, and
        /// package 7 also appears under EO and IND.
        /// </summary>
        public string Category { get; protected set; }

        public Jurisdiction Jurisdiction { get; protected set; }

        public Package Package { get; protected set; }

        /// <summary>
        /// Being protected, the constructor limits new entries to this class and its subclasses.
        /// </summary>
        protected SubmissionType(int id, string submissionType, string submissionCategory, int? jurisdictionId, int? packageTypeId)
        {
            Id = id;
            Name = submissionType;
            Category = submissionCategory;
            // Worked example: CORP_1120C_20_OR passes 43 and 11, so Jurisdiction becomes
            // (Jurisdiction)43 and Package (Package)11; CORP_600 passes null for both, so both
            // properties stay null.
            Jurisdiction = jurisdictionId.HasValue ? (Jurisdiction)jurisdictionId.Value : null;
            Package = packageTypeId.HasValue ? (Package)packageTypeId.Value : null;
        }

        /// <summary>
        /// Inside this operator the parameter is named SubmissionType, so SubmissionType.Id reads
        /// the argument's Id; a null argument throws NullReferenceException.
        /// </summary>
        public static implicit operator int(SubmissionType SubmissionType)
        {
            return SubmissionType.Id;
        }

        /// <summary>
        /// Here SubmissionType names the type, and the conversion relies on ParseId from the base
        /// class; what it returns for an unlisted id is decided there.
        /// </summary>
        public static implicit operator SubmissionType(int id)
        {
            return SubmissionType.ParseId(id);
        }

        /// <summary>
        /// In the field names, the part after the category matches the package id: 1120C entries
        /// pass 11, 1120S 10, 1065 8, 990 5, 1041 7, 941 2, 944 3 and 940 1, and entries with no
        /// such part, such as CORP_600, pass a null package.
        /// </summary>
        public static readonly SubmissionType CORP_1120C_100 = new SubmissionType(46, "100", "CORP", null, 11);
        public static readonly SubmissionType CORP_1120S_100S = new SubmissionType(47, "100S", "CORP", null, 10);
        /// <summary>
        /// A trailing suffix in the field name goes with a jurisdiction id, _US with 52, _AL with
        /// 1, _OR with 43; entries without one, such as CORP_1120C_100, pass null.
        /// </summary>
        public static readonly SubmissionType CORP_1120C_1120_US = new SubmissionType(3, "1120", "CORP", 52, 11);
        public static readonly SubmissionType CORP_1120S_1120S_US = new SubmissionType(15, "1120S", "CORP", 52, 10);
        public static readonly SubmissionType CORP_1120C_20_OR = new SubmissionType(55, "20", "CORP", 43, 11);
        /// <summary>
        /// Ids are not in declaration order, so CORP_1120C_20C_AL has id 1 though it is the sixth
        /// entry.
        /// </summary>
        public static readonly SubmissionType CORP_1120C_20C_AL = new SubmissionType(1, "20C", "CORP", 1, 11);
        public static readonly SubmissionType CORP_1120S_20S_AL = new SubmissionType(2, "20S", "CORP", 1, 10);
        /// <summary>
        /// CORP_1120S_20S_AL, CORP_1120S_20S_OR and CORP_20S all have the name 20S and category
        /// CORP, so only the jurisdiction (1, 43 or null) and, for CORP_20S, the null package tell
        /// them apart.
        /// </summary>
        public static readonly SubmissionType CORP_1120S_20S_OR = new SubmissionType(56, "20S", "CORP", 43, 10);
        public static readonly SubmissionType CORP_20S = new SubmissionType(11, "20S", "CORP", null, null);
        public static readonly SubmissionType CORP_1120C_355_MT = new SubmissionType(69, "355", "CORP", 31, 11);
        public static readonly SubmissionType CORP_1120C_355C_MT = new SubmissionType(70, "355C", "CORP", 31, 11);
        public static readonly SubmissionType CORP_1120S_355S_MT = new SubmissionType(72, "355S", "CORP", 31, 10);
        public static readonly SubmissionType CORP_1120C_355SC_MT = new SubmissionType(71, "355SC", "CORP", 31, 11);
        public static readonly SubmissionType CORP_600 = new SubmissionType(6, "600", "CORP", null, null);
        public static readonly SubmissionType CORP_600S = new SubmissionType(13, "600S", "CORP", null, null);
        public static readonly SubmissionType CORP_620_LA = new SubmissionType(77, "620", "CORP", 22, null);
        public static readonly SubmissionType CORP_7004_US = new SubmissionType(41, "7004", "CORP", 52, null);
        public static readonly SubmissionType CORP_1120C_CCorporation_MN = new SubmissionType(4, "CCorporation", "CORP", 28, 11);
        public static readonly SubmissionType CORP_1120C_CLT4_MT = new SubmissionType(66, "CLT-4", "CORP", 31, 11);
        public static readonly SubmissionType CORP_1120S_CLT4S_MT = new SubmissionType(67, "CLT-4S", "CORP", 31, 10);
        public static readonly SubmissionType CORP_CLT4 = new SubmissionType(24, "CLT4", "CORP", null, null);
        public static readonly SubmissionType CORP_CLT4S = new SubmissionType(25, "CLT4S", "CORP", null, null);
        public static readonly SubmissionType CORP_941_CT400_NY = new SubmissionType(81, "CT400", "CORP", 37, 2);
        public static readonly SubmissionType CORP_941_F1120_FL = new SubmissionType(90, "F1120", "CORP", 12, 2);
        public static readonly SubmissionType CORP_941_F7004_FL = new SubmissionType(91, "F7004", "CORP", 12, 2);
        public static readonly SubmissionType CORP_1120S_Form5S_WI = new SubmissionType(21, "Form-5S", "CORP", 59, 10);
        /// <summary>
        /// CORP_1041_Form3557004_MT is the only CORP entry with package 7; its name Form355-7004
        /// keeps the hyphen that the field name drops.
        /// </summary>
        public static readonly SubmissionType CORP_1041_Form3557004_MT = new SubmissionType(74, "Form355-7004", "CORP", 31, 7);
        public static readonly SubmissionType CORP_1120C_Form40_ND = new SubmissionType(78, "Form40", "CORP", 39, 11);
        public static readonly SubmissionType CORP_1120C_Form41_ID = new SubmissionType(7, "Form41", "CORP", 16, 11);
        public static readonly SubmissionType CORP_1120S_Form41S_ID = new SubmissionType(9, "Form41S", "CORP", 16, 10);
        public static readonly SubmissionType CORP_1120C_Form5_WI = new SubmissionType(20, "Form5", "CORP", 59, 11);
        public static readonly SubmissionType CORP_1120S_Form60_ND = new SubmissionType(79, "Form60", "CORP", 39, 10);
        public static readonly SubmissionType CORP_1120C_K120 = new SubmissionType(16, "K120", "CORP", null, 11);
        public static readonly SubmissionType CORP_1120S_K120S = new SubmissionType(17, "K120S", "CORP", null, 10);
        public static readonly SubmissionType CORP_M4 = new SubmissionType(22, "M4", "CORP", null, null);
        public static readonly SubmissionType CORP_1120S_M510E_MD = new SubmissionType(76, "M510E", "CORP", 25, 10);
        public static readonly SubmissionType CORP_M8 = new SubmissionType(23, "M8", "CORP", null, null);
        public static readonly SubmissionType CORP_MA7004_MA = new SubmissionType(60, "MA7004", "CORP", 26, null);
        /// <summary>
        /// The three MBT entries (51, 52, 53) share the name and jurisdiction 27 and differ only in
        /// package, 11, 10 and 8, and in category for the PART one.
        /// </summary>
        public static readonly SubmissionType CORP_1120C_MBT_MI = new SubmissionType(51, "MBT", "CORP", 27, 11);
        public static readonly SubmissionType CORP_1120S_MBT_MI = new SubmissionType(52, "MBT", "CORP", 27, 10);
        public static readonly SubmissionType CORP_1120C_MD500_MD = new SubmissionType(18, "MD500", "CORP", 25, 11);
        public static readonly SubmissionType CORP_1120S_MD510_MD = new SubmissionType(19, "MD510", "CORP", 25, 10);
        public static readonly SubmissionType CORP_1120C_NY5_NY = new SubmissionType(61, "NY5", "CORP", 37, 11);
        public static readonly SubmissionType CORP_1120S_NY54_NY = new SubmissionType(62, "NY54", "CORP", 37, 10);
        /// <summary>
        /// The NYC entries use jurisdiction 66, distinct from the 37 used by the _NY entries.
        /// </summary>
        public static readonly SubmissionType CORP_941_NYC3L_NYC = new SubmissionType(85, "NYC3L", "CORP", 66, 2);
        public static readonly SubmissionType CORP_941_NYC400_NYC = new SubmissionType(83, "NYC400", "CORP", 66, 2);
        public static readonly SubmissionType CORP_941_NYC4S_NYC = new SubmissionType(86, "NYC4S", "CORP", 66, 2);
        public static readonly SubmissionType CORP_941_NYCEXT_NYC = new SubmissionType(88, "NYCEXT", "CORP", 66, 2);
        public static readonly SubmissionType CORP_941_NYCEXT1_NYC = new SubmissionType(89, "NYCEXT1", "CORP", 66, 2);
        public static readonly SubmissionType CORP_941_PA20EXT_PA = new SubmissionType(92, "PA20EXT", "CORP", 45, 2);
        public static readonly SubmissionType CORP_1065_PR1_MT = new SubmissionType(68, "PR-1", "CORP", 31, 8);
        public static readonly SubmissionType CORP_941_RI1065_RI = new SubmissionType(98, "RI1065", "CORP", 47, 2);
        public static readonly SubmissionType CORP_941_RI1120_RI = new SubmissionType(96, "RI1120", "CORP", 47, 2);
        public static readonly SubmissionType CORP_941_RI1120S_RI = new SubmissionType(97, "RI1120S", "CORP", 47, 2);
        public static readonly SubmissionType CORP_1120C_SC1120_SC = new SubmissionType(64, "SC1120", "CORP", 48, 11);
        public static readonly SubmissionType CORP_1120S_SC1120S_SC = new SubmissionType(65, "SC1120S", "CORP", 48, 10);
        public static readonly SubmissionType CORP_1120S_SCorporation_MN = new SubmissionType(5, "SCorporation", "CORP", 28, 10);
        public static readonly SubmissionType CORP_1120C_TC20_UT = new SubmissionType(12, "TC-20", "CORP", 53, 11);
        public static readonly SubmissionType CORP_1120S_TC20S_UT = new SubmissionType(14, "TC-20S", "CORP", 53, 10);
        /// <summary>
        /// The four EO 990 entries share jurisdiction 52 and package 5 and differ only in name and
        /// id, 42 to 45.
        /// </summary>
        public static readonly SubmissionType EO_990_990_US = new SubmissionType(42, "990", "EO", 52, 5);
        public static readonly SubmissionType EO_990_990EZ_US = new SubmissionType(43, "990EZ", "EO", 52, 5);
        public static readonly SubmissionType EO_990_990N_US = new SubmissionType(44, "990N", "EO", 52, 5);
        public static readonly SubmissionType EO_990_990PF_US = new SubmissionType(45, "990PF", "EO", 52, 5);
        /// <summary>
        /// EO_1041_Form2_MT and IND_1041_Form2_WI share the name Form2 and package 7 but differ in
        /// category and jurisdiction, 31 against 59.
        /// </summary>
        public static readonly SubmissionType EO_1041_Form2_MT = new SubmissionType(75, "Form2", "EO", 31, 7);
        public static readonly SubmissionType IND_1041_Form2_WI = new SubmissionType(95, "Form2", "IND", 59, 7);
        public static readonly SubmissionType IND_1041_ScheduleCC_WI = new SubmissionType(94, "ScheduleCC", "IND", 59, 7);
        public static readonly SubmissionType IND_940_TC547_UT = new SubmissionType(93, "TC547", "IND", 53, 1);
        /// <summary>
        /// PART_1065_1065 has no jurisdiction, unlike the other 1065 PART entries.
        /// </summary>
        public static readonly SubmissionType PART_1065_1065 = new SubmissionType(40, "1065", "PART", null, 8);
        public static readonly SubmissionType PART_1065_565_US = new SubmissionType(48, "565", "PART", 52, 8);
        public static readonly SubmissionType PART_1065_568_US = new SubmissionType(49, "568", "PART", 52, 8);
        public static readonly SubmissionType PART_1065_65_AL = new SubmissionType(32, "65", "PART", 1, 8);
        public static readonly SubmissionType PART_1065_65_OR = new SubmissionType(57, "65", "PART", 43, 8);
        public static readonly SubmissionType PART_700 = new SubmissionType(33, "700", "PART", null, null);
        public static readonly SubmissionType PART_7004_US = new SubmissionType(50, "7004", "PART", 52, null);
        /// <summary>
        /// Form-3 (37, jurisdiction 59) and Form3 (73, jurisdiction 31) are different names because
        /// of the hyphen, so string matching on Name treats them as unrelated.
        /// </summary>
        public static readonly SubmissionType PART_1065_Form3_WI = new SubmissionType(37, "Form-3", "PART", 59, 8);
        public static readonly SubmissionType PART_1065_Form1_NY = new SubmissionType(58, "Form1", "PART", 37, 8);
        public static readonly SubmissionType PART_1065_Form1A_NY = new SubmissionType(59, "Form1A", "PART", 37, 8);
        public static readonly SubmissionType PART_1065_Form3_MT = new SubmissionType(73, "Form3", "PART", 31, 8);
        public static readonly SubmissionType PART_1065_Form58_ND = new SubmissionType(80, "Form58", "PART", 39, 8);
        public static readonly SubmissionType PART_1065_Form65_ID = new SubmissionType(54, "Form65", "PART", 16, 8);
        public static readonly SubmissionType PART_K120SP = new SubmissionType(36, "K120SP", "PART", null, null);
        public static readonly SubmissionType PART_M3 = new SubmissionType(39, "M3", "PART", null, null);
        public static readonly SubmissionType PART_1065_MBT_MI = new SubmissionType(53, "MBT", "PART", 27, 8);
        public static readonly SubmissionType PART_1065_MD510_MD = new SubmissionType(35, "MD510", "PART", 25, 8);
        public static readonly SubmissionType PART_1065_NY370PF_NY = new SubmissionType(63, "NY370PF", "PART", 37, 8);
        /// <summary>
        /// The PART 944 entries are the only ones with package 3, all for jurisdiction 66.
        /// </summary>
        public static readonly SubmissionType PART_944_NYC204_NYC = new SubmissionType(84, "NYC204", "PART", 66, 3);
        public static readonly SubmissionType PART_944_NYC5UB_NYC = new SubmissionType(82, "NYC5UB", "PART", 66, 3);
        /// <summary>
        /// NYCEXT appears both here (87, PART, package 3) and as CORP_941_NYCEXT_NYC (88, CORP,
        /// package 2).
        /// </summary>
        public static readonly SubmissionType PART_944_NYCEXT_NYC = new SubmissionType(87, "NYCEXT", "PART", 66, 3);
        public static readonly SubmissionType PART_1065_Partnership_MN = new SubmissionType(8, "Partnership", "PART", 28, 8);
        /// <summary>
        /// PART_1065_TC65_UT (38) shares jurisdiction 53 with CORP_1120C_TC20_UT,
        /// CORP_1120S_TC20S_UT and IND_940_TC547_UT.
        /// </summary>
        public static readonly SubmissionType PART_1065_TC65_UT = new SubmissionType(38, "TC-65", "PART", 53, 8);
    }
}
