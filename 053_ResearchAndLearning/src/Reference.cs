using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[ServiceContractAttribute(ConfigurationName = "SmartCharts.SmartChartsSoap")]
public interface SmartChartsSoap
{

	[OperationContractAttribute(Action = "https://tax.example/GetColumnInfo", ReplyAction = "*")]
	[XmlSerializerFormatAttribute(SupportFaults = true)]
	GetColumnInfoResponse GetColumnInfo(GetColumnInfoRequest request);

	[OperationContractAttribute(Action = "https://tax.example/GetColumnInfo", ReplyAction = "*")]
	[XmlSerializerFormatAttribute(SupportFaults = true)]
	Task<GetColumnInfoResponse> GetColumnInfoAsync(GetColumnInfoRequest request);

	[OperationContractAttribute(Action = "https://tax.example/GetSelectionValues", ReplyAction = "*")]
	[XmlSerializerFormatAttribute(SupportFaults = true)]
	GetSelectionValuesResponse GetSelectionValues(GetSelectionValuesRequest request);

	[OperationContractAttribute(Action = "https://tax.example/GetSelectionValues", ReplyAction = "*")]
	[XmlSerializerFormatAttribute(SupportFaults = true)]
	Task<GetSelectionValuesResponse> GetSelectionValuesAsync(GetSelectionValuesRequest request);

	[OperationContractAttribute(Action = "https://tax.example/GetSelectionValuesHierarchy", ReplyAction = "*")]
	[XmlSerializerFormatAttribute(SupportFaults = true)]
	GetSelectionValuesHierarchyResponse GetSelectionValuesHierarchy(GetSelectionValuesHierarchyRequest request);

	[OperationContractAttribute(Action = "https://tax.example/GetSelectionValuesHierarchy", ReplyAction = "*")]
	[XmlSerializerFormatAttribute(SupportFaults = true)]
	Task<GetSelectionValuesHierarchyResponse> GetSelectionValuesHierarchyAsync(GetSelectionValuesHierarchyRequest request);

	[OperationContractAttribute(Action = "https://tax.example/GetSmartChartsData", ReplyAction = "*")]
	[XmlSerializerFormatAttribute(SupportFaults = true)]
	GetSmartChartsDataResponse GetSmartChartsData(GetSmartChartsDataRequest request);

