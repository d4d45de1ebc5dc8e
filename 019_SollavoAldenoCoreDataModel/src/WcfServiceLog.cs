/*
 * A service call log entry; each new instance gets a Guid id as 32 hex digits without hyphens, and
 * the end time is not stored but derived from StartTime plus ElapsedSeconds.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Aldeno.Core.DataModel
{
	public class WcfServiceLog
	{
		protected IList<WcfServiceLogDetail> _details;

		public WcfServiceLog()
		{
			this.Id = Guid.NewGuid().ToString("N");
		}

		public virtual string Id
		{
			get;
			set;
		}

		public virtual DateTime StartTime
		{
			get;
			set;
		}

		/// <summary>
		/// Setting EndTime stores its distance from StartTime rounded to whole seconds, so
		/// StartTime must be set first; e.g. start 10:00:00 and end 10:00:02.6 store 3, and reading
		/// back gives 10:00:03.
		/// </summary>
		public DateTime EndTime
		{
			get
			{
				return this.StartTime.AddSeconds(this.ElapsedSeconds);
			}
			set
			{
				this.ElapsedSeconds = (int)Math.Round(value.Subtract(this.StartTime).TotalSeconds);
			}
		}

		public virtual int ElapsedSeconds
		{
			get;
			set;
		}

		public virtual string MethodCalled
		{
			get;
			set;
		}

		public virtual Client Client
		{
			get;
			set;
		}

		public virtual bool IsolationMode
		{
			get;
			set;
		}

		public virtual string ServiceLog
		{
			get;
			set;
		}

		public virtual string Hash
		{
			get;
			set;
		}

		public IDictionary<string, string> Details
		{
			get;
			set;
		}
	}
}
