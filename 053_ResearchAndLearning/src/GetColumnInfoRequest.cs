using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[MessageContractAttribute(WrapperName = "GetColumnInfo", WrapperNamespace = "https://tax.example/", IsWrapped = true)]
public partial class GetColumnInfoRequest
{

	[MessageBodyMember(Namespace = "https://tax.example/", Order = 0)]
	public GetColumnInfoRequestBody Body;

	public GetColumnInfoRequest()
	{
	}

	public GetColumnInfoRequest(GetColumnInfoRequestBody Body)
	{
		this.Body = Body;
	}
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace = "https://tax.example/")]
public partial class GetColumnInfoRequestBody
{
	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
	public string authenticationCode;

	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
	public string productConfigCode;

	public GetColumnInfoRequestBody()
	{
	}

	public GetColumnInfoRequestBody(string authenticationCode, string productConfigCode)
	{
		this.authenticationCode = authenticationCode;
		this.productConfigCode = productConfigCode;
	}
}
