/*
 * Declares the COM-visible role of a person on a return; None is zero, and the mediator's TIN
 * cross-check takes one of these roles.
 */
namespace FenteDor.Diagnostics.Tax
{
	using System;
	using System.Runtime.InteropServices;
    
	/// <summary>
	/// Guid("29C5E2C0-1605-4a0d-B45E-66764510C00D")]
	/// </summary>
	[ComVisible(true)]
	[Guid("29C5E2C0-1605-4a0d-B45E-66764510C00D")]
	public enum PersonRole
	{
		None = 0,
		Primary,
		Spouse,
		Dependent
	}
}
