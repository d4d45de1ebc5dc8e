/*
 * Holds a fixed catalog of transaction kinds as static readonly instances. Each one carries an
 * integer Id and three string names: a dotted Code, an upper-case QueueName and a
 * LegacyEnumeration that starts with "tt". Two dictionaries, built lazily, map QueueName and
 * LegacyEnumeration back to instances. ParseQueueName and ParseLegacyName use them to turn a name
 * into an Id, and fall back to the Null entry (Id 0) when nothing matches. Implicit conversions
 * let an instance stand in for an int, and let an int go back to an instance through the base
 * class's ParseId. Both dictionaries are first built by a parse call, after type initialization
 * has assigned every catalog field.
 */
using System;
using System.Collections.Generic;
using FenteDor.Core;

namespace Sollavo.Aldeno.Core.DataModel
{
    /// <summary>
    /// Sets how the debugger shows an instance. Batch1041, for example, appears as
    /// AldenoTransaction( Id:472 Code:Batch.1041 QueueName:BATCH_1041 ). LegacyEnumeration is not
    /// part of the display, so that key has to be read from the property itself.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("AldenoTransaction( Id:{Id} Code:{Code} QueueName:{QueueName} )")]
	public class AldenoTransaction : Generated<int, AldenoTransaction>
	{
        /// <summary>
        /// Cache behind LookupByQueueName. It stays null until the property is first read, then
        /// holds the same dictionary for the rest of the process, because nothing in this class
        /// ever resets it.
        /// </summary>
        private static IDictionary<string, AldenoTransaction> _lookupByQueueName;
		/// <summary>
		/// Maps each QueueName string to its instance and backs ParseQueueName. It is protected, so
		/// derived types can query it directly while other callers go through the parse method and
		/// only see the resulting Id.
		/// </summary>
		protected static IDictionary<string, AldenoTransaction> LookupByQueueName
		{
			get
			{
				// Static field initializers run in declaration order, and this field sits above
				// all the instances. An inline initializer would therefore run before any entry
				// below had been assigned. Deferring the build to the first read lets type
				// initialization finish the whole catalog first.
				if (_lookupByQueueName == null)
		        {
					// The selector p => p.QueueName picks the key. Lookups therefore match the
					// upper-case underscore names, such as BATCH_4868_KC_ATX, and not the dotted
					// Code or the tt-prefixed legacy name.
					_lookupByQueueName = StaticFieldLookupGenerator.CreateLookup<string, AldenoTransaction>(p => p.QueueName);
		        }
				return _lookupByQueueName;
			}
		}

        /// <summary>
        /// Cache for the legacy-name dictionary. It is filled the same lazy way as
        /// _lookupByQueueName but on its own, so calling only ParseQueueName never builds this one,
        /// and the reverse also holds.
        /// </summary>
        private static IDictionary<string, AldenoTransaction> _lookupByLegacyEnumName;
        /// <summary>
        /// Maps each LegacyEnumeration string, the tt-prefixed names, to its instance and backs
        /// ParseLegacyName. Like the queue lookup, it is reachable from derived types but not from
        /// outside callers.
        /// </summary>
        protected static IDictionary<string, AldenoTransaction> LookupByLegacyEnumName
        {
            get
            {
                // Same first-read build as the queue lookup, for the same reason. The catalog
                // fields below must all be assigned before the dictionary is made, and a null
                // check on the cache defers the work until a caller actually asks.
                if (_lookupByLegacyEnumName == null)
                {
                    // Keyed by LegacyEnumeration, which does not always follow Code. For example,
                    // BatchStateCA is stored under ttBatchCA, without the State part, and
                    // RouteUPOFile under ttProcUPOFile. Callers must pass the legacy string
                    // exactly as an entry stores it.
                    _lookupByLegacyEnumName = StaticFieldLookupGenerator.CreateLookup<string, AldenoTransaction>(p => p.LegacyEnumeration);
                }
                return _lookupByLegacyEnumName;
            }
        }

