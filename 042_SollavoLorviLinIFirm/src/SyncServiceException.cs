using System;

namespace Sollavo.LorviLin.IFirm
{
	/// <summary>
	/// Raised when the sync service is used in a state that does not allow it
	/// </summary>
	[Serializable]
	public class SyncServiceException : Exception
	{
		/// <inheritdoc />
		public SyncServiceException(string message) : base(message)
		{
		}
	}
}
