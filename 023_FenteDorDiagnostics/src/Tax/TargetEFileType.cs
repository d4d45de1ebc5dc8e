/*
 * COM-visible e-file targets; None (zero) is the starting value in ReturnDiagnosticsStatus.
 */
using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
	[ComVisible(true)]
	[Guid("3DB94D2C-69C1-42d5-B319-5D49BDA83197")]
	public enum TargetEFileType
	{
		None = 0,
		Federal = 1,
		FederalState = 2,
		FederalStateOnly = 3,
		StandAloneState = 4
	}
}
