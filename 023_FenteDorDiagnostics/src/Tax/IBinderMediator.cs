/*
 * Defines the COM-visible bridge a host implements so that diagnostics can query a binder. The
 * check methods fill collections that the caller passes in: exclusion and warning ids go into
 * integer collections, and restricted, overridden and estimated entries go into entry-link
 * collections. CheckWarnings calls WarningsAreActive first and then reads the collection it
 * passed. Other members resolve names, cross-check a TIN for a role, and expose binder flags,
 * persons and returns.
 */
using System;
using System.Runtime.InteropServices;


using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	[Guid("69948C26-06DE-4575-998D-A29179785FE8")]
	[ComVisible(true)]
	public interface IBinderMediator
	{
		bool ExclusionsAreActive(string agencyId);
		void CheckExclusions(string agencyId, IIntegerCollection exclusions);
		bool WarningsAreActive(string agencyId);
		void CheckWarnings(string agencyId, IIntegerCollection warnings);
		void CheckRestrictedEntries(string agencyId, IEntryLinksCollection entries);
		void CheckOverriddenEntries(string agencyId, IEntryLinksCollection entries);
		void CheckEstimatedEntries(string agencyId, IEntryLinksCollection entries);
		
		string GetFormName(string moduleName, int formId);
		string GetEntryName(string moduleName, int formId, int entryId);
		string GetEntryReference(string moduleName, string formName, string entryName);
		
		string CrossCheckTIN(PersonRole role, string tin);

		bool CanCrossCheckTIN {get;}
		bool IsFederalPaper {get;}
		bool IsRegistrationValid {get;}
		bool IsAuthorizationValid {get;}
		string EFIN {get;}
		string PackageName {get;}
		string TIN {get;}

		IPersonsCollection Persons {get;}

		int ReturnCount {get;}
		IReturnMediator FederalReturn {get;}
		IReturnMediator this[int index] {get;}
		/// <summary>
		/// ReturnDiagnosticsContext passes an agency id to this indexer.
		/// </summary>
		IReturnMediator this[string moduleName] {get;}
	}
}
