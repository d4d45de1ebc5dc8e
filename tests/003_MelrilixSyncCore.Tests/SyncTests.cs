/*
 * Exercises the sync core against a SyncSiteServer on a fixed local port. A Settings object
 * supplies the site address, an OAuth 2.0 token that has already expired, and counters for Save
 * and Load. ContactsApi and WebDataSource are driven with these settings to check token renewal,
 * contact upload and download, refusals and unreachable sites. A scheduler test uses a Syncable
 * that records its calls, and a last test round-trips OAuthData through XML and checks
 * ObjectFlattener. Each test instance gets its own temporary folder, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using Melrilix.Sync.ContactContracts;
using Melrilix.SyncCore;
using ProtoBuf;
using SyncSite;
using Xunit;
using Tax = Melrilix.Sync.ContactContracts.MelrilixTax;

namespace MelrilixSyncCore.Tests
{
    public class SyncTests : IDisposable
    {
        /// <summary>
        /// Every server test listens on this one port, so each SyncSiteServer is disposed by its
        /// using block before the next test opens the port again; xUnit runs the tests of one class
        /// one after another.
        /// </summary>
        const int Port = 47203;
        /// <summary>
        /// A new name per test instance; xUnit makes one instance per test, so clients and data
        /// files never carry over between tests.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "sync-" + Guid.NewGuid().ToString("N"));

        sealed class Settings : ISettings, IClientOAuthInfo
        {
            public string SiteUrl { get; set; } = "http://127.0.0.1:" + Port + "/";
            public DateTime LastTaxContactSyncUtc { get; set; } = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            public string ClientsFile { get; set; }
            public string DataFolder { get; set; }
            public int Interval => 30;
            /// <summary>
            /// Expired from the start (2000-01-01), so the first authorised request must renew it
            /// with refresh-1 and the client desktop / desktop-secret, the only combination the
            /// server accepts; the tests then read the renewed tokens from this object.
            /// </summary>
            public OAuthData OAuth { get; } = new OAuthData { AccessToken = "access-0", RefreshToken = "refresh-1", AccessTokenExpirationUtc = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc) };
            public string OAuth1ConsumerKey { get; set; }
            public string ClientIdentifier => "desktop";
            public string ClientSecret => "desktop-secret";
            /// <summary>
            /// The tests read these to see how often the sync core persisted or reloaded the
            /// settings, for example once after a token renewal.
            /// </summary>
            public int Saves, Loads;
            public void Load() => Loads++;
            public void Save() => Saves++;
        }

        sealed class ContactsApi : ApiCalls
        {
            public ContactsApi(Settings settings) : base(settings, new WebDataSource(settings, settings)) { ContactsApiPath = "crm/api/Contacts/"; }
            /// <summary>
            /// Reads the protobuf list the server returns; the base ApiCalls throws without this
            /// override.
            /// </summary>
            protected override IList<IContactBuilder> DeserializeContacts(MemoryStream ms)
                => Serializer.Deserialize<List<FirmContact>>(ms).Cast<IContactBuilder>().ToList();
        }

        sealed class Syncable : ISyncable
        {
            public readonly ManualResetEventSlim Synced = new ManualResetEventSlim(), SyncedELS = new ManualResetEventSlim();
            /// <summary>
            /// Sets its event before throwing, so the test sees the call even though the scheduler
            /// has to survive the exception and still reach SyncELS.
            /// </summary>
            public void Sync() { Synced.Set(); throw new InvalidOperationException("a failed sync is logged, not thrown"); }
            public void SyncELS() => SyncedELS.Set();
        }

        Settings NewSettings() => new Settings { ClientsFile = Path.Combine(folder, "clients", "clients.xml"), DataFolder = Path.Combine(folder, "data") };

        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void CheckConnectionRenewsTheExpiredTokenAndSavesIt()
        {
            using (new SyncSiteServer(Port, "desktop", "desktop-secret", "access-0", "refresh-1"))
            {
                var settings = NewSettings();
                Assert.True(new ContactsApi(settings).CheckConnection());
                // One save, because the expired token was renewed before the check and the new
                // pair was persisted.
                Assert.Equal(1, settings.Saves);
                Assert.NotEqual("access-0", settings.OAuth.AccessToken);
                Assert.NotEqual("refresh-1", settings.OAuth.RefreshToken);
                // The server answers with an expires_in of 3600 seconds, which moves the
                // expiration past now.
                Assert.True(settings.OAuth.AccessTokenExpirationUtc > DateTime.UtcNow);

                // With an OAuth1 key set as well, a request still carries the OAuth2 token alone.
                settings.OAuth1ConsumerKey = "0123456789abcdef0123456789abcdef";
                // The server answers 200 only for "Bearer " plus its current access token, so this
                // shows the OAuth1 key did not take the token's place.
                Assert.Equal(200, new WebDataSource(settings, settings).ReadStream(new Uri(settings.SiteUrl + "crm/api/Utils/CheckConnection/"), new MemoryStream()));
            }
        }

        [Fact]
        public void UploadedContactsComeBackAsChangedContacts()
        {
            using (new SyncSiteServer(Port, "desktop", "desktop-secret", "access-0", "refresh-1"))
            {
                var settings = NewSettings();
                var body = new MemoryStream();
                Serializer.Serialize(body, new List<FirmContact> { new Tax.FirmContactIndividual { Id = 1, Surname = "Smith" }, new Tax.FirmContactCompany { Id = 2, Name = "Acme" } });
                body.Position = 0;
                new WebDataSource(settings, settings).WriteStream(new Uri(settings.SiteUrl + "crm/api/Contacts/"), body);
                // The post had to renew the expired token first, which accounts for the single
                // save.
                Assert.Equal(1, settings.Saves);

                // The server answers a GET with the bodies posted to the same path after
                // lastSyncUtc, joined together, so the one post comes back as the same two-item
                // list, in order and with each subtype kept.
                var contacts = new ContactsApi(settings).GetChangedContacts();

                Assert.Equal("Smith", Assert.IsType<Tax.FirmContactIndividual>(contacts[0]).Surname);
                Assert.Equal("Acme", Assert.IsType<Tax.FirmContactCompany>(contacts[1]).Name);
            }
        }

        [Fact]
        public void ChangedContactsAreEmptyWithoutSiteNullWhenRefusedAndTheBaseHasNoFormat()
        {
            // A blank site address gives an empty list, and no server is running at this point.
            Assert.Empty(new ContactsApi(new Settings { SiteUrl = " " }).GetChangedContacts());
            using (new SyncSiteServer(Port, "desktop", "desktop-secret", "access-0", "refresh-1"))
            {
                var refused = new Settings();
                refused.OAuth.AccessToken = "not-issued";
                // With no expiration set, the test expects no renewal: the server refuses the
                // unknown token with 401, and GetChangedContacts gives null.
                refused.OAuth.AccessTokenExpirationUtc = null;
                Assert.Null(new ContactsApi(refused).GetChangedContacts());
                var settings = NewSettings();
                var baseCalls = new ApiCalls(settings, new WebDataSource(settings, settings)) { ContactsApiPath = "crm/api/Contacts/" };
                // Assert.Throws matches the exact type, so the base class must throw a plain
                // Exception and not a subclass.
                Assert.Equal("Must implement DeserializeContacts method", Assert.Throws<Exception>(() => baseCalls.GetChangedContacts()).Message);
            }
        }

        [Fact]
        public void RequestsNeedOAuthAndAnUnreachableSiteReads503()
        {
            var none = new Settings();
            none.OAuth.AccessToken = null;
            Assert.Throws<ApplicationException>(() => new WebDataSource(none, none).ReadString(new Uri(none.SiteUrl)));
            var settings = new Settings();
            // A null expiration skips renewal, so the read goes straight to port 1, where nothing
            // is expected to listen; the failure has to come back as status 503 rather than as an
            // exception.
            settings.OAuth.AccessTokenExpirationUtc = null;
            Assert.Equal(503, new WebDataSource(settings, settings).ReadStream(new Uri("http://127.0.0.1:1/"), new MemoryStream()));
        }

        [Fact]
        public void SchedulerSyncsOnceAtStartAndASecondCopyWaitsForTheLock()
        {
            var settings = NewSettings();
            var first = new Syncable();
            var scheduler = new Scheduler(settings, null, first);
            scheduler.Start();
            // Start runs one sync at once, and both calls must arrive within ten seconds even
            // though Sync throws.
            Assert.True(first.Synced.Wait(10000) && first.SyncedELS.Wait(10000));
            // While it runs, the scheduler holds a lock file next to the clients file.
            Assert.True(File.Exists(Path.Combine(folder, "clients", "clients.lck")));

            var second = new Syncable();
            var waiting = new Scheduler(settings, null, second);
            waiting.Start();
            // A second scheduler on the same settings finds the lock taken and must not sync
            // within one second.
            Assert.False(second.Synced.Wait(1000));
            waiting.Stop();
            scheduler.Stop();
            // Stopping both schedulers removes the lock file, while the data folder stays in
            // place.
            Assert.False(File.Exists(Path.Combine(folder, "clients", "clients.lck")));
            Assert.True(Directory.Exists(settings.DataFolder));
        }

        [Fact]
        public void OAuthDataRoundTripsAndFlattenerNamesNestedValues()
        {
            var data = new OAuthData { AccessToken = "a", RefreshToken = "r", AccessTokenIssueDateUtc = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc) };
            var xml = new StringBuilder();
            using (var writer = XmlWriter.Create(xml))
                data.ToXml(writer);
            // ToXml writes an Oauth element, which is what FromXml is given back.
            var back = OAuthData.FromXml(new XPathDocument(new StringReader(xml.ToString())).CreateNavigator().SelectSingleNode("Oauth"));
            Assert.Equal("a", back.AccessToken);
            // The expiration was never set, so it stays null, and the issue date keeps its UTC
            // kind.
            Assert.Null(back.AccessTokenExpirationUtc);
            Assert.Equal(DateTimeKind.Utc, back.AccessTokenIssueDateUtc.Value.Kind);

            var values = new NameValueCollection();
            // A null string is flattened to an empty value, and a nested property is named by its
            // dotted path.
            ObjectFlattener.Flatten(new { Name = (string)null, Address = new { City = "Sydney" } }, values);
            Assert.Equal("", values["Name"]);
            Assert.Equal("Sydney", values["Address.City"]);
        }
    }
}
