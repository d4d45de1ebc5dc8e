/*
 * Defines a fixed list of SubType values, each pairing a numeric id with a short name, a
 * description and a legacy name, and converts between them and those keys. ParseId and
 * ParseLegacyName read the inherited LookupById and LookupByLegacyEnumName tables and fall back to
 * the Null entry (id -1) instead of a null reference, so a miss still yields an object. The
 * implicit operators let an int stand for a SubType and back, with int-to-SubType going through
 * ParseId.
 */
using System;
using System.Diagnostics;

namespace Sollavo.Aldeno.Core.DataModel
{
    /// <summary>
    /// The debugger shows ShortName, which for some entries differs from the field name, so
    /// Confirmation appears as SubType( Name: ChkPrntConf ) and Database as SubType( Name: DBUpdate
    /// ).
    /// </summary>
    [DebuggerDisplay("SubType( Name: {ShortName} )")]
    public class SubType : GeneratedShortNameDescLegacyEnum<int, SubType>
    {
        /// <summary>
        /// The body only assigns the four arguments and checks none of them, so an id or name that
        /// repeats an existing entry is not rejected here.
        /// </summary>
        public SubType(int id, string shortName, string description, string legacyEnumeration)
        {
            Id = id;
            ShortName = shortName;
            Description = description;
            LegacyEnumeration = legacyEnumeration;
        }

        /// <summary>
        /// A miss returns Null (Id -1), not Unknown (Id 0) and not a null reference; for example
        /// ParseId(9999) gives Null, and the 9999 cannot be recovered from the result.
        /// </summary>
        public static SubType ParseId(int idValue)
        {
            SubType ret;
            return LookupById.TryGetValue(idValue, out ret) ? ret : Null;
        }

        /// <summary>
        /// Works like ParseId but keys on the legacy names such as stBank; a miss again returns
        /// Null, so callers should compare the result with SubType.Null rather than with null.
        /// </summary>
        public static SubType ParseLegacyName(string legacyName)
        {
            SubType ret;
            return LookupByLegacyEnumName.TryGetValue(legacyName, out ret) ? ret : Null;
        }

        /// <summary>
        /// Returns Id, so Null converts to -1 and Unknown to 0; passing a null reference throws
        /// NullReferenceException because Id is read with no check.
        /// </summary>
        public static implicit operator int(SubType type)
        {
            return type.Id;
        }

        /// <summary>
        /// Goes through ParseId, so the cast never throws for an unlisted int but yields Null; a
        /// round trip of 9999 through SubType and back to int therefore gives -1.
        /// </summary>
        public static implicit operator SubType(int id)
        {
            return SubType.ParseId(id);
        }

        /// <summary>
        /// Unknown (id 0, all strings empty) is the only entry whose legacy name lacks the st
        /// prefix, and neither parse method falls back to it, so test for unrecognised input
        /// against Null instead.
        /// </summary>
        public static readonly SubType Unknown = new SubType(0, String.Empty, String.Empty, String.Empty);

        /// <summary>
        /// Application
        /// </summary>
        public static readonly SubType App = new SubType(2004, "App", "Application", "stApp");

        /// <summary>
        /// Application Rejection
        /// </summary>
        public static readonly SubType AppReject = new SubType(2001, "AppRejct", "Application Reject", "stAppReject");

        /// <summary>
        /// An attachment included in an email
        /// </summary>
        public static readonly SubType Attachment = new SubType(2014, "Attchmnt", "EMail Attachment", "stAttachment");

        /// <summary>
        /// Authorization
        /// </summary>
        public static readonly SubType Authorization = new SubType(2046, "Auth", "Authorization", "stAuthorization");

        public static readonly SubType Balance = new SubType(2005, "Balance", "Balance", "stBalance");

        /// <summary>
        /// Bank information
        /// </summary>
        public static readonly SubType Bank = new SubType(2006, "Bank", "Bank", "stBank");

        public static readonly SubType BookKeeping = new SubType(2066, "Books", "Bookkeeping", "stBookKeeping");

