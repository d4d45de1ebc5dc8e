using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    /// <summary>
    /// Creates diagnostic messages, optionally associated with a module
    /// (tax return), form, entry or link.
    /// </summary>
    public interface ITaxDiagnosticMessageFactory
    {
        /// <summary>
        /// Create a message with an associated link (form or entry id).
        /// </summary>
        DiagnosticMessage CreateMessage( MessageType type, IDiagnosticLink link );

        /// <summary>
        /// Create a message with no associated link.
        /// </summary>
        DiagnosticMessage CreateMessage( MessageType type, string message );

        /// <summary>
        /// Create a message associated with a module (tax return) id.
        /// </summary>
        DiagnosticMessage CreateMessage( MessageType type, string message, string moduleId );

        /// <summary>
        /// Create a message associated with a module id and form.
        /// </summary>
        DiagnosticMessage CreateMessage( MessageType type, string message, string moduleId, FormId formId );

        /// <summary>
        /// Create a message associated with a module id, form, and entry.
        /// </summary>
        DiagnosticMessage CreateMessage( MessageType type, string message, string moduleId, FormId formId, EntryId entryId );
    }
}
