/*
 * Builds DiagnosticResult objects from a type, a message and an optional link. The link-only
 * overload leaves the message empty, while the message-only overload leaves the link null. The
 * entry overloads delegate to EntryLink, which gives no link for an empty form. The module
 * overload delegates to ModuleLink, which rejects a null or empty module id.
 */
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	public class TaxDiagnosticResultsFactory : ITaxDiagnosticResultsFactory
	{
		public DiagnosticResult CreateResult( ResultType type, IDiagnosticLink link )
		{
			DiagnosticResult result = new DiagnosticResult();

			result.Type = type;
			result.Message = string.Empty;
			result.Link = link;

			return result;
		}

		public DiagnosticResult CreateResult( ResultType type, string message )
		{
			DiagnosticResult result = new DiagnosticResult();

			result.Type = type;
			result.Message = message;
			result.Link = null;

			return result;
		}

		public DiagnosticResult CreateResult(ResultType type, string message, string moduleId,
												FormId formId, EntryId entryId)
		{
			// The message-only overload is reused so the type and text are set the same way before
			// the link is replaced.
			DiagnosticResult result = CreateResult( type, message );
			result.Link = EntryLink.CreateEntryLink( moduleId, formId, entryId );

			return result;
		}

		public DiagnosticResult CreateResult( ResultType type, string message, string moduleId, FormId formId )
		{
			// A form-only link carries EntryId.Empty, with a null name and reference and copy 0.
			return CreateResult( type, message, moduleId, formId, EntryId.Empty );
		}

		public DiagnosticResult CreateResult( ResultType type, string message, string moduleId )
		{
			DiagnosticResult result = CreateResult( type, message );
            
			// A null or empty module id throws ArgumentNullException here, so
			// BinderDiagnosticsContext.AddMessage(type, message, moduleName) fails for an empty
			// module name.
			result.Link = ModuleLink.CreateModuleLink( moduleId );

			return result;
		}
	}
}
