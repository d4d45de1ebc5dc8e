namespace FenteDor.LorviLin.ClientConnectServiceHelper.AldenoServiceRef {
    using RegisteredType = Sollavo.Aldeno.Comm.RegisteredType;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Registration", Namespace="http://schemas.datacontract.org/2004/07/Sollavo.Aldeno.Comm")]
    [System.SerializableAttribute()]
    public class Registration : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RegisteredType RegisteredTypeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Product {
            get {
                return this.ProductField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductField, value) != true)) {
                    this.ProductField = value;
                    this.RaisePropertyChanged("Product");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RegisteredType RegisteredType {
            get {
                return this.RegisteredTypeField;
            }
            set {
                if ((this.RegisteredTypeField.Equals(value) != true)) {
                    this.RegisteredTypeField = value;
                    this.RaisePropertyChanged("RegisteredType");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AckRequestType", Namespace="http://schemas.datacontract.org/2004/07/Sollavo.Aldeno.Comm")]
    public enum AckRequestType : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Acks = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Updates = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AcksAndUpdates = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AcksByProduct = 4,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AcksByHighWaterMark = 5,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TWOSafetyNetPackage = 6,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AcksByEfileId = 7,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClientStatus", Namespace="http://schemas.datacontract.org/2004/07/Sollavo.Aldeno.Comm")]
    public enum ClientStatus : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enabled = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidEFIN = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCustomerNumber = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CustomerDisabled = 4,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidAuthorization = 5,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidTransmitter = 6,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AldenoServiceRef.IAldenoService")]
    public interface IAldenoService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAldenoService/RequestClientApproval", ReplyAction="http://tempuri.org/IAldenoService/RequestClientApprovalResponse")]
        Sollavo.Aldeno.Comm.ClientInfoResponse RequestClientApproval(Sollavo.Aldeno.Comm.ClientInfo clientInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAldenoService/SubmitPackage", ReplyAction="http://tempuri.org/IAldenoService/SubmitPackageResponse")]
        Sollavo.Aldeno.Comm.SubmissionResponse SubmitPackage(Sollavo.Aldeno.Comm.PackageInfo packageInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAldenoService/RequestAcks", ReplyAction="http://tempuri.org/IAldenoService/RequestAcksResponse")]
        Sollavo.Aldeno.Comm.AckResponse RequestAcks(Sollavo.Aldeno.Comm.AckRequest ackRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAldenoService/RequestDownloads", ReplyAction="http://tempuri.org/IAldenoService/RequestDownloadsResponse")]
        Sollavo.Aldeno.Comm.AckResponse RequestDownloads(Sollavo.Aldeno.Comm.AckRequest ackRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAldenoService/PrepareUpdates", ReplyAction="http://tempuri.org/IAldenoService/PrepareUpdatesResponse")]
        Sollavo.Aldeno.Comm.ProductUpdateResponse PrepareUpdates(int clientId, string moduleVersions, string softwareVersion);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAldenoService/RequestSystemStatus", ReplyAction="http://tempuri.org/IAldenoService/RequestSystemStatusResponse")]
        FenteDor.LorviLin.ClientConnectServiceHelper.AldenoServiceRef.SystemStatus RequestSystemStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAldenoService/ResetDownload", ReplyAction="http://tempuri.org/IAldenoService/ResetDownloadResponse")]
        void ResetDownload(Sollavo.Aldeno.Comm.ClientInfo clientInfo, int downloadId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAldenoService/ClientConnect", ReplyAction="http://tempuri.org/IAldenoService/ClientConnectResponse")]
        Sollavo.Aldeno.Comm.ClientConnectResponse ClientConnect(Sollavo.Aldeno.Comm.ClientConnectRequest clientConnectRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAldenoService/IsTWOAlive", ReplyAction="http://tempuri.org/IAldenoService/IsTWOAliveResponse")]
        bool IsTWOAlive();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAldenoService/SubmitTWOSafetyNetPackage", ReplyAction="http://tempuri.org/IAldenoService/SubmitTWOSafetyNetPackageResponse")]
        Sollavo.Aldeno.Comm.SubmissionResponse SubmitTWOSafetyNetPackage(Sollavo.Aldeno.Comm.PackageInfo packageInfo);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IAldenoServiceChannel : FenteDor.LorviLin.ClientConnectServiceHelper.AldenoServiceRef.IAldenoService, System.ServiceModel.IClientChannel {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AldenoServiceClient : System.ServiceModel.ClientBase<FenteDor.LorviLin.ClientConnectServiceHelper.AldenoServiceRef.IAldenoService>, FenteDor.LorviLin.ClientConnectServiceHelper.AldenoServiceRef.IAldenoService {
        
        public AldenoServiceClient() : 
                base(new System.ServiceModel.BasicHttpBinding(), new System.ServiceModel.EndpointAddress(FenteDor.LorviLin.ClientConnectServiceHelper.Properties.Settings.Default.AldenoServiceUrl)) {
        }
        
        public AldenoServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AldenoServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AldenoServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AldenoServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Sollavo.Aldeno.Comm.ClientInfoResponse RequestClientApproval(Sollavo.Aldeno.Comm.ClientInfo clientInfo) {
            return base.Channel.RequestClientApproval(clientInfo);
        }
        
        public Sollavo.Aldeno.Comm.SubmissionResponse SubmitPackage(Sollavo.Aldeno.Comm.PackageInfo packageInfo) {
            return base.Channel.SubmitPackage(packageInfo);
        }
        
        public Sollavo.Aldeno.Comm.AckResponse RequestAcks(Sollavo.Aldeno.Comm.AckRequest ackRequest) {
            return base.Channel.RequestAcks(ackRequest);
        }
        
        public Sollavo.Aldeno.Comm.AckResponse RequestDownloads(Sollavo.Aldeno.Comm.AckRequest ackRequest) {
            return base.Channel.RequestDownloads(ackRequest);
        }
        
        public Sollavo.Aldeno.Comm.ProductUpdateResponse PrepareUpdates(int clientId, string moduleVersions, string softwareVersion) {
            return base.Channel.PrepareUpdates(clientId, moduleVersions, softwareVersion);
        }
        
        public FenteDor.LorviLin.ClientConnectServiceHelper.AldenoServiceRef.SystemStatus RequestSystemStatus() {
            return base.Channel.RequestSystemStatus();
        }
        
        public void ResetDownload(Sollavo.Aldeno.Comm.ClientInfo clientInfo, int downloadId) {
            base.Channel.ResetDownload(clientInfo, downloadId);
        }
        
        public Sollavo.Aldeno.Comm.ClientConnectResponse ClientConnect(Sollavo.Aldeno.Comm.ClientConnectRequest clientConnectRequest) {
            return base.Channel.ClientConnect(clientConnectRequest);
        }
        
        public bool IsTWOAlive() {
            return base.Channel.IsTWOAlive();
        }
        
        public Sollavo.Aldeno.Comm.SubmissionResponse SubmitTWOSafetyNetPackage(Sollavo.Aldeno.Comm.PackageInfo packageInfo) {
            return base.Channel.SubmitTWOSafetyNetPackage(packageInfo);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SubmissionStatus", Namespace="http://schemas.datacontract.org/2004/07/Sollavo.Aldeno.Comm")]
    public enum SubmissionStatus : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Accepted = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NonEnabledClient = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidPackage = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SystemError = 4,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidProductId = 5,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SystemOffline = 6,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidChecksum = 7,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidAuthorization = 8,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TWONotAlive = 9,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidClient = 10,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SystemStatus", Namespace="http://schemas.datacontract.org/2004/07/Sollavo.Aldeno.Comm")]
    public enum SystemStatus : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Online = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Isolation = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Offline = 3,
    }
}
