/*
 * Defines COM-visible links that place a diagnostic in a return. An entry link names a module, a
 * form with its copy number, and an entry with its reference, name and copy number. A module link
 * names only a module. Mediator checks fill entry-link collections.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// Interface IEntryId
	/// </summary>
	[ComVisible(true)]
	[Guid("C88B510A-DCAE-49d4-8768-94FB1BB51FD5")]
	public interface IEntryId
	{
		string ElementReference {get;}
		string Name {get;}
		int Copy {get;}
	}

	/// <summary>
	/// Interface IFormId
	/// </summary>
	[Guid("7BB158B0-4DC0-47c2-8934-6766335978F7")]
	[ComVisible(true)]
	public interface IFormId
	{
		string Name {get;}
		int Copy {get;}
	}

	/// <summary>
	/// Interface IEntryLink
	/// </summary>
	[ComVisible(true)]
	[Guid("265B60FE-F5AA-4499-9689-B89151C07FB3")]
	public interface IEntryLink : IDiagnosticLink
	{
		string ModuleName {get;}
		IFormId Form {get;}
		IEntryId Entry {get;}

		[Obsolete]
		bool IsRestricted {get; set;}
	}

	/// <summary>
	/// Interface IEntryLinksCollection
	/// </summary>
	[Guid("0B3AB6F5-98ED-4eb3-850A-3B70C0DF6DFC")]
	[ComVisible(true)]
	public interface IEntryLinksCollection : ICollection, IEnumerable
	{
		/// <summary>
		/// Because this overload is hidden from COM, COM clients can add links only through the
		/// overload that takes the raw parts.
		/// </summary>
		[ComVisible(false)]
		int Add(IEntryLink value);
		int Add(string elementReference, string moduleName, string formName, int formCopy, string entryName, int entryCopy);
		IEntryLink this[int index] {get;}
	}

	/// <summary>
	/// Interface IModuleLink
	/// </summary>
	[ComVisible(true)]
	[Guid("AF9000B8-3AA7-492e-89AA-266999537DB1")]
	public interface IModuleLink : IDiagnosticLink
	{
		string ModuleName {get; set;}
	}
}
