/*
 * Builds message-string repositories for exclusions or for warnings, chosen by package name,
 * agency id and an extensions flag.
 */
namespace FenteDor.Diagnostics.Tax
{
    internal interface IDiagnosticMessageStringRepositoryBuilder
    {
        IDiagnosticMessageStringRepository BuildExclusionsFactory(string packageName, string agencyId, bool useExtensions);
        IDiagnosticMessageStringRepository BuildWarningsFactory(string packageName, string agencyId, bool useExtensions);
    }
}