        /// <summary>
        /// Declaration order follows no id order: CPNAck is 2108, placed between BookKeeping at
        /// 2066 and Cancel at 2007, so list position means nothing for lookups.
        /// </summary>
        public static readonly SubType CPNAck = new SubType(2108, "CPNAck", "Check Print Confirmation Ack", "stCPNAck");

        /// <summary>
        /// Cancel
        /// </summary>
        public static readonly SubType Cancel = new SubType(2007, "Cancel", "Cancel", "stCancel");

        /// <summary>
        /// Cancel response
        /// </summary>
        public static readonly SubType CancelResp = new SubType(2061, "CancelResp", "Cancel Response", "stCancelResp");

        /// <summary>
        /// Bank Check Range record
        /// </summary>
        public static readonly SubType CheckRange = new SubType(2052, "CheckRange", "Bank Check Range Record", "stCheckRange");

        /// <summary>
        /// The check entries ChkPrintRej, ChkClear, ChkPrint, Confirmation, ChkNotify and CPNAck
        /// use 2002, 2008, 2009, 2010, 2111 and 2108, so they cannot be picked out by a single id
        /// range.
        /// </summary>
        public static readonly SubType ChkClear = new SubType(2008, "ChkClear", "Check Clear", "stChkClear");

        public static readonly SubType ChkNotify = new SubType(2111, "ChkNotify", "Check Notification", "stChkNotify");

        public static readonly SubType ChkPrint = new SubType(2009, "ChkPrint", "Check Print", "stChkPrint");

        /// <summary>
        /// Check Print Rejection
        /// </summary>
        public static readonly SubType ChkPrintRej = new SubType(2002, "ChkPrntRej", "Check Print Reject", "stChkPrintRej");

        public static readonly SubType CliConfig = new SubType(2011, "CliConfig", "Client Configuration Info", "stCliConfig");

        /// <summary>
        /// Field, short and legacy names all differ here (Confirmation, ChkPrntConf and
        /// stConfirmation), so ParseLegacyName needs stConfirmation and the debugger view shows
        /// ChkPrntConf.
        /// </summary>
        public static readonly SubType Confirmation = new SubType(2010, "ChkPrntConf", "Check Print Confirmation", "stConfirmation");

        /// <summary>
        /// Customer Service Request
        /// </summary>
        public static readonly SubType CustomerService = new SubType(2043, "CS", "Customer Service", "stCustomerService");

        /// <summary>
        /// The short name DBUpdate and the legacy name stDatabase share no text, so neither can be
        /// derived from the other.
        /// </summary>
        public static readonly SubType Database = new SubType(2012, "DBUpdate", "Database Update File", "stDatabase");

        /// <summary>
        /// The legacy name is "stALDENOReject" while the short name is "AldenoReject"; keep this casing
        /// when matching either one.
        /// </summary>
        public static readonly SubType ALDENOReject = new SubType(2106, "AldenoReject", "ALDENO Reject", "stALDENOReject");

        /// <summary>
        /// ALDENOSent (2107) sits next to ALDENOReject (2106) in id and uses the same short name
        /// casing, AldenoSent.
        /// </summary>
        public static readonly SubType ALDENOSent = new SubType(2107, "AldenoSent", "ALDENO xmit to agency", "stALDENOSent");

        /// <summary>
        /// E-File
        /// </summary>
        public static readonly SubType EFilePkg = new SubType(2013, "EFilePkg", "E-File Package", "stEFilePkg");

        /// <summary>
        /// Each EFilePkg id is one above its Federal id for 1041, 1065, 1099, 940, 941, 944, 94XPin
        /// and 990 (Federal1041 2090, EFilePkg1041 2091), but not for 1120C (2087, 2085), 1120S
        /// (2088, 2086) or 5500 (2110, 2109), so look ids up instead of computing them.
        /// </summary>
        public static readonly SubType EFilePkg1041 = new SubType(2091, "EFilePkg1041", "E-File Package 1041", "stEFilePkg1041");

        public static readonly SubType EFilePkg1065 = new SubType(2076, "EFilePkg1065", "E-File Package 1065", "stEFilePkg1065");

        public static readonly SubType EFilePkg1099 = new SubType(2093, "EFilePkg1099", "E-File Package 1099", "stEFilePkg1099");

