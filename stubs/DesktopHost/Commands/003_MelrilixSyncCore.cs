using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Melrilix.Sync.ContactContracts;
using Melrilix.SyncCore;
using ProtoBuf;

namespace DesktopHost
{
    public static class MelrilixSyncCommands
    {
        /// <summary>The desktop program's sync settings and OAuth client, kept in Settings.xml.</summary>
        sealed class SettingsFile : ISettings, IClientOAuthInfo
        {
            readonly string path;
            XDocument xml;
            public SettingsFile(string path) { this.path = path; Load(); }
            string Value(string name) => xml.Root.Element(name)?.Value;
            public string SiteUrl => Value("SiteUrl");
            public string ContactsApiPath => Value("ContactsApiPath");
            public DateTime LastTaxContactSyncUtc => DateTime.Parse(Value("LastTaxContactSyncUtc"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            public string ClientsFile => Value("ClientsFile");
            public string DataFolder => Value("DataFolder");
            public int Interval => int.Parse(Value("Interval"));
            public OAuthData OAuth { get; private set; }
            public string OAuth1ConsumerKey => Value("OAuth1ConsumerKey");
            public string ClientIdentifier => Value("ClientIdentifier");
            public string ClientSecret => Value("ClientSecret");
            public void Load()
            {
                xml = XDocument.Load(path);
                OAuth = OAuthData.FromXml(new XPathDocument(path).CreateNavigator().SelectSingleNode("Settings/Oauth"));
            }
            public void Save()
            {
                var oauth = new StringBuilder();
                using (var writer = XmlWriter.Create(oauth, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    OAuth.ToXml(writer);
                xml.Root.Element("Oauth").ReplaceWith(XElement.Parse(oauth.ToString()));
                xml.Save(path);
                Console.WriteLine("settings saved: new access token");
            }
        }

        /// <summary>The desktop program's contacts API: contacts come as a protobuf list of FirmContact.</summary>
        sealed class ContactsApi : ApiCalls
        {
            public ContactsApi(SettingsFile settings) : base(settings, new WebDataSource(settings, settings))
            {
                ContactsApiPath = settings.ContactsApiPath;
            }
            protected override IList<IContactBuilder> DeserializeContacts(MemoryStream ms)
                => Serializer.Deserialize<List<FirmContact>>(ms).Cast<IContactBuilder>().ToList();
        }

        /// <summary>What a scheduled sync does in the desktop program: fetch the changed contacts.</summary>
        sealed class Syncable : ISyncable
        {
            readonly IApiProvider api;
            public readonly ManualResetEventSlim Synced = new ManualResetEventSlim(), SyncedELS = new ManualResetEventSlim();
            public Syncable(IApiProvider api) { this.api = api; }
            public void Sync() { PrintContacts(api.GetChangedContacts()); Synced.Set(); }
            public void SyncELS() { Console.WriteLine("ELS sync"); SyncedELS.Set(); }
        }

        static void PrintContacts(IList<IContactBuilder> contacts)
        {
            if (contacts == null)
            {
                Console.WriteLine("no contacts: the site refused the request");
                return;
            }
            foreach (var contact in contacts)
            {
                var xml = new StringBuilder();
                using (var writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    contact.ToXml(writer);
                Console.WriteLine(contact.GetType().Name + ": " + xml);
            }
            Console.WriteLine(contacts.Count + " changed contact(s)");
        }

        /// <summary>SyncCheck Settings.xml: ApiCalls.CheckConnection through WebDataSource.</summary>
        public static int SyncCheck(string[] args)
        {
            var ok = new ContactsApi(new SettingsFile(args[0])).CheckConnection();
            Console.WriteLine("CheckConnection: " + ok);
            return ok ? 0 : 1;
        }

        /// <summary>SyncUpload Settings.xml Kind contacts.xml: each Contact read as Kind (e.g. MelrilixTax.FirmContactIndividual), posted to the contacts API as a protobuf list.</summary>
        public static int SyncUpload(string[] args)
        {
            var settings = new SettingsFile(args[0]);
            var kind = typeof(FirmContact).Assembly.GetType("Melrilix.Sync.ContactContracts." + args[1], true);
            var contacts = new List<FirmContact>();
            foreach (XPathNavigator nav in new XPathDocument(args[2]).CreateNavigator().Select("Contacts/Contact"))
            {
                var contact = (FirmContact)Activator.CreateInstance(kind);
                contact.FromXml(nav);
                contacts.Add(contact);
            }
            var body = new MemoryStream();
            Serializer.Serialize(body, contacts);
            body.Position = 0;
            new WebDataSource(settings, settings).WriteStream(new Uri(new Uri(settings.SiteUrl), settings.ContactsApiPath), body);
            Console.WriteLine("uploaded " + contacts.Count + " contact(s)");
            return 0;
        }

        /// <summary>SyncContacts Settings.xml: ApiCalls.GetChangedContacts, each contact printed as its XML.</summary>
        public static int SyncContacts(string[] args)
        {
            var contacts = new ContactsApi(new SettingsFile(args[0])).GetChangedContacts();
            PrintContacts(contacts);
            return contacts == null ? 1 : 0;
        }

        /// <summary>SyncSchedule Settings.xml: starts the Scheduler, waits for its first sync and ELS sync, stops it.</summary>
        public static int SyncSchedule(string[] args)
        {
            var settings = new SettingsFile(args[0]);
            var api = new ContactsApi(settings);
            var syncable = new Syncable(api);
            var scheduler = new Scheduler(settings, api, syncable);
            scheduler.Start();
            var ran = syncable.Synced.Wait(30000) && syncable.SyncedELS.Wait(30000);
            scheduler.Stop();
            Console.WriteLine(ran ? "scheduler ran and stopped" : "scheduler did not sync (another copy holds the lock?)");
            return ran ? 0 : 1;
        }
    }
}