	[OperationContractAttribute(Action = "https://tax.example/GetSmartChartsData", ReplyAction = "*")]
	[XmlSerializerFormatAttribute(SupportFaults = true)]
	Task<GetSmartChartsDataResponse> GetSmartChartsDataAsync(GetSmartChartsDataRequest request);
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public partial class SmartChartsSoapClient : System.ServiceModel.ClientBase<SmartChartsSoap>, SmartChartsSoap
{

	public SmartChartsSoapClient()
	{
	}

	public SmartChartsSoapClient(string endpointConfigurationName) :
		base(endpointConfigurationName)
	{
	}

	public SmartChartsSoapClient(string endpointConfigurationName, string remoteAddress) :
		base(endpointConfigurationName, remoteAddress)
	{
	}

	public SmartChartsSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
		base(endpointConfigurationName, remoteAddress)
	{
	}

	public SmartChartsSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
		base(binding, remoteAddress)
	{
	}

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	GetColumnInfoResponse SmartChartsSoap.GetColumnInfo(GetColumnInfoRequest request)
	{
		return base.Channel.GetColumnInfo(request);
	}

	public string GetColumnInfo(string authenticationCode, string productConfigCode)
	{
		GetColumnInfoRequest inValue = new GetColumnInfoRequest();
		inValue.Body = new GetColumnInfoRequestBody();
		inValue.Body.authenticationCode = authenticationCode;
		inValue.Body.productConfigCode = productConfigCode;
		GetColumnInfoResponse retVal = ((SmartChartsSoap)(this)).GetColumnInfo(inValue);
		return retVal.Body.GetColumnInfoResult;
	}

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	System.Threading.Tasks.Task<GetColumnInfoResponse> SmartChartsSoap.GetColumnInfoAsync(GetColumnInfoRequest request)
	{
		return base.Channel.GetColumnInfoAsync(request);
	}

	public System.Threading.Tasks.Task<GetColumnInfoResponse> GetColumnInfoAsync(string authenticationCode, string productConfigCode)
	{
		GetColumnInfoRequest inValue = new GetColumnInfoRequest();
		inValue.Body = new GetColumnInfoRequestBody();
		inValue.Body.authenticationCode = authenticationCode;
		inValue.Body.productConfigCode = productConfigCode;
		return ((SmartChartsSoap)(this)).GetColumnInfoAsync(inValue);
	}

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	GetSelectionValuesResponse SmartChartsSoap.GetSelectionValues(GetSelectionValuesRequest request)
	{
		return base.Channel.GetSelectionValues(request);
	}

	public string GetSelectionValues(string authenticationCode, string productConfigCode, string filterCriteria)
	{
		GetSelectionValuesRequest inValue = new GetSelectionValuesRequest();
		inValue.Body = new GetSelectionValuesRequestBody();
		inValue.Body.authenticationCode = authenticationCode;
		inValue.Body.productConfigCode = productConfigCode;
		inValue.Body.filterCriteria = filterCriteria;
		GetSelectionValuesResponse retVal = ((SmartChartsSoap)(this)).GetSelectionValues(inValue);
		return retVal.Body.GetSelectionValuesResult;
	}

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	System.Threading.Tasks.Task<GetSelectionValuesResponse> SmartChartsSoap.GetSelectionValuesAsync(GetSelectionValuesRequest request)
	{
		return base.Channel.GetSelectionValuesAsync(request);
	}

	public System.Threading.Tasks.Task<GetSelectionValuesResponse> GetSelectionValuesAsync(string authenticationCode, string productConfigCode, string filterCriteria)
	{
		GetSelectionValuesRequest inValue = new GetSelectionValuesRequest();
		inValue.Body = new GetSelectionValuesRequestBody();
		inValue.Body.authenticationCode = authenticationCode;
		inValue.Body.productConfigCode = productConfigCode;
		inValue.Body.filterCriteria = filterCriteria;
		return ((SmartChartsSoap)(this)).GetSelectionValuesAsync(inValue);
	}

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	GetSelectionValuesHierarchyResponse SmartChartsSoap.GetSelectionValuesHierarchy(GetSelectionValuesHierarchyRequest request)
	{
		return base.Channel.GetSelectionValuesHierarchy(request);
	}

	public string GetSelectionValuesHierarchy(string authenticationCode, string productConfigCode, string minLastUpdatedDate, string maxLastUpdatedDate, string filterCriteria)
	{
		GetSelectionValuesHierarchyRequest inValue = new GetSelectionValuesHierarchyRequest();
		inValue.Body = new GetSelectionValuesHierarchyRequestBody();
		inValue.Body.authenticationCode = authenticationCode;
		inValue.Body.productConfigCode = productConfigCode;
		inValue.Body.minLastUpdatedDate = minLastUpdatedDate;
		inValue.Body.maxLastUpdatedDate = maxLastUpdatedDate;
		inValue.Body.filterCriteria = filterCriteria;
		GetSelectionValuesHierarchyResponse retVal = ((SmartChartsSoap)(this)).GetSelectionValuesHierarchy(inValue);
		return retVal.Body.GetSelectionValuesHierarchyResult;
	}

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	System.Threading.Tasks.Task<GetSelectionValuesHierarchyResponse> SmartChartsSoap.GetSelectionValuesHierarchyAsync(GetSelectionValuesHierarchyRequest request)
	{
		return base.Channel.GetSelectionValuesHierarchyAsync(request);
	}

	public System.Threading.Tasks.Task<GetSelectionValuesHierarchyResponse> GetSelectionValuesHierarchyAsync(string authenticationCode, string productConfigCode, string minLastUpdatedDate, string maxLastUpdatedDate, string filterCriteria)
	{
		GetSelectionValuesHierarchyRequest inValue = new GetSelectionValuesHierarchyRequest();
		inValue.Body = new GetSelectionValuesHierarchyRequestBody();
		inValue.Body.authenticationCode = authenticationCode;
		inValue.Body.productConfigCode = productConfigCode;
		inValue.Body.minLastUpdatedDate = minLastUpdatedDate;
		inValue.Body.maxLastUpdatedDate = maxLastUpdatedDate;
		inValue.Body.filterCriteria = filterCriteria;
		return ((SmartChartsSoap)(this)).GetSelectionValuesHierarchyAsync(inValue);
	}

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	GetSmartChartsDataResponse SmartChartsSoap.GetSmartChartsData(GetSmartChartsDataRequest request)
	{
		return base.Channel.GetSmartChartsData(request);
	}

	public string GetSmartChartsData(string authenticationCode, string productConfigCode, string minLastUpdatedDate, string maxLastUpdatedDate, string filterCriteria)
	{
		GetSmartChartsDataRequest inValue = new GetSmartChartsDataRequest();
		inValue.Body = new GetSmartChartsDataRequestBody();
		inValue.Body.authenticationCode = authenticationCode;
		inValue.Body.productConfigCode = productConfigCode;
		inValue.Body.minLastUpdatedDate = minLastUpdatedDate;
		inValue.Body.maxLastUpdatedDate = maxLastUpdatedDate;
		inValue.Body.filterCriteria = filterCriteria;
		GetSmartChartsDataResponse retVal = ((SmartChartsSoap)(this)).GetSmartChartsData(inValue);
		return retVal.Body.GetSmartChartsDataResult;
	}

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	System.Threading.Tasks.Task<GetSmartChartsDataResponse> SmartChartsSoap.GetSmartChartsDataAsync(GetSmartChartsDataRequest request)
	{
		return base.Channel.GetSmartChartsDataAsync(request);
	}

	public System.Threading.Tasks.Task<GetSmartChartsDataResponse> GetSmartChartsDataAsync(string authenticationCode, string productConfigCode, string minLastUpdatedDate, string maxLastUpdatedDate, string filterCriteria)
	{
		GetSmartChartsDataRequest inValue = new GetSmartChartsDataRequest();
		inValue.Body = new GetSmartChartsDataRequestBody();
		inValue.Body.authenticationCode = authenticationCode;
		inValue.Body.productConfigCode = productConfigCode;
		inValue.Body.minLastUpdatedDate = minLastUpdatedDate;
		inValue.Body.maxLastUpdatedDate = maxLastUpdatedDate;
		inValue.Body.filterCriteria = filterCriteria;
		return ((SmartChartsSoap)(this)).GetSmartChartsDataAsync(inValue);
	}
}
