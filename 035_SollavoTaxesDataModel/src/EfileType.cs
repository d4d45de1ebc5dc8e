/*
 * Holds a fixed table of e-file types. Each static readonly EfileType instance ties an integer Id
 * to a return type, return subtype, jurisdiction, period, Name, queue name, description, optional
 * package and optional acknowledgement threshold. Other code reaches an instance in one of three
 * ways: through a static field, through the implicit conversions to and from int that go via the
 * inherited Id and ParseId, or through one of the two Lookup methods. Both Lookup methods scan the
 * inherited LookupById collection and insist on exactly one match. Deserialization also depends on
 * LookupById, because it copies its metadata from the entry stored there under the same Id.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Sollavo.Taxes.DataModel
{
	/// <summary>
	/// Serializable, with the matching (SerializationInfo, StreamingContext) constructor below, so
	/// an EfileType can be carried inside serialized objects. Id, Name, Description, LookupById and
	/// ParseId are used here without being declared, so they are inherited from
	/// GeneratedNameDesc&lt;int, EfileType&gt;. That base is closed over EfileType itself, which is
	/// why LookupById yields EfileType values whose ReturnType, Package and other properties can be
	/// read without casts. This class adds only the tax-specific properties, the two search methods
	/// and the int conversions.
	/// </summary>
	[Serializable]
	public class EfileType : GeneratedNameDesc<int, EfileType>
	{
		/// <summary>
		/// Individual entries; every one is built with package 6. Original and Extended entries use
		/// period 0. The Iowa, Kansas, Maryland and Wisconsin Estimate sets carry periods 1 to 4,
		/// and the period is the only field that separates the four entries of each set. Most
		/// entries queue to BATCH_MEF_1040, but the California, Massachusetts and Minnesota
		/// originals, the Massachusetts extension, the Minnesota property entry and Texas name
		/// their own queues, and IndividualJFile has an empty one. AckThreshold is 120 for most
		/// state entries and 48 for the federal, Texas, New York City and three estimate sets. It
		/// is null for the Puerto Rico return and for JFile.
		/// </summary>
		public static readonly EfileType IndividualReturnAL = new EfileType(17, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.AL, 0, "IndStateAL", "BATCH_MEF_1040", "Alabama Individual Returns", null, 6, 120),
			IndividualExtensionAL = new EfileType(157, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.AL, 0, "IndStateExtAL", "BATCH_MEF_1040", "Alabama Individual Extension Returns", null, 6, 120),
			IndividualReturnAZ = new EfileType(21, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.AZ, 0, "IndStateAZ", "BATCH_MEF_1040", "Arizona Individual Returns", null, 6, 120),
			IndividualExtensionAZ = new EfileType(159, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.AZ, 0, "IndStateExtAZ", "BATCH_MEF_1040", "Arizona Individual Extension Returns", null, 6, 120),
			IndividualReturnAR = new EfileType(20, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.AR, 0, "IndStateAR", "BATCH_MEF_1040", "Arkansas Individual Returns", null, 6, 120),
			IndividualExtensionAR = new EfileType(158, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.AR, 0, "IndStateExtAR", "BATCH_MEF_1040", "Arkansas Individual Extension Returns", null, 6, 120),
			IndividualReturnCA = new EfileType(22, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.CA, 0, "IndStateCA", "BATCH_STATE_CA", "California Individual Returns", null, 6, 120),
			IndividualExtensionCA = new EfileType(160, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.CA, 0, "IndStateExtCA", "BATCH_MEF_1040", "California Individual Extension Returns", null, 6, 120),
			IndividualReturnCO = new EfileType(26, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.CO, 0, "IndStateCO", "BATCH_MEF_1040", "Colorado Individual Returns", null, 6, 120),
			IndividualExtensionCO = new EfileType(161, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.CO, 0, "IndStateExtCO", "BATCH_MEF_1040", "Colorado Individual Extension Returns", null, 6, 120),
			IndividualReturnCT = new EfileType(28, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.CT, 0, "IndStateCT", "BATCH_MEF_1040", "Connecticut Individual Returns", null, 6, 120),
			IndividualExtensionCT = new EfileType(162, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.CT, 0, "IndStateExtCT", "BATCH_MEF_1040", "Connecticut Individual Extension Returns", null, 6, 120),
			IndividualReturnDE = new EfileType(36, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.DE, 0, "IndStateDE", "BATCH_MEF_1040", "Deleware Individual Returns", null, 6, 120),
			IndividualExtensionDE = new EfileType(164, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.DE, 0, "IndStateExtDE", "BATCH_MEF_1040", "Delaware Individual Extension Returns", null, 6, 120),
			IndividualReturnDC = new EfileType(29, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.DC, 0, "IndStateDC", "BATCH_MEF_1040", "District Of Columbia Individual Returns", null, 6, 120),
			IndividualExtensionDC = new EfileType(163, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.DC, 0, "IndStateExtDC", "BATCH_MEF_1040", "Washington DC Individual Extension Returns", null, 6, 120),
			IndividualReturnGA = new EfileType(38, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.GA, 0, "IndStateGA", "BATCH_MEF_1040", "Georgia Individual Returns", null, 6, 120),
			IndividualExtensionGA = new EfileType(165, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.GA, 0, "IndStateExtGA", "BATCH_MEF_1040", "Georgia Individual Extension Returns", null, 6, 120),
			IndividualReturnHI = new EfileType(43, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.HI, 0, "IndStateHI", "BATCH_MEF_1040", "Hawaii Individual Returns", null, 6, 120),
			IndividualExtensionHI = new EfileType(166, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.HI, 0, "IndStateExtHI", "BATCH_MEF_1040", "Hawaii Individual Extension Returns", null, 6, 120),
			IndividualReturnID = new EfileType(45, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.ID, 0, "IndStateID", "BATCH_MEF_1040", "Idaho Individual Returns", null, 6, 120),
			IndividualExtensionID = new EfileType(168, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.ID, 0, "IndStateExtID", "BATCH_MEF_1040", "Idaho Individual Extension Returns", null, 6, 120),
			IndividualReturnIL = new EfileType(48, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.IL, 0, "IndStateIL", "BATCH_MEF_1040", "Illinois Individual Returns", null, 6, 120),
			IndividualExtensionIL = new EfileType(169, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.IL, 0, "IndStateExtIL", "BATCH_MEF_1040", "Illinois Individual Extension Returns", null, 6, 120),
			IndividualReturnIN = new EfileType(49, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.IN, 0, "IndStateIN", "BATCH_MEF_1040", "Indiana Individual Returns", null, 6, 120),
			IndividualExtensionIN = new EfileType(170, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.IN, 0, "IndStateExtIN", "BATCH_MEF_1040", "Indiana Individual Extension Returns", null, 6, 120),
			IndividualReturnIA = new EfileType(44, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.IA, 0, "IndStateIA", "BATCH_MEF_1040", "Iowa Individual Returns", null, 6, 120),
			IndividualExtensionIA = new EfileType(167, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.IA, 0, "IndStateExtIA", "BATCH_MEF_1040", "Iowa Individual Extension Returns", null, 6, 120),
			IndividualPaymentIAPeriod1 = new EfileType(372, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.IA, 1, "IndStateQTR1IA", "BATCH_MEF_1040", "Iowa Individual Estimate Quarter 1 Return", null, 6, 48),
			IndividualPaymentIAPeriod2 = new EfileType(373, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.IA, 2, "IndStateQTR2IA", "BATCH_MEF_1040", "Iowa Individual Estimate Quarter 2 Return", null, 6, 48),
			IndividualPaymentIAPeriod3 = new EfileType(374, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.IA, 3, "IndStateQTR3IA", "BATCH_MEF_1040", "Iowa Individual Estimate Quarter 3 Return", null, 6, 48),
			IndividualPaymentIAPeriod4 = new EfileType(375, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.IA, 4, "IndStateQTR4IA", "BATCH_MEF_1040", "Iowa Individual Estimate Quarter 4 Return", null, 6, 48),
			IndividualReturnKS = new EfileType(50, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.KS, 0, "IndStateKS", "BATCH_MEF_1040", "Kansas Individual Returns", null, 6, 120),
			IndividualExtensionKS = new EfileType(171, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.KS, 0, "IndStateExtKS", "BATCH_MEF_1040", "Kansas Individual Extension Returns", null, 6, 120),
			IndividualPaymentKSPeriod1 = new EfileType(360, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.KS, 1, "IndStateQTR1KS", "BATCH_MEF_1040", "Kansas Individual Estimate Quarter 1 Return", null, 6, 48),
			IndividualPaymentKSPeriod2 = new EfileType(361, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.KS, 2, "IndStateQTR2KS", "BATCH_MEF_1040", "Kansas Individual Estimate Quarter 2 Return", null, 6, 48),
			IndividualPaymentKSPeriod3 = new EfileType(362, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.KS, 3, "IndStateQTR3KS", "BATCH_MEF_1040", "Kansas Individual Estimate Quarter 3 Return", null, 6, 48),
			IndividualPaymentKSPeriod4 = new EfileType(363, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.KS, 4, "IndStateQTR4KS", "BATCH_MEF_1040", "Kansas Individual Estimate Quarter 4 Return", null, 6, 48),
			IndividualReturnKY = new EfileType(53, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.KY, 0, "IndStateKY", "BATCH_MEF_1040", "Kentucky Individual Returns", null, 6, 120),
			IndividualExtensionKY = new EfileType(172, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.KY, 0, "IndStateExtKY", "BATCH_MEF_1040", "Kentucky Individual Extension Returns", null, 6, 120),
			IndividualReturnLA = new EfileType(54, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.LA, 0, "IndStateLA", "BATCH_MEF_1040", "Louisiana Individual Returns", null, 6, 120),
			IndividualExtensionLA = new EfileType(173, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.LA, 0, "IndStateExtLA", "BATCH_MEF_1040", "Louisiana Individual Extension Returns", null, 6, 120),
			IndividualReturnME = new EfileType(67, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.ME, 0, "IndStateME", "BATCH_MEF_1040", "Maine Individual Returns", null, 6, 120),
			IndividualExtensionME = new EfileType(175, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.ME, 0, "IndStateExtME", "BATCH_MEF_1040", "Maine Individual Extension Returns", null, 6, 120),
			IndividualReturnMD = new EfileType(64, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.MD, 0, "IndStateMD", "BATCH_MEF_1040", "Maryland Individual Returns", null, 6, 120),
			IndividualExtensionMD = new EfileType(174, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.MD, 0, "IndStateExtMD", "BATCH_MEF_1040", "Maryland Individual Extension Returns", null, 6, 120),
			IndividualPaymentMDPeriod1 = new EfileType(326, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 1, "IndStateQTR1MD", "BATCH_MEF_1040", "Maryland Individual Estimate Quarter 1 Return", null, 6, 48),
			IndividualPaymentMDPeriod2 = new EfileType(327, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 2, "IndStateQTR2MD", "BATCH_MEF_1040", "Maryland Individual Estimate Quarter 2 Return", null, 6, 48),
			IndividualPaymentMDPeriod3 = new EfileType(328, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 3, "IndStateQTR3MD", "BATCH_MEF_1040", "Maryland Individual Estimate Quarter 3 Return", null, 6, 48),
			IndividualPaymentMDPeriod4 = new EfileType(329, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 4, "IndStateQTR4MD", "BATCH_MEF_1040", "Maryland Individual Estimate Quarter 4 Return", null, 6, 48),
			IndividualReturnMA = new EfileType(55, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.MA, 0, "IndStateMA", "BATCH_STATE_MA", "Massachusetts Individual Returns", null, 6, 120),
			IndividualExtensionMA = new EfileType(56, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.MA, 0, "IndStateExtMA", "BATCH_STATE_MA", "Massachusetts Individual Extension Returns", null, 6, 120),
			IndividualReturnMI = new EfileType(68, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.MI, 0, "IndStateMI", "BATCH_MEF_1040", "Michigan Individual Returns", null, 6, 120),
			IndividualExtensionMI = new EfileType(176, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.MI, 0, "IndStateExtMI", "BATCH_MEF_1040", "Michigan Individual Extension Returns", null, 6, 120),
			IndividualReturnMN = new EfileType(71, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.MN, 0, "IndStateMN", "BATCH_STATE_MN", "Minnesota Individual Returns", null, 6, 120),
			IndividualExtensionMN = new EfileType(177, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.MN, 0, "IndStateExtMN", "BATCH_MEF_1040", "Minnesota Individual Extension Returns", null, 6, 120),
			IndividualPropertyMN = new EfileType(146, (int) ReturnType.Individual, (int) ReturnSubType.PropertyTax, (int) Jurisdiction.MN, 0, "MNPR", "BATCH_STATE_MN", "Minnesota Property Tax Returns", null, 6, 120),
			IndividualReturnMS = new EfileType(78, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.MS, 0, "IndStateMS", "BATCH_MEF_1040", "Mississippi Individual Returns", null, 6, 120),
			IndividualExtensionMS = new EfileType(179, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.MS, 0, "IndStateExtMS", "BATCH_MEF_1040", "Mississippi Individual Extension Returns", null, 6, 120),
			IndividualReturnMO = new EfileType(76, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.MO, 0, "IndStateMO", "BATCH_MEF_1040", "Missouri Individual Returns", null, 6, 120),
			IndividualExtensionMO = new EfileType(178, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.MO, 0, "IndStateExtMO", "BATCH_MEF_1040", "Missouri Individual Extension Returns", null, 6, 120),
			IndividualReturnMT = new EfileType(79, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.MT, 0, "IndStateMT", "BATCH_MEF_1040", "Montana Individual Returns", null, 6, 120),
			IndividualExtensionMT = new EfileType(180, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.MT, 0, "IndStateExtMT", "BATCH_MEF_1040", "Montana Individual Extension Returns", null, 6, 120),
			IndividualReturnNE = new EfileType(85, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.NE, 0, "IndStateNE", "BATCH_MEF_1040", "Nebraska Individual Returns", null, 6, 120),
			IndividualExtensionNE = new EfileType(183, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.NE, 0, "IndStateExtNE", "BATCH_MEF_1040", "Nebraska Individual Extension Returns", null, 6, 120),
			IndividualReturnNJ = new EfileType(86, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.NJ, 0, "IndStateNJ", "BATCH_MEF_1040", "New Jersey Individual Returns", null, 6, 120),
			IndividualExtensionNJ = new EfileType(87, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.NJ, 0, "IndStateExtNJ", "BATCH_MEF_1040", "New Jersey Individual Extension Returns", null, 6, 120),
			IndividualReturnNM = new EfileType(90, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.NM, 0, "IndStateNM", "BATCH_MEF_1040", "New Mexico Individual Returns", null, 6, 120),
			IndividualExtensionNM = new EfileType(184, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.NM, 0, "IndStateExtNM", "BATCH_MEF_1040", "New Mexico Individual Extension Returns", null, 6, 120),
			IndividualReturnNY = new EfileType(91, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.NY, 0, "IndStateNY", "BATCH_MEF_1040", "New York Individual Returns", null, 6, 120),
			IndividualExtensionNY = new EfileType(92, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.NY, 0, "IndStateExtNY", "BATCH_MEF_1040", "New York Individual Extension Returns", null, 6, 120),
			IndividualReturnNC = new EfileType(83, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.NC, 0, "IndStateNC", "BATCH_MEF_1040", "North Carolina Individual Returns", null, 6, 120),
			IndividualExtensionNC = new EfileType(181, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.NC, 0, "IndStateExtNC", "BATCH_MEF_1040", "North Carolina Individual Extension Returns", null, 6, 120),
			IndividualReturnND = new EfileType(84, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.ND, 0, "IndStateND", "BATCH_MEF_1040", "North Dakota Individual Returns", null, 6, 120),
			IndividualExtensionND = new EfileType(182, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.ND, 0, "IndStateExtND", "BATCH_MEF_1040", "North Dakota Individual Extension Returns", null, 6, 120),
			IndividualReturnOH = new EfileType(98, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.OH, 0, "IndStateOH", "BATCH_MEF_1040", "Ohio Individual Returns", null, 6, 120),
			IndividualExtensionOH = new EfileType(185, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.OH, 0, "IndStateExtOH", "BATCH_MEF_1040", "Ohio Individual Extension Returns", null, 6, 120),
			IndividualReturnOK = new EfileType(99, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.OK, 0, "IndStateOK", "BATCH_MEF_1040", "Oklahoma Individual Returns", null, 6, 120),
			IndividualExtensionOK = new EfileType(186, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.OK, 0, "IndStateExtOK", "BATCH_MEF_1040", "Oklahoma Individual Extension Returns", null, 6, 120),
			IndividualReturnOR = new EfileType(100, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.OR, 0, "IndStateOR", "BATCH_MEF_1040", "Oregon Individual Returns", null, 6, 120),
			IndividualExtensionOR = new EfileType(187, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.OR, 0, "IndStateExtOR", "BATCH_MEF_1040", "Oregon Individual Extension Returns", null, 6, 120),
			IndividualReturnPA = new EfileType(103, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.PA, 0, "IndStatePA", "BATCH_MEF_1040", "Pennslyvania Individual Returns", null, 6, 120),
			IndividualExtensionPA = new EfileType(188, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.PA, 0, "IndStateExtPA", "BATCH_MEF_1040", "Pennsylvania Individual Extension Returns", null, 6, 120),
			IndividualReturnPR = new EfileType(106, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.PR, 0, "IndStatePR", "BATCH_MEF_1040", "Puerto Rico Individual Returns", null, 6, null),
			IndividualExtensionPR = new EfileType(189, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.PR, 0, "IndStateExtPR", "BATCH_MEF_1040", "Puero Rico Individual Extension Returns", null, 6, 120),
			IndividualReturnRI = new EfileType(107, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.RI, 0, "IndStateRI", "BATCH_MEF_1040", "Rhode Island Individual Returns", null, 6, 120),
			IndividualExtensionRI = new EfileType(190, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.RI, 0, "IndStateExtRI", "BATCH_MEF_1040", "Rhode Island Individual Extension Returns", null, 6, 120),
			IndividualReturnSC = new EfileType(108, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.SC, 0, "IndStateSC", "BATCH_MEF_1040", "South Carolina Individual Returns", null, 6, 120),
			IndividualExtensionSC = new EfileType(191, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.SC, 0, "IndStateExtSC", "BATCH_MEF_1040", "South Carolina Individual Extension Returns", null, 6, 120),
			IndividualReturnTN = new EfileType(369, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.TN, 0, "IndStateTN", "BATCH_MEF_1040", "Tennessee Individual Returns", null, 6, 120),
			IndividualExtensionTN = new EfileType(370, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.TN, 0, "IndStateExtTN", "BATCH_MEF_1040", "Tennessee Individual Extension Returns", null, 6, 120),
			IndividualReturnTX = new EfileType(313, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.TX, 0, "IndStateTX", "TRANSPORT_TX_EFILE", "Texas Individual Returns", null, 6, 48),
			IndividualReturn = new EfileType(1, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.Federal, 0, "IndFedEfile", "BATCH_MEF_1040", "Federal Individual Returns", null, 6, 48),
			IndividualExtension = new EfileType(2, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.Federal, 0, "IndFedExt", "BATCH_MEF_1040", "Federal Individual  Extension Returns", null, 6, 48),
			IndividualJFile = new EfileType(147, (int) ReturnType.Individual, (int) ReturnSubType.JFile, (int) Jurisdiction.Federal, 0, "IndividualJFile", "", "JFile efile type", null, 6, null),
			IndividualReturnUT = new EfileType(111, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.UT, 0, "IndStateUT", "BATCH_MEF_1040", "Utah Individual Returns", null, 6, 120),
			IndividualExtensionUT = new EfileType(192, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.UT, 0, "IndStateExtUT", "BATCH_MEF_1040", "Utah Individual Extension Returns", null, 6, 120),
			IndividualReturnVT = new EfileType(116, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.VT, 0, "IndStateVT", "BATCH_MEF_1040", "Vermont Individual Returns", null, 6, 120),
			IndividualExtensionVT = new EfileType(194, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.VT, 0, "IndStateExtVT", "BATCH_MEF_1040", "Vermont Individual Extension Returns", null, 6, 120),
			IndividualReturnVA = new EfileType(115, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.VA, 0, "IndStateVA", "BATCH_MEF_1040", "Virginia Individual Returns", null, 6, 120),
			IndividualExtensionVA = new EfileType(193, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.VA, 0, "IndStateExtVA", "BATCH_MEF_1040", "Virginia Individual Extension Returns", null, 6, 120),
			IndividualReturnWV = new EfileType(121, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.WV, 0, "IndStateWV", "BATCH_MEF_1040", "West Virginia Individual Returns", null, 6, 120),
			IndividualExtensionWV = new EfileType(196, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.WV, 0, "IndStateExtWV", "BATCH_MEF_1040", "West Virginia Individual Extension Returns", null, 6, 120),
			IndividualReturnWI = new EfileType(117, (int) ReturnType.Individual, (int) ReturnSubType.Original, (int) Jurisdiction.WI, 0, "IndStateWI", "BATCH_MEF_1040", "Winconsin Individual Returns", null, 6, 120),
			IndividualExtensionWI = new EfileType(195, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.WI, 0, "IndStateExtWI", "BATCH_MEF_1040", "Wisconsin Individual Extension Returns", null, 6, 120),
			IndividualPaymentWIPeriod1 = new EfileType(314, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.WI, 1, "IndStateQTR1WI", "BATCH_MEF_1040", "Wisconsin Individual Estimate Quarter 1 Returns", null, 6, 120),
			IndividualPaymentWIPeriod2 = new EfileType(315, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.WI, 2, "IndStateQTR2WI", "BATCH_MEF_1040", "Wisconsin Individual Estimate Quarter 2 Returns", null, 6, 120),
			IndividualPaymentWIPeriod3 = new EfileType(316, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.WI, 3, "IndStateQTR3WI", "BATCH_MEF_1040", "Wisconsin Individual Estimate Quarter 3 Returns", null, 6, 120),
			IndividualPaymentWIPeriod4 = new EfileType(317, (int) ReturnType.Individual, (int) ReturnSubType.Estimate, (int) Jurisdiction.WI, 4, "IndStateQTR4WI", "BATCH_MEF_1040", "Wisconsin Individual Estimate Quarter 4 Returns", null, 6, 120),
			IndividualExtensionNYC = new EfileType(275, (int) ReturnType.Individual, (int) ReturnSubType.Extended, (int) Jurisdiction.NYC, 0, "IndCityExtNY", "BATCH_MEF_1040", "New York City Individual Extension Returns", null, 6, 48);

		/// <summary>
		/// Corporate entries, built with package 11 except CorporateSBTMI, which uses package 6 and
		/// has a null AckThreshold. Queues are BATCH_XML_IRS except California (BATCH_XML_CA),
		/// Massachusetts (BATCH_XML_MA), the Michigan single business tax entry (BATCH_XML_MI) and
		/// Texas (TRANSPORT_TX_EFILE). The Florida and New York quarterly entries use the _941
		/// subtype with periods 1 to 4, while the Kansas, Maryland, Tennessee and New York City
		/// payments use Estimate. The four New York City payment entries share the Name
		/// CorpPaymentNYC, so only their Id and Period tell them apart. AckThreshold is 48 except
		/// for the federal 1120 return at 24.
		/// </summary>
		public static readonly EfileType CorporateReturnAL_20C = new EfileType(18, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.AL, 0, "CorpStateAL", "BATCH_XML_IRS", "Alabama Corporate Returns", 1, 11, 48),
			CorporateReturnAR_AR1100CT = new EfileType(304, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.AR, 0, "CorpStateAR", "BATCH_XML_IRS", "Arkansas Corporate Return", 101, 11, 48),
			CorporateReturnCA_100 = new EfileType(23, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.CA, 0, "CorpStateCA", "BATCH_XML_CA", "California Corporate Returns", 46, 11, 48),
			CorporateReturnCO_1120 = new EfileType(204, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.CO, 0, "CorpStateCO", "BATCH_XML_IRS", "Colorado Corporate Returns", 3, 11, 48),
			CorporateReturnFL = new EfileType(37, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.FL, 0, "CorpStateFL", "BATCH_XML_IRS", "Florida Corporate Returns", null, 11, 48),
			CorporateExtensionFL = new EfileType(285, (int) ReturnType.Corporate, (int) ReturnSubType.Extended, (int) Jurisdiction.FL, 0, "CorpStateExtFL", "BATCH_XML_IRS", "Florida Corporate Extension Returns", null, 11, 48),
			CorporateQuarterlyFLPeriod1 = new EfileType(286, (int) ReturnType.Corporate, (int) ReturnSubType._941, (int) Jurisdiction.FL, 1, "CorpStateQTR1FL", "BATCH_XML_IRS", "Florida Corporate Quarter 1 Returns", null, 11, 48),
			CorporateQuarterlyFLPeriod2 = new EfileType(287, (int) ReturnType.Corporate, (int) ReturnSubType._941, (int) Jurisdiction.FL, 2, "CorpStateQTR2FL", "BATCH_XML_IRS", "Florida Corporate Quarter 2 Returns", null, 11, 48),
			CorporateQuarterlyFLPeriod3 = new EfileType(288, (int) ReturnType.Corporate, (int) ReturnSubType._941, (int) Jurisdiction.FL, 3, "CorpStateQTR3FL", "BATCH_XML_IRS", "Florida Corporate Quarter 3 Returns", null, 11, 48),
			CorporateQuarterlyFLPeriod4 = new EfileType(289, (int) ReturnType.Corporate, (int) ReturnSubType._941, (int) Jurisdiction.FL, 4, "CorpStateQTR4FL", "BATCH_XML_IRS", "Florida Corporate Quarter 4 Returns", null, 11, 48),
			CorporateReturnGA_600 = new EfileType(39, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.GA, 0, "CorpStateGA", "BATCH_XML_IRS", "Georgia Corporate Returns", 6, 11, 48),
			CorporateReturnID_Form41 = new EfileType(46, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.ID, 0, "CorpStateID", "BATCH_XML_IRS", "Idaho Corporate Returns", 7, 11, 48),
			CorporateReturnIL_1120 = new EfileType(210, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.IL, 0, "CorpStateIL", "BATCH_XML_IRS", "Illinois Corporate Returns", 3, 11, 48),
			CorporateExtensionIL_IL1120 = new EfileType(303, (int) ReturnType.Corporate, (int) ReturnSubType.Extended, (int) Jurisdiction.IL, 0, "CorpStateExtIL", "BATCH_XML_IRS", "Illinois Corporate Extension Returns", 100, 11, 48),
			CorporateReturnIA = new EfileType(226, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.IA, 0, "CorpStateIA", "BATCH_XML_IRS", "Iowa Corporate Returns", null, 11, 48),
			CorporateReturnKS_K120 = new EfileType(51, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.KS, 0, "CorpStateKS", "BATCH_XML_IRS", "Kansas Corporate Returns", 16, 11, 48),
			CorporatePaymentKSPeriod1 = new EfileType(342, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.KS, 1, "CorpPaymentQTR1KS", "BATCH_XML_IRS", "Kansas Corporate Estimate Quarter 1 Return", null, 11, 48),
			CorporatePaymentKSPeriod2 = new EfileType(343, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.KS, 2, "CorpPaymentQTR2KS", "BATCH_XML_IRS", "Kansas Corporate Estimate Quarter 2 Return", null, 11, 48),
			CorporatePaymentKSPeriod3 = new EfileType(344, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.KS, 3, "CorpPaymentQTR3KS", "BATCH_XML_IRS", "Kansas Corporate Estimate Quarter 3 Return", null, 11, 48),
			CorporatePaymentKSPeriod4 = new EfileType(345, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.KS, 4, "CorpPaymentQTR4KS", "BATCH_XML_IRS", "Kansas Corporate Estimate Quarter 4 Return", null, 11, 48),
			CorporateReturnLA_620 = new EfileType(263, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.LA, 0, "CorpStateLA", "BATCH_XML_IRS", "Louisiana Corporate Returns", 77, 11, 48),
			CorporateExtensionLA = new EfileType(356, (int) ReturnType.Corporate, (int) ReturnSubType.Extended, (int) Jurisdiction.LA, 0, "CorpStateExtLA", "BATCH_XML_IRS", "Louisiana Corporate Extension", null, 11, 48),
			CorporateReturnMD_MD500 = new EfileType(65, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.MD, 0, "CorpStateMD", "BATCH_XML_IRS", "Maryland Corporate Returns", 18, 11, 48),
			CorporateExtensionMD_MD500 = new EfileType(202, (int) ReturnType.Corporate, (int) ReturnSubType.Extended, (int) Jurisdiction.MD, 0, "CCorpStateExtMD", "BATCH_XML_IRS", "Maryland Corporate Extension Returns", 18, 11, 48),
			CorporatePaymentMDPeriod1 = new EfileType(330, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 1, "CorpPaymentQTR1MD", "BATCH_XML_IRS", "Maryland Corporate Estimate Quarter 1 Return", null, 11, 48),
			CorporatePaymentMDPeriod2 = new EfileType(331, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 2, "CorpPaymentQTR2MD", "BATCH_XML_IRS", "Maryland Corporate Estimate Quarter 2 Return", null, 11, 48),
			CorporatePaymentMDPeriod3 = new EfileType(332, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 3, "CorpPaymentQTR3MD", "BATCH_XML_IRS", "Maryland Corporate Estimate Quarter 3 Return", null, 11, 48),
			CorporatePaymentMDPeriod4 = new EfileType(333, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 4, "CorpPaymentQTR4MD", "BATCH_XML_IRS", "Maryland Corporate Estimate Quarter 4 Return", null, 11, 48),
			CorporateReturnMA_355 = new EfileType(59, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.MA, 0, "CorpStateMA", "BATCH_XML_MA", "Massachusetts Corporate Returns", 69, 11, 48),
			CorporateExtensionMA_MA7004 = new EfileType(33, (int) ReturnType.Corporate, (int) ReturnSubType.Extended, (int) Jurisdiction.MA, 0, "CorpStateExtMA", "BATCH_XML_MA", "Massachusetts Corporate Extensions", 60, 11, 48),
			CorporateReturnMI_MBT = new EfileType(149, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.MI, 0, "CorpStateMI", "BATCH_XML_IRS", "Michigan Corporate Returns", 51, 11, 48),
			CorporateSBTMI = new EfileType(145, (int) ReturnType.Corporate, (int) ReturnSubType.SingleBusinessTax, (int) Jurisdiction.MI, 0, "MISBT", "BATCH_XML_MI", "Michigan Single Business Tax Returns", null, 6, null),
			CorporateReturnMN_CCorporation = new EfileType(73, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.MN, 0, "CorpStateMN", "BATCH_XML_IRS", "Minnesota Corporate Returns", 4, 11, 48),
			CorporateReturnMS = new EfileType(220, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.MS, 0, "CorpStateMS", "BATCH_XML_IRS", "Mississippi Corporate Returns", null, 11, 48),
			CorporateReturnMO_1120 = new EfileType(77, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.MO, 0, "CorpStateMO", "BATCH_XML_IRS", "Missouri Corporate Returns", 3, 11, 48),
			CorporateReturnMT_CLT4 = new EfileType(80, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.MT, 0, "CorpStateMT", "BATCH_XML_IRS", "Montana Corporate Returns", 24, 11, 48),
			CorporateReturnNJ = new EfileType(346, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.NJ, 0, "CorpStateNJ", "BATCH_XML_IRS", "New Jersey Corporate Return", null, 11, 48),
			CorporateReturnNY_1120 = new EfileType(95, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.NY, 0, "CorpStateNY", "BATCH_XML_IRS", "New York Corporate Returns", 3, 11, 48),
			CorporateExtensionNY_NY5 = new EfileType(30, (int) ReturnType.Corporate, (int) ReturnSubType.Extended, (int) Jurisdiction.NY, 0, "CorpStateExtNY", "BATCH_XML_IRS", "New York Corporate Extensions", 61, 11, 48),
			CorporateQuarterlyNYPeriod1 = new EfileType(292, (int) ReturnType.Corporate, (int) ReturnSubType._941, (int) Jurisdiction.NY, 1, "CorpStateQTR1NY", "BATCH_XML_IRS", "NY Corporate Estimated Payments Quarter 1 Returns", null, 11, 48),
			CorporateQuarterlyNYPeriod2 = new EfileType(293, (int) ReturnType.Corporate, (int) ReturnSubType._941, (int) Jurisdiction.NY, 2, "CorpStateQTR2NY", "BATCH_XML_IRS", "NY Corporate Estimated Payments Quarter 2 Returns", null, 11, 48),
			CorporateQuarterlyNYPeriod3 = new EfileType(294, (int) ReturnType.Corporate, (int) ReturnSubType._941, (int) Jurisdiction.NY, 3, "CorpStateQTR3NY", "BATCH_XML_IRS", "NY Corporate Estimated Payments Quarter 3 Returns", null, 11, 48),
			CorporateQuarterlyNYPeriod4 = new EfileType(295, (int) ReturnType.Corporate, (int) ReturnSubType._941, (int) Jurisdiction.NY, 4, "CorpStateQTR4NY", "BATCH_XML_IRS", "NY Corporate Estimated Payments Quarter 4 Returns", null, 11, 48),
			CorporateReturnND_Form40 = new EfileType(229, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.ND, 0, "CorpStateND", "BATCH_XML_IRS", "North Dakota Corporate Returns", 78, 11, 48),
			CorporateReturnOK_OK512 = new EfileType(307, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.OK, 0, "CorpStateOK", "BATCH_XML_IRS", "Oklahoma Corporate Return", 104, 11, 48),
			CorporateReturnOR_20 = new EfileType(101, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.OR, 0, "CorpStateOR", "BATCH_XML_IRS", "Oregon Corporate Returns", 55, 11, 48),
			CorporateReturnPA_1120 = new EfileType(105, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.PA, 0, "CorpStatePA", "BATCH_XML_IRS", "Pennslyvania Corporate Returns", 3, 11, 48),
			CorporateExtensionPA_PA20EXT = new EfileType(290, (int) ReturnType.Corporate, (int) ReturnSubType.Extended, (int) Jurisdiction.PA, 0, "CorpStateExtPA", "BATCH_XML_IRS", "Pennsylvania Corporate Extension Returns", 92, 11, 48),
			CorporateReturnRI_RI1120 = new EfileType(299, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.RI, 0, "CorpStateRI", "BATCH_XML_IRS", "Rhode Island Corporate Returns", 96, 11, 48),
			CorporateReturnSC_SC1120 = new EfileType(109, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.SC, 0, "CorpStateSC", "BATCH_XML_IRS", "South Carolina Corporate Returns", 64, 11, 48),
			CorporateReturnTN = new EfileType(232, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.TN, 0, "CorpStateTN", "BATCH_XML_IRS", "Tennessee Corporate Returns", null, 11, 48),
			CorporateExtensionTN = new EfileType(368, (int) ReturnType.Corporate, (int) ReturnSubType.Extended, (int) Jurisdiction.TN, 0, "CorpStateExtTN", "BATCH_XML_IRS", "Tennessee Corporate Extension", null, 11, 48),
			CorporatePaymentTNPeriod1 = new EfileType(364, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.TN, 1, "CorpPaymentQTR1TN", "BATCH_XML_IRS", "Tennessee Corporate Estimate Quarter 1 Return", null, 11, 48),
			CorporatePaymentTNPeriod2 = new EfileType(365, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.TN, 2, "CorpPaymentQTR2TN", "BATCH_XML_IRS", "Tennessee Corporate Estimate Quarter 2 Return", null, 11, 48),
			CorporatePaymentTNPeriod3 = new EfileType(366, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.TN, 3, "CorpPaymentQTR3TN", "BATCH_XML_IRS", "Tennessee Corporate Estimate Quarter 3 Return", null, 11, 48),
			CorporatePaymentTNPeriod4 = new EfileType(367, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.TN, 4, "CorpPaymentQTR4TN", "BATCH_XML_IRS", "Tennessee Corporate Estimate Quarter 4 Return", null, 11, 48),
			CorporateReturnTX = new EfileType(310, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.TX, 0, "CorpStateTX", "TRANSPORT_TX_EFILE", "Texas Corporate Returns", null, 11, 48),
			CorporateExtensionTX = new EfileType(318, (int) ReturnType.Corporate, (int) ReturnSubType.Extended, (int) Jurisdiction.TX, 0, "CorpStExtTX", "TRANSPORT_TX_EFILE", "Texas Corporate Extension Returns", null, 11, 48),
			CorporateReturn_1120 = new EfileType(5, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.Federal, 0, "CorpFedEfile", "BATCH_XML_IRS", "Federal Corporate Returns", 3, 11, 24),
			CorporateExtension = new EfileType(321, (int) ReturnType.Corporate, (int) ReturnSubType.Extended, (int) Jurisdiction.Federal, 0, "FedCorpExt", "BATCH_XML_IRS", "Federal Corporate Extensions", null, 11, 48),
			CorporateReturnUT_TC20 = new EfileType(112, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.UT, 0, "CorpStateUT", "BATCH_XML_IRS", "Utah Corporate Returns", 12, 11, 48),
			CorporateReturnVA = new EfileType(223, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.VA, 0, "CorpStateVA", "BATCH_XML_IRS", "Virginia Corporate Returns", null, 11, 48),
			CorporateReturnWV_1120 = new EfileType(235, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.WV, 0, "CorpStateWV", "BATCH_XML_IRS", "West Virginia Corporate Returns", 3, 11, 48),
			CorporateReturnWI_Form5 = new EfileType(118, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.WI, 0, "CorpStateWI", "BATCH_XML_IRS", "Winconsin Corporate Returns", 20, 11, 48),
			CorporateReturnNYC = new EfileType(269, (int) ReturnType.Corporate, (int) ReturnSubType.Original, (int) Jurisdiction.NYC, 0, "CorpCityNY", "BATCH_XML_IRS", "New York City Corporate Returns", null, 11, 48),
			CorporateExtensionNYC = new EfileType(272, (int) ReturnType.Corporate, (int) ReturnSubType.Extended, (int) Jurisdiction.NYC, 0, "CorpCityExtNY", "BATCH_XML_IRS", "New York City Corporate Extensions", null, 11, 48),
			CorporatePaymentNYCPeriod1 = new EfileType(281, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.NYC, 1, "CorpPaymentNYC", "BATCH_XML_IRS", "NYC Partnership Quater 1 Payment", null, 11, 48),
			CorporatePaymentNYCPeriod2 = new EfileType(282, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.NYC, 2, "CorpPaymentNYC", "BATCH_XML_IRS", "NYC Partnership Quater 2 Payment", null, 11, 48),
			CorporatePaymentNYCPeriod3 = new EfileType(283, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.NYC, 3, "CorpPaymentNYC", "BATCH_XML_IRS", "NYC Partnership Quater 3 Payment", null, 11, 48),
			CorporatePaymentNYCPeriod4 = new EfileType(284, (int) ReturnType.Corporate, (int) ReturnSubType.Estimate, (int) Jurisdiction.NYC, 4, "CorpPaymentNYC", "BATCH_XML_IRS", "NYC Partnership Quater 4 Payment", null, 11, 48);

		/// <summary>
		/// Partnership entries; every one is built with package 8. Queues are BATCH_XML_IRS except
		/// California (BATCH_XML_CA), Massachusetts (BATCH_XML_MA), New Jersey (BATCH_1065_NJ),
		/// Texas (TRANSPORT_TX_EFILE) and the Oregon return, whose queue name is empty.
		/// AckThreshold is 48, apart from New Jersey at 240, the New York payment at 96, and Rhode
		/// Island plus both federal entries at 24. PartnershipPaymentNY_Form1 is an Estimate entry
		/// with period 0, unlike the New York City payments, which run periods 1 to 4. The New York
		/// City return and extension share the Name 1065CityNY but differ in subtype and Id.
		/// </summary>
		public static readonly EfileType PartnershipReturnAL_65 = new EfileType(200, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.AL, 0, "PartnershipStateAL", "BATCH_XML_IRS", "Alabama Partnership Returns", 32, 8, 48),
			PartnershipReturnAR_AR1050 = new EfileType(306, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.AR, 0, "1065StateAR", "BATCH_XML_IRS", "Arkansas Partnership Return", 103, 8, 48),
			PartnershipReturnCA_565 = new EfileType(25, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.CA, 0, "1065StateCA", "BATCH_XML_CA", "California Partnership Returns", 48, 8, 48),
			PartnershipReturnCO_1065 = new EfileType(205, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.CO, 0, "1065StateCO", "BATCH_XML_IRS", "Colorado 1065 Returns", 40, 8, 48),
			PartnershipReturnGA_700 = new EfileType(41, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.GA, 0, "1065StateGA", "BATCH_XML_IRS", "Georgia Partnership Returns", 33, 8, 48),
			PartnershipReturnID_Form65 = new EfileType(153, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.ID, 0, "1065StateID", "BATCH_XML_IRS", "Idaho Partnership", 54, 8, 48),
			PartnershipReturnIL_1065 = new EfileType(265, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.IL, 0, "1065StateIL", "BATCH_XML_IRS", "Illinois Partnership Returns", 40, 8, 48),
			PartnershipReturnIA = new EfileType(227, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.IA, 0, "PartnershipStateIA", "BATCH_XML_IRS", "Iowa Partnership Returns", null, 8, 48),
			PartnershipReturnKS_K120SP = new EfileType(156, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.KS, 0, "1065StateKS", "BATCH_XML_IRS", "KS Partnership", 36, 8, 48),
			PartnershipReturnMD_MD510 = new EfileType(198, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.MD, 0, "PartnershipStateMD", "BATCH_XML_IRS", "Maryland Partnership Returns", 35, 8, 48),
			PartnershipExtensionMD_MD510 = new EfileType(201, (int) ReturnType.Partnership, (int) ReturnSubType.Extended, (int) Jurisdiction.MD, 0, "PartnershipStateMDExt", "BATCH_XML_IRS", "Maryland Partnership Extension Returns", 35, 8, 48),
			PartnershipPaymentMDPeriod1 = new EfileType(338, (int) ReturnType.Partnership, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 1, "PartPaymentQTR1MD", "BATCH_XML_IRS", "Maryland Partnership Estimate Quarter 1 Return", null, 8, 48),
			PartnershipPaymentMDPeriod2 = new EfileType(339, (int) ReturnType.Partnership, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 2, "PartPaymentQTR2MD", "BATCH_XML_IRS", "Maryland Partnership Estimate Quarter 2 Return", null, 8, 48),
			PartnershipPaymentMDPeriod3 = new EfileType(340, (int) ReturnType.Partnership, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 3, "PartPaymentQTR3MD", "BATCH_XML_IRS", "Maryland Partnership Estimate Quarter 3 Return", null, 8, 48),
			PartnershipPaymentMDPeriod4 = new EfileType(341, (int) ReturnType.Partnership, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 4, "PartPaymentQTR4MD", "BATCH_XML_IRS", "Maryland Partnership Estimate Quarter 4 Return", null, 8, 48),
			PartnershipReturnMA_Form3 = new EfileType(58, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.MA, 0, "1065StateMA", "BATCH_XML_MA", "Massachusetts Partnership Returns", 73, 8, 48),
			PartnershipExtensionMA = new EfileType(324, (int) ReturnType.Partnership, (int) ReturnSubType.Extended, (int) Jurisdiction.MA, 0, "MAPartExt", "BATCH_XML_MA", "Massachusetts Partnership Extensions", null, 8, 48),
			PartnershipReturnMI_MBT = new EfileType(151, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.MI, 0, "1065StateMI", "BATCH_XML_IRS", "Michigan Partnership Returns", 53, 8, 48),
			PartnershipReturnMN_Partnership = new EfileType(75, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.MN, 0, "1065StateMN", "BATCH_XML_IRS", "Minnesota Partnership Returns", 8, 8, 48),
			PartnershipReturnMS = new EfileType(221, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.MS, 0, "PartnershipStateMS", "BATCH_XML_IRS", "Mississippi Partnership Returns", null, 8, 48),
			PartnershipReturnMT_PR1 = new EfileType(82, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.MT, 0, "1065StateMT", "BATCH_XML_IRS", "Montana Partnership Returns", 68, 8, 48),
			PartnershipReturnNJ = new EfileType(88, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.NJ, 0, "1065StateNJ", "BATCH_1065_NJ", "New Jersey Partnership Returns", null, 8, 240),
			PartnershipExtensionNJ = new EfileType(89, (int) ReturnType.Partnership, (int) ReturnSubType.Extended, (int) Jurisdiction.NJ, 0, "1065StateExtNJ", "BATCH_1065_NJ", "New Jersey Partnership Extension Returns", null, 8, 240),
			PartnershipReturnNY_Form1 = new EfileType(94, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.NY, 0, "1065StateNY", "BATCH_XML_IRS", "New York Partnership Returns", 58, 8, 48),
			PartnershipExtensionNY_NY370PF = new EfileType(32, (int) ReturnType.Partnership, (int) ReturnSubType.Extended, (int) Jurisdiction.NY, 0, "1065StateExtNY", "BATCH_XML_IRS", "New York Partnership Extensions", 63, 8, 48),
			PartnershipPaymentNY_Form1 = new EfileType(155, (int) ReturnType.Partnership, (int) ReturnSubType.Estimate, (int) Jurisdiction.NY, 0, "1065PaymentNY", "BATCH_XML_IRS", "NY Partnership Paument", 58, 8, 96),
			PartnershipReturnND_Form58 = new EfileType(230, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.ND, 0, "PartnershipStateND", "BATCH_XML_IRS", "North Dakota Partnership Returns", 80, 8, 48),
			PartnershipReturnOK_OK514 = new EfileType(309, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.OK, 0, "1065StateOK", "BATCH_XML_IRS", "Oklahoma Partnership Return", 106, 8, 48),
			PartnershipReturnOR_65 = new EfileType(154, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.OR, 0, "PartnershipStateOR", "", "Oregon Partnership Returns", 57, 8, 48),
			PartnershipReturnPA_1065 = new EfileType(203, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.PA, 0, "1065PA", "BATCH_XML_IRS", "Pennslyvania Partnership Returns", 40, 8, 48),
			PartnershipReturnRI_RI1065 = new EfileType(301, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.RI, 0, "1065StateRI", "BATCH_XML_IRS", "Rhode Island Partnership Returns", 98, 8, 24),
			PartnershipReturnTN = new EfileType(233, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.TN, 0, "PartnershipStateTN", "BATCH_XML_IRS", "Tennessee Partnership Returns", null, 8, 48),
			PartnershipReturnTX = new EfileType(312, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.TX, 0, "1065StateTX", "TRANSPORT_TX_EFILE", "Texas Partnership Returns", null, 8, 48),
			PartnershipExtensionTX = new EfileType(320, (int) ReturnType.Partnership, (int) ReturnSubType.Extended, (int) Jurisdiction.TX, 0, "1065StExtTX", "TRANSPORT_TX_EFILE", "Texas Partnership Extension Returns", null, 8, 48),
			PartnershipReturn_1065 = new EfileType(3, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.Federal, 0, "1065FedEfile", "BATCH_XML_IRS", "Partnership Federal Returns", 40, 8, 24),
			PartnershipExtension_7004 = new EfileType(148, (int) ReturnType.Partnership, (int) ReturnSubType.Extended, (int) Jurisdiction.Federal, 0, "1065FedExt", "BATCH_XML_IRS", "Fed Partnership Extensions", 50, 8, 24),
			PartnershipReturnUT_TC65 = new EfileType(114, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.UT, 0, "1065StateUT", "BATCH_XML_IRS", "Utah Partnership Returns", 38, 8, 48),
			PartnershipReturnVA = new EfileType(224, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.VA, 0, "PartnershipStateVA", "BATCH_XML_IRS", "Virginia Partnership Returns", null, 8, 48),
			PartnershipReturnWV_1065 = new EfileType(236, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.WV, 0, "PartnershipStateWV", "BATCH_XML_IRS", "West Virginia Partnership Returns", 40, 8, 48),
			PartnershipReturnWI_Form3 = new EfileType(120, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.WI, 0, "1065StateWI", "BATCH_XML_IRS", "Winconsin Partnership Returns", 37, 8, 48),
			PartnershipReturnNYC = new EfileType(271, (int) ReturnType.Partnership, (int) ReturnSubType.Original, (int) Jurisdiction.NYC, 0, "1065CityNY", "BATCH_XML_IRS", "New York City Partnership Returns", null, 8, 48),
			PartnershipExtensionNYC = new EfileType(274, (int) ReturnType.Partnership, (int) ReturnSubType.Extended, (int) Jurisdiction.NYC, 0, "1065CityNY", "BATCH_XML_IRS", "New York City Partnership Extensions", null, 8, 48),
			PartnershipPaymentNYCPeriod1 = new EfileType(277, (int) ReturnType.Partnership, (int) ReturnSubType.Estimate, (int) Jurisdiction.NYC, 1, "1065PaymentNYC", "BATCH_XML_IRS", "NYC Partnership Quater 1 Payment", null, 8, 48),
			PartnershipPaymentNYCPeriod2 = new EfileType(278, (int) ReturnType.Partnership, (int) ReturnSubType.Estimate, (int) Jurisdiction.NYC, 2, "1065PaymentNYC", "BATCH_XML_IRS", "NYC Partnership Quater2 Payment", null, 8, 48),
			PartnershipPaymentNYCPeriod3 = new EfileType(279, (int) ReturnType.Partnership, (int) ReturnSubType.Estimate, (int) Jurisdiction.NYC, 3, "1065PaymentNYC", "BATCH_XML_IRS", "NYC Partnership Quater3 Payment", null, 8, 48),
			PartnershipPaymentNYCPeriod4 = new EfileType(280, (int) ReturnType.Partnership, (int) ReturnSubType.Estimate, (int) Jurisdiction.NYC, 4, "1065PaymentNYC", "BATCH_XML_IRS", "NYC Partnership Quater 4 Payment", null, 8, 48);

		/// <summary>
		/// Non-profit entries, all built with package 5. This declaration holds four fields over
		/// three lines, with two on the second line. NonProfitExtension_990PF and
		/// NonProfitExtension_8868_Period1 share return type, subtype and jurisdiction and differ
		/// only in period (0 versus 1). So the four-argument Lookup with period 1 yields Id 302 and
		/// with period 0 yields Id 8. The package-based Lookup has no period argument, so Lookup(5,
		/// (int)ReturnSubType.Extended, (int)Jurisdiction.Federal) matches both and throws.
		/// </summary>
		public static readonly EfileType NonProfitReturnFL = new EfileType(359, (int) ReturnType.NonProfit, (int) ReturnSubType.Original, (int) Jurisdiction.FL, 0, "NonProfitStateFL", "BATCH_XML_IRS", "Florida Non-Profit Returns", null, 5, 48),
			NonProfitReturn_990 = new EfileType(7, (int) ReturnType.NonProfit, (int) ReturnSubType.Original, (int) Jurisdiction.Federal, 0, "NonProfitFedEfile", "BATCH_XML_IRS", "Federal Non-Profit Returns", 42, 5, 24), NonProfitExtension_990PF = new EfileType(8, (int) ReturnType.NonProfit, (int) ReturnSubType.Extended, (int) Jurisdiction.Federal, 0, "NonProfitFedExt", "BATCH_XML_IRS", "Federal Non-Profit Extension Returns", 45, 5, 24),
			NonProfitExtension_8868_Period1 = new EfileType(302, (int) ReturnType.NonProfit, (int) ReturnSubType.Extended, (int) Jurisdiction.Federal, 1, "NonProfitFedSecondExt", "BATCH_XML_IRS", "Federal Non-Profit Second Extension", 99, 5, 24);

		/// <summary>
		/// The 1099 information return, with package 9, queue BATCH_1099 and AckThreshold 120.
		/// Package 9 appears only here and on InformationCorrection, and the two have different
		/// subtypes. So Lookup(9, (int)ReturnSubType.Original, (int)Jurisdiction.Federal) finds
		/// exactly this instance and passes both count checks.
		/// </summary>
		public static readonly EfileType InformationReturn = new EfileType(16, (int) ReturnType.Information, (int) ReturnSubType.Original, (int) Jurisdiction.Federal, 0, "Information1099Efile", "BATCH_1099", "Federal Information 1099 Returns", null, 9, 120);
		/// <summary>
		/// Correction counterpart of InformationReturn. It has the same type, jurisdiction, package
		/// and AckThreshold, but the Correction subtype and its own queue, BATCH_1099_CORRECTION.
		/// The subtype is the only searched field that separates the pair, so Lookup(9,
		/// (int)ReturnSubType.Correction, (int)Jurisdiction.Federal) resolves here.
		/// </summary>
		public static readonly EfileType InformationCorrection = new EfileType(144, (int) ReturnType.Information, (int) ReturnSubType.Correction, (int) Jurisdiction.Federal, 0, "Information1099CORREfile", "BATCH_1099_CORRECTION", "Federal Information 1099 Correction Returns", null, 9, 120);

		/// <summary>
		/// Federal payroll entries, where each form has its own package: 940 uses 1, the four 941
		/// quarters use 2, 944 uses 3, the PIN entry uses 4, 943 uses 14 and 945 uses 15. All of
		/// them queue to BATCH_94X with AckThreshold 24. The 941 quarters share package 2, subtype
		/// _941 and the Federal jurisdiction, so Lookup(2, (int)ReturnSubType._941,
		/// (int)Jurisdiction.Federal) finds four matches and throws. A single quarter therefore has
		/// to come from the four-argument Lookup; for example, period 2 gives
		/// PayrollQuarterlyPeriod2, Id 13.
		/// </summary>
		public static readonly EfileType PayrollAnnual940 = new EfileType(9, (int) ReturnType.Payroll, (int) ReturnSubType._940, (int) Jurisdiction.Federal, 0, "Payroll940FedEfile", "BATCH_94X", "Federal Payroll 940 Returns", null, 1, 24),
			PayrollQuarterlyPeriod1 = new EfileType(12, (int) ReturnType.Payroll, (int) ReturnSubType._941, (int) Jurisdiction.Federal, 1, "Payroll941QTR1Efile", "BATCH_94X", "Federal Payroll 941 Quarter 1 Return", null, 2, 24),
			PayrollQuarterlyPeriod2 = new EfileType(13, (int) ReturnType.Payroll, (int) ReturnSubType._941, (int) Jurisdiction.Federal, 2, "Payroll941QTR2Efile", "BATCH_94X", "Federal Payroll 941 Quarter 2 Return", null, 2, 24),
			PayrollQuarterlyPeriod3 = new EfileType(14, (int) ReturnType.Payroll, (int) ReturnSubType._941, (int) Jurisdiction.Federal, 3, "Payroll941QTR3Efile", "BATCH_94X", "Federal Payroll 941 Quarter 3 Return", null, 2, 24),
			PayrollQuarterlyPeriod4 = new EfileType(15, (int) ReturnType.Payroll, (int) ReturnSubType._941, (int) Jurisdiction.Federal, 4, "Payroll941QTR4Efile", "BATCH_94X", "Federal Payroll 941 Quarter 4 Return", null, 2, 24),
			PayrollPin = new EfileType(10, (int) ReturnType.Payroll, (int) ReturnSubType.PIN, (int) Jurisdiction.Federal, 0, "Payroll94XPINEfile", "BATCH_94X", "Federal 94X PIN Application Returns", null, 4, 24),
			PayrollAnnual944 = new EfileType(11, (int) ReturnType.Payroll, (int) ReturnSubType._944, (int) Jurisdiction.Federal, 0, "Payroll944FedEfile", "BATCH_94X", "Federal Payroll 944 Returns (Annual for 941)", null, 3, 24),
			PayrollAnnual943 = new EfileType(376, (int) ReturnType.Payroll, (int) ReturnSubType._943, (int) Jurisdiction.Federal, 0, "Payroll943FedEfile", "BATCH_94X", "Federal Payroll 943 Returns", null, 14, 24),
			PayrollAnnual945 = new EfileType(377, (int) ReturnType.Payroll, (int) ReturnSubType._945, (int) Jurisdiction.Federal, 0, "Payroll945FedEfile", "BATCH_94X", "Federal Payroll 945 Returns", null, 15, 24);


		/// <summary>
		/// Fiduciary entries, all with package 7. Massachusetts entries queue to BATCH_XML_MA,
		/// Minnesota to BATCH_1041_MN, Pennsylvania to BATCH_1041_PA and the rest to BATCH_XML_IRS.
		/// AckThreshold is 120 for Minnesota, Pennsylvania and both New York entries, and 48
		/// otherwise. FiduciaryReturnWI_Form2 and FiduciaryReturnWI_ScheduleCC_Period1 are both
		/// Original Wisconsin returns that differ only in period, 0 versus 1. The four-argument
		/// Lookup separates them, but Lookup(7, (int)ReturnSubType.Original, (int)Jurisdiction.WI)
		/// matches both and throws.
		/// </summary>
		public static readonly EfileType FiduciaryReturnMA_Form2 = new EfileType(57, (int) ReturnType.Fiduciary, (int) ReturnSubType.Original, (int) Jurisdiction.MA, 0, "1041StateMA", "BATCH_XML_MA", "Massachusetts Fiduciary Returns", 75, 7, 48),
			FiduciaryExtensionMA = new EfileType(325, (int) ReturnType.Fiduciary, (int) ReturnSubType.Extended, (int) Jurisdiction.MA, 0, "MAFidExt", "BATCH_XML_MA", "Massachusetts Fiduciary Extensions", null, 7, 48),
			FiduciaryGrantorMA_Form2 = new EfileType(268, (int) ReturnType.Fiduciary, (int) ReturnSubType.Grantor, (int) Jurisdiction.MA, 0, "1041StateMA2G", "BATCH_XML_MA", "Massachusetts Fiduciary Grantor Returns", 75, 7, 48),
			FiduciaryReturnMN = new EfileType(262, (int) ReturnType.Fiduciary, (int) ReturnSubType.Original, (int) Jurisdiction.MN, 0, "1041StateMN", "BATCH_1041_MN", "Minnesota Fiduciary Returns", null, 7, 120),
			FiduciaryReturnNY = new EfileType(93, (int) ReturnType.Fiduciary, (int) ReturnSubType.Original, (int) Jurisdiction.NY, 0, "1041StateNY", "BATCH_XML_IRS", "New York Fiduciary Returns", null, 7, 120),
			FiduciaryExtensionNY = new EfileType(378, (int) ReturnType.Fiduciary, (int) ReturnSubType.Extended, (int) Jurisdiction.NY, 0, "1041StateNYFidExt", "BATCH_XML_IRS", "New York Fiduciary Extension Returns", null, 7, 120),
			FiduciaryReturnPA = new EfileType(104, (int) ReturnType.Fiduciary, (int) ReturnSubType.Original, (int) Jurisdiction.PA, 0, "1041StatePA", "BATCH_1041_PA", "Pennslyvania Fiduciary Returns", null, 7, 120),
			FiduciaryReturn = new EfileType(4, (int) ReturnType.Fiduciary, (int) ReturnSubType.Original, (int) Jurisdiction.Federal, 0, "1041FedEfile", "BATCH_XML_IRS", "Federal Fiduciary Returns", null, 7, 48), FiduciaryExtension = new EfileType(323, (int) ReturnType.Fiduciary, (int) ReturnSubType.Extended, (int) Jurisdiction.Federal, 0, "FedFiduciaryExt", "BATCH_XML_IRS", "Federal Fiduciary Extensions", null, 7, 48),
			FiduciaryReturnWI_Form2 = new EfileType(297, (int) ReturnType.Fiduciary, (int) ReturnSubType.Original, (int) Jurisdiction.WI, 0, "1041StateWI", "BATCH_XML_IRS", "Wisconsin Fiduciary Returns", 95, 7, 48),
			FiduciaryReturnWI_ScheduleCC_Period1 = new EfileType(298, (int) ReturnType.Fiduciary, (int) ReturnSubType.Original, (int) Jurisdiction.WI, 1, "1041StateWIClose", "BATCH_XML_IRS", "Wisconsin Fiduciary Closing Return", 94, 7, 48);

		/// <summary>
		/// S corporation entries, all with package 10, which no other group uses. Period is 0
		/// except for the four Maryland Estimate entries, which use 1 to 4. Queues follow the
		/// corporate pattern: BATCH_XML_CA for California, BATCH_XML_MA for Massachusetts,
		/// TRANSPORT_TX_EFILE for Texas and BATCH_XML_IRS elsewhere. AckThreshold is 48, apart from
		/// the New York return and extension at 96 and the federal 1120S return at 24.
		/// ReturnType.SCorp differs from ReturnType.Corporate, so a four-argument search for a
		/// corporate return never lands on one of these.
		/// </summary>
		public static readonly EfileType SCORPReturnAL_20S = new EfileType(19, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.AL, 0, "SCorpStateAL", "BATCH_XML_IRS", "Alabama S Corporate Returns", 2, 10, 48),
			SCORPReturnAR_AR1100S = new EfileType(305, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.AR, 0, "SCorpStateAR", "BATCH_XML_IRS", "Arkansas S Corporate Return", 102, 10, 48),
			SCORPReturnCA_100S = new EfileType(24, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.CA, 0, "SCorpStateCA", "BATCH_XML_CA", "California S Corporate Returns", 47, 10, 48),
			SCORPReturnCO_1120S = new EfileType(27, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.CO, 0, "SCorpStateCO", "BATCH_XML_IRS", "Colorado S Corporate Returns", 15, 10, 48),
			SCORPReturnFL = new EfileType(358, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.FL, 0, "SCorpStateFL", "BATCH_XML_IRS", "Florida SCorp Returns", null, 10, 48),
			SCORPReturnGA_600S = new EfileType(40, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.GA, 0, "SCorpStateGA", "BATCH_XML_IRS", "Georgia S Corporate Returns", 13, 10, 48),
			SCORPReturnID_Form41S = new EfileType(47, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.ID, 0, "SCorpStateID", "BATCH_XML_IRS", "Idaho S Corporate Returns", 9, 10, 48),
			SCORPReturnIL_1120S = new EfileType(266, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.IL, 0, "SCorpStateIL", "BATCH_XML_IRS", "Illinois S Corporate Returns", 15, 10, 48),
			SCORPReturnIA = new EfileType(228, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.IA, 0, "SCorpStateIA", "BATCH_XML_IRS", "Iowa SCorp Returns", null, 10, 48),
			SCORPReturnKS_K120S = new EfileType(52, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.KS, 0, "SCorpStateKS", "BATCH_XML_IRS", "Kansas S Corporate Returns", 17, 10, 48),
			SCORPReturnLA_620 = new EfileType(264, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.LA, 0, "SCorpStateLA", "BATCH_XML_IRS", "Louisiana S Corporate Returns", 77, 10, 48),
			SCORPExtensionLA = new EfileType(357, (int) ReturnType.SCorp, (int) ReturnSubType.Extended, (int) Jurisdiction.LA, 0, "ScorpStateExtLA", "BATCH_XML_IRS", "Louisiana SCorporate Extension", null, 10, 48),
			SCORPReturnMD_MD510 = new EfileType(66, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.MD, 0, "SCorpStateMD", "BATCH_XML_IRS", "Maryland S Corporate Returns", 19, 10, 48),
			SCORPExtensionMD = new EfileType(206, (int) ReturnType.SCorp, (int) ReturnSubType.Extended, (int) Jurisdiction.MD, 0, "SCorpStateExtMD", "BATCH_XML_IRS", "Maryland S Corporation Extension Returns", null, 10, 48),
			SCORPPaymentMDPeriod1 = new EfileType(334, (int) ReturnType.SCorp, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 1, "SCorpPaymentQTR1MD", "BATCH_XML_IRS", "Maryland SCorp Estimate Quarter 1 Return", null, 10, 48),
			SCORPPaymentMDPeriod2 = new EfileType(335, (int) ReturnType.SCorp, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 2, "SCorpPaymentQTR2MD", "BATCH_XML_IRS", "Maryland SCorp Estimate Quarter 2 Return", null, 10, 48),
			SCORPPaymentMDPeriod3 = new EfileType(336, (int) ReturnType.SCorp, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 3, "SCorpPaymentQTR3MD", "BATCH_XML_IRS", "Maryland SCorp Estimate Quarter 3 Return", null, 10, 48),
			SCORPPaymentMDPeriod4 = new EfileType(337, (int) ReturnType.SCorp, (int) ReturnSubType.Estimate, (int) Jurisdiction.MD, 4, "SCorpPaymentQTR4MD", "BATCH_XML_IRS", "Maryland SCorp Estimate Quarter 4 Return", null, 10, 48),
			SCORPReturnMA_355S = new EfileType(60, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.MA, 0, "SCorpStateMA", "BATCH_XML_MA", "Massachusetts S Corporate Returns", 72, 10, 48),
			SCORPExtensionMA_MA7004 = new EfileType(199, (int) ReturnType.SCorp, (int) ReturnSubType.Extended, (int) Jurisdiction.MA, 0, "SCorpStateExtMA", "BATCH_XML_MA", "Massachusetts S Corporate Extensions", 60, 10, 48),
			SCORPReturnMI_MBT = new EfileType(150, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.MI, 0, "SCorpStateMI", "BATCH_XML_IRS", "Michigan S Corporate Returns", 52, 10, 48),
			SCORPReturnMN_SCorporation = new EfileType(74, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.MN, 0, "SCorpStateMN", "BATCH_XML_IRS", "Minnesota S Corporate Returns", 5, 10, 48),
			SCORPReturnMS = new EfileType(222, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.MS, 0, "SCorpStateMS", "BATCH_XML_IRS", "Mississippi SCorp Returns", null, 10, 48),
			SCORPReturnMO_1120S = new EfileType(197, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.MO, 0, "SCorpStateMO", "BATCH_XML_IRS", "Missouri S Corporate Returns", 15, 10, 48),
			SCORPReturnMT_CLT4S = new EfileType(81, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.MT, 0, "SCorpStateMT", "BATCH_XML_IRS", "Montana S Corporate Returns", 25, 10, 48),
			SCORPReturnNJ = new EfileType(347, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.NJ, 0, "SCorpStateNJ", "BATCH_XML_IRS", "New Jersey S Corporate Return", null, 10, 48),
			SCORPReturnNY_1120S = new EfileType(96, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.NY, 0, "SCorpStateNY", "BATCH_XML_IRS", "New York S Corporate Returns", 15, 10, 96),
			SCORPExtensionNY_NY54 = new EfileType(31, (int) ReturnType.SCorp, (int) ReturnSubType.Extended, (int) Jurisdiction.NY, 0, "SCorpStateExtNY", "BATCH_XML_IRS", "New York S Corp Extensions", 62, 10, 96),
			SCORPReturnND_Form60 = new EfileType(231, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.ND, 0, "SCorpStateND", "BATCH_XML_IRS", "North Dakota SCorp Returns", 79, 10, 48),
			SCORPReturnOK_OK512S = new EfileType(308, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.OK, 0, "SCorpStateOK", "BATCH_XML_IRS", "Oklahoma S Corporate Return", 105, 10, 48),
			SCORPReturnOR_20S = new EfileType(102, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.OR, 0, "SCorpStateOR", "BATCH_XML_IRS", "Oregon S Corporation Returns", 56, 10, 48),
			SCORPReturnPA_1120S = new EfileType(152, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.PA, 0, "SCorpStatePA", "BATCH_XML_IRS", "Pennslyvania SCorporate Returns", 15, 10, 48),
			SCORPExtensionPA = new EfileType(291, (int) ReturnType.SCorp, (int) ReturnSubType.Extended, (int) Jurisdiction.PA, 0, "SCorpStateExtPA", "BATCH_XML_IRS", "Pennsylvania S Corporate Extension Returns", null, 10, 48),
			SCORPReturnRI_RI1120S = new EfileType(300, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.RI, 0, "SCorpStateRI", "BATCH_XML_IRS", "Rhode Island S Corporate Returns", 97, 10, 48),
			SCORPReturnSC_SC1120S = new EfileType(110, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.SC, 0, "SCorpStateSC", "BATCH_XML_IRS", "South Carolina S Corporate Returns", 65, 10, 48),
			SCORPReturnTN = new EfileType(234, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.TN, 0, "SCorpStateTN", "BATCH_XML_IRS", "Tennessee SCorp Returns", null, 10, 48),
			SCORPReturnTX = new EfileType(311, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.TX, 0, "SCorpStateTX", "TRANSPORT_TX_EFILE", "Texas S Corporate Returns", null, 10, 48),
			SCORPExtensionTX = new EfileType(319, (int) ReturnType.SCorp, (int) ReturnSubType.Extended, (int) Jurisdiction.TX, 0, "SCorpStExtTX", "TRANSPORT_TX_EFILE", "Texas S Corporate Extension Returns", null, 10, 48),
			SCORPReturn_1120S = new EfileType(6, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.Federal, 0, "SCorpFedEfile", "BATCH_XML_IRS", "Federal S Corporate Returns", 15, 10, 24),
			SCORPExtension = new EfileType(322, (int) ReturnType.SCorp, (int) ReturnSubType.Extended, (int) Jurisdiction.Federal, 0, "FedSCorpExt", "BATCH_XML_IRS", "Federal S Corporate Extensions", null, 10, 48),
			SCORPReturnUT_TC20S = new EfileType(113, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.UT, 0, "SCorpStateUT", "BATCH_XML_IRS", "Utah S Corporation Returns", 14, 10, 48),
			SCORPReturnVA = new EfileType(225, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.VA, 0, "SCorpStateVA", "BATCH_XML_IRS", "Virginia SCorp Returns", null, 10, 48),
			SCORPReturnWV_1120S = new EfileType(237, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.WV, 0, "SCorpStateWV", "BATCH_XML_IRS", "West Virginia SCorp Returns", 15, 10, 48),
			SCORPReturnWI_Form5S = new EfileType(119, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.WI, 0, "SCorpStateWI", "BATCH_XML_IRS", "Winconsin S Corporate Returns", 21, 10, 48),
			SCORPReturnNYC = new EfileType(270, (int) ReturnType.SCorp, (int) ReturnSubType.Original, (int) Jurisdiction.NYC, 0, "SCorpCityNY", "BATCH_XML_IRS", "New York City S Corporate Returns", null, 10, 48),
			SCORPExtensionNYC = new EfileType(273, (int) ReturnType.SCorp, (int) ReturnSubType.Extended, (int) Jurisdiction.NYC, 0, "SCorpCityExtNY", "BATCH_XML_IRS", "New York City S Corp Extensions", null, 10, 48);

		/// <summary>
		/// Business extension entries; the declaration continues onto the next line, which holds
		/// two more fields. BusinessExtension_7004 has a null package, so the package-based Lookup
		/// skips it. The Massachusetts entry uses package 7 and the New York City entry package 11,
		/// the same packages as the fiduciary and corporate groups. As a result, Lookup(7,
		/// (int)ReturnSubType.Extended, (int)Jurisdiction.MA) matches both this entry and
		/// FiduciaryExtensionMA and throws. Lookup(11, (int)ReturnSubType.Extended,
		/// (int)Jurisdiction.NYC) likewise matches both CorporateExtensionNYC and
		/// BusinessExtensionNYC.
		/// </summary>
		public static readonly EfileType BusinessExtensionMA_Form3557004 = new EfileType(132, (int) ReturnType.BusinessExtension, (int) ReturnSubType.Extended, (int) Jurisdiction.MA, 0, "BusExtMA", "BATCH_XML_MA", "Massachusetts Business Extension", 74, 7, 48),
			BusinessExtension_7004 = new EfileType(131, (int) ReturnType.BusinessExtension, (int) ReturnSubType.Extended, (int) Jurisdiction.Federal, 0, "FedBusExt", "BATCH_XML_IRS", "Federal Business Extension", 41, null, 24), BusinessExtensionNYC = new EfileType(276, (int) ReturnType.BusinessExtension, (int) ReturnSubType.Extended, (int) Jurisdiction.NYC, 0, "BusCityExtNY", "BATCH_XML_IRS", "New York City Business Extension Returns", null, 11, 48);

		/// <summary>
		/// Bank application entry under ReturnType.EFiling. It has an empty queue name and the
		/// table's smallest AckThreshold, 2. Its package 6, Original subtype and Federal
		/// jurisdiction are the same as IndividualReturn's, so Lookup(6,
		/// (int)ReturnSubType.Original, (int)Jurisdiction.Federal) finds two entries and throws.
		/// Only the four-argument Lookup with ReturnType.EFiling, the Id 142 or this field reach it
		/// unambiguously.
		/// </summary>
		public static readonly EfileType BankApp = new EfileType(142, (int) ReturnType.EFiling, (int) ReturnSubType.Original, (int) Jurisdiction.Federal, 0, "BankApplication", "", "Bank Application that comes in with a return", null, 6, 2);

		/// <summary>
		/// Form 5500 entries, all federal, with package 12, queue BATCH_5500 and AckThreshold 48.
		/// The four differ only by subtype (Original, OriginalShort, Amended and AmendedShort), so
		/// both Lookup overloads reach each one. For example, Lookup(12,
		/// (int)ReturnSubType.Amended, (int)Jurisdiction.Federal) yields EmployeeBenefitAmended, Id
		/// 208. The field named EmployeeBenefit is the OriginalShort entry, Id 209.
		/// </summary>
		public static readonly EfileType EmployeeBenefitReturn = new EfileType(207, (int) ReturnType.EmployeeBenefit, (int) ReturnSubType.Original, (int) Jurisdiction.Federal, 0, "5500Efile", "BATCH_5500", "Federal 5500 Efile", null, 12, 48),
			EmployeeBenefit = new EfileType(209, (int) ReturnType.EmployeeBenefit, (int) ReturnSubType.OriginalShort, (int) Jurisdiction.Federal, 0, "5500ShortEfile", "BATCH_5500", "Federal 5500 Short Efile", null, 12, 48),
			EmployeeBenefitAmended = new EfileType(208, (int) ReturnType.EmployeeBenefit, (int) ReturnSubType.Amended, (int) Jurisdiction.Federal, 0, "5500AmendedEfile", "BATCH_5500", "Federal Amended 5500 Efile", null, 12, 48),
			EmployeeBenefitAmendedShort = new EfileType(267, (int) ReturnType.EmployeeBenefit, (int) ReturnSubType.AmendedShort, (int) Jurisdiction.Federal, 0, "5500ShortAmendedEfile", "BATCH_5500", "Federal Amended 5500 Short Efile", null, 12, 48);

		/// <summary>
		/// Alabama privilege return and extension, with package 11 and queue BATCH_XML_IRS. The
		/// original has the same package, subtype and jurisdiction as CorporateReturnAL_20C, so
		/// Lookup(11, (int)ReturnSubType.Original, (int)Jurisdiction.AL) throws. The four-argument
		/// Lookup with ReturnType.Privilege reaches either entry.
		/// </summary>
		public static readonly EfileType PrivilegeReturnAL = new EfileType(352, (int) ReturnType.Privilege, (int) ReturnSubType.Original, (int) Jurisdiction.AL, 0, "PrivStateAL", "BATCH_XML_IRS", "Alabama Privilege Return", null, 11, 48),
			PrivilegeExtensionAL = new EfileType(353, (int) ReturnType.Privilege, (int) ReturnSubType.Extended, (int) Jurisdiction.AL, 0, "ProvStateExtAL", "BATCH_XML_IRS", "Alabama Privilege Extension", null, 11, 48);

		/// <summary>
		/// New York City unincorporated business return with a null package and a null
		/// AckThreshold? No: its package is null and AckThreshold is 48, so the package-based
		/// Lookup never returns it. It is found through this field, through Id 350, or through the
		/// four-argument Lookup with ReturnType.Unincorporated.
		/// </summary>
		public static readonly EfileType UnincorporatedReturnNYC = new EfileType(350, (int) ReturnType.Unincorporated, (int) ReturnSubType.Original, (int) Jurisdiction.NYC, 0, "UnincStateNYC", "BATCH_XML_IRS", "New York City Unincorporated Bus Return–Filer", null, null, 48);

		/// <summary>
		/// Nonresident returns for Alabama, Ohio and New York City. Each has a null package and
		/// AckThreshold 48, so like UnincorporatedReturnNYC they are outside the package-based
		/// Lookup. The four-argument form reaches them; for example,
		/// Lookup((int)ReturnType.NonResident, (int)ReturnSubType.Original, (int)Jurisdiction.OH,
		/// 0) yields NonResidentReturnOH, Id 348.
		/// </summary>
		public static readonly EfileType NonResidentReturnAL = new EfileType(371, (int) ReturnType.NonResident, (int) ReturnSubType.Original, (int) Jurisdiction.AL, 0, "NonResStateAL", "BATCH_XML_IRS", "Alabama NonResident Return", null, null, 48),
			NonResidentReturnOH = new EfileType(348, (int) ReturnType.NonResident, (int) ReturnSubType.Original, (int) Jurisdiction.OH, 0, "NonResStateOH", "BATCH_XML_IRS", "Ohio Nonresident Return", null, null, 48),
			NonResidentReturnNYC = new EfileType(349, (int) ReturnType.NonResident, (int) ReturnSubType.Original, (int) Jurisdiction.NYC, 0, "NonResStateNYC", "BATCH_XML_IRS", "New York City NonResident Return", null, null, 48);

		/// <summary>
		/// New York fee report entry. Its null package keeps it out of the package-based Lookup, so
		/// callers use this field, Id 354 or the four-argument Lookup with
		/// ReturnType.CorpFeeReport.
		/// </summary>
		public static readonly EfileType CorpFeeReportReturnNY = new EfileType(354, (int) ReturnType.CorpFeeReport, (int) ReturnSubType.Original, (int) Jurisdiction.NY, 0, "CorpFeeReportNY", "BATCH_XML_IRS", "New York Foreign Corporation Fee Report", null, null, 48);

		/// <summary>
		/// Same shape as CorpFeeReportReturnNY but under ReturnType.OtherBusiness: New York,
		/// Original, period 0, null package, AckThreshold 48 and queue BATCH_XML_IRS.
		/// </summary>
		public static readonly EfileType OtherBusinessReturnNY = new EfileType(355, (int) ReturnType.OtherBusiness, (int) ReturnSubType.Original, (int) Jurisdiction.NY, 0, "OtherBusinessNY", "BATCH_XML_IRS", "New York Unrelated Business Income Return", null, null, 48);

		/// <summary>
		/// Serialization constructor
		/// </summary>
		protected EfileType(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The base constructor runs first, and Id must already be set when it returns, because
			// Id is the key used to fetch the table entry from LookupById. Every property below is
			// then taken from that entry, not read from the serialized data.
			EfileType prototype = LookupById[Id];
			// Copying from the table entry means a deserialized EfileType carries the values the
			// table holds now for its Id, even if they differ from those in force when the object
			// was written.
			ReturnType = prototype.ReturnType;
			// ReturnType, ReturnSubType and Jurisdiction are three of the four keys of the
			// four-argument Lookup. Copying them keeps a deserialized instance consistent with its
			// static counterpart when its values are passed back into a search.
			ReturnSubType = prototype.ReturnSubType;
			Jurisdiction = prototype.Jurisdiction;
			// Package may be null on the prototype, and the null is copied as is. So a
			// deserialized BusinessExtension_7004 again has no Package and stays outside the
			// package-based Lookup.
			Package = prototype.Package;
			// AckThreshold is nullable and is copied the same way, so null for IndividualReturnPR
			// stays null after deserialization.
			AckThreshold = prototype.AckThreshold;
			// Period must come across too: it is the only field separating pairs such as
			// NonProfitExtension_990PF and NonProfitExtension_8868_Period1.
			Period = prototype.Period;
			// QueueName is the last of the seven properties this constructor takes from the
			// prototype.
			QueueName = prototype.QueueName;
		}

		/// <summary>
		/// Builds one table entry. Return type, subtype and jurisdiction arrive as ints, which is
		/// why each field initializer casts its ReturnType, ReturnSubType and Jurisdiction member
		/// with (int); they are cast back here. Trace for IndividualPaymentIAPeriod3: Id 374,
		/// Individual, Estimate, IA, period 3, Name IndStateQTR3IA, queue BATCH_MEF_1040, package
		/// 6, AckThreshold 48.
		/// </summary>
		public EfileType(int id, int returnType, int returnSubType, int jurisdiction, int period, string name, string queueName, string description, int? submissionType, int? packageType, int? ackThreshold)
		{
			// Id, Name and Description are inherited members. Id is the value LookupById is
			// indexed by in the serialization constructor and the value the int conversion
			// returns.
			Id = id;
			// The casts restore typed values, which the Lookup methods later cast back to int
			// before comparing them with their arguments.
			ReturnType = (ReturnType) returnType;
			ReturnSubType = (ReturnSubType) returnSubType;
			// Jurisdiction distinguishes Federal, state and New York City entries. For example,
			// IndividualExtensionNY (Id 92) and IndividualExtensionNYC (Id 275) differ only here
			// and in queue-independent fields.
			Jurisdiction = (Jurisdiction) jurisdiction;
			// Period is stored without checks. It takes part in the four-argument Lookup but not
			// in the package-based one, so entries that differ only in period can only be told
			// apart by the former.
			Period = period;
			// Name is stored as given and is not unique across the table: the four New York City
			// corporate payments share CorpPaymentNYC, for example. Nothing in this class searches
			// by Name.
			Name = name;
			// QueueName is stored as given; three entries (IndividualJFile, PartnershipReturnOR_65
			// and BankApp) pass an empty string.
			QueueName = queueName;
			Description = description;
			// packageType is converted only when it has a value; null leaves Package null. The
			// package-based Lookup tests for that null before converting Package back to int. For
			// example, BusinessExtension_7004 passes null and ends with no Package, while
			// InformationReturn passes 9 and gets the Package for 9.
			Package = packageType != null ? (Package) packageType.Value : null;
			// AckThreshold keeps null as null rather than a default. In the table it is null for
			// IndividualReturnPR, IndividualJFile and CorporateSBTMI, and is otherwise one of 2,
			// 24, 48, 96, 120 or 240.
			AckThreshold = ackThreshold;
		}

		/// <summary>
		/// ReturnType, ReturnSubType and Jurisdiction have protected setters, so only this class
		/// and derived classes can change them after construction. Together with Period they form
		/// the key of the four-argument Lookup.
		/// </summary>
		public ReturnType ReturnType { get; protected set; }
		public ReturnSubType ReturnSubType { get; protected set; }
		public Jurisdiction Jurisdiction { get; protected set; }
		/// <summary>
		/// Period 0 marks entries with no period; the table otherwise uses 1 to 4. Two entries use
		/// 1 to set themselves apart from an otherwise identical period-0 entry: the non-profit
		/// second extension and the Wisconsin fiduciary closing return.
		/// </summary>
		public int Period { get; protected set; }
		/// <summary>
		/// Package is the only property here with a public setter. The static fields are shared
		/// instances, so setting Package on one of them changes it for every holder and changes
		/// what the package-based Lookup matches. A later deserialized copy would take the new
		/// value from the same table instance.
		/// </summary>
		public Package Package { get; set; }
		/// <summary>
		/// Nullable; null means the entry was built without an acknowledgement threshold, and the
		/// three such entries keep null through deserialization.
		/// </summary>
		public int? AckThreshold { get; protected set; }
		/// <summary>
		/// In the table this is a BATCH_ name for most entries, TRANSPORT_TX_EFILE for Texas, and
		/// an empty string for three entries.
		/// </summary>
		public string QueueName { get; protected set; }

		/// <summary>
		/// Returns the one entry whose ReturnType, ReturnSubType, Jurisdiction and Period equal the
		/// given ints. Callers pass the members cast to int; for example,
		/// Lookup((int)ReturnType.Payroll, (int)ReturnSubType._941, (int)Jurisdiction.Federal, 4)
		/// returns PayrollQuarterlyPeriod4, Id 15. Each call scans every pair in LookupById, so the
		/// cost grows with the table.
		/// </summary>
		public static EfileType Lookup(int returnType, int returnSubType, int jurisdiction, int period)
		{
			// Each typed property is cast to int before comparing, so the match is purely numeric.
			// The results are put into a list so they can be counted and then read without running
			// the query again.
			var efileTypes =
				(from efileType in LookupById where (int) efileType.Value.ReturnType == returnType && (int) efileType.Value.ReturnSubType == returnSubType && (int) efileType.Value.Jurisdiction == jurisdiction && efileType.Value.Period == period select efileType.Value).ToList();
			// No match means an empty list. This happens, for example, with a Period of 5, or with
			// a jurisdiction that has no entry for the given return type and subtype, such as an S
			// corporation Original return for a state missing from the table.
			if (efileTypes.Count() == 0)
			{
				// The message echoes the four integers rather than member names, so log readers
				// see raw numbers. A plain System.Exception is thrown, so callers cannot catch
				// this case by a narrower exception type.
				throw new Exception(string.Format("Could not find EfileType for: ReturnType = {0}, ReturnSubType = {1}, Jurisdiction = {2}, Period = {3}", returnType, returnSubType, jurisdiction, period));
			}
			// Two or more matches are treated as an error rather than returning the first. Adding
			// a new entry that repeats an existing four-value key would therefore make every
			// lookup of that key throw.
			if (efileTypes.Count() > 1)
			{
				throw new Exception(string.Format("More than one EfileType exists for: ReturnType = {0}, ReturnSubType = {1}, Jurisdiction = {2}, Period = {3}", returnType, returnSubType, jurisdiction, period));
			}
			// Reached only with exactly one match, so Single cannot throw here.
			return efileTypes.Single();
		}

		/// <summary>
		/// The same search, but keyed by package instead of return type and period. With no period
		/// parameter, entries that differ only in period cannot be told apart here: the payroll 941
		/// quarters and the estimate sets make it throw. Example: Lookup(9,
		/// (int)ReturnSubType.Original, (int)Jurisdiction.Federal) matches only InformationReturn
		/// and returns it.
		/// </summary>
		public static EfileType Lookup(int pkg, int returnSubType, int jurisdiction)
		{
			// The null check on Package comes first, and && stops evaluation when it is false. So
			// the conversion of Package to int is never applied to a null Package, and entries
			// built with a null packageType are simply skipped.
			var efileTypes =
				(from efileType in LookupById where efileType.Value.Package != null && (int) efileType.Value.Package == pkg && (int) efileType.Value.ReturnSubType == returnSubType && (int) efileType.Value.Jurisdiction == jurisdiction select efileType.Value).ToList();
			// An empty list covers both an unknown combination and any search aimed at an entry
			// with a null Package, such as the nonresident returns or BusinessExtension_7004.
			if (efileTypes.Count() == 0)
			{
				// Like the other overload, the message reports only the integers passed in.
				throw new Exception(string.Format("Could not find EfileType for: PackageType = {0}, ReturnSubType = {1}, Jurisdiction = {2}", pkg, returnSubType, jurisdiction));
			}
			// More than one match throws here. For example, Lookup(2, (int)ReturnSubType._941,
			// (int)Jurisdiction.Federal) finds the four payroll quarters, and Lookup(11,
			// (int)ReturnSubType.Original, (int)Jurisdiction.AL) finds the Alabama corporate and
			// privilege returns.
			if (efileTypes.Count() > 1)
			{
				throw new Exception(string.Format("More than one EfileType exists for: PackageType = {0}, ReturnSubType = {1}, Jurisdiction = {2}", pkg, returnSubType, jurisdiction));
			}
			// Exactly one match remains here, so Single returns it.
			return efileTypes.Single();
		}

		/// <summary>
		/// Lets an EfileType be used wherever an int is expected, for example when storing it by
		/// Id. The parameter is named like the type but refers to the instance being converted.
		/// </summary>
		public static implicit operator int(EfileType EfileType)
		{
			// Reads Id directly, so converting a null EfileType throws a NullReferenceException
			// instead of producing 0.
			return EfileType.Id;
		}

		/// <summary>
		/// Reverse conversion from an Id, which delegates to the inherited ParseId; how an Id with
		/// no table entry is handled is decided there.
		/// </summary>
		public static implicit operator EfileType(int id)
		{
			return ParseId(id);
		}
	}
}
