using System;
using System.Threading.Tasks;

namespace ELDETEC.Integrations.ResearchAndLearning
{
	/// <summary>
	/// Adds the user's authorization to research links and asks ahead for access to publications.
	/// </summary>
	public interface IResearchLinkAuthorizer
	{
		Task<Uri> DecorateUrlAsync(Uri url);
		Task<bool> PreAuthorizeAccessToPubIdAsync(params int[] pubIds);
	}
}
