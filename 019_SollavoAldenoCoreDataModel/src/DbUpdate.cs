/*
 * Records one database update for a Tin: transmitting and ERO clients, a binary payload, product,
 * efile, transmission and bundle ids, activity text, status, file name, and creation and
 * processing times.
 */
using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	using System;

	public class DbUpdate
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

		public virtual Client XmitClient
		{
			get;
			set;
		}

		public virtual Client EroClient
		{
			get;
			set;
		}

		public virtual byte[] Data
		{
			get;
			set;
		}

		public virtual DateTime? CreatedAt
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, unlike a plain DateTime, so an unset time is null instead of
		/// DateTime.MinValue.
		/// </summary>
		public virtual DateTime? ProcessedAt
		{
			get;
			set;
		}

		public virtual int EfileId
		{
			get;
			set;
		}

		public virtual Product Product
		{
			get;
			set;
		}
		
		public virtual int XmitId
		{
			get;
			set;
		}

		public virtual string Activity
		{
			get;
			set;
		}

		public virtual int Status
		{
			get;
			set;
		}
		
		public virtual string FileName
		{
			get;
			set;
		}
		public virtual int BundleId
		{
			get;
			set;
		}
	}
}
