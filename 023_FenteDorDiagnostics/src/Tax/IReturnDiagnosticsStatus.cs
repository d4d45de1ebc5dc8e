/*
 * Defines the COM-visible per-return status that a binder diagnosis exposes: the agency id, the
 * e-file target assigned to it and its e-file state.
 */
using System;
using System.Runtime.InteropServices;

using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// Interface IReturnDiagnosticsStatus
	/// </summary>
	[Guid("B320EA3F-AB36-4c5e-9121-6D18E002024F")]
	[ComVisible(true)]
	public interface IReturnDiagnosticsStatus
	{
		string AgencyId {get;}
		FenteDor.Taxes.ElectronicFiling.EFileAgencyTarget EFileAgencyTarget {get;}
		EFileStatusType EFileStatus {get;}
	}
}
