/*
 * Defines a COM-visible diagnostic link that carries an SSN with a start and end year of issue,
 * the issuing state, names and a birth year.
 */
using System;
using System.Runtime.InteropServices;

using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// Interface ISSNInformation
	/// </summary>
	[Guid("8DC2698F-CFBE-4f53-81AF-4DB9A9D39A32")]
	[ComVisible(true)]
	public interface ISSNInformation : IDiagnosticLink
	{
		string SSN {get;}
		int YearIssuedStart {get;}
		int YearIssuedEnd {get;}
		string StateIssued {get;}
		string Name {get;}
		string LastName {get;}
		int YearBorn {get;}
	}
}
