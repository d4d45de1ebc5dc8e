/*
 * Defines the fixed set of PrimaryType values, each a static instance carrying an integer id, a
 * ShortName, a Description and a LegacyEnumeration string, and converts implicitly between an
 * instance and its int id. The DebuggerDisplay attribute, which needs System.Diagnostics, shows
 * ShortName in the debugger. The value constructor is public, so code outside the class can create
 * further instances.
 */
using System.Diagnostics;

namespace Sollavo.Taxes.DataModel
{
	using System; 
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents the talyfile.pt_type field of primary records.
	/// </summary>
	[Serializable()]
	[DebuggerDisplay("PrimaryType( Name: {ShortName} )")]
	public class PrimaryType : GeneratedShortNameDescLegacyEnum<int, PrimaryType>
	{
		protected PrimaryType() { }
		protected PrimaryType(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Public value constructor: the id goes to the base and the strings to inherited
		/// properties. For IPLUS this gives Id 1016, ShortName "IPLUS" and LegacyEnumeration
		/// "pt2Min".
		/// </summary>
		public PrimaryType(int id, string shortName, string description, string legacyEnumeration) : base(id)
		{
			ShortName = shortName;
			Description = description;
			LegacyEnumeration = legacyEnumeration;
		}

		/// <summary>
		/// Converts to the id, so PrimaryType.EFile becomes 1003; a null argument throws
		/// NullReferenceException.
		/// </summary>
		public static implicit operator int(PrimaryType type)
		{
			return type.Id;
		}
		public static implicit operator PrimaryType(int id)
		{
			return Generated<int, PrimaryType>.ParseId(id);
		}

		/// <summary>
		/// Null is an actual instance, not a null reference, with id 0 and three empty strings.
		/// </summary>
		public static readonly PrimaryType Null = new PrimaryType(0, String.Empty, String.Empty, String.Empty);
		/// <summary>
		/// Ids run from 1001 to 1026 but are declared out of order, and 1017, 1021 and 1024 are not
		/// used here. The id, not the position, is what the int conversion yields.
		/// </summary>
		public static readonly PrimaryType IPLUS = new PrimaryType(1016, "IPLUS", "InterviewPLUS Files", "pt2Min");
		public static readonly PrimaryType AckBatch = new PrimaryType(1022, "AckBatch", "Ack Batch (From Gvmt Agency)", "ptAckBatch");
		public static readonly PrimaryType AckFile = new PrimaryType(1004, "AckFile", "Ack File (From Gvmt Agency)", "ptAckFile");
		public static readonly PrimaryType BankAckFile = new PrimaryType(1019, "BankAckFile", "Ack File (From Bank)", "ptBankAckFile");
		/// <summary>
		/// Several ShortNames are abbreviations that differ from the field name, such as
		/// "BnkAckRec" here and "TWBankFile" for BankFile; matching on ShortName needs these exact
		/// strings.
		/// </summary>
		public static readonly PrimaryType BankAckRecord = new PrimaryType(1009, "BnkAckRec", "Ack Rec (from Bank)", "ptBankAckRecord");
		public static readonly PrimaryType BankFile = new PrimaryType(1018, "TWBankFile", "Bank File (Going TO Bank)", "ptBankFile"); 
		public static readonly PrimaryType BankRecord = new PrimaryType(1008, "BnkRec", "Bank Rec (Going TO Bank)", "ptBankRecord");
		public static readonly PrimaryType BankRejFile = new PrimaryType(1020, "BankRejFile", "TW Reg File (Going To TW)", "ptBankRejFile");
		public static readonly PrimaryType BankRejRecord = new PrimaryType(1010, "BnkRejRec", "Bank Reject Rec (Going To TW)", "ptBankRejRecord");
		public static readonly PrimaryType CliConfig = new PrimaryType(1013, "CliCnfg", "Client Configuration", "ptCliConfig");
		public static readonly PrimaryType ALDENOReject = new PrimaryType(1025, "ALDENOReject", "ALDENO reject (Going to TW)", "ptALDENOReject");
		public static readonly PrimaryType ALDENOSent = new PrimaryType(1026, "ALDENOSent", "ALDENO Sent To Agency Ack", "ptALDENOSent");
		public static readonly PrimaryType EFile = new PrimaryType(1003, "EFile", "Efile", "ptEFile");
		public static readonly PrimaryType EMail = new PrimaryType(1005, "EMail", "EMail", "ptEMail");
		public static readonly PrimaryType PPR = new PrimaryType(1011, "PPR", "Pay-Per Return", "ptPPR");
		public static readonly PrimaryType Package = new PrimaryType(1014, "Package", "Package", "ptPackage");
		public static readonly PrimaryType RetAckRecord = new PrimaryType(1006, "RetAckRec", "Return Ack Rec (Frm Gvmt Agcy)", "ptRetAckRecord");
		public static readonly PrimaryType RetRejRecord = new PrimaryType(1007, "RetRejRec", "Return Rej Rec (Frm Gvmt Agcy)", "ptRetRejRecord");
		public static readonly PrimaryType ReturnFile = new PrimaryType(1023, "TWReturn", "TW Return File ", "ptReturnFile");
		public static readonly PrimaryType SBMessage = new PrimaryType(1012, "SB", "Internal SB Message", "ptSBMessage");
		public static readonly PrimaryType TransmittalFile = new PrimaryType(1002, "TranFile", "Transmittal File", "ptTransmittalFile");
		public static readonly PrimaryType Unknown = new PrimaryType(1001, "Unknown", "Unknown Datatype", "ptUnknown");
		public static readonly PrimaryType Update = new PrimaryType(1015, "Update", "Update", "ptUpdate"); 
	}
}
