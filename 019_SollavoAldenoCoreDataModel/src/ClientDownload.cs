/*
 * Holds one downloadable item for a client and product: status character, file name, call, machine
 * and item ids, raw bytes, and created and processed times.
 */
using System;

namespace Sollavo.Aldeno.Core.DataModel {
	public class ClientDownload {
		public virtual long Id { get; set; }
		public virtual long ClientId { get; set; }
		public virtual int ProductId { get; set; }
		public virtual char Status { get; set; }
		public virtual string FileName { get; set; }
		public virtual long CallId { get; set; }
		public virtual int MachineId { get; set; }
		public virtual long ItemId { get; set; }
		public virtual byte[] Data { get; set; }
		public virtual DateTime? CreatedAt { get; set; }
		public virtual DateTime? ProcessedOn { get; set; }
	}
}
