/*
 * Defines a fixed set of named transaction values, each carrying an integer id plus three strings:
 * a dotted code, an upper-case queue name and a legacy name starting with "tt". The values are
 * public static readonly fields created once during the type's static initialization, and callers
 * either use them directly or convert them to and from int through the implicit operators. Two
 * dictionaries, built the first time they are needed, map queue names and legacy names back to an
 * instance. ParseQueueName and ParseLegacyName use these dictionaries to return the matching id,
 * or 0 through the Null value when nothing matches. Deserialization restores only the id and takes
 * the three strings from the instance found under that id.
 */
namespace Sollavo.Taxes.DataModel
{
    using FenteDor.Core;
    using System.Collections.Generic;
    using System;
    using System.Diagnostics;
    using System.Runtime.Serialization;

    [Serializable]
    [DebuggerDisplay("AldenoTransaction( Id:{Id} Code:{Code} QueueName:{QueueName} )")]
    public class AldenoTransaction : Generated<int,AldenoTransaction>
    {
        /// <summary>
        /// Both cache fields start null and are filled on the first read of the matching property
        /// below. An initializer on these lines would run before any of the instance fields further
        /// down, because static field initializers run in textual order.
        /// </summary>
        private static IDictionary<string, AldenoTransaction> _lookupByQueueName;
        private static IDictionary<string, AldenoTransaction> _lookupByLegacyEnumName;

        /// <summary>
        /// Start of the ids for the two entries at the end of the class. PseudoQueueIdStart + 0
        /// gives 1000000 and + 1 gives 1000001, both far above 701, the highest id listed before
        /// them.
        /// </summary>
        private const int PseudoQueueIdStart = 1000000;

        /// <summary>
        /// Returns the cached dictionary. On the first call it builds the dictionary with
        /// StaticFieldLookupGenerator.CreateLookup, keyed by each entry's QueueName, and later
        /// calls reuse that same object.
        /// </summary>
        protected static IDictionary<string, AldenoTransaction> LookupByQueueName
        {
            get { return _lookupByQueueName ?? (_lookupByQueueName = StaticFieldLookupGenerator.CreateLookup<string, AldenoTransaction>(p => p.QueueName)); }
        }

        /// <summary>
        /// Follows the same pattern as LookupByQueueName but is keyed by LegacyEnumeration. The two
        /// caches are built independently, so calling one parse method does not build the other
        /// method's dictionary.
        /// </summary>
        protected static IDictionary<string, AldenoTransaction> LookupByLegacyEnumName
        {
            get { return _lookupByLegacyEnumName ?? (_lookupByLegacyEnumName = StaticFieldLookupGenerator.CreateLookup<string, AldenoTransaction>(p => p.LegacyEnumeration)); }
        }

        /// <summary>
        /// Code, QueueName and LegacyEnumeration are set only in constructors. For the listed
        /// entries they come from the constructor arguments; for deserialized objects they are
        /// copied from the instance found by id.
        /// </summary>
        public string Code { get; protected set; }
        public string QueueName { get; protected set; }
        public string LegacyEnumeration { get; protected set; }

        /// <summary>
        /// Leaves all three strings null. None of the instances declared in this class use this
        /// constructor.
        /// </summary>
        protected AldenoTransaction()
        {
        }

        /// <summary>
        /// Needed because the class is [Serializable] and the base type takes part in
        /// ISerializable-style deserialization. Only the Id is read from the stream; the three
        /// strings are copied from the registered instance with that Id.
        /// </summary>
        protected AldenoTransaction(SerializationInfo info, StreamingContext context)
            : base(info,context)
        {
            // Id is read after the base constructor has run, so whatever id the base restored from
            // info is the key used here. For example, if LookupById holds BatchXMLIRS under 404,
            // the new object gets "Batch.XML.IRS", "BATCH_XML_IRS" and "ttBatchXMLIRS".
            var found = LookupById[Id];
            Code = found.Code;
            QueueName = found.QueueName;
            LegacyEnumeration = found.LegacyEnumeration;
        }

        /// <summary>
        /// Hands the id to the base constructor and stores the three strings unchanged. This
        /// constructor does not check whether an id or name is already in use, so the entries below
        /// must keep those values distinct themselves.
        /// </summary>
        public AldenoTransaction(int id, string code, string queueName, string legacyEnumeration)
            :base(id)
        {
            Code = code;
            QueueName = queueName;
            LegacyEnumeration = legacyEnumeration;
        }