        /// <summary>
        /// The 1120C and 1120S package short names drop the Pkg part (EFile1120C, EFile1120S),
        /// unlike the other EFilePkg entries.
        /// </summary>
        public static readonly SubType EFilePkg1120C = new SubType(2085, "EFile1120C", "E-File Package 1120C", "stEFilePkg1120C");

        public static readonly SubType EFilePkg1120S = new SubType(2086, "EFile1120S", "E-File Package 1120S", "stEFilePkg1120S");

        public static readonly SubType EFilePkg5500 = new SubType(2109, "EFilePkg5500", "E-File Package 5500", "stEFilePkg5500");

        public static readonly SubType EFilePkg940 = new SubType(2095, "EFilePkg940", "E-File Package 940", "stEFilePkg940");

        public static readonly SubType EFilePkg941 = new SubType(2097, "EFilePkg941", "E-File Package 941", "stEFilePkg941");

        public static readonly SubType EFilePkg944 = new SubType(2099, "EFilePkg944", "E-File Package 944", "stEFilePkg944");

        /// <summary>
        /// Every short name in this list is at most 12 characters; both 94XPin entries use
        /// shortened forms, EFilePg94XPn here and Federal94XPn for Federal94XPin.
        /// </summary>
        public static readonly SubType EFilePkg94XPin = new SubType(2101, "EFilePg94XPn", "E-File Package 94XPin", "stEFilePkg94XPin");

        public static readonly SubType EFilePkg990 = new SubType(2103, "EFilePkg990", "E-File Package 990", "stEFilePkg990");

        /// <summary>
        /// The short name is EfilePkgXML with a lower-case f, while the legacy name is
        /// stEFilePkgXML.
        /// </summary>
        public static readonly SubType EFilePkgXML = new SubType(2081, "EfilePkgXML", "E-File Package XML", "stEFilePkgXML");

        /// <summary>
        /// EMail
        /// </summary>
        public static readonly SubType EMailPkg = new SubType(2017, "EMailPkg", "EMail Package", "stEMailPkg");

        /// <summary>
        /// ERCApps (2057) and RALApps (2056) are adjacent ids for the two household batch kinds.
        /// </summary>
        public static readonly SubType ERCApps = new SubType(2057, "ERCApps", "Household batch of ERC Apps", "stERCApps");

        public static readonly SubType EROApp = new SubType(2050, "EROApp", "ERO Application ", "stEROApp");

        /// <summary>
        /// EROAppReceived (2015) is far from EROApp (2050) in id, so related ERO entries are not
        /// grouped by id.
        /// </summary>
        public static readonly SubType EROAppReceived = new SubType(2015, "EROAppRcvd", "ERO App Received EMail msg", "stEROAppReceived");

        /// <summary>
        /// ERO Confirmation
        /// </summary>
        public static readonly SubType EROConfirmation = new SubType(2016, "EROConf", "ERO Confirmation", "stEROConfirmation");

        public static readonly SubType ERODataConfirmation = new SubType(2045, "EROInfoConf", "ERO Information Confirmation", "stERODataConfirmation");

        /// <summary>
        /// ERC Approval
        /// </summary>
        public static readonly SubType ErcApproval = new SubType(2018, "ErcAppr", "ERC Approval", "stErcApproval");

        public static readonly SubType Error = new SubType(2019, "Error", "Error", "stError");

        public static readonly SubType FSB = new SubType(2058, "FSB", "Fraud Service Bureau", "stFSB");

        public static readonly SubType FSBIRSReject = new SubType(2069, "FSBIRSReject", "IRS Reject Record Set", "stFSBIRSReject");

        /// <summary>
        /// Fraud Service Bureau MEF
        /// </summary>
        public static readonly SubType FSBMEF = new SubType(2112, "FSBMEF", "Fraud Service Bureau MEF", "stFSBMEF");

        public static readonly SubType Federal = new SubType(2020, "Federal", "Federal", "stFederal");

        public static readonly SubType Federal1041 = new SubType(2090, "Federal1041", "Federal 1041 ", "stFederal1041");

