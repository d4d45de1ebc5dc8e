/*
 * Holds a count of items for one client and product pair.
 */
namespace Sollavo.Aldeno.Core.DataModel {
	public class ClientMailSummary {
		public virtual long ClientId { get; set; }
		public virtual int ProductId { get; set; }
		public virtual int Count { get; set; }
	}
}
