using System.ServiceModel;
using System.Threading.Tasks;

namespace ELDETEC.Integrations.ResearchAndLearning.Registration
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[ServiceContractAttribute(Namespace = "https://tax.example/", ConfigurationName = "Registration.Research_RegisterSoap")]
	public interface Research_RegisterSoap
	{
		[OperationContractAttribute(Action = "https://tax.example/LogEvent", ReplyAction = "*")]
		Task<LogEventResponse> LogEventAsync(LogEventRequest request);
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[MessageContractAttribute(WrapperName = "LogEvent", WrapperNamespace = "https://tax.example/", IsWrapped = true)]
	public partial class LogEventRequest
	{
		[MessageBodyMember(Namespace = "https://tax.example/", Order = 0)]
		public LogEventRequestBody Body;

		public LogEventRequest()
		{
		}

		public LogEventRequest(LogEventRequestBody Body)
		{
			this.Body = Body;
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute(Namespace = "https://tax.example/")]
	public partial class LogEventRequestBody
	{
		[System.Runtime.Serialization.DataMemberAttribute(Order = 0)]
		public int clientId;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
		public string feature;

		public LogEventRequestBody()
		{
		}

		public LogEventRequestBody(int clientId, string feature)
		{
			this.clientId = clientId;
			this.feature = feature;
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[MessageContractAttribute(WrapperName = "LogEventResponse", WrapperNamespace = "https://tax.example/", IsWrapped = true)]
	public partial class LogEventResponse
	{
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	public partial class Research_RegisterSoapClient : ClientBase<Research_RegisterSoap>, Research_RegisterSoap
	{
		public Research_RegisterSoapClient()
		{
		}

		public Research_RegisterSoapClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
			base(binding, remoteAddress)
		{
		}

		public Task<LogEventResponse> LogEventAsync(LogEventRequest request)
		{
			return base.Channel.LogEventAsync(request);
		}
	}
}
