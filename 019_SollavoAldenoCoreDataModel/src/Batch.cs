/*
 * Describes a batch: its type, owning client, timing and status, the BatchItem entries it holds,
 * and a DataTree payload. The item list starts empty and is exposed directly, so callers can add
 * to it or replace it. MemberCount is derived from that list, while PendingCount is stored
 * separately.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Aldeno.Core.DataModel
{
	public class Batch
	{
		#region Backing Fields
		/// <summary>
		/// Starts as an empty list so that MemberCount and callers adding items work on a new
		/// object without setup.
		/// </summary>
		private IList<BatchItem> _batchItems = new List<BatchItem>();
		#endregion

		#region Properties
		/// <summary>
		/// Id
		/// </summary>
		public virtual int Id
		{
			get;
			set;
		}

		/// <summary>
		/// BatchType
		/// </summary>
		public virtual BatchType BatchType
		{
			get;
			set;
		}

		/// <summary>
		/// Client
		/// </summary>
		public virtual Client Client
		{
			get;
			set;
		}

		/// <summary>
		/// BatchDateTime
		/// </summary>
		public virtual DateTime? BatchDateTime
		{
			get;
			set;
		}

		/// <summary>
		/// StartTime
		/// </summary>
		public virtual DateTime? StartTime
		{
			get;
			set;
		}

		/// <summary>
		/// EndTime
		/// </summary>
		public virtual DateTime? EndTime
		{
			get;
			set;
		}

		/// <summary>
		/// StatusCode
		/// </summary>
		public virtual int StatusCode
		{
			get;
			set;
		}

		/// <summary>
		/// MemberCount
		/// </summary>
		public virtual int MemberCount
		{
			get
			{
				// Items can be set to null, in which case the count reads as 0 instead of
				// throwing.
				if ( _batchItems != null )
				{
					return _batchItems.Count;
				}
				return 0;
			}
		}

		public virtual IList<BatchItem> Items
		{
			get
			{
				return _batchItems;
			}

			set
			{
				// Replaces the list reference outright. Items in the old list are not copied, and
				// MemberCount follows the new list.
				_batchItems = value;
			}
		}

		public virtual int PendingCount
		{
			// A stored value only; nothing here keeps it in step with Items.
			get;
			set;
		}

		public virtual string AgencyBatchId
		{
			get;
			set;
		}

		public virtual string BatchOther
		{
			get;
			set;
		}

		public virtual string BatchComment
		{
			get;
			set;
		}

		public virtual DataTree Data
		{
			get;
			set;
		}

		public virtual long BatchNumber
		{
			get;
			set;
		}

		#endregion
	}
}
