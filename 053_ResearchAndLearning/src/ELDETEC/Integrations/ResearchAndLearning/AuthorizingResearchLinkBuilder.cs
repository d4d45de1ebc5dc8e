/*
 * Wraps another link builder so that each URL it builds passes through an authorizer before it
 * reaches the caller. Each Build method forwards its arguments to the inner builder, waits for the
 * resulting Uri and hands it to the authorizer's DecorateUrlAsync. The tax-prep partner method
 * instead replaces the Url property on the result object it gets back.
 */
using System;
using System.Threading.Tasks;

namespace ELDETEC.Integrations.ResearchAndLearning
{
	public class AuthorizingResearchLinkBuilder : IResearchLinkBuilder
	{
		private readonly IResearchLinkAuthorizer authorizer;
		private readonly IResearchLinkBuilder inner;
		public AuthorizingResearchLinkBuilder(IResearchLinkBuilder inner, IResearchLinkAuthorizer authorizer)
		{
			this.authorizer = authorizer;
			this.inner = inner;
		}

		/// <summary>
		/// Awaits the inner builder's task first, so an exception from the inner builder surfaces
		/// before the authorizer is called.
		/// </summary>
		private async Task<Uri> DecorateAsync(Task<Uri> url)
		{
			var raw = await url;
			return await DecorateAsync(raw);
		}

		private Task<Uri> DecorateAsync(Uri url)
		{
			return authorizer.DecorateUrlAsync(url);
		}

		public Task<Uri> BuildCalculatorLinkAsync(string calculator)
		{
			return DecorateAsync(inner.BuildCalculatorLinkAsync(calculator));
		}

		public Task<Uri> BuildClientLetterLinkAsync(string productCode)
		{
			return DecorateAsync(inner.BuildClientLetterLinkAsync(productCode));
		}

		public Task<Uri> BuildDocumentLinkAsync(string publication, string paragraph)
		{
			return DecorateAsync(inner.BuildDocumentLinkAsync(publication, paragraph));
		}

		public Task<Uri> BuildResearchHomeLinkAsync()
		{
			return DecorateAsync(inner.BuildResearchHomeLinkAsync());
		}

		public Task<Uri> BuildSmartChartsLinkAsync(string product)
		{
			return DecorateAsync(inner.BuildSmartChartsLinkAsync(product));
		}

		/// <summary>
		/// Returns the inner builder's own result object, with only its Url replaced; every other
		/// field passes through unchanged.
		/// </summary>
		public async Task<TaxPrepPartnerResult> BuildTaxPrepPartnerLinkAsync(int taxYear, string productId, string form, string line)
		{
			var result = await inner.BuildTaxPrepPartnerLinkAsync(taxYear, productId, form, line);
			
			// Decorate it with the appropriate authorization code.
			result.Url = await DecorateAsync(result.Url);
			return result;
		}

		public Task<Uri> BuildToolLinkAsync(string tool)
		{
			return DecorateAsync(inner.BuildToolLinkAsync(tool));
		}
	}
}
