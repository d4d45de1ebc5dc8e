/*
 * Defines the COM-visible person record of a binder, with a settable role, SSN, names and birth
 * date (the birth date is a string), and a read-only indexed collection of these records with a
 * count.
 */
using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// Interface IPersonData
	/// </summary>
	[ComVisible(true)]
	[Guid("B71F4CCA-F249-4bd6-9D85-23C4472E525F")]
	public interface IPersonData
	{
		PersonRole Role {get; set;}
		string SSN {get; set;}
		string Name {get; set;}
		string LastName {get; set;}
		string DateOfBirth {get; set;}
	}

	/// <summary>
	/// Interface IPersonsCollection
	/// </summary>
	[Guid("F3CFEA7A-7273-44f7-849A-8E9D43673587")]
	[ComVisible(true)]
	public interface IPersonsCollection
	{
		int Count {get;}
		IPersonData this[int index] {get;}
	}
}
