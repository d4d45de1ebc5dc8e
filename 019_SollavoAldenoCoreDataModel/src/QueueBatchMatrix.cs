namespace Sollavo.Aldeno.Core.DataModel
{
	/// <summary>
	/// Maps a queue to the batch type and target client used for it.
	/// </summary>
	public class QueueBatchMatrix
	{
		#region Backing Members

		/// <summary>
		/// Queue
		/// </summary>
		public virtual string Queue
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
		/// ToClient
		/// </summary>
		public virtual Client ToClient
		{
			get;
			set;
		}

		/// <summary>
		/// Tuc
		/// </summary>
		public virtual string Tuc
		{
			get;
			set;
		}

		#endregion
	}
}
