/*
 * Hosts CommandProcessor over basic HTTP, with an endpoint at Command relative to the base address
 * given or defaulted. Received calls reach whatever handler is set on
 * CommandProcessor.ProcessReceivedCommand. StartServer opens the host and StopServer closes it,
 * and a WCF host cannot be opened again once it is closed.
 */
using System;
using System.ServiceModel;

namespace Sollavo.Etl.Support.Mapping
{
    public class HttpCommandServer
    {
        private readonly ServiceHost _host;

        public HttpCommandServer()
            : this("http://localhost:8000")
        {
        }

        public HttpCommandServer(string uri)
        {
            _host = new ServiceHost(
                typeof(CommandProcessor),
                new Uri(uri));

            _host.AddServiceEndpoint(
                typeof(ICommandProcessor),
                new BasicHttpBinding(),
                "Command");
        }

        public void StartServer()
        {
            if (_host == null) { throw new InvalidOperationException("_host is null."); }
            _host.Open();
        }

        public void StopServer()
        {
            if (_host == null) { throw new InvalidOperationException("_host is null."); }
            _host.Close();
        }
    }
}