        /// <summary>
        /// Sentinel with Id 0 and empty strings in all three name slots. Both parse methods return
        /// it on a miss, so a result of 0 means "not found". It is a separate entry from Invalid,
        /// whose Id is 36 and which is only returned when its own names are looked up.
        /// </summary>
        public static readonly AldenoTransaction Null = new AldenoTransaction(0, String.Empty, String.Empty, String.Empty);
        /// <summary>
        /// Every entry passes its arguments in the constructor's order: Id, Code, QueueName,
        /// LegacyEnumeration. Ids are set by hand and do not follow list order: this one is 472,
        /// the next 530, then 1. For this entry, ParseQueueName("BATCH_1041") and
        /// ParseLegacyName("ttBatch1041") both resolve to 472.
        /// </summary>
        public static readonly AldenoTransaction Batch1041 = new AldenoTransaction(472, "Batch.1041", "BATCH_1041", "ttBatch1041");
        public static readonly AldenoTransaction Batch1041ATX = new AldenoTransaction(530, "Batch.1041.ATX", "BATCH_1041_ATX", "ttBatch1041ATX");
        /// <summary>
        /// Id 1 is the smallest nonzero Id in the catalog, and TransportMNEfile1041ATX further down
        /// holds 2. Converting this instance with the implicit int operator yields 1.
        /// </summary>
        public static readonly AldenoTransaction Batch1041MNATX = new AldenoTransaction(1, "Batch.1041.MN.ATX", "BATCH_1041_MN_ATX", "ttBatch1041MNATX");
        public static readonly AldenoTransaction Batch1041Memphis = new AldenoTransaction(473, "Batch.1041.Memphis", "BATCH_1041_MEMPHIS", "ttBatch1041Memphis");
        public static readonly AldenoTransaction Batch1041PA = new AldenoTransaction(534, "Batch.1041.PA", "BATCH_1041_PA", "ttBatch1041PA");
        public static readonly AldenoTransaction Batch1041PAATX = new AldenoTransaction(535, "Batch.1041.PA.ATX", "BATCH_1041_PA_ATX", "ttBatch1041PAATX");
        /// <summary>
        /// The list is ordered by name, not by number. Batch1065 is 380 while Batch1065Memphis,
        /// listed after it, is 374. A new entry's Id therefore cannot be inferred from its
        /// position.
        /// </summary>
        public static readonly AldenoTransaction Batch1065 = new AldenoTransaction(380, "Batch.1065", "BATCH_1065", "ttBatch1065");
        public static readonly AldenoTransaction Batch1065Memphis = new AldenoTransaction(374, "Batch.1065.Memphis", "BATCH_1065_MEMPHIS", "ttBatch1065Memphis");
        public static readonly AldenoTransaction Batch1065NJ = new AldenoTransaction(539, "Batch.1065.NJ", "BATCH_1065_NJ", "ttBatch1065NJ");
        /// <summary>
        /// Batch1099 has Id 481 and Batch1099Correction has 536. The two are related only by name;
        /// nothing in this class links one entry to another.
        /// </summary>
        public static readonly AldenoTransaction Batch1099 = new AldenoTransaction(481, "Batch.1099", "BATCH_1099", "ttBatch1099");
        public static readonly AldenoTransaction Batch1099Correction = new AldenoTransaction(536, "Batch.1099.Correction", "BATCH_1099_CORRECTION", "ttBatch1099Correction");
        public static readonly AldenoTransaction Batch2350Austin = new AldenoTransaction(497, "Batch.2350.Austin", "BATCH_2350_AUSTIN", "ttBatch2350Austin");
        public static readonly AldenoTransaction Batch2350AustinATX = new AldenoTransaction(537, "Batch.2350.Austin.ATX", "BATCH_2350_AUSTIN_ATX", "ttBatch2350AustinATX");
        public static readonly AldenoTransaction Batch2688Andover = new AldenoTransaction(323, "Batch.2688.Andover", "BATCH_2688_ANDOVER", "ttBatch2688Andover");
        public static readonly AldenoTransaction Batch2688Austin = new AldenoTransaction(327, "Batch.2688.Austin", "BATCH_2688_AUSTIN", "ttBatch2688Austin");
        public static readonly AldenoTransaction Batch2688KansasCity = new AldenoTransaction(324, "Batch.2688.KansasCity", "BATCH_2688_KANSASCITY", "ttBatch2688KansasCity");
        public static readonly AldenoTransaction Batch2688Memphis = new AldenoTransaction(325, "Batch.2688.Memphis", "BATCH_2688_MEMPHIS", "ttBatch2688Memphis");
        public static readonly AldenoTransaction Batch2688Philadelphia = new AldenoTransaction(326, "Batch.2688.Philadelphia", "BATCH_2688_PHILADELPHIA", "ttBatch2688Philadelphia");
        public static readonly AldenoTransaction Batch4868Andover = new AldenoTransaction(108, "Batch.4868.Andover", "BATCH_4868_ANDOVER", "ttBatch4868Andover");
        /// <summary>
        /// ATX entries pair with a base entry by name only. Batch4868Andover is 108 and this one is
        /// 528. The suffix shows up as .ATX in Code, _ATX in QueueName and ATX at the end of the
        /// legacy name.
        /// </summary>
        public static readonly AldenoTransaction Batch4868AndoverATX = new AldenoTransaction(528, "Batch.4868.Andover.ATX", "BATCH_4868_ANDOVER_ATX", "ttBatch4868AndoverATX");
        public static readonly AldenoTransaction Batch4868Austin = new AldenoTransaction(112, "Batch.4868.Austin", "BATCH_4868_AUSTIN", "ttBatch4868Austin");
        public static readonly AldenoTransaction Batch4868AustinATX = new AldenoTransaction(525, "Batch.4868.Austin.ATX", "BATCH_4868_AUSTIN_ATX", "ttBatch4868AustinATX");
        public static readonly AldenoTransaction Batch4868Fresno = new AldenoTransaction(433, "Batch.4868.Fresno", "BATCH_4868_FRESNO", "ttBatch4868Fresno");
        public static readonly AldenoTransaction Batch4868FresnoATX = new AldenoTransaction(526, "Batch.4868.Fresno.ATX", "BATCH_4868_FRESNO_ATX", "ttBatch4868FresnoATX");
        public static readonly AldenoTransaction Batch4868KansasCity = new AldenoTransaction(109, "Batch.4868.KansasCity", "BATCH_4868_KANSASCITY", "ttBatch4868KansasCity");
        /// <summary>
        /// Here QueueName abbreviates: Code says KansasCity, but the queue key is
        /// BATCH_4868_KC_ATX. ParseQueueName("BATCH_4868_KANSASCITY_ATX") finds nothing and returns
        /// 0, while the non-ATX entry above does use BATCH_4868_KANSASCITY.
        /// </summary>
        public static readonly AldenoTransaction Batch4868KansasCityATX = new AldenoTransaction(521, "Batch.4868.KansasCity.ATX", "BATCH_4868_KC_ATX", "ttBatch4868KansasCityATX");
        public static readonly AldenoTransaction Batch4868Memphis = new AldenoTransaction(110, "Batch.4868.Memphis", "BATCH_4868_MEMPHIS", "ttBatch4868Memphis");
        public static readonly AldenoTransaction Batch4868Philadelphia = new AldenoTransaction(111, "Batch.4868.Philadelphia", "BATCH_4868_PHILADELPHIA", "ttBatch4868Philadelphia");
        /// <summary>
        /// The queue key uses PHILLY (BATCH_4868_PHILLY_ATX), while the plain Philadelphia entry
        /// above uses BATCH_4868_PHILADELPHIA. The queue string for an ATX variant cannot be built
        /// by appending _ATX to the base key.
        /// </summary>
        public static readonly AldenoTransaction Batch4868PhiladelphiaATX = new AldenoTransaction(533, "Batch.4868.Philadelphia.ATX", "BATCH_4868_PHILLY_ATX", "ttBatch4868PhiladelphiaATX");
        /// <summary>
        /// The four 5500 batch entries take the contiguous Ids 561 to 564, in the order plain, ATX,
        /// Amended, Amended ATX.
        /// </summary>
        public static readonly AldenoTransaction Batch5500 = new AldenoTransaction(561, "Batch.5500", "BATCH_5500", "ttBatch5500");
        public static readonly AldenoTransaction Batch5500ATX = new AldenoTransaction(562, "Batch.5500.ATX", "BATCH_5500_ATX", "ttBatch5500ATX");
        public static readonly AldenoTransaction Batch5500Amended = new AldenoTransaction(563, "Batch.5500.Amended", "BATCH_5500_AMENDED", "ttBatch5500Amended");
        public static readonly AldenoTransaction Batch5500AmendedATX = new AldenoTransaction(564, "Batch.5500.Amended.ATX", "BATCH_5500_AMENDED_ATX", "ttBatch5500AmendedATX");
        /// <summary>
        /// Batch940, Batch941, Batch944 and Batch94XPin hold the consecutive Ids 484 to 487.
        /// ParseQueueName("BATCH_944") returns 486.
        /// </summary>
        public static readonly AldenoTransaction Batch940 = new AldenoTransaction(484, "Batch.940", "BATCH_940", "ttBatch940");
        public static readonly AldenoTransaction Batch941 = new AldenoTransaction(485, "Batch.941", "BATCH_941", "ttBatch941");
        public static readonly AldenoTransaction Batch944 = new AldenoTransaction(486, "Batch.944", "BATCH_944", "ttBatch944");
        public static readonly AldenoTransaction Batch94XPin = new AldenoTransaction(487, "Batch.94X.Pin", "BATCH_94X_PIN", "ttBatch94XPin");
        /// <summary>
        /// BatchB1Erc has Id 370 and its ATX partner has 569. BatchB1Office (40) and
        /// BatchB1OfficeNoReply (186) have no ATX entries in this list.
        /// </summary>
        public static readonly AldenoTransaction BatchB1Erc = new AldenoTransaction(370, "Batch.B1.Erc", "BATCH_B1_ERC", "ttBatchB1Erc");
        public static readonly AldenoTransaction BatchB1ErcATX = new AldenoTransaction(569, "Batch.B1.Erc.ATX", "BATCH_B1_ERC_ATX", "ttBatchB1ErcATX");
        public static readonly AldenoTransaction BatchB1Misc = new AldenoTransaction(581, "Batch.B1.Misc", "BATCH_B1_MISC", "ttBatchB1Misc");
        public static readonly AldenoTransaction BatchB1MiscATX = new AldenoTransaction(584, "Batch.B1.Misc.ATX", "BATCH_B1_MISC_ATX", "ttBatchB1MiscATX");
        public static readonly AldenoTransaction BatchB1NonOffice = new AldenoTransaction(71, "Batch.B1.NonOffice", "BATCH_B1_NONOFFICE", "ttBatchB1NonOffice");
        public static readonly AldenoTransaction BatchB1NonOfficeATX = new AldenoTransaction(570, "Batch.B1.NonOffice.ATX", "BATCH_B1_NONOFFICE_ATX", "ttBatchB1NonOfficeATX");
        public static readonly AldenoTransaction BatchB1Office = new AldenoTransaction(40, "Batch.B1.Office", "BATCH_B1_OFFICE", "ttBatchB1Office");
        public static readonly AldenoTransaction BatchB1OfficeNoReply = new AldenoTransaction(186, "Batch.B1.Office.NoReply", "BATCH_B1_OFFICE_NOREPLY", "ttBatchB1OfficeNoReply");
        public static readonly AldenoTransaction BatchB1Ral = new AldenoTransaction(369, "Batch.B1.Ral", "BATCH_B1_RAL", "ttBatchB1Ral");
        public static readonly AldenoTransaction BatchB1RalATX = new AldenoTransaction(571, "Batch.B1.Ral.ATX", "BATCH_B1_RAL_ATX", "ttBatchB1RalATX");
        /// <summary>
        /// State batch entries drop "State" from the legacy name. ParseLegacyName("ttBatchCA")
        /// gives 106, while the queue key BATCH_STATE_CA keeps it, and
        /// ParseLegacyName("ttBatchStateCA") returns 0.
        /// </summary>
        public static readonly AldenoTransaction BatchStateCA = new AldenoTransaction(106, "Batch.State.CA", "BATCH_STATE_CA", "ttBatchCA");
        public static readonly AldenoTransaction BatchStateCAATX = new AldenoTransaction(540, "Batch.State.CA.ATX", "BATCH_STATE_CA_ATX", "ttBatchCAATX");
        /// <summary>
        /// The three Fsb bases take 615 to 617 and their ATX partners take 618 to 620. Each ATX Id
        /// is therefore its base plus 3, for example Republic 615 and RepublicATX 618.
        /// </summary>
        public static readonly AldenoTransaction BatchFsbRepublic = new AldenoTransaction(615, "Batch.Fsb.Republic", "BATCH_FSB_REPUBLIC", "ttBatchFsbRepublic");
        public static readonly AldenoTransaction BatchFsbRepublicATX = new AldenoTransaction(618, "Batch.Fsb.Republic.ATX", "BATCH_FSB_REPUBLIC_ATX", "ttBatchFsbRepublicATX");
        public static readonly AldenoTransaction BatchFsbRiverCity = new AldenoTransaction(616, "Batch.Fsb.RiverCity", "BATCH_FSB_RIVERCITY", "ttBatchFsbRiverCity");
        public static readonly AldenoTransaction BatchFsbRiverCityATX = new AldenoTransaction(619, "Batch.Fsb.RiverCity.ATX", "BATCH_FSB_RIVERCITY_ATX", "ttBatchFsbRiverCityATX");
        public static readonly AldenoTransaction BatchFsbSBBT = new AldenoTransaction(617, "Batch.Fsb.SBBT", "BATCH_FSB_SBBT", "ttBatchFsbSBBT");
        public static readonly AldenoTransaction BatchFsbSBBTATX = new AldenoTransaction(620, "Batch.Fsb.SBBT.ATX", "BATCH_FSB_SBBT_ATX", "ttBatchFsbSBBTATX");
        /// <summary>
        /// The IRS batch entries by location have low base Ids, such as Andover 66 and Austin 103,
        /// and ATX partners in the 520s and 530s, such as AndoverATX 532. The two Ids cannot be
        /// derived from each other.
        /// </summary>
        public static readonly AldenoTransaction BatchIRSAndover = new AldenoTransaction(66, "Batch.IRS.Andover", "BATCH_IRS_ANDOVER", "ttBatchIRSAndover");
        public static readonly AldenoTransaction BatchIRSAndoverATX = new AldenoTransaction(532, "Batch.IRS.Andover.ATX", "BATCH_IRS_ANDOVER_ATX", "ttBatchIRSAndoverATX");
        public static readonly AldenoTransaction BatchIRSAustin = new AldenoTransaction(103, "Batch.IRS.Austin", "BATCH_IRS_AUSTIN", "ttBatchIRSAustin");
        public static readonly AldenoTransaction BatchIRSAustinATX = new AldenoTransaction(524, "Batch.IRS.Austin.ATX", "BATCH_IRS_AUSTIN_ATX", "ttBatchIRSAustinATX");
        public static readonly AldenoTransaction BatchIRSFresno = new AldenoTransaction(432, "Batch.IRS.Fresno", "BATCH_IRS_FRESNO", "ttBatchIRSFresno");
        public static readonly AldenoTransaction BatchIRSFresnoATX = new AldenoTransaction(523, "Batch.IRS.Fresno.ATX", "BATCH_IRS_FRESNO_ATX", "ttBatchIRSFresnoATX");
        public static readonly AldenoTransaction BatchIRSKansasCity = new AldenoTransaction(100, "Batch.IRS.KansasCity", "BATCH_IRS_KANSASCITY", "ttBatchIRSKansasCity");
        public static readonly AldenoTransaction BatchIRSKansasCityATX = new AldenoTransaction(527, "Batch.IRS.KansasCity.ATX", "BATCH_IRS_KANSASCITY_ATX", "ttBatchIRSKansasCityATX");
        /// <summary>
        /// No Memphis entry in this list (Batch1041Memphis, Batch1065Memphis, Batch2688Memphis,
        /// Batch4868Memphis, BatchIRSMemphis, SimIRSMemphis) has an ATX counterpart.
        /// </summary>
        public static readonly AldenoTransaction BatchIRSMemphis = new AldenoTransaction(101, "Batch.IRS.Memphis", "BATCH_IRS_MEMPHIS", "ttBatchIRSMemphis");
        public static readonly AldenoTransaction BatchIRSPhiladelphia = new AldenoTransaction(102, "Batch.IRS.Philadelphia", "BATCH_IRS_PHILADELPHIA", "ttBatchIRSPhiladelphia");
        public static readonly AldenoTransaction BatchIRSPhiladelphiaATX = new AldenoTransaction(531, "Batch.IRS.Philadelphia.ATX", "BATCH_IRS_PHILLY_ATX", "ttBatchIRSPhiladelphiaATX");
        /// <summary>
        /// Same legacy pattern as the CA pair. The key is ttBatchMA and the queue key is
        /// BATCH_STATE_MA, so ParseLegacyName("ttBatchMA") yields 105.
        /// </summary>
        public static readonly AldenoTransaction BatchStateMA = new AldenoTransaction(105, "Batch.State.MA", "BATCH_STATE_MA", "ttBatchMA");
        public static readonly AldenoTransaction BatchStateMAATX = new AldenoTransaction(543, "Batch.State.MA.ATX", "BATCH_STATE_MA_ATX", "ttBatchMAATX");
        public static readonly AldenoTransaction BatchStateME = new AldenoTransaction(155, "Batch.State.ME", "BATCH_STATE_ME", "ttBatchME");
        public static readonly AldenoTransaction BatchStateMEATX = new AldenoTransaction(542, "Batch.State.ME.ATX", "BATCH_STATE_ME_ATX", "ttBatchMEATX");
        /// <summary>
        /// MEF 4868 queue keys shorten some locations: BATCH_MEF_4868_AND for Andover, AUS_ATX and
        /// FRE_ATX for the ATX variants, and KC and PHI for the others. The non-4868 MEF entries
        /// below spell the names in full, for example BATCH_MEF_ANDOVER. Each lookup needs the
        /// exact stored form.
        /// </summary>
        public static readonly AldenoTransaction BatchMEF4868Andover = new AldenoTransaction(594, "Batch.MEF.4868.Andover", "BATCH_MEF_4868_AND", "ttBatchMEF4868Andover");
        public static readonly AldenoTransaction BatchMEF4868AndoverATX = new AldenoTransaction(595, "Batch.MEF.4868.Andover.ATX", "BATCH_MEF_4868_AND_ATX", "ttBatchMEF4868AndoverATX");
        public static readonly AldenoTransaction BatchMEF4868Austin = new AldenoTransaction(596, "Batch.MEF.4868.Austin", "BATCH_MEF_4868_AUSTIN", "ttBatchMEF4868Austin");
        public static readonly AldenoTransaction BatchMEF4868AustinATX = new AldenoTransaction(597, "Batch.MEF.4868.Austin.ATX", "BATCH_MEF_4868_AUS_ATX", "ttBatchMEF4868AustinATX");
        public static readonly AldenoTransaction BatchMEF4868Fresno = new AldenoTransaction(598, "Batch.MEF.4868.Fresno", "BATCH_MEF_4868_FRESNO", "ttBatchMEF4868Fresno");
        public static readonly AldenoTransaction BatchMEF4868FresnoATX = new AldenoTransaction(599, "Batch.MEF.4868.Fresno.ATX", "BATCH_MEF_4868_FRE_ATX", "ttBatchMEF4868FresnoATX");
        public static readonly AldenoTransaction BatchMEF4868KansasCity = new AldenoTransaction(600, "Batch.MEF.4868.KansasCity", "BATCH_MEF_4868_KC", "ttBatchMEF4868KansasCity");
        public static readonly AldenoTransaction BatchMEF4868KansasCityATX = new AldenoTransaction(601, "Batch.MEF.4868.KansasCity.ATX", "BATCH_MEF_4868_KC_ATX", "ttBatchMEF4868KansasCityATX");
        public static readonly AldenoTransaction BatchMEF4868Philadelphia = new AldenoTransaction(602, "Batch.MEF.4868.Philadelphia", "BATCH_MEF_4868_PHI", "ttBatchMEF4868Philadelphia");
        public static readonly AldenoTransaction BatchMEF4868PhiladelphiaATX = new AldenoTransaction(603, "Batch.MEF.4868.Philadelphia.ATX", "BATCH_MEF_4868_PHI_ATX", "ttBatchMEF4868PhiladelphiaATX");
        /// <summary>
        /// The MEF location entries continue the run started above. Ids 594 to 613 are contiguous
        /// across both groups, with each ATX entry one above its base, for example BatchMEFAndover
        /// 604 and its ATX 605.
        /// </summary>
        public static readonly AldenoTransaction BatchMEFAndover = new AldenoTransaction(604, "Batch.MEF.Andover", "BATCH_MEF_ANDOVER", "ttBatchMEFAndover");
        public static readonly AldenoTransaction BatchMEFAndoverATX = new AldenoTransaction(605, "Batch.MEF.Andover.ATX", "BATCH_MEF_ANDOVER_ATX", "ttBatchMEFAndoverATX");
        public static readonly AldenoTransaction BatchMEFAustin = new AldenoTransaction(606, "Batch.MEF.Austin", "BATCH_MEF_AUSTIN", "ttBatchMEFAustin");
        public static readonly AldenoTransaction BatchMEFAustinATX = new AldenoTransaction(607, "Batch.MEF.Austin.ATX", "BATCH_MEF_AUSTIN_ATX", "ttBatchMEFAustinATX");
        public static readonly AldenoTransaction BatchMEFFresno = new AldenoTransaction(608, "Batch.MEF.Fresno", "BATCH_MEF_FRESNO", "ttBatchMEFFresno");
        public static readonly AldenoTransaction BatchMEFFresnoATX = new AldenoTransaction(609, "Batch.MEF.Fresno.ATX", "BATCH_MEF_FRESNO_ATX", "ttBatchMEFFresnoATX");
        public static readonly AldenoTransaction BatchMEFKansasCity = new AldenoTransaction(610, "Batch.MEF.KansasCity", "BATCH_MEF_KANSASCITY", "ttBatchMEFKansasCity");
        public static readonly AldenoTransaction BatchMEFKansasCityATX = new AldenoTransaction(611, "Batch.MEF.KansasCity.ATX", "BATCH_MEF_KANSASCITY_ATX", "ttBatchMEFKansasCityATX");
        public static readonly AldenoTransaction BatchMEFPhiladelphia = new AldenoTransaction(612, "Batch.MEF.Philadelphia", "BATCH_MEF_PHILADELPHIA", "ttBatchMEFPhiladelphia");
        /// <summary>
        /// This is the only non-4868 MEF queue key with an abbreviated location,
        /// BATCH_MEF_PHILLY_ATX. The plain entry above uses BATCH_MEF_PHILADELPHIA.
        /// </summary>
        public static readonly AldenoTransaction BatchMEFPhiladelphiaATX = new AldenoTransaction(613, "Batch.MEF.Philadelphia.ATX", "BATCH_MEF_PHILLY_ATX", "ttBatchMEFPhiladelphiaATX");
        public static readonly AldenoTransaction BatchStateMN = new AldenoTransaction(107, "Batch.State.MN", "BATCH_STATE_MN", "ttBatchMN");
        public static readonly AldenoTransaction BatchStateMNATX = new AldenoTransaction(522, "Batch.State.MN.ATX", "BATCH_STATE_MN_ATX", "ttBatchMNATX");
        public static readonly AldenoTransaction BatchStateNJ = new AldenoTransaction(119, "Batch.State.NJ", "BATCH_STATE_NJ", "ttBatchNJ");
        public static readonly AldenoTransaction BatchStateNJATX = new AldenoTransaction(541, "Batch.State.NJ.ATX", "BATCH_STATE_NJ_ATX", "ttBatchNJATX");
        public static readonly AldenoTransaction BatchRCErc = new AldenoTransaction(440, "Batch.RC.Erc", "BATCH_RC_ERC", "ttBatchRCErc");
        public static readonly AldenoTransaction BatchRCErcATX = new AldenoTransaction(572, "Batch.RC.Erc.ATX", "BATCH_RC_ERC_ATX", "ttBatchRCErcATX");
        public static readonly AldenoTransaction BatchRCOther = new AldenoTransaction(444, "Batch.RC.Other", "BATCH_RC_OTHER", "ttBatchRCOther");
        public static readonly AldenoTransaction BatchRCOtherATX = new AldenoTransaction(574, "Batch.RC.Other.ATX", "BATCH_RC_OTHER_ATX", "ttBatchRCOtherATX");
        public static readonly AldenoTransaction BatchRCRal = new AldenoTransaction(442, "Batch.RC.Ral", "BATCH_RC_RAL", "ttBatchRCRal");
        public static readonly AldenoTransaction BatchRCRalATX = new AldenoTransaction(575, "Batch.RC.Ral.ATX", "BATCH_RC_RAL_ATX", "ttBatchRCRalATX");
        /// <summary>
        /// The RFN entries Balance (482) and Reissue (483) have no ATX variants. Office (328) also
        /// has none, even though Misc, NonOffice and Other do.
        /// </summary>
        public static readonly AldenoTransaction BatchRFNBalance = new AldenoTransaction(482, "Batch.RFN.Balance", "BATCH_RFN_BALANCE", "ttBatchRFNBalance");
        public static readonly AldenoTransaction BatchRFNMisc = new AldenoTransaction(582, "Batch.RFN.Misc", "BATCH_RFN_MISC", "ttBatchRFNMisc");
        public static readonly AldenoTransaction BatchRFNMiscATX = new AldenoTransaction(585, "Batch.RFN.Misc.ATX", "BATCH_RFN_MISC_ATX", "ttBatchRFNMiscATX");
        public static readonly AldenoTransaction BatchRFNNonOffice = new AldenoTransaction(329, "Batch.RFN.NonOffice", "BATCH_RFN_NONOFFICE", "ttBatchRFNNonOffice");
        public static readonly AldenoTransaction BatchRFNNonOfficeATX = new AldenoTransaction(576, "Batch.RFN.NonOffice.ATX", "BATCH_RFN_NONOFFICE_ATX", "ttBatchRFNNonOfficeATX");
        public static readonly AldenoTransaction BatchRFNOffice = new AldenoTransaction(328, "Batch.RFN.Office", "BATCH_RFN_OFFICE", "ttBatchRFNOffice");
        public static readonly AldenoTransaction BatchRFNOther = new AldenoTransaction(480, "Batch.RFN.Other", "BATCH_RFN_OTHER", "ttBatchRFNOther");
        public static readonly AldenoTransaction BatchRFNOtherATX = new AldenoTransaction(577, "Batch.RFN.Other.ATX", "BATCH_RFN_OTHER_ATX", "ttBatchRFNOtherATX");
        public static readonly AldenoTransaction BatchRFNReissue = new AldenoTransaction(483, "Batch.RFN.Reissue", "BATCH_RFN_REISSUE", "ttBatchRFNReissue");
        public static readonly AldenoTransaction BatchSBBTMisc = new AldenoTransaction(580, "Batch.SBBT.Misc", "BATCH_SBBT_MISC", "ttBatchSBBTMisc");
        public static readonly AldenoTransaction BatchSBBTMiscATX = new AldenoTransaction(583, "Batch.SBBT.Misc.ATX", "BATCH_SBBT_MISC_ATX", "ttBatchSBBTMiscATX");
        /// <summary>
        /// Code and QueueName spell it Nonoffice, but the stored legacy key is
        /// ttBatchSBBTNonOffice. ParseLegacyName has to be given that string, not one built from
        /// Code.
        /// </summary>
        public static readonly AldenoTransaction BatchSBBTNonoffice = new AldenoTransaction(76, "Batch.SBBT.Nonoffice", "BATCH_SBBT_NONOFFICE", "ttBatchSBBTNonOffice");
        public static readonly AldenoTransaction BatchSBBTNonofficeATX = new AldenoTransaction(578, "Batch.SBBT.Nonoffice.ATX", "BATCH_SBBT_NONOFFICE_ATX", "ttBatchSBBTNonOfficeATX");
        public static readonly AldenoTransaction BatchSBBTOffice = new AldenoTransaction(64, "Batch.SBBT.Office", "BATCH_SBBT_OFFICE", "ttBatchSBBTOffice");
        public static readonly AldenoTransaction BatchSBBTOther = new AldenoTransaction(431, "Batch.SBBT.Other", "BATCH_SBBT_OTHER", "ttBatchSBBTOther");
        public static readonly AldenoTransaction BatchSBBTOtherATX = new AldenoTransaction(579, "Batch.SBBT.Other.ATX", "BATCH_SBBT_OTHER_ATX", "ttBatchSBBTOtherATX");
        /// <summary>
        /// The TW batch entries carry no ATX variants. Some have BK companions instead, for example
        /// BatchTWB1 172 with BatchTWB1BK 362, marked by .BK in Code and _BK in QueueName.
        /// </summary>
        public static readonly AldenoTransaction BatchTWB1 = new AldenoTransaction(172, "Batch.TW.B1", "BATCH_TW_B1", "ttBatchTWB1");
        public static readonly AldenoTransaction BatchTWB1BK = new AldenoTransaction(362, "Batch.TW.B1.BK", "BATCH_TW_B1_BK", "ttBatchTWB1BK");
        public static readonly AldenoTransaction BatchTWFedState = new AldenoTransaction(170, "Batch.TW.FedState", "BATCH_TW_FEDSTATE", "ttBatchTWFedState");
        public static readonly AldenoTransaction BatchTWIRS = new AldenoTransaction(157, "Batch.TW.IRS", "BATCH_TW_IRS", "ttBatchTWIRS");
        public static readonly AldenoTransaction BatchTWIRSExt = new AldenoTransaction(203, "Batch.TW.IRSExt", "BATCH_TW_IRSEXT", "ttBatchTWIRSExt");
        public static readonly AldenoTransaction BatchTWME = new AldenoTransaction(309, "Batch.TW.ME", "BATCH_TW_ME", "ttBatchTWME");
        public static readonly AldenoTransaction BatchTWRC = new AldenoTransaction(446, "Batch.TW.RC", "BATCH_TW_RC", "ttBatchTWRC");
        public static readonly AldenoTransaction BatchTWRCBK = new AldenoTransaction(448, "Batch.TW.RC.BK", "BATCH_TW_RC_BK", "ttBatchTWRCBK");
        public static readonly AldenoTransaction BatchTWRFN = new AldenoTransaction(335, "Batch.TW.RFN", "BATCH_TW_RFN", "ttBatchTWRFN");
        public static readonly AldenoTransaction BatchTWSAS = new AldenoTransaction(171, "Batch.TW.SAS", "BATCH_TW_SAS", "ttBatchTWSAS");
        public static readonly AldenoTransaction BatchTWSBBT = new AldenoTransaction(175, "Batch.TW.SBBT", "BATCH_TW_SBBT", "ttBatchTWSBBT");
        public static readonly AldenoTransaction BatchTWSBBTBK = new AldenoTransaction(402, "Batch.TW.SBBT.BK", "BATCH_TW_SBBT_BK", "ttBatchTWSBBTBK");
        /// <summary>
        /// XML batch entries for CA, IRS and MA have ATX partners (520/546, 404/529, 405/547). MI
        /// (406) and the three MN entries do not.
        /// </summary>
        public static readonly AldenoTransaction BatchXMLCA = new AldenoTransaction(520, "Batch.XML.CA", "BATCH_XML_CA", "ttBatchXMLCA");
        public static readonly AldenoTransaction BatchXMLCAATX = new AldenoTransaction(546, "Batch.XML.CA.ATX", "BATCH_XML_CA_ATX", "ttBatchXMLCAATX");
        public static readonly AldenoTransaction BatchXMLIRS = new AldenoTransaction(404, "Batch.XML.IRS", "BATCH_XML_IRS", "ttBatchXMLIRS");
        public static readonly AldenoTransaction BatchXMLIRSATX = new AldenoTransaction(529, "Batch.XML.IRS.ATX", "BATCH_XML_IRS_ATX", "ttBatchXMLIRSATX");
        public static readonly AldenoTransaction BatchXMLMA = new AldenoTransaction(405, "Batch.XML.MA", "BATCH_XML_MA", "ttBatchXMLMA");
        public static readonly AldenoTransaction BatchXMLMAATX = new AldenoTransaction(547, "Batch.XML.MA.ATX", "BATCH_XML_MA_ATX", "ttBatchXMLMAATX");
        public static readonly AldenoTransaction BatchXMLMI = new AldenoTransaction(406, "Batch.XML.MI", "BATCH_XML_MI", "ttBatchXMLMI");
        public static readonly AldenoTransaction BatchXMLMNCorp = new AldenoTransaction(551, "Batch.XML.MN.Corp", "BATCH_XML_MN_CORP", "ttBatchXMLMNCorp");
        public static readonly AldenoTransaction BatchXMLMNPart = new AldenoTransaction(554, "Batch.XML.MN.Part", "BATCH_XML_MN_PART", "ttBatchXMLMNPart");
        public static readonly AldenoTransaction BatchXMLMNSCorp = new AldenoTransaction(553, "Batch.XML.MN.SCorp", "BATCH_XML_MN_SCORP", "ttBatchXMLMNSCorp");
        /// <summary>
        /// The non-batch entries start here. AldenoReject is 517, and the RebatchALDENOReject entry
        /// further down holds the next Id, 518.
        /// </summary>
        public static readonly AldenoTransaction AldenoReject = new AldenoTransaction(517, "Aldeno.Reject", "ALDENO_REJECT", "ttAldenoReject");
        public static readonly AldenoTransaction FixError = new AldenoTransaction(438, "Fix.Error", "FIX_ERROR", "ttFixError");
        public static readonly AldenoTransaction FixedXMLApp = new AldenoTransaction(428, "Fixed.XML.App", "FIXED_XML_APP", "ttFixedXMLApp");
        public static readonly AldenoTransaction ForceBatch = new AldenoTransaction(590, "Force.Batch", "FORCE_BATCH", "ttForceBatch");
        /// <summary>
        /// The legacy key ttGenDBPubInfo does not follow the Code Gen.ClientDBInfo.
        /// ParseLegacyName("ttGenDBPubInfo") yields 128, while a tt-name built from Code finds
        /// nothing and gives 0.
        /// </summary>
        public static readonly AldenoTransaction GenClientDBInfo = new AldenoTransaction(128, "Gen.ClientDBInfo", "GEN_CLIENTDBINFO", "ttGenDBPubInfo");
        /// <summary>
        /// An ordinary catalog entry with Id 36, distinct from Null. Looking up INVALID or
        /// ttInvalidTransaction returns 36, but an unknown name returns 0 from Null, never this
        /// entry.
        /// </summary>
        public static readonly AldenoTransaction Invalid = new AldenoTransaction(36, "Invalid", "INVALID", "ttInvalidTransaction");
        public static readonly AldenoTransaction Make1065Submissions = new AldenoTransaction(490, "Make.1065.Submissions", "MAKE_1065_SUBMISSIONS", "ttMake1065Submissions");
        public static readonly AldenoTransaction Make1120Submissions = new AldenoTransaction(491, "Make.1120.Submissions", "MAKE_1120_SUBMISSIONS", "ttMake1120Submissions");
        public static readonly AldenoTransaction Make990Submissions = new AldenoTransaction(488, "Make.990.Submissions", "MAKE_990_SUBMISSIONS", "ttMake990Submissions");
        public static readonly AldenoTransaction MakeExtSubmissions = new AldenoTransaction(501, "Make.Ext.Submissions", "MAKE_EXT_SUBMISSIONS", "ttMakeExtSubmissions");
        public static readonly AldenoTransaction MakeLegacyEFile = new AldenoTransaction(420, "Make.Legacy.EFile", "MAKE_LEGACY_EFILE", "ttMakeLegacyEFile");
        public static readonly AldenoTransaction MakeSasSubmissions = new AldenoTransaction(502, "Make.Sas.Submissions", "MAKE_SAS_SUBMISSIONS", "ttMakeSasSubmissions");
        /// <summary>
        /// Code says Return, but the queue key is MAKE_XML_EFILE and the legacy key is
        /// ttMakeXMLEFile. ParseQueueName("MAKE_XML_RETURN") returns 0, and
        /// ParseQueueName("MAKE_XML_EFILE") returns 403.
        /// </summary>
        public static readonly AldenoTransaction MakeXMLReturn = new AldenoTransaction(403, "Make.XML.Return", "MAKE_XML_EFILE", "ttMakeXMLEFile");
        public static readonly AldenoTransaction NtfyUPOFile = new AldenoTransaction(59, "Ntfy.UPOFile", "NTFY_UPOFILE", "ttNtfyUPOFile");
        public static readonly AldenoTransaction OTPPrintDocument = new AldenoTransaction(421, "OTP.Print.Document", "OTP_PRINT_DOCUMENT", "ttOTPPrintDocument");
        /// <summary>
        /// The legacy key capitalises Box (ttPostBatchToMailBox) while Code writes Mailbox. Only
        /// the stored legacy string is matched, not Code.
        /// </summary>
        public static readonly AldenoTransaction PostBatchToMailbox = new AldenoTransaction(151, "Post.Batch.To.Mailbox", "POST_BATCH_TO_MAILBOX", "ttPostBatchToMailBox");
        public static readonly AldenoTransaction PostItemToMailBox = new AldenoTransaction(22, "Post.Item.To.MailBox", "POST_ITEM_TO_MAILBOX", "ttPostItemToMailBox");
        /// <summary>
        /// The queue key shortens StateUpdate to STUPD (POST_STUPD_TO_MAILBOX), while the legacy
        /// key spells it out as ttPostStateUpdateToMailBox.
        /// </summary>
        public static readonly AldenoTransaction PostStateUpdateToMailBox = new AldenoTransaction(184, "Post.StateUpdate.To.MailBox", "POST_STUPD_TO_MAILBOX", "ttPostStateUpdateToMailBox");
        public static readonly AldenoTransaction Proc1099Ack = new AldenoTransaction(538, "Proc.1099.Ack", "PROC_1099_ACK", "ttProc1099Ack");
        public static readonly AldenoTransaction Proc5500Ack = new AldenoTransaction(568, "Proc.5500.Ack", "PROC_5500_ACK", "ttProc5500Ack");
        /// <summary>
        /// Code here is Proc.94XAck, with no dot before Ack. Neither lookup in this class reads
        /// Code, so the string matters only where Code itself is read, such as the debugger
        /// display.
        /// </summary>
        public static readonly AldenoTransaction Proc94XAck = new AldenoTransaction(504, "Proc.94XAck", "PROC_94X_ACK", "ttProc94XAck");
        public static readonly AldenoTransaction ProcB1Ack = new AldenoTransaction(88, "Proc.B1.Ack", "PROC_B1_ACK", "ttProcB1Ack");
        public static readonly AldenoTransaction ProcB1AckBK = new AldenoTransaction(359, "Proc.B1.Ack.BK", "PROC_B1_ACK_BK", "ttProcB1AckBK");
        public static readonly AldenoTransaction ProcB1FSBAck = new AldenoTransaction(302, "Proc.B1.FSBAck", "PROC_B1_FSBACK", "ttProcB1FSBAck");
        /// <summary>
        /// ProcCPOFile (14) and SendEmailToCS (15) sit far apart in the list but hold consecutive
        /// Ids, another sign that Ids are fixed per entry and not by position.
        /// </summary>
        public static readonly AldenoTransaction ProcCPOFile = new AldenoTransaction(14, "Proc.CPOFile", "PROC_CPOFILE", "ttProcCPOFile");
        public static readonly AldenoTransaction ProcEROApp = new AldenoTransaction(261, "Proc.EROApp", "PROC_EROAPP", "ttProcEROApp");
        public static readonly AldenoTransaction ProcEfilePkg = new AldenoTransaction(65, "Proc.EfilePkg", "PROC_EFILEPKG", "ttProcEfilePkg");
        /// <summary>
        /// The legacy key moves the form number to the end: Code Proc.1041.EfilePkg becomes
        /// ttProcEfilePkg1041. The 1065 entry below follows the same pattern.
        /// </summary>
        public static readonly AldenoTransaction Proc1041EfilePkg = new AldenoTransaction(474, "Proc.1041.EfilePkg", "PROC_1041_EFILEPKG", "ttProcEfilePkg1041");
        public static readonly AldenoTransaction Proc1065EfilePkg = new AldenoTransaction(373, "Proc.1065.EfilePkg", "PROC_1065_EFILEPKG", "ttProcEfilePkg1065");
        /// <summary>
        /// A Batch-named entry whose legacy key starts with ttProc.
        /// ParseLegacyName("ttProcFSBFile") yields 183, this batch entry.
        /// </summary>
        public static readonly AldenoTransaction BatchFSBFile = new AldenoTransaction(183, "Batch.FSB.File", "BATCH_FSB_FILE", "ttProcFSBFile");
        public static readonly AldenoTransaction ProcFedState1041Ack = new AldenoTransaction(513, "Proc.FedState.1041.Ack", "PROC_FEDSTATE_1041_ACK", "ttProcFedState1041Ack");
        public static readonly AldenoTransaction ProcFedStateAck = new AldenoTransaction(86, "Proc.FedState.Ack", "PROC_FEDSTATE_ACK", "ttProcFedStateAck");
        public static readonly AldenoTransaction ProcFeePmt = new AldenoTransaction(416, "Proc.Fee.Pmt", "PROC_FEE_PMT", "ttProcFeePmt");
        public static readonly AldenoTransaction ProcIRS1041Ack = new AldenoTransaction(475, "Proc.IRS.1041Ack", "PROC_IRS_1041ACK", "ttProcIRS1041Ack");
        public static readonly AldenoTransaction ProcIRS1065Ack = new AldenoTransaction(376, "Proc.IRS.1065Ack", "PROC_IRS_1065ACK", "ttProcIRS1065Ack");
        public static readonly AldenoTransaction ProcIRSAck = new AldenoTransaction(85, "Proc.IRS.Ack", "PROC_IRS_ACK", "ttProcIRSAck");
        public static readonly AldenoTransaction ProcIRSExtAck = new AldenoTransaction(202, "Proc.IRS.ExtAck", "PROC_IRS_EXTACK", "ttProcIRSExtAck");
        public static readonly AldenoTransaction ProcIRSSOAck = new AldenoTransaction(381, "Proc.IRS.SOAck", "PROC_IRS_SOACK", "ttProcIRSSOAck");
        public static readonly AldenoTransaction ProcIRSStateAck = new AldenoTransaction(419, "Proc.IRS.State.Ack", "PROC_IRS_STATE_ACK", "ttProcIRSStateAck");
        public static readonly AldenoTransaction ProcIncomingDBUpdate = new AldenoTransaction(514, "Proc.Incoming.DB.Update", "PROC_INCOMING_DB_UPDATE", "ttProcIncomingDBUpdate");
        public static readonly AldenoTransaction ProcMEAck = new AldenoTransaction(310, "Proc.ME.Ack", "PROC_ME_ACK", "ttProcMEAck");
        /// <summary>
        /// The queue key PROC_MN_ACK has no 1040 in it. The neighbouring 1041 entry uses
        /// PROC_MN_1041_ACK, so ParseQueueName("PROC_MN_1040_ACK") returns 0.
        /// </summary>
        public static readonly AldenoTransaction ProcMN1040Ack = new AldenoTransaction(635, "Proc.MN.1040.Ack", "PROC_MN_ACK", "ttProcMN1040Ack");
        public static readonly AldenoTransaction Proc1041MNAcks = new AldenoTransaction(592, "Proc.1041.MN.Acks", "PROC_MN_1041_ACK", "ttProcMN1041Acks");
        public static readonly AldenoTransaction ProcNJAck = new AldenoTransaction(512, "Proc.NJ.Ack", "PROC_NJ_ACK", "ttProcNJAck");
        public static readonly AldenoTransaction ProcOTPIralApp = new AldenoTransaction(429, "Proc.OTP.Iral.App", "PROC_OTP_IRAL_APP", "ttProcOTPIralApp");
        public static readonly AldenoTransaction ProcOutgoingDBUpdate = new AldenoTransaction(515, "Proc.Outgoing.DB.Update", "PROC_OUTGOING_DB_UPDATE", "ttProcOutgoingDBUpdate");
        public static readonly AldenoTransaction ProcPA1041Ack = new AldenoTransaction(545, "Proc.PA.1041Ack", "PROC_PA_1041ACK", "ttProcPA1041Ack");
        public static readonly AldenoTransaction ProcRCAck = new AldenoTransaction(450, "Proc.RC.Ack", "PROC_RC_ACK", "ttProcRCAck");
        public static readonly AldenoTransaction ProcRCAckBK = new AldenoTransaction(452, "Proc.RC.Ack.BK", "PROC_RC_ACK_BK", "ttProcRCAckBK");
        public static readonly AldenoTransaction ProcRFNAck = new AldenoTransaction(331, "Proc.RFN.Ack", "PROC_RFN_ACK", "ttProcRFNAck");
        public static readonly AldenoTransaction ProcRFNAckBK = new AldenoTransaction(500, "Proc.RFN.Ack.BK", "PROC_RFN_ACK_BK", "ttProcRFNAckBK");
        public static readonly AldenoTransaction ProcRFNFSBAck = new AldenoTransaction(342, "Proc.RFN.FSBAck", "PROC_RFN_FSBACK", "ttProcRFNFSBAck");
        public static readonly AldenoTransaction ProcSASAck = new AldenoTransaction(114, "Proc.SAS.Ack", "PROC_SAS_ACK", "ttProcSASAck");
        public static readonly AldenoTransaction ProcSBBTAck = new AldenoTransaction(91, "Proc.SBBT.Ack", "PROC_SBBT_ACK", "ttProcSBBTAck");
        /// <summary>
        /// Id 636 is the largest in the catalog. Its queue key PROC_SBBT_ACK2 has no underscore
        /// before the 2, whereas Code writes Proc.SBBT.Ack.2.
        /// </summary>
        public static readonly AldenoTransaction ProcSBBTAck2 = new AldenoTransaction(636, "Proc.SBBT.Ack.2", "PROC_SBBT_ACK2", "ttProcSBBTAck2");
        public static readonly AldenoTransaction ProcSBBTAckBK = new AldenoTransaction(401, "Proc.SBBT.Ack.BK", "PROC_SBBT_ACK_BK", "ttProcSBBTAckBK");
        public static readonly AldenoTransaction ProcSBBTFSBAck = new AldenoTransaction(300, "Proc.SBBT.FSBAck", "PROC_SBBT_FSBACK", "ttProcSBBTFSBAck");
        /// <summary>
        /// Code and QueueName say Route, but the legacy key is ttProcUPOFile.
        /// ParseLegacyName("ttProcUPOFile") gives 39, while NtfyUPOFile above is reached through
        /// ttNtfyUPOFile and gives 59.
        /// </summary>
        public static readonly AldenoTransaction RouteUPOFile = new AldenoTransaction(39, "Route.UPO.File", "ROUTE_UPO_FILE", "ttProcUPOFile");
        public static readonly AldenoTransaction ProcXMLCAAck = new AldenoTransaction(548, "Proc.XML.CA.Ack", "PROC_XML_CA_ACK", "ttProcXMLCAAck");
        public static readonly AldenoTransaction ProcXMLIRSAck = new AldenoTransaction(410, "Proc.XML.IRS.Ack", "PROC_XML_IRS_ACK", "ttProcXMLIRSAck");
        public static readonly AldenoTransaction ProcXMLMAAck = new AldenoTransaction(411, "Proc.XML.MA.Ack", "PROC_XML_MA_ACK", "ttProcXMLMAAck");
        public static readonly AldenoTransaction ProcXMLMIAck = new AldenoTransaction(412, "Proc.XML.MI.Ack", "PROC_XML_MI_ACK", "ttProcXMLMIAck");
        public static readonly AldenoTransaction ProcXmit = new AldenoTransaction(516, "Proc.Xmit", "PROC_XMIT", "ttProcXmit");
        /// <summary>
        /// The stored legacy key is exactly ttProceRCFSBAck. ParseLegacyName("ttProcRCFSBAck")
        /// finds no entry and returns 0, so callers have to pass the stored spelling to get 454.
        /// </summary>
        public static readonly AldenoTransaction ProcRCFSBAck = new AldenoTransaction(454, "Proc.RC.FSBAck", "PROC_RC_FSBACK", "ttProceRCFSBAck");
        public static readonly AldenoTransaction ProduceDBUpdate = new AldenoTransaction(394, "Produce.DB.Update", "PRODUCE_DB_UPDATE", "ttProduceDBUpdate");
        /// <summary>
        /// ReBatch TW legacy keys drop the TW part: REBATCH_TW_B1 pairs with ttReBatchB1. A legacy
        /// name cannot be built by prefixing tt to Code with the dots removed.
        /// </summary>
        public static readonly AldenoTransaction ReBatchTWB1 = new AldenoTransaction(166, "ReBatch.TW.B1", "REBATCH_TW_B1", "ttReBatchB1");
        public static readonly AldenoTransaction ReBatchTWB1BK = new AldenoTransaction(361, "ReBatch.TW.B1.BK", "REBATCH_TW_B1_BK", "ttReBatchB1BK");
        public static readonly AldenoTransaction ReBatchTWFedState = new AldenoTransaction(164, "ReBatch.TW.FedState", "REBATCH_TW_FEDSTATE", "ttReBatchFedState");
        public static readonly AldenoTransaction ReBatchTWIRS = new AldenoTransaction(163, "ReBatch.TW.IRS", "REBATCH_TW_IRS", "ttReBatchIRS");
        public static readonly AldenoTransaction ReBatchTWIRS1041 = new AldenoTransaction(476, "ReBatch.TW.IRS1041", "REBATCH_TW_IRS1041", "ttReBatchIRS1041");
        public static readonly AldenoTransaction ReBatchTWIRS1065 = new AldenoTransaction(377, "ReBatch.TW.IRS1065", "REBATCH_TW_IRS1065", "ttReBatchIRS1065");
        public static readonly AldenoTransaction ReBatchTWIRSExt = new AldenoTransaction(204, "ReBatch.TW.IRSExt", "REBATCH_TW_IRSEXT", "ttReBatchIRSExt");
        public static readonly AldenoTransaction ReBatchTWIRSSO = new AldenoTransaction(382, "ReBatch.TW.IRSSO", "REBATCH_TW_IRSSO", "ttReBatchIRSSO");
        public static readonly AldenoTransaction ReBatchTWME = new AldenoTransaction(311, "ReBatch.TW.ME", "REBATCH_TW_ME", "ttReBatchME");
        public static readonly AldenoTransaction ReBatchTWRC = new AldenoTransaction(456, "ReBatch.TW.RC", "REBATCH_TW_RC", "ttReBatchRC");
        /// <summary>
        /// The queue key ends in _TW, not _BK: REBATCH_TW_RC_TW. ParseQueueName("REBATCH_TW_RC_BK")
        /// returns 0, while ParseQueueName("REBATCH_TW_RC_TW") returns 458.
        /// </summary>
        public static readonly AldenoTransaction ReBatchTWRCBK = new AldenoTransaction(458, "ReBatch.TW.RC.BK", "REBATCH_TW_RC_TW", "ttReBatchRCBK");
        public static readonly AldenoTransaction ReBatchTWRFN = new AldenoTransaction(334, "ReBatch.TW.RFN", "REBATCH_TW_RFN", "ttReBatchRFN");
        public static readonly AldenoTransaction ReBatchTWRFNBK = new AldenoTransaction(499, "ReBatch.TW.RFN.BK", "REBATCH_TW_RFN_BK", "ttReBatchRFNBK");
        public static readonly AldenoTransaction ReBatchTWSAS = new AldenoTransaction(165, "ReBatch.TW.SAS", "REBATCH_TW_SAS", "ttReBatchSAS");
        public static readonly AldenoTransaction ReBatchTWSBBT = new AldenoTransaction(169, "ReBatch.TW.SBBT", "REBATCH_TW_SBBT", "ttReBatchSBBT");
        public static readonly AldenoTransaction ReBatchTWSBBTBK = new AldenoTransaction(400, "ReBatch.TW.SBBT.BK", "REBATCH_TW_SBBT_BK", "ttReBatchSBBTBK");
        /// <summary>
        /// Code writes Rebatch with a lower-case b, while the legacy key writes ttReBatchXMLIRS.
        /// The casing differs between the two names of one entry.
        /// </summary>
        public static readonly AldenoTransaction RebatchXMLIRS = new AldenoTransaction(413, "Rebatch.XML.IRS", "REBATCH_XML_IRS", "ttReBatchXMLIRS");
        public static readonly AldenoTransaction RebatchXMLMA = new AldenoTransaction(414, "Rebatch.XML.MA", "REBATCH_XML_MA", "ttReBatchXMLMA");
        public static readonly AldenoTransaction RebatchXMLMI = new AldenoTransaction(415, "Rebatch.XML.MI", "REBATCH_XML_MI", "ttReBatchXMLMI");
        /// <summary>
        /// Here the legacy key uses the lower-case form, ttRebatchAldenoReject, and the queue key
        /// uses REBATCH_ALDENO_REJECT. The stored strings are matched as given.
        /// </summary>
        public static readonly AldenoTransaction RebatchALDENOReject = new AldenoTransaction(518, "Rebatch.ALDENO.Reject", "REBATCH_ALDENO_REJECT", "ttRebatchAldenoReject");
        public static readonly AldenoTransaction RebatchXmitSent = new AldenoTransaction(519, "Rebatch.Xmit.Sent", "REBATCH_XMIT_SENT", "ttRebatchXmitSent");
        public static readonly AldenoTransaction ReturnHold = new AldenoTransaction(477, "Return.Hold", "RETURN_HOLD", "ttReturnHold");
        public static readonly AldenoTransaction RouteBankApp = new AldenoTransaction(422, "Route.Bank.App", "ROUTE_BANK_APP", "ttRouteBankApp");
        public static readonly AldenoTransaction SendMELRILIXAck = new AldenoTransaction(566, "Send.MELRILIX.Ack", "SEND_MELRILIX_ACK", "ttSendMELRILIXAck");
        public static readonly AldenoTransaction SendEmailToCS = new AldenoTransaction(15, "Send.Email.To.CS", "SEND_EMAIL_TO_CS", "ttSendEmailToCS");
        /// <summary>
        /// Code says IRAL, but the queue key shortens it to SEND_IR_BANK_APP. The legacy key
        /// ttSendIRALBankApp keeps the longer form.
        /// </summary>
        public static readonly AldenoTransaction SendIRALBankApp = new AldenoTransaction(423, "Send.IRAL.BankApp", "SEND_IR_BANK_APP", "ttSendIRALBankApp");
        public static readonly AldenoTransaction SentToAgency = new AldenoTransaction(471, "Sent.To.Agency", "SENT_TO_AGENCY", "ttSentToAgency");
        /// <summary>
        /// The Sim entries below use Ids from several ranges (614, 247–251, 319–322, 336, 344, 390,
        /// 434, 460, 565), so their Ids do not group them.
        /// </summary>
        public static readonly AldenoTransaction SimAckFile = new AldenoTransaction(614, "Sim.Ack.File", "SIM_ACK_FILE", "ttSimAckFile");
        public static readonly AldenoTransaction SimBankB1 = new AldenoTransaction(247, "Sim.Bank.B1", "SIM_BANK_B1", "ttSimBankB1");
        public static readonly AldenoTransaction SimBankRC = new AldenoTransaction(248, "Sim.Bank.RC", "SIM_BANK_RC", "ttSimBankRC");
        public static readonly AldenoTransaction SimBankRFN = new AldenoTransaction(336, "Sim.Bank.RFN", "SIM_BANK_RFN", "ttSimBankRFN");
        public static readonly AldenoTransaction SimBankSBBT = new AldenoTransaction(251, "Sim.Bank.SBBT", "SIM_BANK_SBBT", "ttSimBankSBBT");
        public static readonly AldenoTransaction SimFSBB1 = new AldenoTransaction(319, "Sim.FSB.B1", "SIM_FSB_B1", "ttSimFSBB1");
        public static readonly AldenoTransaction SimFSBRC = new AldenoTransaction(460, "Sim.FSB.RC", "SIM_FSB_RC", "ttSimFSBRC");
        public static readonly AldenoTransaction SimFSBRFN = new AldenoTransaction(344, "Sim.FSB.RFN", "SIM_FSB_RFN", "ttSimFSBRFN");
        public static readonly AldenoTransaction SimFSBSBBT = new AldenoTransaction(321, "Sim.FSB.SBBT", "SIM_FSB_SBBT", "ttSimFSBSBBT");
        public static readonly AldenoTransaction SimFedState = new AldenoTransaction(322, "Sim.FedState", "SIM_FEDSTATE", "ttSimFedState");
        public static readonly AldenoTransaction SimIRSAndover = new AldenoTransaction(243, "Sim.IRS.Andover", "SIM_IRS_ANDOVER", "ttSimIRSAndover");
        public static readonly AldenoTransaction SimIRSAustin = new AldenoTransaction(242, "Sim.IRS.Austin", "SIM_IRS_AUSTIN", "ttSimIRSAustin");
        public static readonly AldenoTransaction SimIRSFresno = new AldenoTransaction(434, "Sim.IRS.Fresno", "SIM_IRS_FRESNO", "ttSimIRSFresno");
        public static readonly AldenoTransaction SimIRSKansasCity = new AldenoTransaction(245, "Sim.IRS.KansasCity", "SIM_IRS_KANSASCITY", "ttSimIRSKansasCity");
        public static readonly AldenoTransaction SimIRSMemphis = new AldenoTransaction(244, "Sim.IRS.Memphis", "SIM_IRS_MEMPHIS", "ttSimIRSMemphis");
        public static readonly AldenoTransaction SimIRSPhiladelphia = new AldenoTransaction(246, "Sim.IRS.Philadelphia", "SIM_IRS_PHILADELPHIA", "ttSimIRSPhiladelphia");
        public static readonly AldenoTransaction SimMEF = new AldenoTransaction(565, "Sim.MEF", "SIM_MEF", "ttSimMEF");
        /// <summary>
        /// The SimSAS legacy keys spell the state names out, for example ttSimSASCalifornia, while
        /// Code and QueueName use the short forms CA, ME, MA and MN.
        /// </summary>
        public static readonly AldenoTransaction SimSASCA = new AldenoTransaction(314, "Sim.SAS.CA", "SIM_SAS_CA", "ttSimSASCalifornia");
        public static readonly AldenoTransaction SimSASME = new AldenoTransaction(315, "Sim.SAS.ME", "SIM_SAS_ME", "ttSimSASMaine");
        public static readonly AldenoTransaction SimSASMA = new AldenoTransaction(316, "Sim.SAS.MA", "SIM_SAS_MA", "ttSimSASMassachusetts");
        public static readonly AldenoTransaction SimSASMN = new AldenoTransaction(317, "Sim.SAS.MN", "SIM_SAS_MN", "ttSimSASMinnesota");
        public static readonly AldenoTransaction SimSES = new AldenoTransaction(390, "Sim.SES", "SIM_SES", "ttSimSES");
        /// <summary>
        /// The legacy key ttSplit5500Ack drops the word file, unlike the Code Split.5500.Ackfile
        /// and the queue key SPLIT_5500_ACKFILE.
        /// </summary>
        public static readonly AldenoTransaction Split5500Ackfile = new AldenoTransaction(567, "Split.5500.Ackfile", "SPLIT_5500_ACKFILE", "ttSplit5500Ack");
        public static readonly AldenoTransaction SplitB1AckFile = new AldenoTransaction(81, "Split.B1.AckFile", "SPLIT_B1_ACKFILE", "ttSplitB1Ack");
        public static readonly AldenoTransaction SplitB1AckFileBK = new AldenoTransaction(357, "Split.B1.AckFile.BK", "SPLIT_B1_ACKFILE_BK", "ttSplitB1AckBK");
        public static readonly AldenoTransaction SplitB1BankApp = new AldenoTransaction(136, "Split.B1.BankApp", "SPLIT_B1_BANKAPP", "ttSplitB1BankApp");
        public static readonly AldenoTransaction SplitB1BankAppBK = new AldenoTransaction(365, "Split.B1.BankApp.BK", "SPLIT_B1_BANKAPP_BK", "ttSplitB1BankAppBK");
        public static readonly AldenoTransaction SplitB1FSBAckFile = new AldenoTransaction(301, "Split.B1.FSBAckFile", "SPLIT_B1_FSBACKFILE", "ttSplitB1FSBAck");
        public static readonly AldenoTransaction SplitB1Mail = new AldenoTransaction(131, "Split.B1.Mail", "SPLIT_B1_MAIL", "ttSplitB1Mail");
        public static readonly AldenoTransaction SplitB1MailBK = new AldenoTransaction(366, "Split.B1.Mail.BK", "SPLIT_B1_MAIL_BK", "ttSplitB1MailBK");
        public static readonly AldenoTransaction SplitETDAckFile = new AldenoTransaction(417, "Split.ETD.AckFile", "SPLIT_ETD_ACKFILE", "ttSplitETDAckFile");
        public static readonly AldenoTransaction SplitFedStateAckFile = new AldenoTransaction(78, "Split.FedState.AckFile", "SPLIT_FEDSTATE_ACKFILE", "ttSplitFedStateAck");
        /// <summary>
        /// The AckBatch entries' legacy keys drop Ack: SPLIT_FEDSTATE_ACKBATCH pairs with
        /// ttSplitFedStateBatch. The IRS, ME, NJ and SAS AckBatch entries below do the same.
        /// </summary>
        public static readonly AldenoTransaction SplitFedStateAckBatch = new AldenoTransaction(223, "Split.FedState.AckBatch", "SPLIT_FEDSTATE_ACKBATCH", "ttSplitFedStateBatch");
        public static readonly AldenoTransaction SplitIRS1065AckBatch = new AldenoTransaction(375, "Split.IRS.1065AckBatch", "SPLIT_IRS_1065ACKBATCH", "ttSplitIRS1065AckBatch");
        public static readonly AldenoTransaction SplitIRS1065AckFile = new AldenoTransaction(379, "Split.IRS.1065AckFile", "SPLIT_IRS_1065ACKFILE", "ttSplitIRS1065AckFile");
        public static readonly AldenoTransaction SplitIRSAckFile = new AldenoTransaction(77, "Split.IRS.AckFile", "SPLIT_IRS_ACKFILE", "ttSplitIRSAck");
        public static readonly AldenoTransaction SplitIRSAckBatch = new AldenoTransaction(222, "Split.IRS.AckBatch", "SPLIT_IRS_ACKBATCH", "ttSplitIRSBatch");
        public static readonly AldenoTransaction SplitIRSStateAckFile = new AldenoTransaction(418, "Split.IRS.State.AckFile", "SPLIT_IRS_STATE_ACKFILE", "ttSplitIRSStateAckFile");
        public static readonly AldenoTransaction SplitMEAckFile = new AldenoTransaction(312, "Split.ME.AckFile", "SPLIT_ME_ACKFILE", "ttSplitMEAck");
        public static readonly AldenoTransaction SplitMEAckBatch = new AldenoTransaction(313, "Split.ME.AckBatch", "SPLIT_ME_ACKBATCH", "ttSplitMEBatch");
        /// <summary>
        /// The queue key SPLIT_MN_ACKFILE has no 1040 in it. The Id, 634, sits next to
        /// ProcMN1040Ack at 635.
        /// </summary>
        public static readonly AldenoTransaction SplitMN1040AckFile = new AldenoTransaction(634, "Split.MN.1040.AckFile", "SPLIT_MN_ACKFILE", "ttSplitMN1040AckFile");
        public static readonly AldenoTransaction SplitNJAckFile = new AldenoTransaction(510, "Split.NJ.AckFile", "SPLIT_NJ_ACKFILE", "ttSplitNJAck");
        public static readonly AldenoTransaction SplitNJAckBatch = new AldenoTransaction(511, "Split.NJ.AckBatch", "SPLIT_NJ_ACKBATCH", "ttSplitNJBatch");
        /// <summary>
        /// Code here is SplitPA.AckFile, with no dot after Split. Neither parse method uses Code,
        /// so lookups by SPLIT_PA_ACKFILE or ttSplitPAAck still reach 544.
        /// </summary>
        public static readonly AldenoTransaction SplitPAAckFile = new AldenoTransaction(544, "SplitPA.AckFile", "SPLIT_PA_ACKFILE", "ttSplitPAAck");
        public static readonly AldenoTransaction SplitRCAckFile = new AldenoTransaction(462, "Split.RC.AckFile", "SPLIT_RC_ACKFILE", "ttSplitRCAck");
        public static readonly AldenoTransaction SplitRCAckFileBK = new AldenoTransaction(464, "Split.RC.AckFile.BK", "SPLIT_RC_ACKFILE_BK", "ttSplitRCAckBK");
        public static readonly AldenoTransaction SplitRCBankApp = new AldenoTransaction(466, "Split.RC.BankApp", "SPLIT_RC_BANKAPP", "ttSplitRCBankApp");
        public static readonly AldenoTransaction SplitRCFSBAckFile = new AldenoTransaction(468, "Split.RC.FSBAckFile", "SPLIT_RC_FSBACKFILE", "ttSplitRCFSBAck");
        public static readonly AldenoTransaction SplitRCMail = new AldenoTransaction(470, "Split.RC.Mail", "SPLIT_RC_MAIL", "ttSplitRCMail");
        public static readonly AldenoTransaction SplitRFNAckFile = new AldenoTransaction(330, "Split.RFN.AckFile", "SPLIT_RFN_ACKFILE", "ttSplitRFNAck");
        public static readonly AldenoTransaction SplitRFNAckFileBK = new AldenoTransaction(498, "Split.RFN.AckFile.BK", "SPLIT_RFN_ACKFILE_BK", "ttSplitRFNAckBK");
        public static readonly AldenoTransaction SplitRFNBankApp = new AldenoTransaction(333, "Split.RFN.BankApp", "SPLIT_RFN_BANKAPP", "ttSplitRFNBankApp");
        public static readonly AldenoTransaction SplitRFNFSBAckFile = new AldenoTransaction(343, "Split.RFN.FSBAckFile", "SPLIT_RFN_FSBACKFILE", "ttSplitRFNFSBAck");
        public static readonly AldenoTransaction SplitRFNMail = new AldenoTransaction(332, "Split.RFN.Mail", "SPLIT_RFN_MAIL", "ttSplitRFNMail");
        public static readonly AldenoTransaction SplitSASAckfile = new AldenoTransaction(152, "Split.SAS.Ackfile", "SPLIT_SAS_ACKFILE", "ttSplitSASAck");
        public static readonly AldenoTransaction SplitSASAckBatch = new AldenoTransaction(224, "Split.SAS.AckBatch", "SPLIT_SAS_ACKBATCH", "ttSplitSASBatch");
        public static readonly AldenoTransaction SplitSBBTAckFile = new AldenoTransaction(84, "Split.SBBT.AckFile", "SPLIT_SBBT_ACKFILE", "ttSplitSBBTAck");
        public static readonly AldenoTransaction SplitSBBTAckFileBK = new AldenoTransaction(399, "Split.SBBT.AckFile.BK", "SPLIT_SBBT_ACKFILE_BK", "ttSplitSBBTAckBK");
        public static readonly AldenoTransaction SplitSBBTBankApp = new AldenoTransaction(138, "Split.SBBT.BankApp", "SPLIT_SBBT_BANKAPP", "ttSplitSBBTBankApp");
        public static readonly AldenoTransaction SplitSBBTFSBAckFile = new AldenoTransaction(299, "Split.SBBT.FSBAckFile", "SPLIT_SBBT_FSBACKFILE", "ttSplitSBBTFSBAck");
        public static readonly AldenoTransaction SplitSBBTMail = new AldenoTransaction(134, "Split.SBBT.Mail", "SPLIT_SBBT_MAIL", "ttSplitSBBTMail");
        public static readonly AldenoTransaction SplitXMLCAAckFile = new AldenoTransaction(503, "Split.XML.CA.AckFile", "SPLIT_XML_CA_ACKFILE", "ttSplitXMLCAAckFile");
        public static readonly AldenoTransaction SplitXMLIRSAckFile = new AldenoTransaction(407, "Split.XML.IRS.AckFile", "SPLIT_XML_IRS_ACKFILE", "ttSplitXMLIRSAckFile");
        public static readonly AldenoTransaction SplitXMLMAAckFile = new AldenoTransaction(408, "Split.XML.MA.AckFile", "SPLIT_XML_MA_ACKFILE", "ttSplitXMLMAAckFile");
        public static readonly AldenoTransaction SplitXMLMIAckFile = new AldenoTransaction(409, "Split.XML.MI.AckFile", "SPLIT_XML_MI_ACKFILE", "ttSplitXMLMIAckFile");
        public static readonly AldenoTransaction SplitXMLMNAckFile = new AldenoTransaction(560, "Split.XML.MN.AckFile", "SPLIT_XML_MN_ACKFILE", "ttSplitXMLMNAckFile");
        /// <summary>
        /// The queue key leaves out XML (SPLIT_MN_1041_ACKFILE), and the legacy key writes Xml in
        /// mixed case (ttSplitXmlMN1041Acks). Both differ from the Code Split.XML.MN.1041.AckFile.
        /// </summary>
        public static readonly AldenoTransaction SplitXMLMN1041AckFile = new AldenoTransaction(591, "Split.XML.MN.1041.AckFile", "SPLIT_MN_1041_ACKFILE", "ttSplitXmlMN1041Acks");
        public static readonly AldenoTransaction SubmitInterview = new AldenoTransaction(430, "Submit.Interview", "SUBMIT_INTERVIEW", "ttSubmitInterview");
        /// <summary>
        /// The test entries use Ids 241 and 350 to 356. Low (351), Medium (352) and High (353) are
        /// listed by name, so their Id order differs from their list order.
        /// </summary>
        public static readonly AldenoTransaction TestDummy = new AldenoTransaction(241, "Test.Dummy", "TEST_DUMMY", "ttTestDummy");
        public static readonly AldenoTransaction TestDummy2 = new AldenoTransaction(350, "Test.Dummy2", "TEST_DUMMY2", "ttTestDummy2");
        public static readonly AldenoTransaction TestDummy3 = new AldenoTransaction(354, "Test.Dummy3", "TEST_DUMMY3", "ttTestDummy3");
        public static readonly AldenoTransaction TestDummy4 = new AldenoTransaction(355, "Test.Dummy4", "TEST_DUMMY4", "ttTestDummy4");
        public static readonly AldenoTransaction TestDummy5 = new AldenoTransaction(356, "Test.Dummy5", "TEST_DUMMY5", "ttTestDummy5");
        public static readonly AldenoTransaction TestDummyHigh = new AldenoTransaction(353, "Test.Dummy.High", "TEST_DUMMY_HIGH", "ttTestDummyHigh");
        public static readonly AldenoTransaction TestDummyLow = new AldenoTransaction(351, "Test.Dummy.Low", "TEST_DUMMY_LOW", "ttTestDummyLow");
        /// <summary>
        /// The legacy key shortens Medium to Med (ttTestDummyMed).
        /// ParseLegacyName("ttTestDummyMedium") therefore returns 0.
        /// </summary>
        public static readonly AldenoTransaction TestDummyMedium = new AldenoTransaction(352, "Test.Dummy.Medium", "TEST_DUMMY_MEDIUM", "ttTestDummyMed");
        /// <summary>
        /// The Transport MeF entries take the contiguous Ids 621 to 631. Their legacy keys insert
        /// 1040 even where Code has none, for example ttTransport1040MeFAndover for
        /// Transport.MeF.Andover.
        /// </summary>
        public static readonly AldenoTransaction Transport1040MeF = new AldenoTransaction(621, "Transport.1040.MeF", "TRANSPORT_1040_MEF", "ttTransport1040MeF");
        public static readonly AldenoTransaction TransportMeFAndover = new AldenoTransaction(622, "Transport.MeF.Andover", "TRANSPORT_MEF_ANDOVER", "ttTransport1040MeFAndover");
        /// <summary>
        /// The queue key shortens Andover to ANDO here (TRANSPORT_MEF_ANDO_ATX), while the base
        /// entry above keeps TRANSPORT_MEF_ANDOVER.
        /// </summary>
        public static readonly AldenoTransaction TransportMeFAndoverAtx = new AldenoTransaction(627, "Transport.MeF.Andover.Atx", "TRANSPORT_MEF_ANDO_ATX", "ttTransport1040MeFAndoverAtx");
        public static readonly AldenoTransaction TransportMeFAustin = new AldenoTransaction(623, "Transport.MeF.Austin", "TRANSPORT_MEF_AUSTIN", "ttTransport1040MeFAustin");
        public static readonly AldenoTransaction TransportMeFAustinAtx = new AldenoTransaction(628, "Transport.MeF.Austin.Atx", "TRANSPORT_MEF_AUSTIN_ATX", "ttTransport1040MeFAustinAtx");
        public static readonly AldenoTransaction TransportMeFFresno = new AldenoTransaction(624, "Transport.MeF.Fresno", "TRANSPORT_MEF_FRESNO", "ttTransport1040MeFFresno");
        public static readonly AldenoTransaction TransportMeFFresnoAtx = new AldenoTransaction(629, "Transport.MeF.Fresno.Atx", "TRANSPORT_MEF_FRESNO_ATX", "ttTransport1040MeFFresnoAtx");
        public static readonly AldenoTransaction TransportMeFKc = new AldenoTransaction(625, "Transport.MeF.Kc", "TRANSPORT_MEF_KC", "ttTransport1040MeFKc");
        public static readonly AldenoTransaction TransportMeFKcAtx = new AldenoTransaction(630, "Transport.MeF.Kc.Atx", "TRANSPORT_MEF_KC_ATX", "ttTransport1040MeFKcAtx");
        public static readonly AldenoTransaction TransportMeFPhi = new AldenoTransaction(626, "Transport.MeF.Phi", "TRANSPORT_MEF_PHI", "ttTransport1040MeFPhi");
        public static readonly AldenoTransaction TransportMeFPhiAtx = new AldenoTransaction(631, "Transport.MeF.Phi.Atx", "TRANSPORT_MEF_PHI_ATX", "ttTransport1040MeFPhiAtx");
        public static readonly AldenoTransaction Transport1065Efile = new AldenoTransaction(496, "Transport.1065.Efile", "TRANSPORT_1065_EFILE", "ttTransport1065Efile");
        public static readonly AldenoTransaction Transport1120Efile = new AldenoTransaction(495, "Transport.1120.Efile", "TRANSPORT_1120_EFILE", "ttTransport1120Efile");
        public static readonly AldenoTransaction Transport5500Efile = new AldenoTransaction(593, "Transport.5500.Efile", "TRANSPORT_5500_EFILE", "ttTransport5500Efile");
        public static readonly AldenoTransaction Transport990Efile = new AldenoTransaction(489, "Transport.990.Efile", "TRANSPORT_990_EFILE", "ttTransport990Efile");
        /// <summary>
        /// The CA entries mix ranges: Acks 492 and Efile 494, with Ind variants 550 and 549. The
        /// Ind versions carry _IND in QueueName and Ind in the legacy key.
        /// </summary>
        public static readonly AldenoTransaction TransportCAAcks = new AldenoTransaction(492, "Transport.CA.Acks", "TRANSPORT_CA_ACKS", "ttTransportCAAcks");
        public static readonly AldenoTransaction TransportCAAcksInd = new AldenoTransaction(550, "Transport.CA.Acks.Ind", "TRANSPORT_CA_ACKS_IND", "ttTransportCAAcksInd");
        public static readonly AldenoTransaction TransportCAEfile = new AldenoTransaction(494, "Transport.CA.Efile", "TRANSPORT_CA_EFILE", "ttTransportCAEfile");
        public static readonly AldenoTransaction TransportCAEfileInd = new AldenoTransaction(549, "Transport.CA.Efile.Ind", "TRANSPORT_CA_EFILE_IND", "ttTransportCAEfileInd");
        public static readonly AldenoTransaction TransportMEFAcks = new AldenoTransaction(493, "Transport.MEF.Acks", "TRANSPORT_MEF_ACKS", "ttTransportMEFAcks");
        /// <summary>
        /// The MN Acks entries Corp, SCorp and Part hold 557, 558 and 559. The matching Efile
        /// entries hold 552, 555 and 556, so the two groups are not offset by one constant.
        /// </summary>
        public static readonly AldenoTransaction TransportMNAcksCorp = new AldenoTransaction(557, "Transport.MN.Acks.Corp", "TRANSPORT_MN_ACKS_CORP", "ttTransportMNAcksCorp");
        public static readonly AldenoTransaction TransportMNAcksPart = new AldenoTransaction(559, "Transport.MN.Acks.Part", "TRANSPORT_MN_ACKS_PART", "ttTransportMNAcksPart");
        public static readonly AldenoTransaction TransportMNAcksSCorp = new AldenoTransaction(558, "Transport.MN.Acks.SCorp", "TRANSPORT_MN_ACKS_SCORP", "ttTransportMNAcksSCorp");
        public static readonly AldenoTransaction TransportMNEfile1040 = new AldenoTransaction(632, "Transport.MN.Efile.1040", "TRANSPORT_MN_EF_1040", "ttTransportMNEfile1040");
        public static readonly AldenoTransaction TransportMNEfile1040Atx = new AldenoTransaction(633, "Transport.MN.Efile.1040.Atx", "TRANSPORT_MN_EF_1040_ATX", "ttTransportMNEfile1040Atx");
        /// <summary>
        /// Id 2 is the second smallest nonzero Id. The legacy key ttTransportMNEfile1041 has no ATX
        /// suffix, although Code and QueueName end in ATX.
        /// </summary>
        public static readonly AldenoTransaction TransportMNEfile1041ATX = new AldenoTransaction(2, "Transport.MN.Efile.1041.ATX", "TRANSPORT_MN_EF_1041_ATX", "ttTransportMNEfile1041");
        public static readonly AldenoTransaction TransportMNEfileCorp = new AldenoTransaction(552, "Transport.MN.Efile.Corp", "TRANSPORT_MN_EFILE_CORP", "ttTransportMNEfileCorp");
        public static readonly AldenoTransaction TransportMNEfilePart = new AldenoTransaction(556, "Transport.MN.Efile.Part", "TRANSPORT_MN_EFILE_PART", "ttTransportMNEfilePart");
        public static readonly AldenoTransaction TransportMNEfileSCorp = new AldenoTransaction(555, "Transport.MN.Efile.SCorp", "TRANSPORT_MN_EFILE_SCORP", "ttTransportMNEfileSCorp");
        public static readonly AldenoTransaction WaitForCSEmail = new AldenoTransaction(23, "Wait.ForCSEmail", "WAIT_FORCSEMAIL", "ttWaitForCSEmail");
        public static readonly AldenoTransaction WriteDBUpdate = new AldenoTransaction(393, "Write.DB.Update", "WRITE_DB_UPDATE", "ttWriteDBUpdate");

