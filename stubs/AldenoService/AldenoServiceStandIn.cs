// Stand-in for the e-file center service (IAldenoService), which is not in this repository. It knows
// the clients it is told of (lines "ClientId Efin [Product:RegisteredType ...]"), keeps the packages
// they submit (checking PackageInfo's SHA-256 hash), gives an ack for each package once (again after
// ResetDownload), and answers ClientConnect for a known client only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using Sollavo.Aldeno.Comm;

namespace AldenoService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class AldenoServiceStandIn : IAldenoService
    {
        private class Client
        {
            public string Efin;
            public List<Registration> Registrations;
        }

        private class Package
        {
            public int ClientId;
            public string Receipt;
            public DateTime Received;
            public bool SafetyNet;
            public byte[] Data;
            public long DownloadId;
        }

        private readonly Dictionary<int, Client> _clients = new Dictionary<int, Client>();
        private readonly List<Package> _packages = new List<Package>();
        private long _lastDownloadId;

        public SystemStatus Status { get; } = SystemStatus.Online;

        public AldenoServiceStandIn(IEnumerable<string> clientLines)
        {
            foreach (var line in clientLines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                var fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                _clients[int.Parse(fields[0])] = new Client
                {
                    Efin = fields[1],
                    Registrations = fields.Skip(2).Select(f => f.Split(':')).Select(r => new Registration
                    {
                        Product = r[0],
                        RegisteredType = (RegisteredType)Enum.Parse(typeof(RegisteredType), r[1])
                    }).ToList()
                };
            }
        }

        private ClientStatus Check(ClientInfo clientInfo)
        {
            if (!_clients.TryGetValue(clientInfo.ClientId, out var client))
                return ClientStatus.InvalidCustomerNumber;
            return client.Efin == clientInfo.Efin ? ClientStatus.Enabled : ClientStatus.InvalidEFIN;
        }

        public ClientInfoResponse RequestClientApproval(ClientInfo clientInfo)
        {
            return new ClientInfoResponse { ClientStatus = Check(clientInfo), SystemStatus = Status };
        }

        public SubmissionResponse SubmitPackage(PackageInfo packageInfo)
        {
            return Submit(packageInfo, false);
        }

        public SubmissionResponse SubmitTWOSafetyNetPackage(PackageInfo packageInfo)
        {
            return Submit(packageInfo, true);
        }

        private SubmissionResponse Submit(PackageInfo packageInfo, bool safetyNet)
        {
            var response = new SubmissionResponse { ClientId = packageInfo.ClientId, ClientStatus = Check(packageInfo), SystemStatus = Status };
            if (response.ClientStatus != ClientStatus.Enabled)
                response.SubmissionStatus = SubmissionStatus.InvalidClient;
            else if (packageInfo.Data == null || packageInfo.Data.Length == 0)
                response.SubmissionStatus = SubmissionStatus.InvalidPackage;
            else if (new PackageInfo { Data = packageInfo.Data }.Hash != packageInfo.Hash)
                response.SubmissionStatus = SubmissionStatus.InvalidChecksum;
            else
            {
                var package = new Package
                {
                    ClientId = packageInfo.ClientId,
                    Receipt = packageInfo.ClientId + "-" + (_packages.Count + 1).ToString("D6"),
                    Received = DateTime.Now,
                    SafetyNet = safetyNet,
                    Data = packageInfo.Data
                };
                _packages.Add(package);
                response.SubmissionStatus = SubmissionStatus.Accepted;
                response.SubmissionReceipt = package.Receipt;
            }
            response.SubmissionStatusDetail = response.SubmissionStatus + (response.SubmissionReceipt == null ? "" : ": " + response.SubmissionReceipt + ", " + packageInfo.Data.Length + " bytes");
            return response;
        }

        /// <summary>
        /// Acks are CRLF-separated lines "Receipt Accepted Received Hash" for the client's packages
        /// not yet acknowledged (received after HighWaterMark, if one is sent; safety-net packages
        /// only for TWOSafetyNetPackage; the receipts named, for AcksByEfileId).
        /// </summary>
        public AckResponse RequestAcks(AckRequest ackRequest)
        {
            var response = new AckResponse { ClientId = ackRequest.ClientId, ClientStatus = Check(ackRequest), SystemStatus = Status };
            if (response.ClientStatus != ClientStatus.Enabled)
                response.RequestStatus = RequestStatus.NonEnabledClient;
            else
            {
                var acks = _packages.Where(p => p.ClientId == ackRequest.ClientId && p.DownloadId == 0
                    && (ackRequest.HighWaterMark == null || p.Received > ackRequest.HighWaterMark)
                    && (ackRequest.Type != AckRequestType.TWOSafetyNetPackage || p.SafetyNet)
                    && (ackRequest.Type != AckRequestType.AcksByEfileId || (ackRequest.EfileIds ?? new string[0]).Contains(p.Receipt))).ToList();
                response.RequestStatus = RequestStatus.Successful;
                response.RequestStatusDetail = acks.Count + " ack(s)";
                if (acks.Count > 0)
                {
                    response.DownloadId = ++_lastDownloadId;
                    acks.ForEach(p => p.DownloadId = response.DownloadId);
                    response.ResponseData = Encoding.UTF8.GetBytes(string.Join("\r\n", acks.Select(p =>
                        p.Receipt + " " + SubmissionStatus.Accepted + " " + p.Received.ToString("s") + " " + new PackageInfo { Data = p.Data }.Hash)));
                    response.ResponseDataFileName = acks[0].Received.ToString("yyyyMMdd") + "\\" + response.DownloadId + ".ack";
                    response.HighWaterMark = acks.Max(p => p.Received);
                }
            }
            return response;
        }

        /// <summary>The stand-in holds no response files, so a download request finds none.</summary>
        public AckResponse RequestDownloads(AckRequest ackRequest)
        {
            var response = new AckResponse { ClientId = ackRequest.ClientId, ClientStatus = Check(ackRequest), SystemStatus = Status };
            response.RequestStatus = response.ClientStatus == ClientStatus.Enabled ? RequestStatus.Successful : RequestStatus.NonEnabledClient;
            return response;
        }

        /// <summary>The stand-in holds no updates, so every module is current.</summary>
        public ProductUpdateResponse PrepareUpdates(int clientId, string moduleVersions, string softwareVersion)
        {
            return new ProductUpdateResponse
            {
                ClientStatus = _clients.ContainsKey(clientId) ? ClientStatus.Enabled : ClientStatus.InvalidCustomerNumber,
                SystemStatus = Status,
                UpdateUrls = new List<string>()
            };
        }

        public SystemStatus RequestSystemStatus()
        {
            return Status;
        }

        public void ResetDownload(ClientInfo clientInfo, int downloadId)
        {
            if (Check(clientInfo) == ClientStatus.Enabled)
                _packages.Where(p => p.ClientId == clientInfo.ClientId && p.DownloadId == downloadId).ToList().ForEach(p => p.DownloadId = 0);
        }

        public ClientConnectResponse ClientConnect(ClientConnectRequest clientConnectRequest)
        {
            var response = new ClientConnectResponse { ClientStatus = Check(clientConnectRequest), SystemStatus = Status };
            if (response.ClientStatus == ClientStatus.Enabled)
            {
                var caller = OperationContext.Current?.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
                response.IPAddress = caller?.Address ?? clientConnectRequest.IPAddress;
                response.IPDateTime = DateTime.Now;
                response.Registrations = _clients[clientConnectRequest.ClientId].Registrations;
            }
            return response;
        }

        public bool IsTWOAlive()
        {
            return Status == SystemStatus.Online;
        }
    }
}
