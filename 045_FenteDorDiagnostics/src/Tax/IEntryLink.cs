using System.Runtime.InteropServices;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    ///
    /// Represents diagnostic link that identifies a tax return entry.
    /// Entry is a data input field in the tax return.
    /// 
    [ComVisible(true), Guid("722d0603-55ba-47d0-8e08-ebdd2581f3ea")]
    public interface IEntryLink : IDiagnosticLink
    {
        ///
        /// Gets a value indicating the name of the module(part) of the tax return.
        /// 
        /// <example>For Corporation tax return: "Part3"</example>
        string ModuleName { get; }

        ///
        /// Gets value indicating form id and copy of the tax return entry.
        /// 
        /// <example>For schedule B entry on Corporation tax return: the form name refers to "Schedule B (All)", copy is 0 for this entry.</example>
        IFormId Form { get; }

        /// Gets value indicating entry id and copy of the tax return entry.
        /// <example>For schedule B line 1 entry the id is "L00100"</example>
        IEntryId Entry { get; }

        /// Gets or sets a value indicating if this entry is restricted for print purposes.
        /// <example>Entries on cover form are usually restricted for print purposes</example>
        bool IsRestricted { get; set; }
    }
}
