using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.ElectronicFiling;

namespace FenteDor.Diagnostics.Tax
{
    /// <summary>
    /// For a given tax return (or binder) kind, provide enhanced
    /// information for the diagnostic provider.
    /// </summary>
    [
        ComVisible(true),
        Guid("1b5bcb9f-513f-4a06-8192-745fad711527")
    ]
    public interface ITaxReturnDiagnosticContext
    {
        /// <summary>
        /// Gets the agency id the given return kind selects, or empty when
        /// not specified.
        /// </summary>
        string AgencyId { get; }

        /// <summary>
        /// Gets the agency return kind portion of the return kind, or empty
        /// when not specified.
        /// </summary>
        string AgencyReturnKind { get; }

        /// <summary>
        /// Gets the agency display title, or empty when not specified.
        /// </summary>
        string AgencyTitle { get; }

        /// <summary>
        /// Gets the e-file target, or empty when not specified.
        /// </summary>
        EFileAgencyTarget EFileAgencyTarget { get; }

        /// <summary>
        /// Gets the e-file status, or empty when not an e-file.
        /// </summary>
        EFileStatus EFileStatus { get; }

        /// <summary>
        /// Gets the name of a library of form data patterns used by
        /// this type of return. A proposed pattern form library name
        /// is the agency id and the agency return kind, separated by a
        /// hyphen, without any whitespace. For example, IL-IL-1040,
        /// E-IL-1040, F-IL-990PF, S-NY-CT3. Typically an agency will
        /// provide a form data pattern library name.
        /// </summary>
        string PatternFormName { get; }
    }
}
