/*
 * Defines a factory for typed diagnostic results, built either from a link or from a message that
 * can be tied to a module, then to a form, then to an entry.
 */
namespace FenteDor.Diagnostics.Tax
{
	using FenteDor.Diagnostics.Core;

	public interface ITaxDiagnosticResultsFactory
	{
		DiagnosticResult CreateResult(ResultType type, IDiagnosticLink link);
		DiagnosticResult CreateResult(ResultType type, string message);
		DiagnosticResult CreateResult(ResultType type, string message, string moduleId, FormId formId, EntryId entryId);
		DiagnosticResult CreateResult(ResultType type, string message, string moduleId, FormId formId); 
		DiagnosticResult CreateResult(ResultType type, string message, string moduleId); 
	}
}
