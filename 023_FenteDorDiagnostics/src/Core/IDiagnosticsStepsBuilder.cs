/*
 * Contract for objects that build a collection of diagnostic steps from an untyped context.
 */
namespace FenteDor.Diagnostics.Core
{
	public interface IDiagnosticsStepsBuilder
	{
		DiagnosticStepsCollection BuildDiagnosticSteps(object context);
	}
}
