/*
 * Sends commands to a CommandProcessor service over basic HTTP through a WCF channel created once
 * in the constructor. Its default endpoint is the HTTP server's default base address plus that
 * server's relative Command endpoint, so the two defaults pair up.
 */
using System;
using System.ServiceModel;

namespace Sollavo.Etl.Support.Mapping
{
    public class HttpCommandClient
    {
        private readonly ICommandProcessor _httpProxy;

        public HttpCommandClient()
            : this("http://localhost:8000/Command")
        {
        }

        public HttpCommandClient(string uri)
        {
            var factory = new ChannelFactory<ICommandProcessor>(
                new BasicHttpBinding(),
                new EndpointAddress(uri));

            _httpProxy = factory.CreateChannel();
        }

        public void ProcessCommand(object sender, CommandEventArgs e)
        {
            if (_httpProxy == null) { throw new InvalidOperationException("_httpProxy is null."); }
            _httpProxy.ProcessCommand(sender, e);
        }
    }
}
