/*
 * Represents one bill for a client and TIN, with its type, date, processing times and list of
 * BillState rows.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Aldeno.Core.DataModel {
	public class Bill {
		public virtual int Id { get; set; }
		public virtual BillType BillType { get; set; }
		/// <summary>
		/// The list is not initialized, so States is null on a new Bill.
		/// </summary>
		public virtual IList<BillState> States { get; set; }
		public virtual DateTime BillDate { get; set; }
		public virtual Client Client { get; set; }
		public virtual string Tin { get; set; }
		public virtual int ItemId { get; set; }
		public virtual DateTime? ProcessedDate { get; set; }
		public virtual DateTime? ProcessedByBilling { get; set; }
		public virtual bool ExtAuditShield { get; set; }
	}
}
