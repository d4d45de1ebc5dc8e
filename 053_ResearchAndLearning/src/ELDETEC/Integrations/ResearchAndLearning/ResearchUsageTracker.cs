/*
 * Logs research feature usage to a SOAP registration service, tagged with the client id from the
 * interaction provider. Instances can be built from the configured URL, from an explicit URL, or
 * from a client with default configuration. Each TrackUsageAsync call sends one LogEvent request.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using ELDETEC.Integrations.ResearchAndLearning.Registration;

namespace ELDETEC.Integrations.ResearchAndLearning
{
	public class ResearchUsageTracker : IResearchUsageTracker
	{
		private readonly Research_RegisterSoap _service;
		private readonly IResearchAndLearningInteractionProvider _interactionProvider;

		public static IResearchUsageTracker FromSettings(IResearchAndLearningInteractionProvider interactionProvider)
		{
			return FromUrl(Properties.Settings.Default.ResearchUsageTrackerUrl, interactionProvider);
		}

		public static IResearchUsageTracker FromUrl(System.Uri researchRegistrationUrl, IResearchAndLearningInteractionProvider interactionProvider)
		{
			// Transport security mode requires an https address for the endpoint.
			var client = new Research_RegisterSoapClient(new BasicHttpBinding(BasicHttpSecurityMode.Transport), new EndpointAddress(researchRegistrationUrl));
			return new ResearchUsageTracker(client, interactionProvider);
		}

		public ResearchUsageTracker(IResearchAndLearningInteractionProvider interactionProvider) :
			this(new Research_RegisterSoapClient(), interactionProvider)
		{

		}

		public ResearchUsageTracker(Research_RegisterSoap service, IResearchAndLearningInteractionProvider interactionProvider)
		{
			_service = service;
			_interactionProvider = interactionProvider;
		}

		public Task TrackUsageAsync(string feature)
		{
			// A ClientId that is null or not an integer, such as "abc", is sent as 1.
			if (!int.TryParse(_interactionProvider.ClientId, out var clientId))
				clientId = 1;

			var request = new LogEventRequest(new LogEventRequestBody(clientId, feature));
			// The caller awaits the service call; nothing here retries or catches failures.
			return _service.LogEventAsync(request);
		}
	}
}
