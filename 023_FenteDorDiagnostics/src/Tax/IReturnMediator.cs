/*
 * Defines the COM-visible host view of one return: its agency id and title, residency, module
 * name, and the filing flags that ReturnDiagnosticsContext reads to set the e-file status.
 */
using System;
using System.Runtime.InteropServices;


using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// Interface IReturnMediator
	/// </summary>
	[Guid("4B32D3C8-8029-4d53-84C1-960B35C64DD6")]
	[ComVisible(true)]
	public interface IReturnMediator
	{
		string AgencyId {get;}
		string AgencyTitle {get;}
		StateResidency Residency {get;}
		bool IsAgencyEnabled {get;}
		bool IsEFileMade {get;}
		bool IsExtension {get;}
		bool IsPaper {get;}
		bool IsAccepted {get;}
		bool IsPending {get;}
		string ModuleName {get;}
	}
}
