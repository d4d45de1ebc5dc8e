/*
 * Sends a command from HttpCommandClient to HttpCommandServer and checks that it arrives,
 * unchanged, at the static handler CommandProcessor.ProcessReceivedCommand. The test waits on an
 * event until the handler has run. The server and the handler are cleaned up even if the wait
 * fails.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Sollavo.Etl.Support.Mapping;
using Xunit;

namespace Sollavo.Etl.Support.Tests
{
    /// <summary>
    /// A mapping tool's command, sent by the HTTP client to the HTTP server, reaches the processor.
    /// </summary>
    public class MappingCommandTests
    {
        [Fact]
        public void ACommandSentOverHttpReachesTheProcessor()
        {
            // Binding to port 0 lets the OS choose a free port. The listener is stopped at once so
            // the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var uri = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            CommandEventArgs received = null;
            var done = new ManualResetEvent(false);
            // The handler is static, so it is set before the server starts and reset to null in
            // finally, so it does not carry over to other code.
            CommandProcessor.ProcessReceivedCommand = (sender, e) => { received = e; done.Set(); };
            var server = new HttpCommandServer(uri);
            server.StartServer();
            try
            {
                new HttpCommandClient(uri + "/Command").ProcessCommand(null, new CommandEventArgs("Return/ReturnHeader/TaxYr", CommandTypes.Select, CommandObjects.DataSlot));
                // The handler runs on the server's side, so the test waits up to ten seconds for
                // it; a false result fails the test.
                Assert.True(done.WaitOne(10000));
            }
            finally
            {
                server.StopServer();
                CommandProcessor.ProcessReceivedCommand = null;
            }

            Assert.Equal(CommandTypes.Select, received.Command);
            Assert.Equal(CommandObjects.DataSlot, received.Object);
            Assert.Equal("Return/ReturnHeader/TaxYr", received.CommandString);
        }
    }
}
