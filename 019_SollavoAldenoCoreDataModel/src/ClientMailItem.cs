/*
 * Describes one mail item queued for a client, with message id, TIN, product, item id, data
 * source, download id and correlation tag. The constructor sets CreatedAt to local time,
 * DownloadId to 0 and Correlation to "default".
 */
using System;

namespace Sollavo.Aldeno.Core.DataModel {
	public class ClientMailItem {
		public ClientMailItem() {
			CreatedAt = DateTime.Now;
			DownloadId = 0;
			Correlation = "default";
		}
		public virtual long Id { get; set; }
		public virtual string MsgId { get; set; }
		public virtual long ClientId { get; set; }
		public virtual string Tin { get; set; }
		public virtual int ProductId { get; set; }
		private string _fileName;
		/// <summary>
		/// A null or empty name becomes a 17-digit local timestamp, then Id, then a suffix chosen
		/// by DataSource; for Id 42 and "BankAck" it ends in "42.Bank.AckU". An unmatched
		/// DataSource returns the input unchanged, so the next read tries again.
		/// </summary>
		private string BuildFileName(string fileName) {
			string returnFile;
			if (string.IsNullOrEmpty(fileName)) {
				switch (DataSource) {
				case "FedAck":
					returnFile = DateTime.Now.ToString("yyyyMMddHHmmssfff") + Id + ".Fed.AckU";
					break;
				case "StateAck":
					returnFile = DateTime.Now.ToString("yyyyMMddHHmmssfff") + Id + ".State.AckU";
					break;
				case "AldenoAck":
					returnFile = DateTime.Now.ToString("yyyyMMddHHmmssfff") + Id + ".ALDENO.AckU";
					break;
				case "SentToAgencyAck":
					returnFile = DateTime.Now.ToString("yyyyMMddHHmmssfff") + Id + ".XMIT.AckU";
					break;
				case "BankAck":
					returnFile = DateTime.Now.ToString("yyyyMMddHHmmssfff") + Id + ".Bank.AckU";
					break;
				default:
					returnFile = fileName;
					break;
				}
			} else {
				returnFile = fileName;
			}
			return returnFile;
		}
		public virtual long ItemId { get; set; }
		public virtual string DataSource { get; set; }
		public virtual string FileName {
			// The generated name is stored on first read, so later reads return the same name.
			get { _fileName = BuildFileName(_fileName); return _fileName; }
			set { _fileName = value; }
		}
		public virtual DateTime? CreatedAt { get; set; }
		public virtual DateTime? ProcessedOn { get; set; }
		public virtual long DownloadId { get; set; }
		public virtual string Correlation { get; set; }
	}
}
