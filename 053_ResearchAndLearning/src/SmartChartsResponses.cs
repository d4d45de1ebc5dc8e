using System.ServiceModel;

// The replies of SmartChartsSoap (Reference.cs): each body carries the operation's result string.

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[MessageContractAttribute(WrapperName = "GetColumnInfoResponse", WrapperNamespace = "https://tax.example/", IsWrapped = true)]
public partial class GetColumnInfoResponse
{
	[MessageBodyMember(Namespace = "https://tax.example/", Order = 0)]
	public GetColumnInfoResponseBody Body;
}

[System.Runtime.Serialization.DataContractAttribute(Namespace = "https://tax.example/")]
public partial class GetColumnInfoResponseBody
{
	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
	public string GetColumnInfoResult;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[MessageContractAttribute(WrapperName = "GetSelectionValuesResponse", WrapperNamespace = "https://tax.example/", IsWrapped = true)]
public partial class GetSelectionValuesResponse
{
	[MessageBodyMember(Namespace = "https://tax.example/", Order = 0)]
	public GetSelectionValuesResponseBody Body;
}

[System.Runtime.Serialization.DataContractAttribute(Namespace = "https://tax.example/")]
public partial class GetSelectionValuesResponseBody
{
	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
	public string GetSelectionValuesResult;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[MessageContractAttribute(WrapperName = "GetSelectionValuesHierarchyResponse", WrapperNamespace = "https://tax.example/", IsWrapped = true)]
public partial class GetSelectionValuesHierarchyResponse
{
	[MessageBodyMember(Namespace = "https://tax.example/", Order = 0)]
	public GetSelectionValuesHierarchyResponseBody Body;
}

[System.Runtime.Serialization.DataContractAttribute(Namespace = "https://tax.example/")]
public partial class GetSelectionValuesHierarchyResponseBody
{
	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
	public string GetSelectionValuesHierarchyResult;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[MessageContractAttribute(WrapperName = "GetSmartChartsDataResponse", WrapperNamespace = "https://tax.example/", IsWrapped = true)]
public partial class GetSmartChartsDataResponse
{
	[MessageBodyMember(Namespace = "https://tax.example/", Order = 0)]
	public GetSmartChartsDataResponseBody Body;
}

[System.Runtime.Serialization.DataContractAttribute(Namespace = "https://tax.example/")]
public partial class GetSmartChartsDataResponseBody
{
	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
	public string GetSmartChartsDataResult;
}
