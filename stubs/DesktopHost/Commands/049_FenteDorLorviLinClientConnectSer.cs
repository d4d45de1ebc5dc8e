using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenteDor.LorviLin.ClientConnectServiceHelper.AldenoServiceRef;
using Sollavo.Aldeno.Comm;
using AckRequestType = Sollavo.Aldeno.Comm.AckRequestType;
using Registration = Sollavo.Aldeno.Comm.Registration;

namespace DesktopHost
{
    /// <summary>
    /// The e-file center calls the desktop program makes through 049's AldenoServiceClient, whose
    /// endpoint is its AldenoServiceUrl setting. Arguments: ClientId Efin, then what the call sends.
    /// </summary>
    public static class ClientConnectServiceHelperCommands
    {
        private static int Call<T>(Func<AldenoServiceClient, T> call)
        {
            var client = new AldenoServiceClient();
            try
            {
                Console.WriteLine(call(client));
                client.Close();
                return 0;
            }
            catch
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>ClientConnect ClientId Efin [PreparerEfin ...]</summary>
        public static int ClientConnect(string[] args)
        {
            return Call(c =>
            {
                var response = c.ClientConnect(new ClientConnectRequest { ClientId = int.Parse(args[0]), Efin = args[1], Version = typeof(AldenoServiceClient).Assembly.GetName().Version.ToString(), PreparerEFINs = args.Skip(2).ToList() });
                return response + ", IPAddress: " + response.IPAddress + ", Registrations: ("
                    + string.Join(", ", (response.Registrations ?? new List<Registration>()).Select(r => r.Product + "=" + r.RegisteredType)) + ")";
            });
        }

        /// <summary>SubmitPackage ClientId Efin PackageFile</summary>
        public static int SubmitPackage(string[] args)
        {
            return Call(c => c.SubmitPackage(new PackageInfo { ClientId = int.Parse(args[0]), Efin = args[1], Data = File.ReadAllBytes(args[2]) }));
        }

        /// <summary>RequestAcks ClientId Efin: prints the response, then the acks it carries.</summary>
        public static int RequestAcks(string[] args)
        {
            return Call(c =>
            {
                var response = c.RequestAcks(new AckRequest { ClientId = int.Parse(args[0]), Efin = args[1], Type = AckRequestType.Acks });
                return response + (response.ResponseData == null ? "" : Environment.NewLine + System.Text.Encoding.UTF8.GetString(response.ResponseData));
            });
        }

        /// <summary>RequestClientApproval ClientId Efin</summary>
        public static int RequestClientApproval(string[] args)
        {
            return Call(c => c.RequestClientApproval(new ClientInfo { ClientId = int.Parse(args[0]), Efin = args[1] }));
        }

        /// <summary>SubmitTWOSafetyNetPackage ClientId Efin PackageFile</summary>
        public static int SubmitTWOSafetyNetPackage(string[] args)
        {
            return Call(c => c.SubmitTWOSafetyNetPackage(new PackageInfo { ClientId = int.Parse(args[0]), Efin = args[1], Data = File.ReadAllBytes(args[2]) }));
        }

        /// <summary>RequestDownloads ClientId Efin: prints the response, then the response files it carries.</summary>
        public static int RequestDownloads(string[] args)
        {
            return Call(c =>
            {
                var response = c.RequestDownloads(new AckRequest { ClientId = int.Parse(args[0]), Efin = args[1], Type = AckRequestType.Acks });
                return response + (response.ResponseData == null ? "" : Environment.NewLine + System.Text.Encoding.UTF8.GetString(response.ResponseData));
            });
        }

        /// <summary>ResetDownload ClientId Efin DownloadId: the packages of that download are acked again by the next RequestAcks.</summary>
        public static int ResetDownload(string[] args)
        {
            return Call(c =>
            {
                c.ResetDownload(new ClientInfo { ClientId = int.Parse(args[0]), Efin = args[1] }, int.Parse(args[2]));
                return "ResetDownload " + args[2] + ": done";
            });
        }

        /// <summary>PrepareUpdates ClientId ModuleVersions: prints the response, then its update URLs.</summary>
        public static int PrepareUpdates(string[] args)
        {
            return Call(c =>
            {
                var response = c.PrepareUpdates(int.Parse(args[0]), args[1], typeof(AldenoServiceClient).Assembly.GetName().Version.ToString());
                return response + "UpdateUrls: (" + string.Join(", ", response.UpdateUrls ?? new List<string>()) + ")";
            });
        }

        public static int RequestSystemStatus(string[] args)
        {
            return Call(c => c.RequestSystemStatus());
        }

        public static int IsTWOAlive(string[] args)
        {
            return Call(c => c.IsTWOAlive());
        }
    }
}
