/*
 * Pool name and data text. The setters are private and unused here, so both stay null on a new
 * object.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class MetadataXML
	{
		public virtual string PoolName
		{
			get;
			private set;
		}

		public virtual string Data
		{
			get;
			private set;
		}
	}
}
