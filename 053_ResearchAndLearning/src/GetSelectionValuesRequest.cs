using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[MessageContractAttribute(WrapperName = "GetSelectionValues", WrapperNamespace = "https://tax.example/", IsWrapped = true)]
public partial class GetSelectionValuesRequest
{

	[MessageBodyMember(Namespace = "https://tax.example/", Order = 0)]
	public GetSelectionValuesRequestBody Body;

	public GetSelectionValuesRequest()
	{
	}

	public GetSelectionValuesRequest(GetSelectionValuesRequestBody Body)
	{
		this.Body = Body;
	}
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace = "https://tax.example/")]
public partial class GetSelectionValuesRequestBody
{

	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
	public string authenticationCode;

	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
	public string productConfigCode;

	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
	public string filterCriteria;

	public GetSelectionValuesRequestBody()
	{
	}

	public GetSelectionValuesRequestBody(string authenticationCode, string productConfigCode, string filterCriteria)
	{
		this.authenticationCode = authenticationCode;
		this.productConfigCode = productConfigCode;
		this.filterCriteria = filterCriteria;
	}
}
