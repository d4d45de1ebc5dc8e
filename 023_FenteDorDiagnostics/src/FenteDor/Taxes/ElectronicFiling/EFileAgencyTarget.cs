/*
 * Declares the serializable, COM-visible e-file target kinds for an agency; None is zero.
 */
using System;
using System.Runtime.InteropServices;

namespace FenteDor.Taxes.ElectronicFiling
{
	[Serializable]
	[ComVisible(true)]
	[Guid("6C2CB4FF-52F6-4d12-8674-9A5709930C72")]
	public enum EFileAgencyTarget
	{
		None = 0,
		Federal,
		FederalState,
		FederalStateOnly,
		StandAloneState
	}
}
