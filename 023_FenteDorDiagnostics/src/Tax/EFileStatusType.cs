/*
 * Declares the COM-visible e-file state of a return; ReturnDiagnosticsContext sets Accepted,
 * Pending or Created and otherwise leaves None.
 */
namespace FenteDor.Diagnostics.Tax
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Guid("FA19FF27-1982-43c4-9639-A684730A5CFB")]
	/// </summary>
	[Guid("FA19FF27-1982-43c4-9639-A684730A5CFB")]
	[ComVisible(true)]
	public enum EFileStatusType
	{
		None = 0,
		Created,
		Accepted,
		Rejected,
		Pending
	}
}
