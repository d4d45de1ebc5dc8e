using System;
using System.Linq;
using System.Threading;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Manifests.App;
using Sollavo.Runtime.Structure.Manifests.App.Storage.Csv;
using Sollavo.Runtime.Updating;
using Sollavo.Runtime.Updating.Server;
using Sollavo.Runtime.Updating.Server.Storage.Csv;

namespace DesktopHost
{
    /// <summary>
    /// The forms update of the forms runtime (Sollavo.Runtime.Forms): the desktop program hands
    /// the updaters its server list (a CSV of Year,Server,ServerType; the "http" entry names the
    /// update server, e.g. the stand-in stubs/FormsUpdateServer on 127.0.0.1) and its folders, and
    /// reports each download's progress and result.
    /// </summary>
    public static class SollavoRuntimeFormsCommands
    {
        private static readonly IProgress<Sollavo.Core.Download.DownloadEventArgs> Progress =
            new SynchronousProgress(e => Console.WriteLine("downloaded {0}/{1} {2}: {3}", e.Completed, e.Total, e.Item.Name, e.Item.Result));

        /// <summary>
        /// UpdateAppManifest serverList.csv year manifestName permanentDir workingDir: fetches the
        /// app manifest into the working folder; when it is newer than the permanent copy for the
        /// forms (FRMFT), commits it; prints the forms record.
        /// </summary>
        public static int UpdateAppManifest(string[] args)
        {
            var updater = new AppManifestUpdater(ServerInfo(args[0]), args[1], args[2], args[3], args[4]);
            var result = updater.GetLatest(CancellationToken.None, Progress);
            Console.WriteLine("GetLatest: " + result);
            if (result != UpdateResult.Success) return 1;
            var newer = updater.IsNewerManifestAvailable(args[1], AppManifestRecords.Forms);
            Console.WriteLine("IsNewerManifestAvailable: " + newer);
            if (newer) Console.WriteLine("CommitRecord: " + updater.CommitRecord(args[1], AppManifestRecords.Forms));
            var record = updater.Record(args[1], AppManifestRecords.Forms);
            foreach (var value in record.Metadata)
                Console.WriteLine("  {0} = {1}", value.Id.Name, value.Value.AsString);
            return 0;
        }

        /// <summary>
        /// UpdateFormsManifest serverList.csv year appManifest.csv formsDir: fetches the forms
        /// manifest that the app manifest's forms record names and unpacks it into formsDir.
        /// </summary>
        public static int UpdateFormsManifest(string[] args)
        {
            var updater = new FormsManifestUpdater(ServerInfo(args[0]), args[1], args[3]);
            var result = updater.GetLatest(FormsRecord(args[2], args[1]), CancellationToken.None, Progress);
            Console.WriteLine("GetLatest: " + result);
            return result == UpdateResult.Success ? 0 : 1;
        }

        /// <summary>
        /// UpdateForms serverList.csv year appManifest.csv formsDir NAME[:version][:original] ...:
        /// fetches each form (its revision, or its original version with ":original") into formsDir.
        /// </summary>
        public static int UpdateForms(string[] args)
        {
            var formIds = args.Skip(4).Select(a => a.Split(':')).Select(p => new UpdateFormMasterId
            {
                Id = FormMasterId.Create(int.Parse(args[1]), p[0], null, p.Length > 1 && p[1].Length > 0 ? int.Parse(p[1]) : (int?) null),
                IsOriginalVersion = p.Contains("original")
            }).ToList();
            var updater = new FormsUpdater(ServerInfo(args[0]), args[1], args[3]);
            Console.WriteLine("GetForms: " + updater.GetForms(FormsRecord(args[2], args[1]), formIds, CancellationToken.None, Progress));
            return 0;
        }

        private static ServerInfoAdapter ServerInfo(string serverList)
        {
            return new ServerInfoAdapter(new CsvServerInfoRepository(serverList));
        }

        private static Sollavo.Runtime.Structure.Generic.StoredItem.IStoredItemDescriptor FormsRecord(string appManifest, string year)
        {
            return new CsvAppManifestRepository(appManifest).Descriptors.First(d =>
                d.Metadata[AppManifestMetadata.Year].AsString == year && d.Metadata[AppManifestMetadata.Type].AsString == AppManifestRecords.Forms);
        }

        private sealed class SynchronousProgress : IProgress<Sollavo.Core.Download.DownloadEventArgs>
        {
            private readonly Action<Sollavo.Core.Download.DownloadEventArgs> _report;

            public SynchronousProgress(Action<Sollavo.Core.Download.DownloadEventArgs> report)
            {
                _report = report;
            }

            public void Report(Sollavo.Core.Download.DownloadEventArgs value)
            {
                _report(value);
            }
        }
    }
}