        /// <summary>
        /// Dotted name used in the debugger display. Neither lookup in this class keys on it, so it
        /// cannot be passed to ParseQueueName or ParseLegacyName. Its setter is protected, so only
        /// this class and derived types can change it.
        /// </summary>
        public string Code { get; protected set; }
        /// <summary>
        /// The key LookupByQueueName matches against. Changing it on an instance after the first
        /// ParseQueueName call does not alter the cached dictionary's keys.
        /// </summary>
        public string QueueName { get; protected set; }
        /// <summary>
        /// The tt-prefixed key used by LookupByLegacyEnumName. It can differ from both Code and
        /// QueueName in spelling and casing, as the entries above show.
        /// </summary>
        public string LegacyEnumeration { get; protected set; }

		/// <summary>
		/// Lets an instance be used where an int is expected by returning its Id, so int n =
		/// AldenoTransaction.Batch940 gives 484. Because it reads transaction.Id directly,
		/// converting a null reference throws NullReferenceException.
		/// </summary>
		public static implicit operator int(AldenoTransaction transaction)
		{
			return transaction.Id;
		}

		/// <summary>
		/// Lets an int be assigned where an instance is expected, for example AldenoTransaction t =
		/// 484, by handing the number to the base class's ParseId, which decides what comes back.
		/// </summary>
		public static implicit operator AldenoTransaction(int id)
		{
			return Generated<int, AldenoTransaction>.ParseId(id);
		}