        /// <summary>
        /// Looks up the exact QueueName, not the Code, so "BATCH_XML_IRS" gives 404 while
        /// "Batch.XML.IRS" finds nothing. A found instance becomes its Id through the implicit int
        /// operator, so "FORCE_BATCH" returns 590.
        /// </summary>
        public static int ParseQueueName(string queueName)
        {
            AldenoTransaction transaction;
            if (LookupByQueueName.TryGetValue(queueName, out transaction))
                return transaction;
            // Null's id is 0, so an unknown name returns 0. A caller cannot tell an unknown name
            // apart from a lookup that matched Null itself.
            return Null;
        }

        /// <summary>
        /// The argument is matched against LegacyEnumeration (for example "ttBatchXMLIRS" gives
        /// 404), not against QueueName. Unknown names give 0, as in ParseQueueName.
        /// </summary>
        public static int ParseLegacyName(string legacyName)
        {
            AldenoTransaction transaction;
            // The key must be the legacy string exactly as listed, which does not always follow
            // the member name. For example, BatchStateCA is stored under "ttBatchCA" and
            // BatchMEF1040 under "ttBatchMeF1040".
            if (LookupByLegacyEnumName.TryGetValue(legacyName, out transaction))
                return transaction;
            return Null;
        }

        /// <summary>
        /// Both parse methods depend on this conversion for their return statements. A null
        /// reference throws NullReferenceException here, because transaction is dereferenced to
        /// read Id.
        /// </summary>
        public static implicit operator int(AldenoTransaction transaction)
        {
            return transaction.Id;
        }
        /// <summary>
        /// This lets an int be assigned where an AldenoTransaction is expected. The result is whatever
        /// the base ParseId returns for that id, so round-tripping through int depends on the id
        /// being registered there.
        /// </summary>
        public static implicit operator AldenoTransaction(int id)
        {
            return ParseId(id);
        }

