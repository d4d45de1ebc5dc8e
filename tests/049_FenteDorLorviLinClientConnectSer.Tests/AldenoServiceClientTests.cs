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
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _host = AldenoService.Program.Open(new AldenoService.AldenoServiceStandIn(new[] { "1001 123456 Individual:UnLimited" }), port);
            _client = new AldenoServiceClient(new BasicHttpBinding(), new EndpointAddress(_host.BaseAddresses[0]));
        }

        public void Dispose()
        {
            _client.Abort();
            _host.Abort();
        }

        private SubmissionResponse Submit(string text)
        {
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

        [Theory]
        [InlineData(999, "123456", ClientStatus.InvalidCustomerNumber)]
        [InlineData(1001, "654321", ClientStatus.InvalidEFIN)]
        public void UnknownClient_IsRefused(int clientId, string efin, ClientStatus expected)
        {
            var connect = _client.ClientConnect(new ClientConnectRequest { ClientId = clientId, Efin = efin });
            var submit = _client.SubmitPackage(new PackageInfo { ClientId = clientId, Efin = efin, Data = new byte[] { 1 } });

            Assert.Equal(expected, connect.ClientStatus);
            Assert.Null(connect.Registrations);
            Assert.Equal(SubmissionStatus.InvalidClient, submit.SubmissionStatus);
        }

        [Fact]
        public void SubmitPackage_IsAcceptedWithAReceipt()
        {
            var response = Submit("RETURN 1");

            Assert.Equal(SubmissionStatus.Accepted, response.SubmissionStatus);
            Assert.Equal("1001-000001", response.SubmissionReceipt);
        }

        [Fact]
        public void SubmitPackage_WrongHash_IsRefusedAndGetsNoAck()
        {
            var package = new PackageInfo { ClientId = 1001, Efin = "123456", Data = Encoding.UTF8.GetBytes("RETURN 1") };
            package.Hash = new PackageInfo { Data = Encoding.UTF8.GetBytes("RETURN 2") }.Hash;

            var response = _client.SubmitPackage(package);

            Assert.Equal(SubmissionStatus.InvalidChecksum, response.SubmissionStatus);
            Assert.Null(response.SubmissionReceipt);
            Assert.Null(_client.RequestAcks(new AckRequest { ClientId = 1001, Efin = "123456", Type = AckRequestType.Acks }).ResponseData);
        }

        [Fact]
        public void RequestAcks_GivesEachSubmittedPackageItsAckOnce()
        {
            var receipts = new[] { Submit("RETURN 1").SubmissionReceipt, Submit("RETURN 2").SubmissionReceipt };
            var request = new AckRequest { ClientId = 1001, Efin = "123456", Type = AckRequestType.Acks };

            var first = _client.RequestAcks(request);
            var second = _client.RequestAcks(request);

            Assert.Equal(RequestStatus.Successful, first.RequestStatus);
            Assert.Equal(receipts, Encoding.UTF8.GetString(first.ResponseData).Split(new[] { "\r\n" }, StringSplitOptions.None).Select(l => l.Split(' ')[0]));
            Assert.Null(second.ResponseData);
        }

        [Fact]
        public void SystemStatusAndTWOAlive_AreOnline()
        {
            Assert.Equal(FenteDor.LorviLin.ClientConnectServiceHelper.AldenoServiceRef.SystemStatus.Online, _client.RequestSystemStatus());
            Assert.True(_client.IsTWOAlive());
        }
    }
}
