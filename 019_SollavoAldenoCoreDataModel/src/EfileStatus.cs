namespace Sollavo.Aldeno.Core.DataModel
{
	/// <summary>
	/// The possible E-file states.
	/// </summary>
	public enum EfileStatus
	{
		/// <summary>
		/// Order of an e-file's life: pending, then batched, then acknowledged.
		/// </summary>
		Pending = 0,
		Batched = 1,
		Acked = 2
	}
}
