/*
 * Records one tracking entry for a batch: batch id and type, a submission and TIN, product,
 * jurisdiction and creation time.
 */
using System;

using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel {
	public class BatchTrack {
		public virtual int Id { get; set; }
		public virtual int BatchId { get; set; }
		public virtual BatchType BatchType { get; set; }
		/// <summary>
		/// BatchStatus and EfileStatus are plain ints, and nothing here names their values.
		/// </summary>
		public virtual int BatchStatus { get; set; }
		public virtual string SubmissionId { get; set; }
		public virtual string Tin { get; set; }
		public virtual Product Product { get; set; }
		public virtual int EfileStatus { get; set; }
		public virtual Jurisdiction Jurisdiction { get; set; }
		public virtual DateTime CreatedAt { get; set; }
	}
}
