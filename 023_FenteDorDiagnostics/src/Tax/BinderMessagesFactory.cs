/*
 * Defines internal contracts that look up diagnostic messages by id and build exclusion or warning
 * lookups.
 */
namespace FenteDor.Diagnostics.Tax
{
	internal interface IDiagnosticMessagesFactory
	{
		/// <summary>
		/// CheckWarnings treats a null result here as a message that could not be found.
		/// </summary>
		DiagnosticMessage this[int messageId] {get;}
	}

	internal interface IDiagnosticsMessagesFactoryBulder
	{
		IDiagnosticMessagesFactory BuildExclusionsFactory(string packageName, string agencyId, bool useExtensions);  
		IDiagnosticMessagesFactory BuildWarningsFactory(string packageName, string agencyId, bool useExtensions);  	
	}
}
