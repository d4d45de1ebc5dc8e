using System;
using System.Threading.Tasks;

namespace ELDETEC.Integrations.ResearchAndLearning
{
	/// <summary>
	/// Builds the links into the research site, one method per kind of page.
	/// </summary>
	public interface IResearchLinkBuilder
	{
		Task<Uri> BuildCalculatorLinkAsync(string calculator);
		Task<Uri> BuildClientLetterLinkAsync(string productCode);
		Task<Uri> BuildDocumentLinkAsync(string publication, string paragraph);
		Task<Uri> BuildResearchHomeLinkAsync();
		Task<Uri> BuildSmartChartsLinkAsync(string product);
		Task<TaxPrepPartnerResult> BuildTaxPrepPartnerLinkAsync(int taxYear, string productId, string form, string line);
		Task<Uri> BuildToolLinkAsync(string tool);
	}
}
