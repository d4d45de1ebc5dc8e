/*
 * Declares the COM-visible kinds a diagnostic result can carry; None is zero.
 */
using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Core
{
	[Guid("7A7BE03E-7233-4114-9BF3-8DF5245FFEBF")]
	[ComVisible(true)]
	public enum ResultType
	{
		None = 0,
		Notification,
		OverriddenEntry,
		EstimatedEntry,
		Warning,
		Error,
		SSNInformation,
		SSNWarning,
		Restricted
	}
}
