/*
 * Sends account-opening requests to a local BankCardServer on a free loopback port. The
 * constructor starts the server with a user and password and writes a config file pointing at it.
 * Each test builds a CBNewAccount and sends it through FCProcessor with that config path. Some
 * tests rewrite the config to send a wrong password or to aim at a port with no listener.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using BankCardService;
using Sollavo.Taxes.BankProducts.WELSAVO;
using Xunit;

namespace SollavoTaxesBankProductsWELSAVO.Tests
{
    public class FCProcessorTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the port is chosen before the
        /// server is started on it.
        /// </summary>
        readonly int port = FreePort();
        readonly BankCardServer bank;
        readonly string configPath = Path.GetTempFileName();

        public FCProcessorTests()
        {
            bank = new BankCardServer(port, "preparer01", "card-pass");
            WriteConfig("card-pass");
        }

        public void Dispose()
        {
            bank.Dispose();
            File.Delete(configPath);
        }

        static int FreePort()
        {
            // Binding to port 0 lets the operating system pick an unused port. The listener is
            // stopped at once so that number can be handed to another socket.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        /// <summary>
        /// toPort lets a test aim the config at a port other than the server's.
        /// </summary>
        void WriteConfig(string pwd, int? toPort = null)
        {
            // SrcID and RoutingID are left empty: the reader fills them from the defaults.
            new XElement("SvcReqConfig",
                new XElement("BaseUrl", "http://127.0.0.1:" + (toPort ?? port) + "/xml/XMLServlet"),
                new XElement("SrcID"), new XElement("TestInd", "Y"),
                new XElement("UsrID", "preparer01"), new XElement("Pwd", pwd)).Save(configPath);
        }

        /// <summary>
        /// The ssn parameter feeds E130145, so passing a short value lets a test trigger a refusal
        /// of that element.
        /// </summary>
        static CBNewAccount Account(string ssn = "123-45-6789")
        {
            return new CBNewAccount
            {
                E130023 = "DOE", E130024 = "JANE", E130025 = "JANE DOE", E130029 = "12 MAIN ST",
                E130031 = "SPRINGFIELD", E130032 = "IL", E130034 = "62701", E130145 = ssn, E130147 = "850214"
            };
        }

        [Fact]
        public void OpensAccountThroughTheThreeSteps()
        {
            var processor = new FCProcessor();
            var response = processor.BuildAndSendRequest(Account(), configPath);

            Assert.Equal(ReturnCode.MB_SUCCESS, response.EnvelopeStatus);
            Assert.Equal(ReturnCode.MB_SUCCESS, response.SvcStatus);
            Assert.Matches("^[0-9]{11}$", response.DDAAccountNumber);
            Assert.Equal(0, response.Errors.Count);
            XNamespace ns = "mtvnCWSvcReq";
            Assert.Equal(new[] { "CBAcctNbrGen", "MBPass", "CBNewCrdAcct" },
                processor.XmlRequest.Descendants(ns + "SvcID").Select(e => e.Value));
            Assert.Equal("CRD006", processor.XmlRequest.Descendants(ns + "SrcID").Single().Value);
        }

        [Fact]
        public void BankRefusalsBecomeErrors()
        {
            var response = new FCProcessor().BuildAndSendRequest(Account("12"), configPath);

            // The envelope was delivered, but the service and message statuses carry the refusal,
            // and no account number comes back.
            Assert.Equal(ReturnCode.MB_SUCCESS, response.EnvelopeStatus);
            Assert.Equal(ReturnCode.MB_ERROR, response.SvcStatus);
            Assert.Equal(ReturnCode.MB_ERROR, response.MsgStatus);
            Assert.Equal("", response.DDAAccountNumber);
            // The one error names the element the bank refused.
            Assert.Equal("E130145", response.Errors.Single().ElementTag);

            WriteConfig("wrong");
            response = new FCProcessor().BuildAndSendRequest(Account(), configPath);
            // A wrong password gives three errors, all tagged UsrID.
            Assert.Equal(3, response.Errors.Count);
            Assert.All(response.Errors, e => Assert.Equal("UsrID", e.ElementTag));
        }

        [Fact]
        public void UnreachableBankLeavesRequestUnsent()
        {
            // A second FreePort call gives a port with no listener, so the connection fails.
            WriteConfig("card-pass", FreePort());
            var response = new FCProcessor().BuildAndSendRequest(Account(), configPath);

            // MB_UNSENT in both statuses shows that nothing reached the bank.
            Assert.Equal(ReturnCode.MB_UNSENT, response.EnvelopeStatus);
            Assert.Equal(ReturnCode.MB_UNSENT, response.SvcStatus);
        }
    }
}
