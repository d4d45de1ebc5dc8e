/*
 * Sends commands to a CommandProcessor service over WCF named pipes, through a channel created
 * once in the constructor. Its default endpoint is a local pipe address ending in Command, and
 * named pipes only reach processes on the same machine.
 */
using System;
using System.ServiceModel;

namespace Sollavo.Etl.Support.Mapping
{
    public class PipeCommandClient
    {
        private readonly ICommandProcessor _pipeProxy;

        public PipeCommandClient()
            : this("net.pipe://localhost/Command")
        {
        }

        public PipeCommandClient(string uri)
        {
            var factory = new ChannelFactory<ICommandProcessor>(
                new NetNamedPipeBinding(),
                new EndpointAddress(uri));

            _pipeProxy = factory.CreateChannel();
        }

        public void ProcessCommand(object sender, CommandEventArgs e)
        {
            if (_pipeProxy == null) { throw new InvalidOperationException("_pipeProxy is null."); }
            _pipeProxy.ProcessCommand(sender, e);
        }
    }
}
