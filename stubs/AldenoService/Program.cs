// Stand-in for the e-file center service host: serves AldenoServiceStandIn with the framework's WCF
// host on 127.0.0.1, at the port the AldenoServicePort setting names, until it is stopped.
using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Sollavo.Aldeno.Comm;

namespace AldenoService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var port = int.Parse(ConfigurationManager.AppSettings["AldenoServicePort"]);
            var clientsFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ClientsFile"]);
            var host = Open(new AldenoServiceStandIn(File.ReadAllLines(clientsFile)), port);
            Console.WriteLine("e-file center stand-in listening on " + host.BaseAddresses[0]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Serves the service at http://127.0.0.1:port/AldenoService.</summary>
        public static ServiceHost Open(AldenoServiceStandIn service, int port)
        {
            var host = new ServiceHost(service, new Uri("http://127.0.0.1:" + port + "/AldenoService"));
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            host.AddServiceEndpoint(typeof(IAldenoService), binding, "");
            host.Open();
            return host;
        }
    }
}
