using System;

namespace ELDETEC.Integrations.ResearchAndLearning
{
	/// <summary>
	/// The tax prep partner link of a form line.
	/// </summary>
	public class TaxPrepPartnerResult
	{
		public Uri Url { get; set; }
	}
}
