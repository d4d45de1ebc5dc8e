/*
 * Holds one received return with its id, Tin and the XmitId it belongs to, product and client
 * links, and the raw bytes with file name and receive time.
 */
using System;

using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	public class ReturnData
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

		public virtual Product Product
		{
			get;
			set;
		}

		/// <summary>
		/// IPlusClient, Client and the IplusReturn flag are set independently; nothing here keeps
		/// them in step.
		/// </summary>
		public virtual Client IPlusClient
		{
			get;
			set;
		}

		public virtual bool IplusReturn
		{
			get;
			set;
		}

		public virtual byte[] Data
		{
			get;
			set;
		}

		public virtual DateTime? ReceivedAt
		{
			get;
			set;
		}

		public virtual Client Client
		{
			get;
			set;
		}

		public virtual string Filename
		{
			get;
			set;
		}
	}
}
