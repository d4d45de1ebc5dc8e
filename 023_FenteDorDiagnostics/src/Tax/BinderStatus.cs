/*
 * Declares the COM-visible overall status values a binder diagnosis can report; None is zero.
 */
namespace FenteDor.Diagnostics.Tax
{	
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Guid("76108A7F-E929-4f93-A21A-D66023F9F6D0")]
	/// </summary>
	[Guid("76108A7F-E929-4f93-A21A-D66023F9F6D0")]
	[ComVisible(true)]
	public enum BinderStatus
	{
		None = 0,
		Unregistered,
		Error,
		Paper,
		EFile,
		NotAuthorised
	}
}
