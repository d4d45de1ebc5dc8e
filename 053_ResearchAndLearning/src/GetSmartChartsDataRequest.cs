using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[MessageContractAttribute(WrapperName = "GetSmartChartsData", WrapperNamespace = "https://tax.example/", IsWrapped = true)]
public partial class GetSmartChartsDataRequest
{

	[MessageBodyMember(Namespace = "https://tax.example/", Order = 0)]
	public GetSmartChartsDataRequestBody Body;

	public GetSmartChartsDataRequest()
	{
	}

	public GetSmartChartsDataRequest(GetSmartChartsDataRequestBody Body)
	{
		this.Body = Body;
	}
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace = "https://tax.example/")]
public partial class GetSmartChartsDataRequestBody
{
	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
	public string authenticationCode;

	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
	public string productConfigCode;

	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
	public string minLastUpdatedDate;

	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
	public string maxLastUpdatedDate;

	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
	public string filterCriteria;

	public GetSmartChartsDataRequestBody()
	{
	}

	public GetSmartChartsDataRequestBody(string authenticationCode, string productConfigCode, string minLastUpdatedDate, string maxLastUpdatedDate, string filterCriteria)
	{
		this.authenticationCode = authenticationCode;
		this.productConfigCode = productConfigCode;
		this.minLastUpdatedDate = minLastUpdatedDate;
		this.maxLastUpdatedDate = maxLastUpdatedDate;
		this.filterCriteria = filterCriteria;
	}
}
