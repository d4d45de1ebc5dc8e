/*
 * Exercises the update client against a local FormsUpdateServer that serves files from a temporary
 * folder. The constructor creates that server on a free loopback port. It writes a servers.csv
 * with three rows: an ftp address for 2024, that server's http address for 2025, and no address
 * for 2026. It also writes an app manifest in which Components is version 7 and Forms is version
 * 42. Each test builds its updaters from serverInfo and the files placed in the server root.
 * Dispose stops the server and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Sollavo.Core.Download;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Manifests.App;
using Sollavo.Runtime.Structure.Manifests.App.Storage.Csv;
using Sollavo.Runtime.Updating;
using Sollavo.Runtime.Updating.Server;
using Sollavo.Runtime.Updating.Server.Storage.Csv;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    public sealed class UpdatingTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance; xUnit creates a new instance for each test, so tests share no
        /// files or servers.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "g6-" + Guid.NewGuid().ToString("N"));
        readonly string root;
        readonly FormsUpdateServer.FormsUpdateServer server;
        readonly ServerInfoAdapter serverInfo;

        public UpdatingTests()
        {
            root = Path.Combine(dir, "server");
            Directory.CreateDirectory(root);
            // Binding to port 0 lets the OS pick a free port. The listener is stopped before the
            // server is created, so the server can use that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            server = new FormsUpdateServer.FormsUpdateServer(root, port);
            File.WriteAllText(Path.Combine(dir, "servers.csv"),
                "Year,Server,ServerType\n2024,ftp://127.0.0.1/,Forms\n2025,http://127.0.0.1:" + port + ",Forms\n2026,,Forms\n");
            serverInfo = new ServerInfoAdapter(new CsvServerInfoRepository(Path.Combine(dir, "servers.csv")));
            WriteManifest(42);
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Replaces the served manifest. The Forms version is passed as text so that tests can
        /// write fractional versions such as 42.5.
        /// </summary>
        void WriteManifest(string version)
        {
            File.WriteAllText(Path.Combine(root, "AppManifest.csv"),
                "Year,Type,ServerFileName,ServerPath,Version\n2025,COMFT,Components2025,Components/2025,7\n2025,FRMFT,Forms2025,Forms/2025," + version + "\n");
        }

        void WriteManifest(int version)
        {
            WriteManifest(version.ToString());
        }

        /// <summary>
        /// Writes a file under the server root at a relative path, creating its folders first.
        /// </summary>
        void Serve(string path, string text)
        {
            var file = Path.Combine(root, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        AppManifestUpdater ManifestUpdater()
        {
            // Builds an updater for year 2025 that fetches AppManifest.csv into dir/Manifests and
            // keeps its working copy in a Working subfolder.
            return new AppManifestUpdater(serverInfo, "2025", "AppManifest.csv", Path.Combine(dir, "Manifests"), Path.Combine(dir, "Manifests", "Working"));
        }

        [Fact]
        public void AppManifestIsFetchedAndCommittedOnlyWhenNewer()
        {
            var updater = ManifestUpdater();
            // Nothing has been fetched yet, so there is no newer record to report.
            Assert.False(updater.IsNewerManifestAvailable("2025", AppManifestRecords.Forms));
            Assert.Equal(UpdateResult.Success, updater.GetLatest(CancellationToken.None));
            Assert.True(updater.IsNewerManifestAvailable("2025", AppManifestRecords.Forms));
            // Once committed, the fetched record becomes the current one and is no longer reported
            // as newer.
            Assert.True(updater.CommitRecord("2025", AppManifestRecords.Forms));
            Assert.False(updater.IsNewerManifestAvailable("2025", AppManifestRecords.Forms));
            Assert.Equal("Forms/2025", updater.Record("2025", AppManifestRecords.Forms).Metadata[AppManifestMetadata.ServerPath].AsString);
            Assert.Equal("Components/2025", updater.Record("2025", "COMFT").Metadata[AppManifestMetadata.ServerPath].AsString);

            // Versions compare as numbers: 42.5 is newer than 42, 41.9 is not.
            WriteManifest("42.5");
            updater.GetLatest(CancellationToken.None);
            Assert.True(updater.IsNewerManifestAvailable("2025", AppManifestRecords.Forms));
            WriteManifest("41.9");
            updater.GetLatest(CancellationToken.None);
            Assert.False(updater.IsNewerManifestAvailable("2025", AppManifestRecords.Forms));
        }

        [Fact]
        public void FormsManifestIsFetchedAndUnpacked()
        {
            Directory.CreateDirectory(Path.Combine(root, "Forms", "2025"));
            // The zip's name is the record's ServerFileName, then ".full.zip.", then the version
            // 42 padded to five digits. It sits under the record's ServerPath, Forms/2025, and its
            // one entry is unpacked into formsDir under the entry's own name.
            using (var zip = ZipFile.Open(Path.Combine(root, "Forms", "2025", "Forms2025.full.zip.00042"), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("Forms2025.full.00042").Open()))
                writer.Write("MasterName,Year\nW2,2025\n");
            var record = new CsvAppManifestRepository(Path.Combine(root, "AppManifest.csv")).Descriptors
                .First(d => d.Metadata[AppManifestMetadata.Type].AsString == AppManifestRecords.Forms);
            var formsDir = Path.Combine(dir, "Forms");

            var updater = new FormsManifestUpdater(serverInfo, "2025", formsDir);
            Assert.Equal(UpdateResult.Success, updater.GetLatest(record, CancellationToken.None));
            Assert.Equal("MasterName,Year\nW2,2025\n", File.ReadAllText(Path.Combine(formsDir, "Forms2025.full.00042")));

            // Without full manifests the server is asked for Forms2025.zip.00042, which it lacks.
            updater.UseFullManifests = false;
            Assert.Equal(UpdateResult.ResponseErr, updater.GetLatest(record, CancellationToken.None));
        }

        [Fact]
        public void FormsAreFetchedFromOriginalOrRevisionsByFirstLetter()
        {
            // Originals are served from Original/<first letter>/ with the suffix .0000. Revisions
            // are served from Revisions/<first letter>/ with the revision number in four digits.
            Serve("Forms/2025/Original/W/W2.SollavoFmz.0000", "W2 original");
            Serve("Forms/2025/Revisions/S/SCHA.SollavoFmz.0003", "SCHA rev 3");
            var record = new CsvAppManifestRepository(Path.Combine(root, "AppManifest.csv")).Descriptors
                .First(d => d.Metadata[AppManifestMetadata.Type].AsString == AppManifestRecords.Forms);
            var progress = new List<DownloadEventArgs>();
            var formsDir = Path.Combine(dir, "Forms");

            // The lower-case id "w2" is stored as W2.SollavoFmz.0000. Revision 4 of SCHA is not
            // served, so its download fails, yet GetForms returns true here.
            Assert.True(new FormsUpdater(serverInfo, "2025", formsDir).GetForms(record, new[]
            {
                new UpdateFormMasterId { Id = FormMasterId.Create(2025, "w2"), IsOriginalVersion = true },
                new UpdateFormMasterId { Id = FormMasterId.Create(2025, "SCHA", null, 3) },
                new UpdateFormMasterId { Id = FormMasterId.Create(2025, "SCHA", null, 4) }
            }, CancellationToken.None, new Progress(progress.Add)));

            Assert.Equal("W2 original", File.ReadAllText(Path.Combine(formsDir, "W2.SollavoFmz.0000")));
            Assert.Equal("SCHA rev 3", File.ReadAllText(Path.Combine(formsDir, "SCHA.SollavoFmz.0003")));
            // There is one progress report per requested form, in request order: two successes,
            // then a ResponseErr for the missing revision 4.
            Assert.Equal(new[] { DownloadResult.Success, DownloadResult.Success, DownloadResult.ResponseErr }, progress.Select(p => p.Item.Result).ToArray());
            // Year 2010 uses a different form extension from 2025.
            Assert.Equal(".szp.", new FormsUpdater(serverInfo, "2010", formsDir).FormExtension);
        }

        [Fact]
        public void ServerIsChosenByYearAndType()
        {
            // Only the 2025 row has an http address. The returned address ends in a slash although
            // the row has none.
            Assert.Matches(@"^http://127\.0\.0\.1:\d+/$", serverInfo.Server("2025", "http"));
            // The 2024 row is an ftp address, so a request for http finds nothing and gets an
            // empty string.
            Assert.Equal("", serverInfo.Server("2024", "http"));
            // The 2026 row has no server and is skipped.
            Assert.Equal("", serverInfo.Server("2026", ""));
            // Of the three rows in servers.csv, only two become descriptors.
            Assert.Equal(2, new CsvServerInfoRepository(Path.Combine(dir, "servers.csv")).Descriptors.Count());
        }

        [Fact]
        public void ServerRowsGetTheirIdsFromTheWholeNameBeforeTheColon()
        {
            var servers = Path.Combine(dir, "hosts.csv");
            // All three rows share the same year and type, so only the Server text tells them
            // apart. Even ":8080", with nothing before the colon, gets an id of its own.
            File.WriteAllText(servers, "Year,Server,ServerType\n2025,fs1:8080,Forms\n2025,fs2:8080,Forms\n2025,:8080,Forms\n");
            Assert.Equal(3, new CsvServerInfoRepository(servers).Descriptors.Select(d => d.Id).Distinct().Count());
        }

        [Fact]
        public void DownloadsWithoutAnHttpServerOrAfterCancelFail()
        {
            var noServer = new DownloadItem("AppManifest.csv", Path.Combine(dir, "a.csv"), 0);
            // Year 2024 has no http server, so the item cannot be given a URI.
            new DownloadProcessor(serverInfo, "2024").DownloadAll(new[] { noServer }, CancellationToken.None);
            Assert.Equal(DownloadResult.InvalidUri, noServer.Result);

            var cancelled = new DownloadItem("AppManifest.csv", Path.Combine(dir, "b.csv"), 0);
            // The token is cancelled before the call, so the download fails and no file is
            // written.
            new DownloadProcessor(serverInfo, "2025").DownloadAll(new[] { cancelled }, new CancellationToken(true));
            Assert.Equal(DownloadResult.Failed, cancelled.Result);
            Assert.False(File.Exists(Path.Combine(dir, "b.csv")));
        }

        /// <summary>
        /// Calls the action directly on each Report, so a report is in the list as soon as it is
        /// made. System.Progress&lt;T&gt;, by contrast, posts reports to a captured synchronization
        /// context or the thread pool.
        /// </summary>
        sealed class Progress : IProgress<DownloadEventArgs>
        {
            readonly Action<DownloadEventArgs> report;
            public Progress(Action<DownloadEventArgs> report) { this.report = report; }
            public void Report(DownloadEventArgs value) { report(value); }
        }
    }
}