        public static readonly SubType Federal1065 = new SubType(2075, "Federal1065", "Federal 1065 Return", "stFederal1065");

        public static readonly SubType Federal1099 = new SubType(2092, "Federal1099", "Federal 1099", "stFederal1099");

        public static readonly SubType Federal1120C = new SubType(2087, "Federal1120C", "Federal 1120C XML Data", "stFederal1120C");

        public static readonly SubType Federal1120S = new SubType(2088, "Federal1120S", "Federal 1120S XML Data", "stFederal1120S");

        public static readonly SubType Federal5500 = new SubType(2110, "Federal5500", "Federal 5500", "stFederal5500");

        public static readonly SubType Federal940 = new SubType(2094, "Federal940", "Federal 940", "stFederal940");

        public static readonly SubType Federal941 = new SubType(2096, "Federal941", "Federal 941", "stFederal941");

        public static readonly SubType Federal944 = new SubType(2098, "Federal944", "Federal 944", "stFederal944");

        public static readonly SubType Federal94XPin = new SubType(2100, "Federal94XPn", "Federal 94XPin", "stFederal94XPin");

        public static readonly SubType Federal990 = new SubType(2102, "Federal990", "Federal 990", "stFederal990");

        /// <summary>
        /// FederalAdditionalExtension (2068) and FederalExtension (2021) are separate entries with
        /// unrelated ids.
        /// </summary>
        public static readonly SubType FederalAdditionalExtension = new SubType(2068, "FedAddExt", "Federal Additional Extension", "stFederalAdditionalExtension");

        public static readonly SubType FederalExtension = new SubType(2021, "FedExt", "Federal Extension", "stFederalExtension");

        /// <summary>
        /// FederalXML, StateXML and EFilePkgXML take the consecutive ids 2079, 2080 and 2081.
        /// </summary>
        public static readonly SubType FederalXML = new SubType(2079, "FederalXML", "Federal XML-Formatted Data", "stFederalXML");

        /// <summary>
        /// Fee Deposit
        /// </summary>
        public static readonly SubType FeeDeposit = new SubType(2022, "FeeDpst", "Fee Deposit", "stFeeDeposit");

        public static readonly SubType File = new SubType(2054, "File", "Generic File", "stFile");

        public static readonly SubType Header = new SubType(2023, "Header", "Header Record", "stHeader");

        /// <summary>
        /// HelpDoc and Invoice use all-upper-case short names, HELP and INVOICE, unlike most
        /// entries.
        /// </summary>
        public static readonly SubType HelpDoc = new SubType(2059, "HELP", "TW Help Document", "stHelpDoc");

        public static readonly SubType IRSDeposit = new SubType(2024, "IRSDep", "IRS Deposit", "stIRSDeposit");

        public static readonly SubType Inquiry = new SubType(2053, "Inquiry", "Bank Inquiry Record", "stInquiry");

        public static readonly SubType Invoice = new SubType(2060, "INVOICE", "TW Billing Invoice", "stInvoice");

        /// <summary>
        /// JFile
        /// </summary>
        public static readonly SubType JFile = new SubType(2049, "JFile", "JFile/Proforma", "stJFile");

        public static readonly SubType MsgData = new SubType(2034, "MsgData", "SB Interal Message Data", "stMsgData");

        /// <summary>
        /// NULL sub-type is effectively an enumerated NULL value
        /// </summary>
        public static readonly SubType Null = new SubType(-1, "NULL", "Null sub-type", "stNull");

        public static readonly SubType OfficeApp = new SubType(2026, "OfcApp", "Office Application", "stOfficeApp");

        public static readonly SubType PPRAuth = new SubType(2042, "PPRAuth", "PPR Authorization", "stPPRAuth");

        public static readonly SubType PPRReq = new SubType(2044, "PPRReq", "PPR Request", "stPPRReq");

        public static readonly SubType Pull = new SubType(2028, "Pull", "Pull", "stPull");

        public static readonly SubType Query = new SubType(2029, "Query", "Query", "stQuery");

        /// <summary>
        /// QueryResponse (2030) directly follows Query (2029), the only request and response pair
        /// here with adjacent ids.
        /// </summary>
        public static readonly SubType QueryResponse = new SubType(2030, "QryResp", "Query Response", "stQueryResponse");

