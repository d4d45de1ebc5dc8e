/*
 * One key name and value pair, tied to the log named in WcfServiceLog.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class WcfServiceLogDetail
	{
		#region Fields
		public virtual string WcfServiceLog
		{
			get;
			set;
		}
	
		public virtual string KeyName
		{
			get;
			set;
		}
	
		public virtual string KeyValue
		{
			get;
			set;
		}
		#endregion
	}
}
