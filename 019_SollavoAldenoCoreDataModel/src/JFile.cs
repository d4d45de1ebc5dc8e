/*
 * Links a Tin and transmission id to an IplusClient and that client's return id, with the time the
 * record was last updated.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	using System;

	public class JFile
	{
		public virtual int Id
		{
			get;
			set;
		}

		public virtual string Tin
		{
			get;
			set;
		}

		public virtual int XmitId
		{
			get;
			set;
		}

		public virtual Client IplusClient
		{
			get;
			set;
		}

		public virtual string ClientReturnId
		{
			get;
			set;
		}
		
		public virtual DateTime RecordUpdated
		{
			get;
			set;
		}
	}
}
