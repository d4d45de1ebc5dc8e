/*
 * Looks up a diagnostic message string by its numeric message id.
 */
namespace FenteDor.Diagnostics.Tax
{
    internal interface IDiagnosticMessageStringRepository
    {
        DiagnosticsMessageString GetMessage(int messageId);
    }
}
