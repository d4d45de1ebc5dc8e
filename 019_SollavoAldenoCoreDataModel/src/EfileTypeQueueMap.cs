/*
 * Maps a composite key of efile type, queue criteria and product to a queue name and an IsMef
 * flag.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class EfileTypeQueueMap
	{
		public virtual EfileTypeQueueMapId Id
		{
			get;
			set;
		}
		public virtual string QueueName
		{
			get;
			set;
		}
		public virtual bool IsMef
		{
			get;
			set;
		}
	}
}
