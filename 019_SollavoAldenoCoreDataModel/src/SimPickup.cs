/*
 * Pickup record with an item id, a time, an outgoing queue name, a correlation string and ack file
 * text, each stored in a private field.
 */
using System;

namespace Sollavo.Aldeno.Core.DataModel
{
	public class SimPickup
	{
		#region Backing properties
		private int _id;
		private string _acktype;
		private DateTime _time;
		private string _outqueue;
		private int _item;
		private string _corr;
		#endregion

		#region Properties
		public virtual int Id
		{
			get
			{
				return _id;
			}

			set
			{
				_id = value;
			}
		}

		/// <summary>
		/// Reads and writes the field named _acktype. The property and field names differ, so
		/// search for both when tracing uses.
		/// </summary>
		public virtual string AckFile
		{
			get
			{
				return _acktype;
			}

			set
			{
				_acktype = value;
			}
		}

		public virtual DateTime Time
		{
			// A plain DateTime, so an unset value is DateTime.MinValue rather than null.
			get
			{
				return _time;
			}

			set
			{
				_time = value;
			}
		}

		public virtual string OutgoingQueue
		{
			get
			{
				return _outqueue;
			}

			set
			{
				_outqueue = value;
			}
		}

		public virtual int ItemId
		{
			get
			{
				return _item;
			}

			set
			{
				_item = value;
			}
		}

		public virtual string Correlation
		{
			get
			{
				return _corr;
			}

			set
			{
				_corr = value;
			}
		}
		#endregion
	}
}
