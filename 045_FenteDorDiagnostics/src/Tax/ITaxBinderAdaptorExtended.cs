using System.Runtime.InteropServices;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    ///
    /// Represents an object that accesses binder's properties and methods
    /// in a diagnostics friendly way without exposing binder's interface 
    ///
    [ComVisible(true), Guid("B15AD05D-BF4E-4CDE-AE19-8D9920F82DAD")]
    public interface ITaxBinderAdaptorExtended : ITaxBinderAdaptor
    {
        /// <summary>
        /// Represents a configuration property to enable/disable errors on estimated entries when warnings are turned on.
        /// Default value should be false
        /// </summary>
        /// <remarks>
        /// Added for DUC resolution so DUC diagnostics can be turned into errors.
        /// </remarks>
        bool DisplayEstimatedEntriesAsErrors { get; set; }

        ///
        /// Get if form is active using module name and form name
        /// 
        /// Note: A form is "inactive" if it has been inherited from last year and has no active inputs on it.  
        /// An "active form" may have false (or zero) values when inherited, but at least one Active input on it.
        ///
        /// <param name="moduleName">Name of the module</param>
        /// <param name="formName">Name of the form</param>
        ///
        bool IsFormActive(string moduleName, string formName);

        /// Checks for and returns list of entries that have diagnostics. Only returns entries that are active.
        /// An "active form" may have false (or zero) values when inherited, but at least one Active input on it.
        /// These combinations are considered "inactive" and will not return estimated entries.
        /// <param name="agencyId">Agency Id</param>
        /// <param name="entries">passed as reference to add estimated entries</param>
        void CheckActiveFormEstimatedEntries(string agencyId, IEntryLinksCollection entries);
    }
}
