/*
 * Plain holder of a namespace's id, name, prefix and default flag.
 */
using Sollavo.Core.Values;

namespace Sollavo.Etl.Support.Kman.Data
{
	public class NamespaceInfo {
		public int Id{ get; set;}
		public string Name{ get; set;}
		public string Prefix{ get; set;}
		public bool IsDefault{ get; set;}
	}
}
