using System;

namespace ELDETEC.Integrations.ResearchAndLearning
{
	/// <summary>
	/// Where the research site is; every link the builder makes is relative to BaseUrl.
	/// </summary>
	public class ResearchLinkBuilderOptions
	{
		public Uri BaseUrl { get; set; }

		public static ResearchLinkBuilderOptions FromSettings()
		{
			return new ResearchLinkBuilderOptions { BaseUrl = Properties.Settings.Default.ResearchBaseUrl };
		}
	}
}
