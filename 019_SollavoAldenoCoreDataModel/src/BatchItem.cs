namespace Sollavo.Aldeno.Core.DataModel
{
	/// <summary>
	/// One member of a batch. ItemId refers to the processed item, and MsgId holds raw message id
	/// bytes.
	/// </summary>
	public class BatchItem
	{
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
		/// Batch
		/// </summary>
		public virtual Batch Batch
		{
			get;
			set;
		}

		/// <summary>
		/// ItemId
		/// </summary>
		public virtual int ItemId
		{
			get;
			set;
		}

		/// <summary>
		/// MsgId
		/// </summary>
		public virtual byte[] MsgId
		{
			get;
			set;
		}

		#endregion
	}
}
