/*
 * Declares what an integration must expose: a client identifier string.
 */
namespace ELDETEC.Integrations.ResearchAndLearning
{
	public interface IResearchAndLearningInteractionProvider
	{
		string ClientId { get; }
	}
}
