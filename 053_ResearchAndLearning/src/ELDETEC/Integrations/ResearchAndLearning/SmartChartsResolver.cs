using System;
using System.Threading.Tasks;

namespace ELDETEC.Integrations.ResearchAndLearning
{
	/// <summary>
	/// Finds the SmartCharts page of a product on the SmartCharts site.
	/// </summary>
	public class SmartChartsResolver
	{
		private readonly Uri _smartChartsUrl;

		public SmartChartsResolver(Uri smartChartsUrl)
		{
			_smartChartsUrl = smartChartsUrl;
		}

		public static SmartChartsResolver FromSettings()
		{
			return new SmartChartsResolver(Properties.Settings.Default.SmartChartsUrl);
		}

		public Task<Uri> ResolveAsync(string product)
		{
			return Task.FromResult(new Uri(_smartChartsUrl, "?product=" + Uri.EscapeDataString(product)));
		}
	}
}
