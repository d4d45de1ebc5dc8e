/*
 * Describes one detail row under an Ack: its kind, category, rule, severity, XPath, message and
 * data. It also carries error-record fields for sequence, form, page, occurrence, field and reject
 * code. Every member is a plain virtual auto-property with no logic.
 */
namespace Sollavo.Aldeno.Core.DataModel {
	[System.Serializable()]
	public class AckDetail {

		#region Constructors

		public AckDetail() { }

		#endregion

		#region Public Properties

		public virtual int Id { get; set; }
		public virtual Ack Ack { get; set; }
		public virtual AckDetailKind DetailKind { get; set; }
		public virtual string Category { get; set; }
		public virtual string Rule { get; set; }
		public virtual string Severity { get; set; }
		public virtual string Xpath { get; set; }
		public virtual string Message { get; set; }
		public virtual string Data { get; set; }
		/// <summary>
		/// Declared as byte?, so the value is null or runs from 0 to 255.
		/// </summary>
		public virtual byte? ErrRecSeqNum { get; set; }
		public virtual string ErrFormRecId { get; set; }
		public virtual string ErrFormRecType { get; set; }
		public virtual string ErrFormPageNum { get; set; }
		public virtual int? ErrFormOccurrence { get; set; }
		public virtual int? ErrFieldSeqNum { get; set; }
		public virtual string ErrRejectCode { get; set; }
		#endregion
	}
}
