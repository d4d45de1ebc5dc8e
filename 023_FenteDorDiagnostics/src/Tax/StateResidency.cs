/*
 * Declares the COM-visible residency of a state return; None is zero, and TaxUtilities tests it
 * for part-year and non-resident states.
 */
using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// Guid("D84B4AB1-7608-4d07-B466-0678BAD945AF")]
	/// </summary>
	[Guid("D84B4AB1-7608-4d07-B466-0678BAD945AF")]
	[ComVisible(true)]
	public enum StateResidency
	{
		None = 0,
		NotApplicable,
		PrimaryState,
		ResidentState,
		NonResidentState,
		PartYearState
	}
}
