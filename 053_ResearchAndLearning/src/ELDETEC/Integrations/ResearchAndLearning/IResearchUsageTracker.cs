/*
 * Declares a contract for asynchronously recording a named feature's use.
 */
using System.Threading.Tasks;

namespace ELDETEC.Integrations.ResearchAndLearning
{
	public interface IResearchUsageTracker
	{
		Task TrackUsageAsync(string feature);
	}
}
