using System.Runtime.InteropServices;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    ///
    /// Represents an object that accesses binder's properties and methods
    /// in a diagnostics friendly way without exposing binder's interface 
    ///
    [ComVisible(true), Guid("CEE9424C-8EB4-498C-A2E5-60732EAC0FC3")]
    public interface ITaxBinderAdaptor
    {
        /// Checks if the exclusions are active
        bool ExclusionsAreActive(string agencyId);

        /// Returns list of active exclusion ids for given agencyId
        /// <param name="agencyId">Agency Id</param>
        /// <param name="exclusions">passed as reference to add active exclusions</param>
        void CheckExclusions(string agencyId, IIntegerCollection exclusions);

        /// Checks if the warnings are active
        bool WarningsAreActive(string agencyId);

        /// Returns list of active exclusion ids for given agencyId
        /// <param name="agencyId">Agency Id</param>
        /// <param name="warnings">passed as reference to add active warnings</param>
        void CheckWarnings(string agencyId, IIntegerCollection warnings);

        /// Checks and returns list of entries that are restricted
        /// <param name="agencyId">Agency Id</param>
        /// <param name="entries">passed as reference to add restricted entries</param>
        void CheckRestrictedEntries(string agencyId, IEntryLinksCollection entries);

        /// Checks and returns list of entries that are restricted
        /// <param name="agencyId">Agency Id</param>
        /// <param name="entries">passed as reference to add overriden entries</param>
        void CheckOverriddenEntries(string agencyId, IEntryLinksCollection entries);

        /// Checks and returns list of entries that are restricted
        /// <param name="agencyId">Agency Id</param>
        /// <param name="entries">passed as reference to add overriden entries</param>
        void CheckEstimatedEntries(string agencyId, IEntryLinksCollection entries);

        /// Is federal paper
        bool IsFederalPaper { get; }

        /// Is EIN valid for this registration
        bool IsRegistrationValid { get; }

        /// Checks e-file authorization
        bool IsAuthorizationValid { get; }

        /// Is MeF processing mode
        bool IsMefEnabled { get; }

        /// Dev Mode Enabled
        bool IsDevModeEnabled { get; }

        /// Electronic Filing Identification Number
        string EFIN { get; }

        /// Returns package name
        string PackageName { get; }

        /// Returns tax payer id number
        string TIN { get; }

        /// Return count in the binder
        int ReturnCount { get; }

        /// Get Federal Return Object
        ITaxReturnAdaptor FederalReturn { get; }
        
        /// Returns tax return adaptor at the given index
        ITaxReturnAdaptor this[int index] { get; }

        /// Returns tax return for given form name
        ITaxReturnAdaptor this[string moduleName] { get; }

        /// Get name of form using given module name and form id. Returns null if no form was found for given
        /// module name and form id.
        /// <param name="moduleName">Name of the module</param>
        /// <param name="formId">Id of the form</param>
        string GetFormName(string moduleName, int formId);

        /// Get name of entry on a specific module and form using module name, form id and entry id.
        /// <param name="moduleName">Name of the module</param>
        /// <param name="formId">Id of the form</param>
        /// <param name="entryId">Id of the entry</param>
        ///
        string GetEntryName(string moduleName, int formId, int entryId);

        /// Get entry reference for a specific module and form for the given entry name.
        /// <param name="moduleName">Name of the module</param>
        /// <param name="formName">Name of the form</param>
        /// <param name="entryName">Name of the entry</param>
        ///
        string GetEntryReference(string moduleName, string formName, string entryName);

        ///
        /// Get entry boolean value for an entry represented with an entry reference.
        /// 
        /// <param name="moduleName">Name of the module</param>
        /// <param name="formName">Name of the form</param>
        /// <param name="entryName">Name of the entry</param>
        ///
        bool GetEntryBooleanValue(string moduleName, string formName, string entryName);

        /// Get if form has been loaded using module name and form name
        /// <param name="moduleName">Name of the module</param>
        /// <param name="formName">Name of the form</param>
        bool IsFormLoaded(string moduleName, string formName);

        /// Get the efile approval status for transmission
        ///An agency is a state or local agency authorized by IRS to receive electronic tax transmissions
        /// <param name="agencyId">Agency Id</param>
        ///EfKind The electronic filing kind. Does not accept null or empty string.Example: "STARS","FedFiler", etc.
        EfileApproval GetEfileApprovalStatus(string agencyId, string efKind);

        /// Checks a TIN for a person role; use only when CanCrossCheckTIN is true.
        string CrossCheckTIN(SSNDiagnostics.PersonRole role, string tin);

        bool CanCrossCheckTIN { get; }

        SSNDiagnostics.IPersonsCollection Persons { get; }
    }
}