        /// <summary>
        /// Id 0 and three empty strings. As the first instance field it is created first during
        /// static initialization, and both parse methods fall back to it, which the int conversion
        /// turns into 0.
        /// </summary>
        public static readonly AldenoTransaction Null = new AldenoTransaction(0, string.Empty, string.Empty, string.Empty);
        /// <summary>
        /// The entries are ordered neither by id nor alphabetically; ids run from 14 to 701 with
        /// gaps between them. The queue name is often the code upper-cased with dots replaced by
        /// underscores, but several entries below differ from that pattern.
        /// </summary>
        public static readonly AldenoTransaction Batch1099ATX = new AldenoTransaction(481, "Batch.1099.ATX", "BATCH_1099_ATX", "ttBatch1099ATX");
        public static readonly AldenoTransaction Batch1099Correction = new AldenoTransaction(536, "Batch.1099.Correction", "BATCH_1099_CORR_ATX", "ttBatch1099Correction");
        public static readonly AldenoTransaction Batch5500 = new AldenoTransaction(561, "Batch.5500", "BATCH_5500", "ttBatch5500");
        public static readonly AldenoTransaction Batch5500ATX = new AldenoTransaction(562, "Batch.5500.ATX", "BATCH_5500_ATX", "ttBatch5500ATX");
        public static readonly AldenoTransaction Batch94XATX = new AldenoTransaction(678, "Batch.94X.ATX", "BATCH_94X_ATX", "ttBatch94XATX");
        /// <summary>
        /// The legacy name "ttBatchCA" leaves out "State", although the code and queue name both
        /// include it.
        /// </summary>
        public static readonly AldenoTransaction BatchStateCA = new AldenoTransaction(106, "Batch.State.CA", "BATCH_STATE_CA", "ttBatchCA");
        public static readonly AldenoTransaction BatchStateCAATX = new AldenoTransaction(540, "Batch.State.CA.ATX", "BATCH_STATE_CA_ATX", "ttBatchCAATX");
        public static readonly AldenoTransaction BatchEPSBankApp = new AldenoTransaction(687, "Batch.EPS.BankApp", "BATCH_EPS_APP", "ttBatchEPSBankApp");
        public static readonly AldenoTransaction BatchFsbEPS = new AldenoTransaction(686, "Batch.Fsb.EPS", "BATCH_FSB_EPS", "ttBatchFsbEPS");
        public static readonly AldenoTransaction BatchFsbRefundAdvantage = new AldenoTransaction(664, "Batch.Fsb.RefundAdvantage", "BATCH_FSB_RA", "ttBatchFsbRefundAdvantage");
        public static readonly AldenoTransaction BatchFsbRepublic = new AldenoTransaction(615, "Batch.Fsb.Republic", "BATCH_FSB_REPUBLIC", "ttBatchFsbRepublic");
        public static readonly AldenoTransaction BatchFsbRepublicATX = new AldenoTransaction(618, "Batch.Fsb.Republic.ATX", "BATCH_FSB_REPUBLIC_ATX", "ttBatchFsbRepublicATX");
        public static readonly AldenoTransaction BatchFsbSBBT = new AldenoTransaction(617, "Batch.Fsb.SBBT", "BATCH_FSB_SBBT", "ttBatchFsbSBBT");
        public static readonly AldenoTransaction BatchFsbSBBTFeeCollect = new AldenoTransaction(651, "Batch.Fsb.SBBT.FeeCollect", "BATCH_FSB_SBBT_FC", "ttBatchFsbSbbtFc");
        public static readonly AldenoTransaction BatchFsbSollavoRac = new AldenoTransaction(653, "Batch.Fsb.SollavoRac", "BATCH_FSB_SFSRAC", "ttBatchFsbSollavoRac");
        /// <summary>
        /// The legacy name writes "MeF" in mixed case, while the code and queue name use "MEF".
        /// </summary>
        public static readonly AldenoTransaction BatchMEF1040 = new AldenoTransaction(671, "Batch.MEF.1040", "BATCH_MEF_1040", "ttBatchMeF1040");
        public static readonly AldenoTransaction BatchMEF1040ATX = new AldenoTransaction(672, "Batch.MEF.1040.ATX", "BATCH_MEF_1040_ATX", "ttBatchMeF1040ATX");
        public static readonly AldenoTransaction BatchRefundAdvantageBankApp = new AldenoTransaction(665, "Batch.RefundAdvantage.BankApp", "BATCH_RA_APP", "ttBatchRABankApp");
        public static readonly AldenoTransaction BatchRFNNonOffice = new AldenoTransaction(329, "Batch.RFN.NonOffice", "BATCH_RFN_NONOFFICE", "ttBatchRFNNonOffice");
        public static readonly AldenoTransaction BatchRFNOther = new AldenoTransaction(480, "Batch.RFN.Other", "BATCH_RFN_OTHER", "ttBatchRFNOther");
        /// <summary>
        /// The member name and code say FeeCollect.CheckPrint, but the queue name is
        /// "BATCH_SBBT_FC_CPN" and the legacy name is "ttBatchSBBTCPN". Lookups succeed only with
        /// those two strings.
        /// </summary>
        public static readonly AldenoTransaction BatchFeeCollectCheckPrint = new AldenoTransaction(684, "Batch.FeeCollect.CheckPrint", "BATCH_SBBT_FC_CPN", "ttBatchSBBTCPN");
        public static readonly AldenoTransaction BatchSBBTNonoffice = new AldenoTransaction(76, "Batch.SBBT.Nonoffice", "BATCH_SBBT_NONOFFICE", "ttBatchSBBTNonOffice");
        public static readonly AldenoTransaction BatchSBBTOther = new AldenoTransaction(431, "Batch.SBBT.Other", "BATCH_SBBT_OTHER", "ttBatchSBBTOther");
        public static readonly AldenoTransaction BatchSBBTFeeCollect = new AldenoTransaction(649, "Batch.SBBT.FeeCollect", "BATCH_SBBT_FC", "ttBatchSbbtFc");
        public static readonly AldenoTransaction BatchSollavoRacBankApp = new AldenoTransaction(637, "Batch.SollavoRac.BankApp", "BATCH_SFSRAC_APP", "ttBatchSollavoRacBankApp");
        public static readonly AldenoTransaction BatchSollavoRacCheckPrint = new AldenoTransaction(639, "Batch.SollavoRac.CheckPrint", "BATCH_SFSRAC_CPN", "ttBatchSollavoRacCheckPrint");
        public static readonly AldenoTransaction BatchXMLCA = new AldenoTransaction(520, "Batch.XML.CA", "BATCH_XML_CA", "ttBatchXMLCA");
        public static readonly AldenoTransaction BatchXMLCAATX = new AldenoTransaction(546, "Batch.XML.CA.ATX", "BATCH_XML_CA_ATX", "ttBatchXMLCAATX");
        /// <summary>
        /// The C# member name and legacy name end in WELVORIO while the code and queue name end in
        /// WELVORIO; the queue and legacy lookups each match only their own string.
        /// </summary>
        public static readonly AldenoTransaction BatchXMLCAHRB = new AldenoTransaction(683, "Batch.XML.CA.WELVORIO", "BATCH_XML_CA_WELVORIO", "ttBatchXMLCAHRB");
        public static readonly AldenoTransaction BatchXMLIRS = new AldenoTransaction(404, "Batch.XML.IRS", "BATCH_XML_IRS", "ttBatchXMLIRS");
        public static readonly AldenoTransaction BatchXMLIRSATX = new AldenoTransaction(529, "Batch.XML.IRS.ATX", "BATCH_XML_IRS_ATX", "ttBatchXMLIRSATX");
        /// <summary>
        /// The code and queue name end in WELVORIO, while the member name and legacy name end in
        /// HRB. ParseLegacyName therefore needs "ttBatchXMLIRSHRB".
        /// </summary>
        public static readonly AldenoTransaction BatchXMLIRSHRB = new AldenoTransaction(673, "Batch.XML.IRS.WELVORIO", "BATCH_XML_IRS_WELVORIO", "ttBatchXMLIRSHRB");
        public static readonly AldenoTransaction ForceBatch = new AldenoTransaction(590, "Force.Batch", "FORCE_BATCH", "ttForceBatch");
        /// <summary>
        /// Invalid is a separate entry from Null. "INVALID" parses to 36 and "ttInvalidTransaction"
        /// also gives 36, so neither returns 0.
        /// </summary>
        public static readonly AldenoTransaction Invalid = new AldenoTransaction(36, "Invalid", "INVALID", "ttInvalidTransaction");
        public static readonly AldenoTransaction PostItemToMailBox = new AldenoTransaction(22, "Post.Item.To.MailBox", "POST_ITEM_TO_MAILBOX", "ttPostItemToMailBox");
        public static readonly AldenoTransaction Proc1099Ack = new AldenoTransaction(538, "Proc.1099.Ack", "PROC_1099_ACK", "ttProc1099Ack");
        public static readonly AldenoTransaction Proc5500Ack = new AldenoTransaction(568, "Proc.5500.Ack", "PROC_5500_ACK", "ttProc5500Ack");
        public static readonly AldenoTransaction ProcCPOFile = new AldenoTransaction(14, "Proc.CPOFile", "PROC_CPOFILE", "ttProcCPOFile");
        public static readonly AldenoTransaction ProcEPSAck = new AldenoTransaction(689, "Proc.EPS.Ack", "PROC_EPS_ACK", "ttProcEPSAck");
        public static readonly AldenoTransaction ProcFCAck = new AldenoTransaction(670, "Proc.FC.Ack", "PROC_FC_ACK", "ttProcFCAck");
        public static readonly AldenoTransaction ProcRAAck = new AldenoTransaction(680, "Proc.RA.Ack", "PROC_RA_ACK", "ttProcRAAck");
        public static readonly AldenoTransaction ProcRFNAck = new AldenoTransaction(331, "Proc.RFN.Ack", "PROC_RFN_ACK", "ttProcRFNAck");
        public static readonly AldenoTransaction ProcRFNAckBK = new AldenoTransaction(500, "Proc.RFN.Ack.BK", "PROC_RFN_ACK_BK", "ttProcRFNAckBK");
        public static readonly AldenoTransaction ProcSBBTAck = new AldenoTransaction(91, "Proc.SBBT.Ack", "PROC_SBBT_ACK", "ttProcSBBTAck");
        public static readonly AldenoTransaction ProcSBBTAckBK = new AldenoTransaction(401, "Proc.SBBT.Ack.BK", "PROC_SBBT_ACK_BK", "ttProcSBBTAckBK");
        public static readonly AldenoTransaction ProcSollavoRacAck = new AldenoTransaction(641, "Proc.SollavoRac.Ack", "PROC_SFSRAC_ACK", "ttProcSollavoRacAck");
        public static readonly AldenoTransaction ProcSollavoRacAckBK = new AldenoTransaction(642, "Proc.SollavoRac.Ack.BK", "PROC_SFSRAC_ACK_BK", "ttProcSollavoRacAckBK");
        public static readonly AldenoTransaction ProcXMLCAAck = new AldenoTransaction(548, "Proc.XML.CA.Ack", "PROC_XML_CA_ACK", "ttProcXMLCAAck");
        public static readonly AldenoTransaction ProcXMLIRSAck = new AldenoTransaction(410, "Proc.XML.IRS.Ack", "PROC_XML_IRS_ACK", "ttProcXMLIRSAck");
        public static readonly AldenoTransaction ProcXMLTXAck = new AldenoTransaction(647, "Proc.XML.TX.Ack", "PROC_XML_TX_ACK", "ttProcXMLTXAck");
        public static readonly AldenoTransaction ProcXmit = new AldenoTransaction(516, "Proc.Xmit", "PROC_XMIT", "ttProcXmit");
        public static readonly AldenoTransaction SendMELRILIXAck = new AldenoTransaction(566, "Send.MELRILIX.Ack", "SEND_MELRILIX_ACK", "ttSendMELRILIXAck");
        public static readonly AldenoTransaction SentToAgency = new AldenoTransaction(471, "Sent.To.Agency", "SENT_TO_AGENCY", "ttSentToAgency");
        public static readonly AldenoTransaction SimAckFile = new AldenoTransaction(614, "Sim.Ack.File", "SIM_ACK_FILE", "ttSimAckFile");
        public static readonly AldenoTransaction SimBankRFN = new AldenoTransaction(336, "Sim.Bank.RFN", "SIM_BANK_RFN", "ttSimBankRFN");
        public static readonly AldenoTransaction SimBankSBBT = new AldenoTransaction(251, "Sim.Bank.SBBT", "SIM_BANK_SBBT", "ttSimBankSBBT");
        public static readonly AldenoTransaction SimFSBRFN = new AldenoTransaction(344, "Sim.FSB.RFN", "SIM_FSB_RFN", "ttSimFSBRFN");
        public static readonly AldenoTransaction SimFSBSBBT = new AldenoTransaction(321, "Sim.FSB.SBBT", "SIM_FSB_SBBT", "ttSimFSBSBBT");
        public static readonly AldenoTransaction SimMEF = new AldenoTransaction(565, "Sim.MEF", "SIM_MEF", "ttSimMEF");
        public static readonly AldenoTransaction SimSES = new AldenoTransaction(390, "Sim.SES", "SIM_SES", "ttSimSES");
        public static readonly AldenoTransaction Split5500Ackfile = new AldenoTransaction(567, "Split.5500.Ackfile", "SPLIT_5500_ACKFILE", "ttSplit5500Ack");
        public static readonly AldenoTransaction SplitEPSAckFile = new AldenoTransaction(688, "Split.EPS.AckFile", "SPLIT_EPS_ACKFILE", "ttSplitEPSAck");
        public static readonly AldenoTransaction SplitFCAckFile = new AldenoTransaction(667, "Split.FC.AckFile", "SPLIT_FC_ACKFILE", "ttSplitFCAck");
        public static readonly AldenoTransaction SplitFCAckFileBK = new AldenoTransaction(668, "Split.FC.AckFile.BK", "SPLIT_FC_ACKFILE_BK", "ttSplitFCAckBK");
        public static readonly AldenoTransaction SplitFCFSBAckFile = new AldenoTransaction(669, "Split.FC.FSBAckFile", "SPLIT_FC_FSBACKFILE", "ttSplitFCFSBAck");
        public static readonly AldenoTransaction SplitRAAckFile = new AldenoTransaction(679, "Split.RA.AckFile", "SPLIT_RA_ACKFILE", "ttSplitRAAck");
        public static readonly AldenoTransaction SplitRAFsbAckFile = new AldenoTransaction(681, "Split.RA.FsbAckFile", "SPLIT_RA_FSBACKFILE", "ttSplitRAFsbAckFile");
        public static readonly AldenoTransaction SplitRFNAckFile = new AldenoTransaction(330, "Split.RFN.AckFile", "SPLIT_RFN_ACKFILE", "ttSplitRFNAck");
        public static readonly AldenoTransaction SplitRFNAckFileBK = new AldenoTransaction(498, "Split.RFN.AckFile.BK", "SPLIT_RFN_ACKFILE_BK", "ttSplitRFNAckBK");
        public static readonly AldenoTransaction SplitRFNFSBAckFile = new AldenoTransaction(343, "Split.RFN.FSBAckFile", "SPLIT_RFN_FSBACKFILE", "ttSplitRFNFSBAck");
        public static readonly AldenoTransaction SplitSBBTAckFile = new AldenoTransaction(84, "Split.SBBT.AckFile", "SPLIT_SBBT_ACKFILE", "ttSplitSBBTAck");
        public static readonly AldenoTransaction SplitSBBTAckFileBK = new AldenoTransaction(399, "Split.SBBT.AckFile.BK", "SPLIT_SBBT_ACKFILE_BK", "ttSplitSBBTAckBK");
        public static readonly AldenoTransaction SplitSBBTFSBAckFile = new AldenoTransaction(299, "Split.SBBT.FSBAckFile", "SPLIT_SBBT_FSBACKFILE", "ttSplitSBBTFSBAck");
        public static readonly AldenoTransaction SplitSFSRACAckFile = new AldenoTransaction(643, "Split.SFSRAC.AckFile", "SPLIT_SFSRAC_ACKFILE", "ttSplitSFSRACAck");
        public static readonly AldenoTransaction SplitSFSRACAckFileBK = new AldenoTransaction(644, "Split.SFSRAC.AckFile.BK", "SPLIT_SFSRAC_ACKFILE_BK", "ttSplitSFSRACAckBK");
        public static readonly AldenoTransaction SplitSFSRACFSBAckFile = new AldenoTransaction(655, "Split.SFSRAC.FSBAckFile", "SPLIT_SFSRAC_FSBACKFILE", "ttSplitSFSRACFSBAck");
        public static readonly AldenoTransaction SplitXMLCAAckFile = new AldenoTransaction(503, "Split.XML.CA.AckFile", "SPLIT_XML_CA_ACKFILE", "ttSplitXMLCAAckFile");
        public static readonly AldenoTransaction SplitXMLIRSAckFile = new AldenoTransaction(407, "Split.XML.IRS.AckFile", "SPLIT_XML_IRS_ACKFILE", "ttSplitXMLIRSAckFile");
        public static readonly AldenoTransaction SplitXMLTXAckFile = new AldenoTransaction(648, "Split.XML.TX.AckFile", "SPLIT_XML_TX_ACKFILE", "ttSplitXMLTXAckFile");
        public static readonly AldenoTransaction Transport1120Efile = new AldenoTransaction(495, "Transport.1120.Efile", "TRANSPORT_1120_EFILE", "ttTransport1120Efile");
        public static readonly AldenoTransaction Transport5500Efile = new AldenoTransaction(593, "Transport.5500.Efile", "TRANSPORT_5500_EFILE", "ttTransport5500Efile");
        public static readonly AldenoTransaction TransportCAEfile = new AldenoTransaction(494, "Transport.CA.Efile", "TRANSPORT_CA_EFILE", "ttTransportCAEfile");
        /// <summary>
        /// Here the member name and legacy name also end in WELVORIO, unlike BatchXMLCAHRB and
        /// BatchXMLIRSHRB, which end in HRB.
        /// </summary>
        public static readonly AldenoTransaction TransportCAEfileWELVORIO = new AldenoTransaction(685, "Transport.CA.Efile.WELVORIO", "TRANSPORT_CA_EFILE_WELVORIO", "ttTransportCAEfileWELVORIO");
        public static readonly AldenoTransaction TransportCAEfileInd = new AldenoTransaction(549, "Transport.CA.Efile.Ind", "TRANSPORT_CA_EFILE_IND", "ttTransportCAEfileInd");
        public static readonly AldenoTransaction TransportMeF1040 = new AldenoTransaction(621, "Transport.MeF.1040", "TRANSPORT_MEF_1040", "ttTransportMeF1040");
        /// <summary>
        /// The member name and code use "MEF", but the legacy name is "ttTransportMeF1040ATX". The
        /// related TransportMeF1040 entry uses "MeF" in its member name as well.
        /// </summary>
        public static readonly AldenoTransaction TransportMEF1040ATX = new AldenoTransaction(675, "Transport.MEF.1040.ATX", "TRANSPORT_MEF_1040_ATX", "ttTransportMeF1040ATX");
        /// <summary>
        /// Neither the queue name "TRANSPORT_TX_EFILE" nor the legacy name "ttTransportTXEfile"
        /// contains "Business". Parsing by either one still returns 645.
        /// </summary>
        public static readonly AldenoTransaction TransportTXBusiness = new AldenoTransaction(645, "Transport.TX.Business", "TRANSPORT_TX_EFILE", "ttTransportTXEfile");
        /// <summary>
        /// The legacy name ends in lower-case "Atx", while the code and queue name use "ATX".
        /// </summary>
        public static readonly AldenoTransaction TransportTXBusinessATX = new AldenoTransaction(646, "Transport.TX.Business.ATX", "TRANSPORT_TX_EFILE_ATX", "ttTransportTXEfileAtx");
        /// <summary>
        /// Id 619 sits between 618 and 621 from earlier entries. From the next line on, ids rise
        /// one by one from 691 to 701 in declaration order.
        /// </summary>
        public static readonly AldenoTransaction BatchRepublicIrsAck = new AldenoTransaction(619, "Batch.Republic.Irs.Ack", "BATCH_REP_IRS_ACK", "ttBatchRepublicIrsAck");
        public static readonly AldenoTransaction BatchPayLaterBankApp = new AldenoTransaction(691, "Batch.PayLater.BankApp", "BATCH_PAYLATER_APP", "ttBatchPayLaterBankApp");
        public static readonly AldenoTransaction BatchFsbPayLater = new AldenoTransaction(692, "Batch.Fsb.PayLater", "BATCH_FSB_PAYLATER", "ttBatchFsbPayLater");
        public static readonly AldenoTransaction ProcPayLaterAck = new AldenoTransaction(693, "Proc.PayLater.Ack", "PROC_PAYLATER_ACK", "ttProcPayLaterAck");                        
        public static readonly AldenoTransaction SplitPayLaterAckFile = new AldenoTransaction(694, "Split.PayLater.AckFile", "SPLIT_PAYLATER_ACKFILE", "ttSplitPayLaterAck");
        public static readonly AldenoTransaction BatchFsbPayDash = new AldenoTransaction(695, "Batch.Fsb.PayDash", "BATCH_FSB_PAYDASH", "ttBatchFsbPayDash");
        public static readonly AldenoTransaction BatchPayDashNonoffice = new AldenoTransaction(696, "Batch.PayDash.Nonoffice", "BATCH_PAYDASH_NONOFFICE", "ttBatchPayDashNonOffice");
        public static readonly AldenoTransaction ProcPayDashAck = new AldenoTransaction(697, "Proc.PayDash.Ack", "PROC_PAYDASH_ACK", "ttProcPayDashAck");
        public static readonly AldenoTransaction ProcPayDashAckBK = new AldenoTransaction(698, "Proc.PayDash.Ack.BK", "PROC_PAYDASH_ACK_BK", "ttProcPayDashAckBK");
        public static readonly AldenoTransaction SplitPayDashAckFile = new AldenoTransaction(699, "Split.PayDash.AckFile", "SPLIT_PAYDASH_ACKFILE", "ttSplitPayDashAck");
        public static readonly AldenoTransaction SplitPayDashAckFileBK = new AldenoTransaction(700, "Split.PayDash.AckFile.BK", "SPLIT_PAYDASH_ACKFILE_BK", "ttSplitPayDashAckBK");
        public static readonly AldenoTransaction SplitPayDashFSBAckFile = new AldenoTransaction(701, "Split.PayDash.FSBAckFile", "SPLIT_PAYDASH_FSBACKFILE", "ttSplitPayDashFSBAck");

        /// <summary>
        /// The id is computed from the const at compile time: 1000000 + 0 = 1000000. This keeps the
        /// entry clear of the range used by the ids above.
        /// </summary>
        public static readonly AldenoTransaction PostClientMailItem = new AldenoTransaction(PseudoQueueIdStart + 0, "Post.Client.Mail.Item", "POST_CLIENT_MAIL_ITEM", "ttPostClientMailItem");
        /// <summary>
        /// 1000000 + 1 = 1000001, so another entry in this group would take PseudoQueueIdStart + 2.
        /// </summary>
        public static readonly AldenoTransaction ReportableEventItem = new AldenoTransaction(PseudoQueueIdStart + 1, "Reportable.Event.Item", "REPORTABLE_EVENT_ITEM", "ttReportableEventItem");
    }
}
