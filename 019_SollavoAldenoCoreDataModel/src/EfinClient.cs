/*
 * Pairs an EFIN string id with its Client.
 */
namespace Sollavo.Aldeno.Core.DataModel {
	public class EfinClient{
		public virtual string Id { get; set; }
		public virtual Client Client { get; set; }
	}
}
