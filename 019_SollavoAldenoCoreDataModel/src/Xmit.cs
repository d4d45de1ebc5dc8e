/*
 * One Xmit record holding a client id, product, file name and raw bytes, an optional creation time
 * and CallId, and a client IP address kept as text.
 */
using System;

using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	public class Xmit
	{
		public virtual int Id
		{
			get;
			set;
		}

		public virtual int XmitClientId
		{
			get;
			set;
		}

		public virtual Product Product
		{
			get;
			set;
		}

		public virtual DateTime? CreatedAt
		{
			get;
			set;
		}

		public virtual string FileName
		{
			get;
			set;
		}

		public virtual byte[] Data
		{
			get;
			set;
		}

		public virtual int? CallId
		{
			get;
			set;
		}

		public virtual string ClientIPAddress
		{
			get;
			set;
		}
	}
}
