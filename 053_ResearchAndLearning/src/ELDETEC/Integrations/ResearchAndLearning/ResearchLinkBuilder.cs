/*
 * Builds research-site URLs by appending escaped path segments or query values to the configured
 * base URL, and passes SmartCharts links to SmartChartsResolver. Each link is returned as an
 * already-completed task, and no request is made.
 */
using System;
using System.Threading.Tasks;

namespace ELDETEC.Integrations.ResearchAndLearning
{
	/// <summary>
	/// Builds plain (not yet authorized) links into the research site; values are escaped into the
	/// path or query.
	/// </summary>
	public class ResearchLinkBuilder : IResearchLinkBuilder
	{
		private readonly ResearchLinkBuilderOptions _options;
		private readonly SmartChartsResolver _smartCharts;

		public ResearchLinkBuilder(ResearchLinkBuilderOptions options, SmartChartsResolver smartCharts)
		{
			_options = options;
			_smartCharts = smartCharts;
		}

		private Task<Uri> Link(string relative)
		{
			// This resolves relative against BaseUrl using standard URI rules. With a base path of
			// /research/, "tools/x" gives /research/tools/x. Without the trailing slash, /research
			// is replaced, giving /tools/x.
			return Task.FromResult(new Uri(_options.BaseUrl, relative));
		}

		public Task<Uri> BuildCalculatorLinkAsync(string calculator)
		{
			return Link("calculators/" + Uri.EscapeDataString(calculator));
		}

		public Task<Uri> BuildClientLetterLinkAsync(string productCode)
		{
			return Link("clientletters/" + Uri.EscapeDataString(productCode));
		}

		public Task<Uri> BuildDocumentLinkAsync(string publication, string paragraph)
		{
			// Each value is escaped, so a paragraph "a&b" becomes "a%26b" and cannot start a new
			// parameter. A null value makes Uri.EscapeDataString throw.
			return Link("document?pub=" + Uri.EscapeDataString(publication) + "&para=" + Uri.EscapeDataString(paragraph));
		}

		public Task<Uri> BuildResearchHomeLinkAsync()
		{
			// An empty relative part yields the base URL itself.
			return Link("");
		}

		public Task<Uri> BuildSmartChartsLinkAsync(string product)
		{
			return _smartCharts.ResolveAsync(product);
		}

		public async Task<TaxPrepPartnerResult> BuildTaxPrepPartnerLinkAsync(int taxYear, string productId, string form, string line)
		{
			// taxYear is an int, so its text is only digits and an optional minus sign and needs
			// no escaping.
			var url = await Link("taxprep?year=" + taxYear + "&product=" + Uri.EscapeDataString(productId)
				+ "&form=" + Uri.EscapeDataString(form) + "&line=" + Uri.EscapeDataString(line));
			return new TaxPrepPartnerResult { Url = url };
		}

		public Task<Uri> BuildToolLinkAsync(string tool)
		{
			return Link("tools/" + Uri.EscapeDataString(tool));
		}
	}
}