        public static readonly SubType RALApps = new SubType(2056, "RALApps", "Household batch of RAL Apps", "stRALApps");

        public static readonly SubType RalApproval = new SubType(2031, "RalAprvl", "Ral Approval", "stRalApproval");

        /// <summary>
        /// ReIssue
        /// </summary>
        public static readonly SubType ReIssue = new SubType(2032, "ReMelremex", "Re-Issue", "stReIssue");

        /// <summary>
        /// The other response entries, CancelResp 2061, StateRefundResp 2063, ReIssueResp 2064 and
        /// UpdateResp 2065, sit together in one block well away from Cancel 2007, ReIssue 2032,
        /// StateRefund 2036 and Update 2041.
        /// </summary>
        public static readonly SubType ReIssueResp = new SubType(2064, "ReIssueResp", "Reissue Response", "stReIssueResp");

        public static readonly SubType Reconciliation = new SubType(2033, "Reconcil", "Reconciliation", "stReconciliation");

        public static readonly SubType Request = new SubType(2047, "Req", "Request", "stRequest");

        /// <summary>
        /// Return (2067) is a separate entry from LorviLin (2039) even though its description names
        /// LorviLin.
        /// </summary>
        public static readonly SubType Return = new SubType(2067, "Return", "LorviLin Return File", "stReturn");

        public static readonly SubType State = new SubType(2035, "State", "State", "stState");

        public static readonly SubType State1041 = new SubType(2105, "State1041", "State 1041 data", "stState1041");

        /// <summary>
        /// State1120C, State1120S and State1065 take 2082, 2083 and 2084, while State1041 is 2105,
        /// so the state form entries do not form one range.
        /// </summary>
        public static readonly SubType State1065 = new SubType(2084, "State1065", "State 1065 XML-Formatted Data", "stState1065");

        public static readonly SubType State1120C = new SubType(2082, "State1120C", "State 1120C XML-Formatted Data", "stState1120C");

        public static readonly SubType State1120S = new SubType(2083, "State1120S", "State 1120S XML-Formatted Data", "stState1120S");

        public static readonly SubType StateProperty = new SubType(2104, "StatePropty", "State Property Tax", "stStateProperty");

        public static readonly SubType StateRefund = new SubType(2036, "StRefnd", "State Refund", "stStateRefund");

        /// <summary>
        /// StateRefundResp has the short name StateResp and the legacy name stStateRefundResp;
        /// ParseLegacyName needs the latter.
        /// </summary>
        public static readonly SubType StateRefundResp = new SubType(2063, "StateResp", "State Refund Response", "stStateRefundResp");

        public static readonly SubType StateStatus = new SubType(2055, "StStatus", "Status Of a State", "stStateStatus");

        public static readonly SubType StateXML = new SubType(2080, "StateXML", "State XML-Formatted Data", "stStateXML");

        public static readonly SubType Summary = new SubType(2048, "Summary ", "Summary File", "stSummary");

        public static readonly SubType Survey = new SubType(2037, "Survey", "Survey", "stSurvey");

        public static readonly SubType TaxOfficeRec = new SubType(2038, "TxOfcRec", "Tax Office Record", "stTaxOfficeRec");

        public static readonly SubType TaxOfficeResp = new SubType(2051, "TxOfcResp", "Tax Office Response Record", "stTaxOfficeResp");

        public static readonly SubType LorviLin = new SubType(2039, "LorviLin", "LorviLin", "stLorviLin");

        /// <summary>
        /// Header (2023) and Trailer (2040) are separate entries with unrelated ids.
        /// </summary>
        public static readonly SubType Trailer = new SubType(2040, "Trailer", "Trailer Record", "stTrailer");

        public static readonly SubType Update = new SubType(2041, "Update", "Update", "stUpdate");

        /// <summary>
        /// UpdateResp (2065) is the last declared entry but not the highest id; FSBMEF at 2112 is.
        /// </summary>
        public static readonly SubType UpdateResp = new SubType(2065, "UpdateResp", "Update Response", "stUpdateResp");
    }
}
