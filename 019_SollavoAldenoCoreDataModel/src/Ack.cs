/*
 * Holds one acknowledgement record tied to an AckFile: submission id, TIN, status code and date,
 * raw and formatted data, refund or balance figures, a set of single-character codes, and a list
 * of AckDetail rows. Most properties are plain virtual wrappers over protected fields. IsAccepted
 * is the only derived value, and Equals and GetHashCode rest on Id alone.
 */
using System.Collections.Generic;

using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel {
	[System.Serializable()]
	public class Ack {

		#region Private Member Variables

		protected int _id;

		protected AckFile _ackFile;

		protected string _submissionId;

		protected string _tin;

		/// <summary>
		/// This field is not nullable, so a new Ack holds '\0' here. That value matches neither
		/// Accepted nor Rejected, which makes IsAccepted false.
		/// </summary>
		protected char _statusCode;

		protected System.DateTime? _statusDate;

		protected string _data;

		protected System.DateTime? _processed;

		protected string _formattedData;

		protected int? _refundOrBalance;

		protected char? _sign;

		protected string _stateOnlyCode;

		protected char? _debtCode;

		protected string _statePacketCode;

		protected char? _xmitTypeCode;

		protected char? _pinInd;

		protected string _dupeCode;

		protected char? _dobValidCode;

		protected string _dcn;

		/// <summary>
		/// The field has no initializer and AckDetails has a private setter, so AckDetails is null
		/// on a new instance and outside code cannot replace it.
		/// </summary>
		protected IList<AckDetail> _ackDetails;

		protected char? _eicIndicator;

		#endregion

		#region Constructors

		public Ack() { }

		#endregion

		#region Constants

		/// <summary>
		/// These are status codes compared against StatusCode; inside this class only Accepted is
		/// read, by IsAccepted.
		/// </summary>
		public const char Accepted = 'A';

		public const char Rejected = 'R';
		#endregion

		#region Public Properties

		public virtual int Id {
			get { return _id; }
			set { _id = value; }
		}
		public virtual AckFile AckFile {
			get { return _ackFile; }
			set { _ackFile = value; }
		}
		public virtual string SubmissionId {
			get { return _submissionId; }
			set { _submissionId = value; }
		}
		public virtual string Tin {
			get { return _tin; }
			set { _tin = value; }
		}
		public virtual char StatusCode {
			get { return _statusCode; }
			set { _statusCode = value; }
		}
		public virtual System.DateTime? StatusDate {
			get { return _statusDate; }
			set { _statusDate = value; }
		}
		public virtual string Data {
			get { return _data; }
			set { _data = value; }
		}
		public virtual System.DateTime? Processed {
			get { return _processed; }
			set { _processed = value; }
		}
		public virtual Product Product { get; set; }

		public virtual string FormattedData {
			get { return _formattedData; }
			set { _formattedData = value; }
		}

		public virtual int? RefundOrBalance {
			get { return _refundOrBalance; }
			set { _refundOrBalance = value; }
		}

		public virtual char? Sign {
			get { return _sign; }
			set { _sign = value; }
		}

		public virtual string StateOnlyCode {
			get { return _stateOnlyCode; }
			set { _stateOnlyCode = value; }
		}

		public virtual char? DebtCode {
			get { return _debtCode; }
			set { _debtCode = value; }
		}

		public virtual string StatePacketCode {
			get { return _statePacketCode; }
			set { _statePacketCode = value; }
		}

		public virtual char? XmitTypeCode {
			get { return _xmitTypeCode; }
			set { _xmitTypeCode = value; }
		}

		public virtual char? PinInd {
			get { return _pinInd; }
			set { _pinInd = value; }
		}

		public virtual string DupCode {
			get { return _dupeCode; }
			set { _dupeCode = value; }
		}

		public virtual char? DobValidCode {
			get { return _dobValidCode; }
			set { _dobValidCode = value; }
		}

		public virtual string Dcn {
			get { return _dcn; }
			set { _dcn = value; }
		}

		public virtual char? EicIndicator {
			get { return _eicIndicator; }
			set { _eicIndicator = value; }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public virtual IList<AckDetail> AckDetails {
			get { return _ackDetails; }
			private set { _ackDetails = value; }
		}

		/// <summary>
		/// The value is worked out on each read and never stored; XmlIgnore keeps it out of XML
		/// output, as it does for AckDetails.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public virtual bool IsAccepted {
			get { return _statusCode == Ack.Accepted; }
		}
		#endregion
		#region Object Overrides

		/// <summary>
		/// A null or non-Ack argument returns false because the failed cast is caught. Otherwise
		/// only Id is compared, so two distinct instances with the same Id are equal, including two
		/// new ones both at 0.
		/// </summary>
		public override bool Equals(object obj) {
			if (this == obj)
				return true;

			Ack p = null;
			try { p = (Ack)obj; } catch (System.Exception) { return false; }
			if (p != null)
				return (_id == p.Id);
			else
				return false;
		}

		/// <summary>
		/// An int hashes to itself, so the result is 1539 * Id: Id 2 gives 3078 and Id 0 gives 0.
		/// Large Ids wrap around under default unchecked arithmetic.
		/// </summary>
		public override int GetHashCode() {
			int result = 57;
			result = 27 * result * _id.GetHashCode();
			return result;
		}
		#endregion
	}
}
