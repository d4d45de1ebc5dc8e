using System.Threading.Tasks;

namespace ELDETEC.Integrations.ResearchAndLearning
{
	/// <summary>
	/// Gives the authorizer the research settings and a place to keep data between calls.
	/// </summary>
	public interface IResearchLinkSettingsProvider
	{
		Task<IResearchAndLearningSettings> GetSettingsAsync();
		Task<T> GetExtraDataAsync<T>(string key);
		Task SetExtraDataAsync<T>(string key, T data);
	}
}
