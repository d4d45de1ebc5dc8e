/*
 * Carries one batch item for e-filing: ids for the item, batch and agency batch, the ERO client
 * and EFIN, product and jurisdictions. It also holds the e-file payload as raw bytes.
 */
using System.Text;

namespace Sollavo.Aldeno.Core.DataModel {
	public class BatchItemInfo{

		public virtual int Id { get; set; }
		public virtual string Tin { get; set; }
		public virtual string SubmissionId { get; set; }
		public virtual EfileType EfileType { get; set; }
		public virtual int EroClientId { get; set; }
		public virtual string EroEfin { get; set; }
		public virtual Jurisdiction Jurisdiction { get; set; }
		public virtual Jurisdiction FedStateJurisdiction { get; set; }
		public virtual int ProductId { get; set; }
		public virtual string ClientEfileId { get; set; }
		public virtual int BatchItemId { get; set; }
		public virtual string AgencyBatchId { get; set; }
		public virtual int ItemId { get; set; }
		public virtual string SubTypeEnumName { get; set; }
		public virtual string BatchType { get; set; }
		public virtual byte[] EfileData { get; set; }
		/// <summary>
		/// Decodes EfileData as UTF-8 on every read, with no caching. A null EfileData makes
		/// Encoding.GetString throw ArgumentNullException.
		/// </summary>
		public virtual string EfileDataString { get { return Encoding.UTF8.GetString(EfileData); } }
		public virtual string Dcn { get; set; }
		public virtual int DemoInfoId { get; set; }
	}
}