		/// <summary>
		/// Stores the four values as given, with no checks on them. The constructor is public, so
		/// instances can be made outside the catalog above.
		/// </summary>
		public AldenoTransaction(int id, string code, string queueName, string legacyEnumeration)
		{
			// Id is inherited from Generated<int, AldenoTransaction> and is assigned here. It is
			// what both implicit conversions and the parse methods read.
			Id = id;
			Code = code;
			QueueName = queueName;
	        LegacyEnumeration = legacyEnumeration;
		}

	    /// <summary>
	    /// Returns an int, not an instance: a match is turned into its Id by the implicit operator,
	    /// and a miss returns Null's 0. A caller cannot tell a missing name apart from a match on
	    /// Null itself.
	    /// </summary>
	    public static int ParseQueueName(string queueName)
        {
            AldenoTransaction transaction;
         
            // The first call reads LookupByQueueName, which builds the dictionary. Later calls
            // reuse it. TryGetValue leaves transaction unassigned on a miss, which is why the
            // result is only used inside the if.
            if (LookupByQueueName.TryGetValue(queueName, out transaction))
            {
                // The implicit int operator turns the found instance into its Id. For example,
                // "PROC_XMIT" finds ProcXmit and returns 516.
                return transaction;
            }

            // Null converts through the same implicit operator to 0. Any string without a matching
            // queue key, such as "MAKE_XML_RETURN", ends here.
            return Null;
        }

        /// <summary>
        /// This matches against LegacyEnumeration (the "tt..." names), not QueueName. Like
        /// ParseQueueName, it returns 0 from Null when nothing matches.
        /// </summary>
        public static int ParseLegacyName(string legacyName)
        {
            AldenoTransaction transaction;

            // The first call builds the legacy dictionary through LookupByLegacyEnumName. A call
            // to ParseQueueName beforehand does not build this one.
            if (LookupByLegacyEnumName.TryGetValue(legacyName, out transaction))
            {
                // Converted to its Id by the implicit operator. For example, "ttProcXmit" finds
                // ProcXmit and returns 516, the same Id that its queue key PROC_XMIT gives.
                return transaction;
            }

            return Null;
        }
	}
}
