/*
 * Declares the COM-visible agency categories; Federal is zero because no values are set, and
 * GetAgencyType in TaxUtilities returns these.
 */
namespace FenteDor.Diagnostics.Tax
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// guid("C7DC9328-3580-452a-9E87-6EA59773FBB0")]
	/// </summary>
	[Guid("C7DC9328-3580-452a-9E87-6EA59773FBB0")]
	[ComVisible(true)]
	public enum AgencyType
	{
		Federal,
		State,
		Bank,
		SVCard
	}
}
