/*
 * Defines a table of e-file kinds as static EfileType rows, each built by the constructor from
 * integer codes for return type, return subtype, jurisdiction and period, plus a name, a
 * description, an optional submission type, an optional package and an optional threshold. The
 * constructor turns these codes into typed properties. Both static Lookup methods scan
 * Generated<int, EfileType>.LookupById and return the single entry whose codes match, throwing
 * when none or several match. The two implicit conversions let an entry stand in for its integer
 * Id and turn an integer back into an entry through Generated ParseId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
    /// <summary>
    /// Class that represents RETURN_TYPE table, to allow for Referential Integrity through the data model
    /// </summary>
    public class EfileType : GeneratedNameDesc<int, EfileType>
    {
        /// <summary>
        /// Built in the constructor by casting the raw return-type code. The first Lookup compares
        /// this property cast back to int with the caller's code, so a row is only found when that
        /// cast gives back the code it was built from.
        /// </summary>
        public ReturnType ReturnType { get; protected set; }
        /// <summary>
        /// Holds the subtype code the same way, and both Lookup overloads filter on it. Rows with
        /// the same return type and jurisdiction often differ only here; for example, the Alabama
        /// individual rows with ids 17 and 157 differ in subtype, 1 against 2.
        /// </summary>
        public ReturnSubType ReturnSubType { get; protected set; }
        /// <summary>
        /// Jurisdiction code, part of both lookup keys. The section comments in this file mark 52
        /// as federal; every other value is tied to a place only by the description of the row that
        /// passes it.
        /// </summary>
        public Jurisdiction Jurisdiction { get; protected set; }
        /// <summary>
        /// Period is 0 for every entry that is not split by period. The quarterly and payment
        /// entries use 1 to 4, one entry per quarter; the Wisconsin fiduciary closing return uses 1.
        /// </summary>
        public int Period { get; protected set; }
        /// <summary>
        /// Null when the constructor gets no submission-type value, as every individual state row
        /// except the Utah payment row does. Neither Lookup overload reads it.
        /// </summary>
        public SubmissionType SubmissionType { get; protected set; }
        /// <summary>
        /// Unlike the other properties, this one has a public setter, so any caller can replace the
        /// package after construction. The package-based Lookup filters on the current value, so
        /// such a change alters which entry that overload finds.
        /// </summary>
        public Package Package { get ; set; }
        /// <summary>
        /// Passed through from the constructor unchanged. It is null for rows that pass
        /// default(int?), such as the Puerto Rico individual return, the JFile row and the Michigan
        /// single business tax row. The other rows use 2, 24, 48, 96, 120 or 240. Nothing in this
        /// class reads it.
        /// </summary>
        public int? AckThreshold { get; protected set; }

        /// <summary>
        /// Takes every column as a plain int, so the rows below can be written as literal table
        /// data, one call per row. The nullable parameters are the columns that may be empty. The
        /// constructor is public, so entries can also be built outside this list.
        /// </summary>
        public EfileType(int id, int returnType, int returnSubType, int jurisdiction, int period, string name, string description, int? submissionType, int? packageType, int? ackThreshold)
        {
            // Id, Name and Description are not declared in this class; they are inherited members,
            // set here.
            Id = id;
            // No range check is made on the codes in this constructor. Whatever the casts do with
            // a code that has no matching value decides the result.
            ReturnType = (ReturnType) returnType;
            ReturnSubType = (ReturnSubType) returnSubType;
            Jurisdiction = (Jurisdiction) jurisdiction;
            Period = period;
            Name = name;
            Description = description;
            // HasValue chooses between casting and null, so a missing submission type gives a null
            // property, not a cast of a default number. For example, the Alabama corporate row
            // passes 1 and gets the cast result, while the Iowa corporate row passes default(int?)
            // and gets null.
            SubmissionType = submissionType.HasValue ? (SubmissionType) submissionType.Value : null;
            // Same pattern for the package. The federal business extension row with id 131 passes
            // default(int?), so its Package is null; every other row below passes a number.
            Package = packageType.HasValue ? (Package) packageType.Value : null;
            AckThreshold = ackThreshold;
        }

        /// <summary>
        /// Finds the one entry whose return type, subtype, jurisdiction and period all equal the
        /// given integer codes, so callers pass ints, not typed values. For the rows below,
        /// Lookup(1, 2, 1, 0) matches only id 157, the Alabama individual extension, while
        /// Lookup(1, 1, 52, 1) matches nothing, because the federal individual return uses period
        /// 0.
        /// </summary>
        public static EfileType Lookup(int returnType, int returnSubType, int jurisdiction, int period)
        {
            // The query is deferred. The scan over LookupById runs again for each Count() call and
            // for Single(), so a successful lookup walks every entry three times. Only each pair's
            // Value, the entry, is used; the keys are ignored.
            IEnumerable<EfileType> result = Generated<int, EfileType>.LookupById
                .Where(
                    efileType =>
                    ((int) efileType.Value.ReturnType == returnType) &&
                    ((int) efileType.Value.ReturnSubType == returnSubType) &&
                    ((int) efileType.Value.Jurisdiction == jurisdiction) &&
                    (efileType.Value.Period == period))
                .Select(efileType => efileType.Value);

            // No match throws a plain Exception whose message lists all four codes, so a bad code
            // combination shows up here instead of as a null return.
            if (result.Count() == 0)
            {
                throw new Exception(string.Format("Could not find EfileType for: ReturnType = {0}, ReturnSubType = {1}, Jurisdiction = {2}, Period = {3}", returnType, returnSubType, jurisdiction, period));
            }
            // Several matches also throw, which makes the four codes a unique key. If a row with
            // the same four codes as an existing one were added below, every lookup of that key
            // would fail here.
            if (result.Count() > 1)
            {
                throw new Exception(string.Format("More than one EfileType exists for: ReturnType = {0}, ReturnSubType = {1}, Jurisdiction = {2}, Period = {3}", returnType, returnSubType, jurisdiction, period));
            }
            // Both count checks have passed, so exactly one entry matched, and Single() runs the
            // query once more to fetch it.
            return result.Single();
        }

        /// <summary>
        /// A second key made of package, subtype and jurisdiction, leaving out return type and
        /// period. Rows that share these three codes cannot be told apart. For example, the four
        /// NYC partnership payment rows, ids 277 to 280, differ only in period, and the NYC
        /// corporate extension (id 272) and the NYC business extension (id 276) share package 11,
        /// subtype 2 and jurisdiction 66.
        /// </summary>
        public static EfileType Lookup(int pkg, int returnSubType, int jurisdiction)
        {
            // Same deferred query as the first overload, with the same repeated walks. Here the
            // Package property is cast to int for the comparison.
            IEnumerable<EfileType> result = Generated<int, EfileType>.LookupById
                .Where(
                    efileType =>
                    ((int)efileType.Value.Package == pkg) &&
                    ((int)efileType.Value.ReturnSubType == returnSubType) &&
                    ((int)efileType.Value.Jurisdiction == jurisdiction))
                .Select(efileType => efileType.Value);

            if (result.Count() == 0)
            {
                throw new Exception(string.Format("Could not find EfileType for: PackageType = {0}, ReturnSubType = {1}, Jurisdiction = {2}", pkg, returnSubType, jurisdiction));
            }
            // Reached when the package, subtype and jurisdiction fit more than one row, as with
            // the period-split rows below. In that case the first overload, which also takes
            // return type and period, is the one that can single out a row.
            if (result.Count() > 1)
            {
                throw new Exception(string.Format("More than one EfileType exists for: PackageType = {0}, ReturnSubType = {1}, Jurisdiction = {2}", pkg, returnSubType, jurisdiction));
            }
            // At this point exactly one entry fits the three codes, and it is returned.
            return result.Single();
        }

        /// <summary>
        /// Lets an EfileType be used wherever an int is expected, giving its Id; for example,
        /// IndividualReturnAL converts to 17. Id is read directly, so converting a null reference
        /// throws NullReferenceException.
        /// </summary>
        public static implicit operator int(EfileType EfileType)
        {
            return EfileType.Id;
        }

        /// <summary>
        /// Reverse conversion from an id. Generated ParseId does the work, so that method decides
        /// which entry comes back and what an id with no entry gives. Because the conversion is
        /// implicit, any int can be assigned or passed where an EfileType is expected without a
        /// cast.
        /// </summary>
        public static implicit operator EfileType(int id)
        {
            return Generated<int, EfileType>.ParseId(id);
        }

        // Individual States
        public static readonly EfileType IndividualReturnAL = new EfileType(17, 1, 1, 1, 0, "IndStateAL", "Alabama Individual Returns", default(int?), 6, 120);
        /// <summary>
        /// Arguments follow the constructor order: id, return type, subtype, jurisdiction, period,
        /// name, description, submission type, package, threshold. In this block every row passes
        /// return type 1, period 0, no submission type and package 6. The Alabama return above and
        /// this extension differ only in id, subtype (1 against 2), name and description.
        /// </summary>
        public static readonly EfileType IndividualExtensionAL = new EfileType(157, 1, 2, 1, 0, "IndStateExtAL", "Alabama Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnAZ = new EfileType(21, 1, 1, 4, 0, "IndStateAZ", "Arizona Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionAZ = new EfileType(159, 1, 2, 4, 0, "IndStateExtAZ", "Arizona Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnAR = new EfileType(20, 1, 1, 5, 0, "IndStateAR", "Arkansas Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionAR = new EfileType(158, 1, 2, 5, 0, "IndStateExtAR", "Arkansas Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnCA = new EfileType(22, 1, 1, 6, 0, "IndStateCA", "California Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionCA = new EfileType(160, 1, 2, 6, 0, "IndStateExtCA", "California Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnCO = new EfileType(26, 1, 1, 7, 0, "IndStateCO", "Colorado Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionCO = new EfileType(161, 1, 2, 7, 0, "IndStateExtCO", "Colorado Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnCT = new EfileType(28, 1, 1, 8, 0, "IndStateCT", "Connecticut Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionCT = new EfileType(162, 1, 2, 8, 0, "IndStateExtCT", "Connecticut Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnDE = new EfileType(36, 1, 1, 9, 0, "IndStateDE", "Deleware Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionDE = new EfileType(164, 1, 2, 9, 0, "IndStateExtDE", "Delaware Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnDC = new EfileType(29, 1, 1, 10, 0, "IndStateDC", "District Of Columbia Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionDC = new EfileType(163, 1, 2, 10, 0, "IndStateExtDC", "Washington DC Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnGA = new EfileType(38, 1, 1, 13, 0, "IndStateGA", "Georgia Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionGA = new EfileType(165, 1, 2, 13, 0, "IndStateExtGA", "Georgia Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnHI = new EfileType(43, 1, 1, 15, 0, "IndStateHI", "Hawaii Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionHI = new EfileType(166, 1, 2, 15, 0, "IndStateExtHI", "Hawaii Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnID = new EfileType(45, 1, 1, 16, 0, "IndStateID", "Idaho Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionID = new EfileType(168, 1, 2, 16, 0, "IndStateExtID", "Idaho Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnIL = new EfileType(48, 1, 1, 17, 0, "IndStateIL", "Illinois Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionIL = new EfileType(169, 1, 2, 17, 0, "IndStateExtIL", "Illinois Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnIN = new EfileType(49, 1, 1, 18, 0, "IndStateIN", "Indiana Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionIN = new EfileType(170, 1, 2, 18, 0, "IndStateExtIN", "Indiana Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnIA = new EfileType(44, 1, 1, 19, 0, "IndStateIA", "Iowa Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionIA = new EfileType(167, 1, 2, 19, 0, "IndStateExtIA", "Iowa Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnKS = new EfileType(50, 1, 1, 20, 0, "IndStateKS", "Kansas Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionKS = new EfileType(171, 1, 2, 20, 0, "IndStateExtKS", "Kansas Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnKY = new EfileType(53, 1, 1, 21, 0, "IndStateKY", "Kentucky Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionKY = new EfileType(172, 1, 2, 21, 0, "IndStateExtKY", "Kentucky Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnLA = new EfileType(54, 1, 1, 22, 0, "IndStateLA", "Louisiana Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionLA = new EfileType(173, 1, 2, 22, 0, "IndStateExtLA", "Louisiana Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnME = new EfileType(67, 1, 1, 23, 0, "IndStateME", "Maine Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionME = new EfileType(175, 1, 2, 23, 0, "IndStateExtME", "Maine Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnMD = new EfileType(64, 1, 1, 25, 0, "IndStateMD", "Maryland Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionMD = new EfileType(174, 1, 2, 25, 0, "IndStateExtMD", "Maryland Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnMA = new EfileType(55, 1, 1, 26, 0, "IndStateMA", "Massachusetts Individual Returns", default(int?), 6, 120);
        /// <summary>
        /// Massachusetts, New Jersey and New York extensions take the id right after their return
        /// (56, 87, 92). The other state individual extensions use ids from 157 to 196.
        /// </summary>
        public static readonly EfileType IndividualExtensionMA = new EfileType(56, 1, 2, 26, 0, "IndStateExtMA", "Massachusetts Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnMI = new EfileType(68, 1, 1, 27, 0, "IndStateMI", "Michigan Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionMI = new EfileType(176, 1, 2, 27, 0, "IndStateExtMI", "Michigan Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnMN = new EfileType(71, 1, 1, 28, 0, "IndStateMN", "Minnesota Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionMN = new EfileType(177, 1, 2, 28, 0, "IndStateExtMN", "Minnesota Individual Extension Returns", default(int?), 6, 120);
        /// <summary>
        /// The only row with subtype 15. It shares return type 1, jurisdiction 28 and period 0 with
        /// ids 71 and 177, so the subtype alone keeps these three Minnesota keys apart in the first
        /// Lookup.
        /// </summary>
        public static readonly EfileType IndividualPropertyMN = new EfileType(146, 1, 15, 28, 0, "MNPR", "Minnesota Property Tax Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnMS = new EfileType(78, 1, 1, 29, 0, "IndStateMS", "Mississippi Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionMS = new EfileType(179, 1, 2, 29, 0, "IndStateExtMS", "Mississippi Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnMO = new EfileType(76, 1, 1, 30, 0, "IndStateMO", "Missouri Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionMO = new EfileType(178, 1, 2, 30, 0, "IndStateExtMO", "Missouri Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnMT = new EfileType(79, 1, 1, 31, 0, "IndStateMT", "Montana Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionMT = new EfileType(180, 1, 2, 31, 0, "IndStateExtMT", "Montana Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnNE = new EfileType(85, 1, 1, 32, 0, "IndStateNE", "Nebraska Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionNE = new EfileType(183, 1, 2, 32, 0, "IndStateExtNE", "Nebraska Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnNJ = new EfileType(86, 1, 1, 35, 0, "IndStateNJ", "New Jersey Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionNJ = new EfileType(87, 1, 2, 35, 0, "IndStateExtNJ", "New Jersey Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnNM = new EfileType(90, 1, 1, 36, 0, "IndStateNM", "New Mexico Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionNM = new EfileType(184, 1, 2, 36, 0, "IndStateExtNM", "New Mexico Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnNY = new EfileType(91, 1, 1, 37, 0, "IndStateNY", "New York Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionNY = new EfileType(92, 1, 2, 37, 0, "IndStateExtNY", "New York Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnNC = new EfileType(83, 1, 1, 38, 0, "IndStateNC", "North Carolina Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionNC = new EfileType(181, 1, 2, 38, 0, "IndStateExtNC", "North Carolina Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnND = new EfileType(84, 1, 1, 39, 0, "IndStateND", "North Dakota Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionND = new EfileType(182, 1, 2, 39, 0, "IndStateExtND", "North Dakota Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnOH = new EfileType(98, 1, 1, 41, 0, "IndStateOH", "Ohio Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionOH = new EfileType(185, 1, 2, 41, 0, "IndStateExtOH", "Ohio Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnOK = new EfileType(99, 1, 1, 42, 0, "IndStateOK", "Oklahoma Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionOK = new EfileType(186, 1, 2, 42, 0, "IndStateExtOK", "Oklahoma Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnOR = new EfileType(100, 1, 1, 43, 0, "IndStateOR", "Oregon Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionOR = new EfileType(187, 1, 2, 43, 0, "IndStateExtOR", "Oregon Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnPA = new EfileType(103, 1, 1, 45, 0, "IndStatePA", "Pennslyvania Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionPA = new EfileType(188, 1, 2, 45, 0, "IndStateExtPA", "Pennsylvania Individual Extension Returns", default(int?), 6, 120);
        /// <summary>
        /// This row passes default(int?) as its last argument, so its AckThreshold is null, while
        /// the extension on the next line has 120. It is the only row in this block without 120.
        /// </summary>
        public static readonly EfileType IndividualReturnPR = new EfileType(106, 1, 1, 46, 0, "IndStatePR", "Puerto Rico Individual Returns", default(int?), 6, default(int?));
        public static readonly EfileType IndividualExtensionPR = new EfileType(189, 1, 2, 46, 0, "IndStateExtPR", "Puero Rico Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnRI = new EfileType(107, 1, 1, 47, 0, "IndStateRI", "Rhode Island Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionRI = new EfileType(190, 1, 2, 47, 0, "IndStateExtRI", "Rhode Island Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnSC = new EfileType(108, 1, 1, 48, 0, "IndStateSC", "South Carolina Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionSC = new EfileType(191, 1, 2, 48, 0, "IndStateExtSC", "South Carolina Individual Extension Returns", default(int?), 6, 120);

        // Individual Federal (52)
        public static readonly EfileType IndividualReturn = new EfileType(1, 1, 1, 52, 0, "IndFedEfile", "Federal Individual Returns", default(int?), 6, 48);
        /// <summary>
        /// The federal individual rows pass jurisdiction 52 and threshold 48, where the state rows
        /// above pass 120. The JFile row below has subtype 16 and, like the Puerto Rico return, no
        /// threshold.
        /// </summary>
        public static readonly EfileType IndividualExtension = new EfileType(2, 1, 2, 52, 0, "IndFedExt", "Federal Individual  Extension Returns", default(int?), 6, 48);
        public static readonly EfileType IndividualJFile = new EfileType(147, 1, 16, 52, 0, "IndividualJFile", "JFile efile type", default(int?), 6, default(int?));

        /// <summary>
        /// The Utah to Wisconsin rows come after the federal block but follow the state pattern of
        /// package 6 and threshold 120. The Utah payment row after the extension uses subtype 18,
        /// submission type 93 and threshold 48; it is the only individual row given a submission
        /// type.
        /// </summary>
        public static readonly EfileType IndividualReturnUT = new EfileType(111, 1, 1, 53, 0, "IndStateUT", "Utah Individual Returns", default(int?), 6, 120); 
        public static readonly EfileType IndividualExtensionUT = new EfileType(192, 1, 2, 53, 0, "IndStateExtUT", "Utah Individual Extension Returns", default(int?), 6, 120);
        // UT tc-547
        public static readonly EfileType IndividualPaymentUT_TC547 = new EfileType(296, 1, 18, 53, 0, "IndPaymentUT", "Utah Individual Payment", 93, 6, 48);

        public static readonly EfileType IndividualReturnVT = new EfileType(116, 1, 1, 54, 0, "IndStateVT", "Vermont Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionVT = new EfileType(194, 1, 2, 54, 0, "IndStateExtVT", "Vermont Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnVA = new EfileType(115, 1, 1, 56, 0, "IndStateVA", "Virginia Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionVA = new EfileType(193, 1, 2, 56, 0, "IndStateExtVA", "Virginia Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnWV = new EfileType(121, 1, 1, 58, 0, "IndStateWV", "West Virginia Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionWV = new EfileType(196, 1, 2, 58, 0, "IndStateExtWV", "West Virginia Individual Extension Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualReturnWI = new EfileType(117, 1, 1, 59, 0, "IndStateWI", "Winconsin Individual Returns", default(int?), 6, 120);
        public static readonly EfileType IndividualExtensionWI = new EfileType(195, 1, 2, 59, 0, "IndStateExtWI", "Wisconsin Individual Extension Returns", default(int?), 6, 120);
        /// <summary>
        /// This NYC row is under jurisdiction 66 with threshold 48, unlike the state extensions
        /// with 120. The list has no individual return row for jurisdiction 66, so Lookup(1, 1, 66,
        /// 0) throws.
        /// </summary>
        public static readonly EfileType IndividualExtensionNYC = new EfileType(275, 1, 2, 66, 0, "IndCityExtNY", "New York City Individual Extension Returns", default(int?), 6, 48);

        // Corporate States
        public static readonly EfileType CorporateReturnAL_20C = new EfileType(18, 2, 1, 1, 0, "CorpStateAL", "Alabama Corporate Returns", 1, 11, 48);
        /// <summary>
        /// Most corporate rows pass return type 2, package 11 and threshold 48, and most carry a
        /// submission type. The same submission type can appear on several rows: 3 is passed by the
        /// Colorado, Illinois, Missouri, New York, Pennsylvania, West Virginia and federal
        /// corporate returns, so that value does not identify a row.
        /// </summary>
        public static readonly EfileType CorporateReturnCA_100 = new EfileType(23, 2, 1, 6, 0, "CorpStateCA", "California Corporate Returns", 46, 11, 48);
        public static readonly EfileType CorporateReturnCO_1120 = new EfileType(204, 2, 1, 7, 0, "CorpStateCO", "Colorado Corporate Returns", 3, 11, 48);
        public static readonly EfileType CorporateReturnFL_F1120 = new EfileType(37, 2, 1, 12, 0, "CorpStateFL", "Florida Corporate Returns", 90, 11, 48);
        public static readonly EfileType CorporateExtensionFL_F7004 = new EfileType(285, 2, 2, 12, 0, "CorpStateExtFL", "Florida Corporate Extension Returns", 91, 11, 48);
        /// <summary>
        /// The four Florida quarterly rows share return type 2, subtype 6 and jurisdiction 12 and
        /// differ only in Period, 1 to 4. The first Lookup keeps them apart; for example, Lookup(2,
        /// 6, 12, 3) returns id 288.
        /// </summary>
        public static readonly EfileType CorporateQuarterlyFL_F1120_Period1 = new EfileType(286, 2, 6, 12, 1, "CorpStateQTR1FL", "Florida Corporate Quarter 1 Returns", 90, 11, 48);
        public static readonly EfileType CorporateQuarterlyFL_F1120_Period2 = new EfileType(287, 2, 6, 12, 2, "CorpStateQTR2FL", "Florida Corporate Quarter 2 Returns", 90, 11, 48);
        public static readonly EfileType CorporateQuarterlyFL_F1120_Period3 = new EfileType(288, 2, 6, 12, 3, "CorpStateQTR3FL", "Florida Corporate Quarter 3 Returns", 90, 11, 48);
        public static readonly EfileType CorporateQuarterlyFL_F1120_Period4 = new EfileType(289, 2, 6, 12, 4, "CorpStateQTR4FL", "Florida Corporate Quarter 4 Returns", 90, 11, 48);
        public static readonly EfileType CorporateReturnGA_600 = new EfileType(39, 2, 1, 13, 0, "CorpStateGA", "Georgia Corporate Returns", 6, 11, 48);
        public static readonly EfileType CorporateReturnID_Form41 = new EfileType(46, 2, 1, 16, 0, "CorpStateID", "Idaho Corporate Returns", 7, 11, 48);
        public static readonly EfileType CorporateReturnIL_1120 = new EfileType(210, 2, 1, 17, 0, "CorpStateIL", "Illinois Corporate Returns", 3, 11, 48);
        public static readonly EfileType CorporateReturnIA = new EfileType(226, 2, 1, 19, 0, "CorpStateIA", "Iowa Corporate Returns", default(int?), 11, 48);
        public static readonly EfileType CorporateReturnKS_K120 = new EfileType(51, 2, 1, 20, 0, "CorpStateKS", "Kansas Corporate Returns", 16, 11, 48);
        public static readonly EfileType CorporateReturnLA_620 = new EfileType(263, 2, 1, 22, 0, "CorpStateLA", "Louisiana Corporate Returns", 77, 11, 48);
        public static readonly EfileType CorporateReturnMD_MD500 = new EfileType(65, 2, 1, 25, 0, "CorpStateMD", "Maryland Corporate Returns", 18, 11, 48);
        /// <summary>
        /// The Maryland extension passes submission type 18, the same value as the Maryland return
        /// above it, and differs from it by subtype 2.
        /// </summary>
        public static readonly EfileType CorporateExtensionMD_MD500 = new EfileType(202, 2, 2, 25, 0, "CCorpStateExtMD", "Maryland Corporate Extension Returns", 18, 11, 48);
        public static readonly EfileType CorporateReturnMA_355 = new EfileType(59, 2, 1, 26, 0, "CorpStateMA", "Massachusetts Corporate Returns", 69, 11, 48);
        public static readonly EfileType CorporateExtensionMA_MA7004 = new EfileType(33, 2, 2, 26, 0, "CorpStateExtMA", "Massachusetts Corporate Extensions", 60, 11, 48);
        public static readonly EfileType CorporateReturnMI_MBT = new EfileType(149, 2, 1, 27, 0, "CorpStateMI", "Michigan Corporate Returns", 51, 11, 48);
        /// <summary>
        /// Unlike the other corporate rows, this one passes subtype 14, package 6 and no submission
        /// type or threshold, so both its SubmissionType and its AckThreshold are null.
        /// </summary>
        public static readonly EfileType CorporateSBTMI = new EfileType(145, 2, 14, 27, 0, "MISBT", "Michigan Single Business Tax Returns", default(int?), 6, default(int?));
        public static readonly EfileType CorporateReturnMN_CCorporation = new EfileType(73, 2, 1, 28, 0, "CorpStateMN", "Minnesota Corporate Returns", 4, 11, 48);
        public static readonly EfileType CorporateReturnMS = new EfileType(220, 2, 1, 29, 0, "CorpStateMS", "Mississippi Corporate Returns", default(int?), 11, 48);
        public static readonly EfileType CorporateReturnMO_1120 = new EfileType(77, 2, 1, 30, 0, "CorpStateMO", "Missouri Corporate Returns", 3, 11, 48);
        public static readonly EfileType CorporateReturnMT_CLT4 = new EfileType(80, 2, 1, 31, 0, "CorpStateMT", "Montana Corporate Returns", 24, 11, 48);
        public static readonly EfileType CorporateReturnNY_1120 = new EfileType(95, 2, 1, 37, 0, "CorpStateNY", "New York Corporate Returns", 3, 11, 48);
        public static readonly EfileType CorporateExtensionNY_NY5 = new EfileType(30, 2, 2, 37, 0, "CorpStateExtNY", "New York Corporate Extensions", 61, 11, 48);
        /// <summary>
        /// The New York estimated payment rows repeat the Florida scheme under jurisdiction 37. All
        /// four pass submission type 81 and use ids 292 to 295 for periods 1 to 4.
        /// </summary>
        public static readonly EfileType CorporateQuarterlyNY_CT400_Period1 = new EfileType(292, 2, 6, 37, 1, "CorpStateQTR1NY", "NY Corporate Estimated Payments Quarter 1 Returns", 81, 11, 48);
        public static readonly EfileType CorporateQuarterlyNY_CT400_Period2 = new EfileType(293, 2, 6, 37, 2, "CorpStateQTR2NY", "NY Corporate Estimated Payments Quarter 2 Returns", 81, 11, 48);
        public static readonly EfileType CorporateQuarterlyNY_CT400_Period3 = new EfileType(294, 2, 6, 37, 3, "CorpStateQTR3NY", "NY Corporate Estimated Payments Quarter 3 Returns", 81, 11, 48);
        public static readonly EfileType CorporateQuarterlyNY_CT400_Period4 = new EfileType(295, 2, 6, 37, 4, "CorpStateQTR4NY", "NY Corporate Estimated Payments Quarter 4 Returns", 81, 11, 48);

        public static readonly EfileType CorporateReturnND_Form40 = new EfileType(229, 2, 1, 39, 0, "CorpStateND", "North Dakota Corporate Returns", 78, 11, 48);
        public static readonly EfileType CorporateReturnOR_20 = new EfileType(101, 2, 1, 43, 0, "CorpStateOR", "Oregon Corporate Returns", 55, 11, 48);
        public static readonly EfileType CorporateReturnPA_1120 = new EfileType(105, 2, 1, 45, 0, "CorpStatePA", "Pennslyvania Corporate Returns", 3, 11, 48);
        public static readonly EfileType CorporateExtensionPA_PA20EXT = new EfileType(290, 2, 2, 45, 0, "CorpStateExtPA", "Pennsylvania Corporate Extension Returns", 92, 11, 48);
        public static readonly EfileType CorporateReturnRI_RI1120 = new EfileType(299, 2, 1, 47, 0, "CorpStateRI", "Rhode Island Corporate Returns", 96, 11, 48);
        public static readonly EfileType CorporateReturnSC_SC1120 = new EfileType(109, 2, 1, 48, 0, "CorpStateSC", "South Carolina Corporate Returns", 64, 11, 48);
        public static readonly EfileType CorporateReturnTN = new EfileType(232, 2, 1, 50, 0, "CorpStateTN", "Tennessee Corporate Returns", default(int?), 11, 48);

        // Corporate Federal (52)
        public static readonly EfileType CorporateReturn_1120 = new EfileType(5, 2, 1, 52, 0, "CorpFedEfile", "Federal Corporate Returns", 3, 11, 24);

        /// <summary>
        /// The federal corporate row above passes threshold 24; the state corporate rows continue
        /// with 48.
        /// </summary>
        public static readonly EfileType CorporateReturnUT_TC20 = new EfileType(112, 2, 1, 53, 0, "CorpStateUT", "Utah Corporate Returns", 12, 11, 48);
        public static readonly EfileType CorporateReturnVA = new EfileType(223, 2, 1, 56, 0, "CorpStateVA", "Virginia Corporate Returns", default(int?), 11, 48);
        public static readonly EfileType CorporateReturnWV_1120 = new EfileType(235, 2, 1, 58, 0, "CorpStateWV", "West Virginia Corporate Returns", 3, 11, 48);
        public static readonly EfileType CorporateReturnWI_Form5 = new EfileType(118, 2, 1, 59, 0, "CorpStateWI", "Winconsin Corporate Returns", 20, 11, 48);

        // NYC
        public static readonly EfileType CorporateReturnNYC_NYC3L = new EfileType(269, 2, 1, 66, 0, "CorpCityNY", "New York City Corporate Returns", 85, 11, 48);
        /// <summary>
        /// This row and the business extension with id 276 both pass package 11, subtype 2 and
        /// jurisdiction 66, and differ in return type, 2 against 14. The first Lookup keeps them
        /// apart; the package-based one does not.
        /// </summary>
        public static readonly EfileType CorporateExtensionNYC_NYCEXT = new EfileType(272, 2, 2, 66, 0, "CorpCityExtNY", "New York City Corporate Extensions", 88, 11, 48);
        /// <summary>
        /// All four NYC payment rows pass the same name, so the name does not pick out one row.
        /// They also share package, subtype 18 and jurisdiction 66, so only the first Lookup, with
        /// periods 1 to 4, separates them.
        /// </summary>
        public static readonly EfileType CorporatePaymentNYC_NYC400_Period1 = new EfileType(281, 2, 18, 66, 1, "CorpPaymentNYC", "NYC Partnership Quater 1 Payment", 83, 11, 48);
        public static readonly EfileType CorporatePaymentNYC_NYC400_Period2 = new EfileType(282, 2, 18, 66, 2, "CorpPaymentNYC", "NYC Partnership Quater 2 Payment", 83, 11, 48);
        public static readonly EfileType CorporatePaymentNYC_NYC400_Period3 = new EfileType(283, 2, 18, 66, 3, "CorpPaymentNYC", "NYC Partnership Quater 3 Payment", 83, 11, 48);
        public static readonly EfileType CorporatePaymentNYC_NYC400_Period4 = new EfileType(284, 2, 18, 66, 4, "CorpPaymentNYC", "NYC Partnership Quater 4 Payment", 83, 11, 48);

        // Partnership States
        public static readonly EfileType PartnershipReturnAL_65 = new EfileType(200, 3, 1, 1, 0, "PartnershipStateAL", "Alabama Partnership Returns", 32, 8, 48);
        /// <summary>
        /// Partnership rows pass return type 3 and mostly package 8. The name prefix varies between
        /// forms such as '1065State' and 'PartnershipState', so the name does not show the return
        /// type.
        /// </summary>
        public static readonly EfileType PartnershipReturnCA_565 = new EfileType(25, 3, 1, 6, 0, "1065StateCA", "California Partnership Returns", 48, 8, 48);
        public static readonly EfileType PartnershipReturnCO_1065 = new EfileType(205, 3, 1, 7, 0, "1065StateCO", "Colorado 1065 Returns", 40, 8, 48);
        public static readonly EfileType PartnershipReturnGA_700 = new EfileType(41, 3, 1, 13, 0, "1065StateGA", "Georgia Partnership Returns", 33, 8, 48);
        public static readonly EfileType PartnershipReturnID_Form65 = new EfileType(153, 3, 1, 16, 0, "1065StateID", "Idaho Partnership", 54, 8, 48);
        public static readonly EfileType PartnershipReturnIL_1065 = new EfileType(265, 3, 1, 17, 0, "1065StateIL", "Illinois Partnership Returns", 40, 8, 48);
        public static readonly EfileType PartnershipReturnIA = new EfileType(227, 3, 1, 19, 0, "PartnershipStateIA", "Iowa Partnership Returns", default(int?), 8, 48);
        public static readonly EfileType PartnershipReturnKS_K120SP = new EfileType(156, 3, 1, 20, 0, "1065StateKS", "KS Partnership", 36, 8, 48);
        public static readonly EfileType PartnershipReturnMD_MD510 = new EfileType(198, 3, 1, 25, 0, "PartnershipStateMD", "Maryland Partnership Returns", 35, 8, 48);
        public static readonly EfileType PartnershipExtensionMD_MD510 = new EfileType(201, 3, 2, 25, 0, "PartnershipStateMDExt", "Maryland Partnership Extension Returns", 35, 8, 48);
        public static readonly EfileType PartnershipReturnMA_Form3 = new EfileType(58, 3, 1, 26, 0, "1065StateMA", "Massachusetts Partnership Returns", 73, 8, 48);
        public static readonly EfileType PartnershipExtensionMA_MA7004 = new EfileType(199, 3, 2, 26, 0, "SCorpStateExtMA", "Massachusetts S Corporate Extensions", 60, 10, 48);
        public static readonly EfileType PartnershipReturnMI_MBT = new EfileType(151, 3, 1, 27, 0, "1065StateMI", "Michigan Partnership Returns", 53, 8, 48);
        public static readonly EfileType PartnershipReturnMN_Partnership = new EfileType(75, 3, 1, 28, 0, "1065StateMN", "Minnesota Partnership Returns", 8, 8, 48);
        public static readonly EfileType PartnershipReturnMS = new EfileType(221, 3, 1, 29, 0, "PartnershipStateMS", "Mississippi Partnership Returns", default(int?), 8, 48);
        public static readonly EfileType PartnershipReturnMT_PR1 = new EfileType(82, 3, 1, 31, 0, "1065StateMT", "Montana Partnership Returns", 68, 8, 48);
        /// <summary>
        /// Both New Jersey partnership rows pass no submission type and threshold 240, the largest
        /// value in the list.
        /// </summary>
        public static readonly EfileType PartnershipReturnNJ = new EfileType(88, 3, 1, 35, 0, "1065StateNJ", "New Jersey Partnership Returns", default(int?), 8, 240);
        public static readonly EfileType PartnershipExtensionNJ = new EfileType(89, 3, 2, 35, 0, "1065StateExtNJ", "New Jersey Partnership Extension Returns", default(int?), 8, 240);
        public static readonly EfileType PartnershipReturnNY_Form1 = new EfileType(94, 3, 1, 37, 0, "1065StateNY", "New York Partnership Returns", 58, 8, 48);
        public static readonly EfileType PartnershipExtensionNY_NY370PF = new EfileType(32, 3, 2, 37, 0, "1065StateExtNY", "New York Partnership Extensions", 63, 8, 48);
        /// <summary>
        /// This New York payment row uses subtype 18 with period 0, a single row instead of one per
        /// quarter, and threshold 96. It passes submission type 58, the same as the New York
        /// partnership return.
        /// </summary>
        public static readonly EfileType PartnershipPaymentNY_Form1 = new EfileType(155, 3, 18, 37, 0, "1065PaymentNY", "NY Partnership Paument", 58, 8, 96);
        public static readonly EfileType PartnershipReturnND_Form58 = new EfileType(230, 3, 1, 39, 0, "PartnershipStateND", "North Dakota Partnership Returns", 80, 8, 48);
        public static readonly EfileType PartnershipReturnOR_65 = new EfileType(154, 3, 1, 43, 0, "PartnershipStateOR", "Oregon Partnership Returns", 57, 8, 48);
        public static readonly EfileType PartnershipReturnPA_1065 = new EfileType(203, 3, 1, 45, 0, "1065PA", "Pennslyvania Partnership Returns", 40, 8, 48);
        /// <summary>
        /// Rhode Island's partnership row passes threshold 24, where the other state partnership
        /// rows pass 48, 96 or 240.
        /// </summary>
        public static readonly EfileType PartnershipReturnRI_RI1065 = new EfileType(301, 3, 1, 47, 0, "1065StateRI", "Rhode Island Partnership Returns", 98, 8, 24);
        public static readonly EfileType PartnershipReturnTN = new EfileType(233, 3, 1, 50, 0, "PartnershipStateTN", "Tennessee Partnership Returns", default(int?), 8, 48);

        // Partnership Federal (52)
        public static readonly EfileType PartnershipReturn_1065 = new EfileType(3, 3, 1, 52, 0, "1065FedEfile", "Partnership Federal Returns", 40, 8, 24);
        /// <summary>
        /// The federal partnership return and extension both pass jurisdiction 52 and threshold 24.
        /// Subtype, 1 against 2, tells them apart, as do their submission types, 40 and 50.
        /// </summary>
        public static readonly EfileType PartnershipExtension_7004 = new EfileType(148, 3, 2, 52, 0, "1065FedExt", "Fed Partnership Extensions", 50, 8, 24);

        public static readonly EfileType PartnershipReturnUT_TC65 = new EfileType(114, 3, 1, 53, 0, "1065StateUT", "Utah Partnership Returns", 38, 8, 48);
        public static readonly EfileType PartnershipReturnVA = new EfileType(224, 3, 1, 56, 0, "PartnershipStateVA", "Virginia Partnership Returns", default(int?), 8, 48);
        public static readonly EfileType PartnershipReturnWV_1065 = new EfileType(236, 3, 1, 58, 0, "PartnershipStateWV", "West Virginia Partnership Returns", 40, 8, 48);
        public static readonly EfileType PartnershipReturnWI_Form3 = new EfileType(120, 3, 1, 59, 0, "1065StateWI", "Winconsin Partnership Returns", 37, 8, 48);

        // NYC
        public static readonly EfileType PartnershipReturnNYC_NYC204 = new EfileType(271, 3, 1, 66, 0, "1065CityNY", "New York City Partnership Returns", 84, 8, 48);
        /// <summary>
        /// Passes the same name, '1065CityNY', as the NYC partnership return above it, so names in
        /// this list are not unique; ids and the code keys tell rows apart.
        /// </summary>
        public static readonly EfileType PartnershipExtensionNYC_NYCEXT = new EfileType(274, 3, 2, 66, 0, "1065CityNY", "New York City Partnership Extensions", 87, 8, 48);
        /// <summary>
        /// The NYC partnership quarterly payment rows, ids 277 to 280, share submission type 82 and
        /// are keyed by Period 1 to 4 under subtype 18.
        /// </summary>
        public static readonly EfileType PartnershipPaymentNYC_NYC5UB_Period1 = new EfileType(277, 3, 18, 66, 1, "1065PaymentNYC", "NYC Partnership Quater 1 Payment", 82, 8, 48);
        public static readonly EfileType PartnershipPaymentNYC_NYC5UB_Period2 = new EfileType(278, 3, 18, 66, 2, "1065PaymentNYC", "NYC Partnership Quater2 Payment", 82, 8, 48);
        public static readonly EfileType PartnershipPaymentNYC_NYC5UB_Period3 = new EfileType(279, 3, 18, 66, 3, "1065PaymentNYC", "NYC Partnership Quater3 Payment", 82, 8, 48);
        public static readonly EfileType PartnershipPaymentNYC_NYC5UB_Period4 = new EfileType(280, 3, 18, 66, 4, "1065PaymentNYC", "NYC Partnership Quater 4 Payment", 82, 8, 48);

        // NonProfit Federal (52)
        public static readonly EfileType NonProfitReturn_990 = new EfileType(7, 4, 1, 52, 0, "NonProfitFedEfile", "Federal Non-Profit Returns", 42, 5, 24);
        /// <summary>
        /// The non-profit rows pass return type 4, package 5 and threshold 24. The return and the
        /// extension differ in subtype and in submission type, 42 against 45.
        /// </summary>
        public static readonly EfileType NonProfitExtension_990PF = new EfileType(8, 4, 2, 52, 0, "NonProfitFedExt", "Federal Non-Profit Extension Returns", 45, 5, 24);

        // Information 1099 Federal (52)
        public static readonly EfileType InformationReturn = new EfileType(16, 5, 1, 52, 0, "Information1099Efile", "Federal Information 1099 Returns", default(int?), 9, 120);
        /// <summary>
        /// The information return rows pass return type 5 and package 9. The correction row is the
        /// only row in the list with subtype 3.
        /// </summary>
        public static readonly EfileType InformationCorrection = new EfileType(144, 5, 3, 52, 0, "Information1099CORREfile", "Federal Information 1099 Correction Returns", default(int?), 9, 120);

        // Payroll Federal (52)
        public static readonly EfileType PayrollAnnual940 = new EfileType(9, 8, 5, 52, 0, "Payroll940FedEfile", "Federal Payroll 940 Returns", default(int?), 1, 24);

        /// <summary>
        /// The payroll quarterly rows repeat the per-period scheme under return type 8, subtype 6
        /// and jurisdiction 52, so Lookup(8, 6, 52, 2) returns id 13. Subtype 6 is also used by the
        /// Florida and New York corporate quarterly rows, and the return-type code keeps those
        /// apart.
        /// </summary>
        public static readonly EfileType PayrollQuarterlyPeriod1 = new EfileType(12, 8, 6, 52, 1, "Payroll941QTR1Efile", "Federal Payroll 941 Quarter 1 Return", default(int?), 2, 24);
        public static readonly EfileType PayrollQuarterlyPeriod2 = new EfileType(13, 8, 6, 52, 2, "Payroll941QTR2Efile", "Federal Payroll 941 Quarter 2 Return", default(int?), 2, 24);
        public static readonly EfileType PayrollQuarterlyPeriod3 = new EfileType(14, 8, 6, 52, 3, "Payroll941QTR3Efile", "Federal Payroll 941 Quarter 3 Return", default(int?), 2, 24);
        public static readonly EfileType PayrollQuarterlyPeriod4 = new EfileType(15, 8, 6, 52, 4, "Payroll941QTR4Efile", "Federal Payroll 941 Quarter 4 Return", default(int?), 2, 24);

        /// <summary>
        /// The PIN row and the 944 row each have their own subtype (7 and 10) and package (4 and
        /// 3). The 940 row above uses subtype 5 and package 1.
        /// </summary>
        public static readonly EfileType PayrollPin = new EfileType(10, 8, 7, 52, 0, "Payroll94XPINEfile", "Federal 94X PIN Application Returns", default(int?), 4, 24);
        public static readonly EfileType PayrollAnnual944 = new EfileType(11, 8, 10, 52, 0, "Payroll944FedEfile", "Federal Payroll 944 Returns (Annual for 941)", default(int?), 3, 24);

        // Fiduciary States
        public static readonly EfileType FiduciaryReturnMA_Form2 = new EfileType(57, 12, 1, 26, 0, "1041StateMA", "Massachusetts Fiduciary Returns", 75, 7, 48);
        /// <summary>
        /// Shares return type, jurisdiction, submission type 75 and package with the Massachusetts
        /// fiduciary return above, and is told apart by subtype 22.
        /// </summary>
        public static readonly EfileType FiduciaryGrantorMA_Form2 = new EfileType(268, 12, 22, 26, 0, "1041StateMA2G", "Massachusetts Fiduciary Grantor Returns", 75, 7, 48);
        /// <summary>
        /// The Minnesota, New York and Pennsylvania fiduciary rows pass no submission type and
        /// threshold 120, while the Massachusetts fiduciary rows pass 48.
        /// </summary>
        public static readonly EfileType FiduciaryReturnMN = new EfileType(262, 12, 1, 28, 0, "1041StateMN", "Minnesota Fiduciary Returns", default(int?), 7, 120);
        public static readonly EfileType FiduciaryReturnNY = new EfileType(93, 12, 1, 37, 0, "1041StateNY", "New York Fiduciary Returns", default(int?), 7, 120);
        public static readonly EfileType FiduciaryReturnPA = new EfileType(104, 12, 1, 45, 0, "1041StatePA", "Pennslyvania Fiduciary Returns", default(int?), 7, 120);

        // Fiduciary Federal (52)
        public static readonly EfileType FiduciaryReturn = new EfileType(4, 12, 1, 52, 0, "1041FedEfile", "Federal Fiduciary Returns", default(int?), 7, 48);

        // WI
        public static readonly EfileType FiduciaryReturnWI_ScheduleCC = new EfileType(298, 12, 1, 59, 1, "1041StateWIClose", "Wisconsin Fiduciary Closing Return", 94, 7, 48);
        /// <summary>
        /// Together with the closing row above, this row shares return type 12, subtype 1 and
        /// jurisdiction 59. Lookup(12, 1, 59, 0) returns id 297 and Lookup(12, 1, 59, 1) returns id
        /// 298. Their submission types also differ, 95 against 94.
        /// </summary>
        public static readonly EfileType FiduciaryReturnWI_Form2 = new EfileType(297, 12, 1, 59, 0, "1041StateWI", "Wisconsin Fiduciary Returns", 95, 7, 48);


        // SCORP States
        public static readonly EfileType SCORPReturnAL_20S = new EfileType(19, 13, 1, 1, 0, "SCorpStateAL", "Alabama S Corporate Returns", 2, 10, 48);
        /// <summary>
        /// S corporation rows pass return type 13 and package 10. The state rows pass threshold 48,
        /// except the New York return and extension, which pass 96. The Louisiana row passes
        /// submission type 77, the same value as the Louisiana corporate row.
        /// </summary>
        public static readonly EfileType SCORPReturnCA_100S = new EfileType(24, 13, 1, 6, 0, "SCorpStateCA", "California S Corporate Returns", 47, 10, 48);
        public static readonly EfileType SCORPReturnCO_1120S = new EfileType(27, 13, 1, 7, 0, "SCorpStateCO", "Colorado S Corporate Returns", 15, 10, 48);
        public static readonly EfileType SCORPReturnGA_600S = new EfileType(40, 13, 1, 13, 0, "SCorpStateGA", "Georgia S Corporate Returns", 13, 10, 48);
        public static readonly EfileType SCORPReturnID_Form41S = new EfileType(47, 13, 1, 16, 0, "SCorpStateID", "Idaho S Corporate Returns", 9, 10, 48);
        public static readonly EfileType SCORPReturnIL_1120S = new EfileType(266, 13, 1, 17, 0, "SCorpStateIL", "Illinois S Corporate Returns", 15, 10, 48);
        public static readonly EfileType SCORPReturnIA = new EfileType(228, 13, 1, 19, 0, "SCorpStateIA", "Iowa SCorp Returns", default(int?), 10, 48);
        public static readonly EfileType SCORPReturnKS_K120S = new EfileType(52, 13, 1, 20, 0, "SCorpStateKS", "Kansas S Corporate Returns", 17, 10, 48);
        public static readonly EfileType SCORPReturnLA_620 = new EfileType(264, 13, 1, 22, 0, "SCorpStateLA", "Louisiana S Corporate Returns", 77, 10, 48);
        public static readonly EfileType SCORPReturnMD_MD510 = new EfileType(66, 13, 1, 25, 0, "SCorpStateMD", "Maryland S Corporate Returns", 19, 10, 48);
        /// <summary>
        /// The Maryland S corporation extension passes no submission type, unlike the Maryland S
        /// corporation return with 19.
        /// </summary>
        public static readonly EfileType SCORPExtensionMD = new EfileType(206, 13, 2, 25, 0, "SCorpStateExtMD", "Maryland S Corporation Extension Returns", default(int?), 10, 48);
        public static readonly EfileType SCORPReturnMA_355S = new EfileType(60, 13, 1, 26, 0, "SCorpStateMA", "Massachusetts S Corporate Returns", 72, 10, 48);
        public static readonly EfileType SCORPReturnMI_MBT = new EfileType(150, 13, 1, 27, 0, "SCorpStateMI", "Michigan S Corporate Returns", 52, 10, 48);
        public static readonly EfileType SCORPReturnMN_SCorporation = new EfileType(74, 13, 1, 28, 0, "SCorpStateMN", "Minnesota S Corporate Returns", 5, 10, 48);
        public static readonly EfileType SCORPReturnMS = new EfileType(222, 13, 1, 29, 0, "SCorpStateMS", "Mississippi SCorp Returns", default(int?), 10, 48);
        public static readonly EfileType SCORPReturnMO_1120S = new EfileType(197, 13, 1, 30, 0, "SCorpStateMO", "Missouri S Corporate Returns", 15, 10, 48);
        public static readonly EfileType SCORPReturnMT_CLT4S = new EfileType(81, 13, 1, 31, 0, "SCorpStateMT", "Montana S Corporate Returns", 25, 10, 48);
        public static readonly EfileType SCORPReturnNY_1120S = new EfileType(96, 13, 1, 37, 0, "SCorpStateNY", "New York S Corporate Returns", 15, 10, 96);
        public static readonly EfileType SCORPExtensionNY_NY54 = new EfileType(31, 13, 2, 37, 0, "SCorpStateExtNY", "New York S Corp Extensions", 62, 10, 96);
        public static readonly EfileType SCORPReturnND_Form60 = new EfileType(231, 13, 1, 39, 0, "SCorpStateND", "North Dakota SCorp Returns", 79, 10, 48);
        public static readonly EfileType SCORPReturnOR_20S = new EfileType(102, 13, 1, 43, 0, "SCorpStateOR", "Oregon S Corporation Returns", 56, 10, 48);
        public static readonly EfileType SCORPReturnPA_1120S = new EfileType(152, 13, 1, 45, 0, "SCorpStatePA", "Pennslyvania SCorporate Returns", 15, 10, 48);
        /// <summary>
        /// The Pennsylvania S corporation extension passes no submission type, unlike the
        /// Pennsylvania corporate extension with 92.
        /// </summary>
        public static readonly EfileType SCORPExtensionPA = new EfileType(291, 13, 2, 45, 0, "SCorpStateExtPA", "Pennsylvania S Corporate Extension Returns", default(int?), 10, 48);
        public static readonly EfileType SCORPReturnRI_RI1120S = new EfileType(300, 13, 1, 47, 0, "SCorpStateRI", "Rhode Island S Corporate Returns", 97, 10, 48);
        public static readonly EfileType SCORPReturnSC_SC1120S = new EfileType(110, 13, 1, 48, 0, "SCorpStateSC", "South Carolina S Corporate Returns", 65, 10, 48);
        public static readonly EfileType SCORPReturnTN = new EfileType(234, 13, 1, 50, 0, "SCorpStateTN", "Tennessee SCorp Returns", default(int?), 10, 48);

        // SCORP Federal (52)
        public static readonly EfileType SCORPReturn_1120S = new EfileType(6, 13, 1, 52, 0, "SCorpFedEfile", "Federal S Corporate Returns", 15, 10, 24);

        /// <summary>
        /// The federal S corporation row above passes threshold 24; the remaining state rows return
        /// to 48.
        /// </summary>
        public static readonly EfileType SCORPReturnUT_TC20S = new EfileType(113, 13, 1, 53, 0, "SCorpStateUT", "Utah S Corporation Returns", 14, 10, 48);
        public static readonly EfileType SCORPReturnVA = new EfileType(225, 13, 1, 56, 0, "SCorpStateVA", "Virginia SCorp Returns", default(int?), 10, 48);
        public static readonly EfileType SCORPReturnWV_1120S = new EfileType(237, 13, 1, 58, 0, "SCorpStateWV", "West Virginia SCorp Returns", 15, 10, 48);
        public static readonly EfileType SCORPReturnWI_Form5S = new EfileType(119, 13, 1, 59, 0, "SCorpStateWI", "Winconsin S Corporate Returns", 21, 10, 48);

        // NYC
        public static readonly EfileType SCORPReturnNYC_NYC4S = new EfileType(270, 13, 1, 66, 0, "SCorpCityNY", "New York City S Corporate Returns", 86, 10, 48);
        /// <summary>
        /// Passes submission type 88, the same as the NYC corporate extension, and differs from
        /// that row in return type (13 against 2) and in package (10 against 11).
        /// </summary>
        public static readonly EfileType SCORPExtensionNYC_NYCEXT = new EfileType(273, 13, 2, 66, 0, "SCorpCityExtNY", "New York City S Corp Extensions", 88, 10, 48);

        // Extensions
        public static readonly EfileType BusinessExtensionMA_Form3557004 = new EfileType(132, 14, 2, 26, 0, "BusExtMA", "Massachusetts Business Extension", 74, 7, 48);
        /// <summary>
        /// The business extension rows pass return type 14 for Massachusetts, federal and NYC. The
        /// Massachusetts row above passes package 7, the value the fiduciary rows use. The NYC row
        /// below passes package 11, the value the corporate rows use.
        /// </summary>
        public static readonly EfileType BusinessExtension_7004 = new EfileType(131, 14, 2, 52, 0, "FedBusExt", "Federal Business Extension", 41, default(int?), 24);
        public static readonly EfileType BusinessExtensionNYC_NYCEXT1 = new EfileType(276, 14, 2, 66, 0, "BusCityExtNY", "New York City Business Extension Returns", 89, 11, 48);

        // BankApplication (and payment), always Fed (52)
        public static readonly EfileType BankApp = new EfileType(142, 15, 1, 52, 0, "BankApplication", "Bank Application that comes in with a return", default(int?), 6, 2);

        // EmployeeBenefit, always Fed (52)
        public static readonly EfileType EmployeeBenefitReturn = new EfileType(207, 16, 1, 52, 0, "5500Efile", "Federal 5500 Efile", default(int?), 12, 48);
        /// <summary>
        /// The bank application row above passes return type 15 and threshold 2, the smallest
        /// threshold in the list. The employee benefit rows pass return type 16, package 12 and
        /// threshold 48, and differ by subtype: 1, 19, 20 and 21 for ids 207, 209, 208 and 267.
        /// </summary>
        public static readonly EfileType EmployeeBenefit = new EfileType(209, 16, 19, 52, 0, "5500ShortEfile", "Federal 5500 Short Efile", default(int?), 12, 48);
        public static readonly EfileType EmployeeBenefitAmended = new EfileType(208, 16, 20, 52, 0, "5500AmendedEfile", "Federal Amended 5500 Efile", default(int?), 12, 48);
        /// <summary>
        /// Uses id 267, outside the 207 to 209 range of the other three employee benefit rows.
        /// </summary>
        public static readonly EfileType EmployeeBenefitAmendedShort = new EfileType(267, 16, 21, 52, 0, "5500ShortAmendedEfile", "Federal Amended 5500 Short Efile", default(int?), 12, 48);
    }
}
