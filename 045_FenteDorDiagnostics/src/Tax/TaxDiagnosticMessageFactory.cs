/*
 * Builds DiagnosticMessage objects for the binder context and picks the link from the arguments:
 * none, a given link, a module link, or an entry link carrying the form and entry ids.
 */
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    internal class TaxDiagnosticMessageFactory : ITaxDiagnosticMessageFactory
    {
        #region IDiagnosticMessageFactory Members

        public DiagnosticMessage CreateMessage(MessageType type, IDiagnosticLink link)
        {
            // A message built from a link alone has empty text.
            return new DiagnosticMessage { Type = type, Message = string.Empty, Link = link };
        }

        public DiagnosticMessage CreateMessage(MessageType type, string message)
        {
            return new DiagnosticMessage{ Type = type, Message = message, Link = null };
        }

        public DiagnosticMessage CreateMessage(MessageType type, string message, string moduleId, FormId formId, EntryId entryId)
        {
            DiagnosticMessage diagnosticMessage;

            diagnosticMessage = CreateMessage(type, message);
            // The text-only overload builds the message first, and its null link is then replaced
            // before the caller gets it.
            diagnosticMessage.Link = EntryLink.CreateEntryLink(moduleId, formId, entryId);
            
            return diagnosticMessage;
        }

        public DiagnosticMessage CreateMessage(MessageType type, string message, string moduleId, FormId formId)
        {
            // Form-level messages reuse the entry overload with EntryId.Empty.
            return CreateMessage(type, message, moduleId, formId, EntryId.Empty);
        }

        public DiagnosticMessage CreateMessage(MessageType type, string message, string moduleId)
        {
            DiagnosticMessage diagnosticMessage;

            diagnosticMessage = CreateMessage(type, message);
            // CreateModuleLink throws ArgumentNullException for a null or empty module id, so
            // module-level messages need one.
            diagnosticMessage.Link = ModuleLink.CreateModuleLink(moduleId);

            return diagnosticMessage;
        }

        #endregion
    }
}
