using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Core
{
	/// <summary>
	/// Enum for type of <see cref="IDiagnosticResult"/> object.
	/// </summary>
	[Guid( "E9C73485-FAC7-4db5-B115-E2D7AA2FC6AE" )]
	[ComVisible( true )]
	public enum ResultType
	{
		/// <summary>
		/// Member order fixes the integer values that COM clients see: None is 0, SSNWarning is 7.
		/// </summary>
		None,
		Notification,
		OverriddenEntry,
		EstimatedEntry,
		Warning,
		Error,
		SSNInformation,
		SSNWarning
	}
}
