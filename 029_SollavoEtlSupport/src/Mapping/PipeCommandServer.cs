/*
 * Opens and closes the WCF ServiceHost passed to its constructors, which is the host that
 * StartServer and StopServer act on. A null host makes either method throw
 * InvalidOperationException, and a host that has been closed cannot be opened again.
 */
using System;
using System.ServiceModel;

namespace Sollavo.Etl.Support.Mapping
{
    public class PipeCommandServer
    {
        private readonly ServiceHost _host;

        public PipeCommandServer(ServiceHost host)
            : this("net.pipe://localhost", host)
        {
            _host = host;
        }

        public PipeCommandServer(string uri, ServiceHost host)
        {
            _host = new ServiceHost(
                typeof(CommandProcessor),
                new Uri(uri));

            _host.AddServiceEndpoint(
                typeof(ICommandProcessor),
                new NetNamedPipeBinding(),
                "Command");
            
            _host = host;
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
