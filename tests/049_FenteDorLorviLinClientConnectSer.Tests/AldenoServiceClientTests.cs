/*
 * Tests the generated service client against a service host opened in process on a loopback port.
 * The constructor finds a free port and opens the host with one client: 1001, EFIN 123456,
 * registered for Individual, unlimited. It then points a basic HTTP client at the host's first
 * base address. Each test calls operations and checks their status fields, and Dispose aborts both
 * the client and the host.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using FenteDor.LorviLin.ClientConnectServiceHelper.AldenoServiceRef;
using Sollavo.Aldeno.Comm;
using Xunit;
using AckRequestType = Sollavo.Aldeno.Comm.AckRequestType;
using ClientStatus = Sollavo.Aldeno.Comm.ClientStatus;
using SubmissionStatus = Sollavo.Aldeno.Comm.SubmissionStatus;

namespace FenteDorLorviLinClientConnectSer.Tests
{
    /// <summary>049's client against the e-file center stand-in, served on a free port of 127.0.0.1.</summary>
    public class AldenoServiceClientTests : IDisposable
    {
        private readonly ServiceHost _host;
        private readonly AldenoServiceClient _client;

        public AldenoServiceClientTests()
        {
            // Port 0 lets the system choose a free port. The listener is stopped right away so the
            // host can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _host = AldenoService.Program.Open(new AldenoService.AldenoServiceStandIn(new[] { "1001 123456 Individual:UnLimited" }), port);
            _client = new AldenoServiceClient(new BasicHttpBinding(), new EndpointAddress(_host.BaseAddresses[0]));
        }

        public void Dispose()
        {
            // Abort ends the channel and the host at once, without waiting on open calls.
            _client.Abort();
            _host.Abort();
        }

        private SubmissionResponse Submit(string text)
        {
            // Every submission uses the registered client and EFIN.
            return _client.SubmitPackage(new PackageInfo { ClientId = 1001, Efin = "123456", Data = Encoding.UTF8.GetBytes(text) });
        }

        [Fact]
        public void ClientConnect_KnownClient_GetsItsRegistrations()
        {
            var response = _client.ClientConnect(new ClientConnectRequest { ClientId = 1001, Efin = "123456" });

            Assert.Equal(ClientStatus.Enabled, response.ClientStatus);
            var registration = Assert.Single(response.Registrations);
            Assert.Equal("Individual", registration.Product);
            Assert.Equal(RegisteredType.UnLimited, registration.RegisteredType);
        }

        [Fact]
        public void SubmitPackage_IsAcceptedWithAReceipt()
        {
            var response = Submit("RETURN 1");

            Assert.Equal(SubmissionStatus.Accepted, response.SubmissionStatus);
            // Each test has a new host, so the first package gets sequence 000001 after the client
            // id.
            Assert.Equal("1001-000001", response.SubmissionReceipt);
        }

        [Fact]
        public void RequestAcks_GivesTheSubmittedPackagesAcks()
        {
            // Both packages go to the same new host, so the ack data lists them in submission
            // order. There is one CRLF-separated line each, with the receipt as the first
            // space-separated word.
            var receipts = new[] { Submit("RETURN 1").SubmissionReceipt, Submit("RETURN 2").SubmissionReceipt };
            var request = new AckRequest { ClientId = 1001, Efin = "123456", Type = AckRequestType.Acks };

            var first = _client.RequestAcks(request);

            Assert.Equal(RequestStatus.Successful, first.RequestStatus);
            Assert.Equal(receipts, Encoding.UTF8.GetString(first.ResponseData).Split(new[] { "\r\n" }, StringSplitOptions.None).Select(l => l.Split(' ')[0]));
        }

        [Fact]
        public void SafetyNetPackage_IsAckedAgainAfterResetDownload()
        {
            var submitted = _client.SubmitTWOSafetyNetPackage(new PackageInfo { ClientId = 1001, Efin = "123456", Data = Encoding.UTF8.GetBytes("RETURN 1") });
            var request = new AckRequest { ClientId = 1001, Efin = "123456", Type = AckRequestType.TWOSafetyNetPackage };
            var first = _client.RequestAcks(request);

            // ResetDownload with the first request's download id makes the same acks available
            // again, so the second request returns identical bytes.
            _client.ResetDownload(new ClientInfo { ClientId = 1001, Efin = "123456" }, (int)first.DownloadId);
            var again = _client.RequestAcks(request);

            Assert.Equal(SubmissionStatus.Accepted, submitted.SubmissionStatus);
            Assert.StartsWith(submitted.SubmissionReceipt + " ", Encoding.UTF8.GetString(first.ResponseData));
            Assert.Equal(first.ResponseData, again.ResponseData);
        }

        [Fact]
        public void ApprovalDownloadsAndUpdates_AnswerForTheClient()
        {
            var client = new ClientInfo { ClientId = 1001, Efin = "123456" };

            Assert.Equal(ClientStatus.Enabled, _client.RequestClientApproval(client).ClientStatus);
            Assert.Equal(RequestStatus.Successful, _client.RequestDownloads(new AckRequest { ClientId = 1001, Efin = "123456", Type = AckRequestType.Acks }).RequestStatus);
            // For this product string and version the host returns no update URLs.
            var updates = _client.PrepareUpdates(1001, "IND:0:2024", "1.0.0.0");
            Assert.Equal(ClientStatus.Enabled, updates.ClientStatus);
            Assert.Empty(updates.UpdateUrls);
        }

        [Fact]
        public void SystemStatusAndTWOAlive_AreOnline()
        {
            // The full name tells the service reference's SystemStatus apart from a type of the
            // same name in the other imported namespace.
            Assert.Equal(FenteDor.LorviLin.ClientConnectServiceHelper.AldenoServiceRef.SystemStatus.Online, _client.RequestSystemStatus());
            Assert.True(_client.IsTWOAlive());
        }
    }
}
