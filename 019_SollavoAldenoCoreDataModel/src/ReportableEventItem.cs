/*
 * Event record that ties a message id, client, Tin, product and item to a data source. It also
 * holds creation and processing times, an optional success flag, message text and a correlation
 * id.
 */
using System;

namespace Sollavo.Aldeno.Core.DataModel
{
	public class ReportableEventItem
	{
		#region Backing fields

		/// <summary>
		/// Set to the UTC time at construction, so a new item has a creation time without being
		/// assigned one; an assigned value replaces it.
		/// </summary>
		private DateTime _createdAt = DateTime.UtcNow;

		#endregion

		#region Properties
		public virtual long Id
		{
			get;
			set;
		}

		public virtual string MsgId
		{
			get;
			set;
		}

		public virtual long ClientId
		{
			get;
			set;
		}

		public virtual string Tin
		{
			get;
			set;
		}

		public virtual int ProductId
		{
			get;
			set;
		}

		public virtual long ItemId
		{
			get;
			set;
		}

		public virtual string DataSource
		{
			get;
			set;
		}

		public virtual DateTime CreatedAt
		{
			get
			{
				return _createdAt;
			}

			set
			{
				_createdAt = value;
			}
		}

		public virtual DateTime? ProcessedAt
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so an unrecorded outcome stays distinct from false.
		/// </summary>
		public virtual bool? Success
		{
			get;
			set;
		}

		public virtual string Message
		{
			get;
			set;
		}

		public virtual string CorrId
		{
			get;
			set;
		}
		#endregion
	}
}
