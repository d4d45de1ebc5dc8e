/*
 * Drives contact sync between tax-return binders and an iFirm site served on a free local port. It
 * covers TIN lookups, the open and close sync through a dialog presenter, document uploads,
 * invoices, settings checks and the package-type helpers. Each test gets a fresh server seeded
 * with one individual contact (Id 7), a temp folder holding the field map, and TwSettings pointing
 * both site and proxy URLs at that server. Tests read the server's Contacts, Documents and
 * Invoices to see what arrived.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using iFirmService;
using Newtonsoft.Json.Linq;
using Sollavo.iFirm.Client;
using Sollavo.iFirm.Client.Contacts;
using Sollavo.LorviLin.IFirm;
using Sollavo.LorviLin.IFirm.Model;
using Xunit;

namespace SollavoLorviLinIFirm.Tests
{
    public class TwSyncServiceTests : IDisposable
    {
        /// <summary>
        /// Maps contact fields to return entries per entity and package type. The test Binder keys
        /// entries as FormName|FormEntryName, so Ssn lives at General|SSN. Individual returns carry
        /// five fields and S corporations two.
        /// </summary>
        const string Map = @"<TwContactDefinitions>
  <Definition Entity='Taxpayer' PackageType='Individual'>
    <DefinitionField Name='FirstName'><FormName>General</FormName><FormEntryName>First</FormEntryName></DefinitionField>
    <DefinitionField Name='LastName'><FormName>General</FormName><FormEntryName>Last</FormEntryName></DefinitionField>
    <DefinitionField Name='Ssn'><FormName>General</FormName><FormEntryName>SSN</FormEntryName></DefinitionField>
    <DefinitionField Name='City'><FormName>General</FormName><FormEntryName>City</FormEntryName></DefinitionField>
    <DefinitionField Name='DateOfBirth'><FormName>General</FormName><FormEntryName>Born</FormEntryName></DefinitionField>
  </Definition>
  <Definition Entity='Business' PackageType='SCorp'>
    <DefinitionField Name='Name'><FormName>Corp</FormName><FormEntryName>Name</FormEntryName></DefinitionField>
    <DefinitionField Name='Ein'><FormName>Corp</FormName><FormEntryName>EIN</FormEntryName></DefinitionField>
  </Definition>
</TwContactDefinitions>";

        /// <summary>
        /// Picked once per test instance; the server and every settings URL use it.
        /// </summary>
        readonly int port = FreePort();
        readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        readonly iFirmServer firm;
        readonly TwSettings settings;

        public TwSyncServiceTests()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "map.xml"), Map);
            // The seeded contact keeps the SSN as digits only and the birth date as ISO text,
            // while Return writes them as 123-45-6789 and 07/03/1980.
            firm = new iFirmServer(port, "desktop", "KEY-1", new[] { JObject.Parse(
                "{ Id: 7, EntityType: 'Individual', FirstName: 'Ann', LastName: 'Lee', Ssn: '123456789', City: 'Springfield', DateOfBirth: '1980-07-03T00:00:00' }") });
            // Site and proxy both point at the same server, so UseProxy only changes the route.
            // The consumer values match the one the server was started with.
            settings = new TwSettings
            {
                SiteUrl = "http://127.0.0.1:" + port + "/", ProxyUrl = "http://127.0.0.1:" + port + "/", ApiKey = "KEY-1",
                ConsumerKey = "desktop", ConsumerID = "desktop", MapFilePath = Path.Combine(folder, "map.xml"), EnableClientPortal = true
            };
        }

        public void Dispose()
        {
            firm.Dispose();
            Directory.Delete(folder, true);
        }

        static int FreePort()
        {
            // Port 0 makes the OS choose a free loopback port. Stopping the listener releases the
            // port for the server.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        /// <summary>
        /// An individual return that agrees with the seeded contact apart from formatting. city
        /// makes one field differ, and ssn can point at no contact at all.
        /// </summary>
        static Binder Return(string package = "Individual", string city = "Springfield", string ssn = "123-45-6789") => new Binder(package)
        {
            ["General|First"] = "Ann", ["General|Last"] = "Lee", ["General|SSN"] = ssn, ["General|City"] = city, ["General|Born"] = "07/03/1980"
        };

        /// <summary>The sync as TwSyncService joins it, with the user at the (WPF) dialog answering <paramref name="confirm"/>.</summary>
        (SyncService<ITaxReturnBinder>, IContactService, Presenter) Sync(bool confirm, bool useProxy = false)
        {
            // Set on the shared settings before the contact service is built, because GetMode
            // reads the settings.
            settings.UseProxy = useProxy;
            var presenter = new Presenter(confirm);
            var contacts = new OAuthFactory().Create(settings).CreateContactService(new Uri(settings.SiteUrl), settings.ApiKey, CommunicationModeHelper.GetMode(settings));
            // The contact service is returned separately because the async sync methods take it on
            // each call.
            return (new SyncService<ITaxReturnBinder>(new TwContactFinder(settings.MapFilePath), new ContactDiffEvaluatorFactory<ITaxReturnBinder>(), new SyncContactViewModelFactory(), presenter), contacts, presenter);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ContactExistsLooksUpTheTinOnTheSiteOrThroughTheProxy(bool useProxy)
        {
            settings.UseProxy = useProxy;
            var sync = new TwSyncService();
            sync.Initialize(settings);
            // The dashed TIN finds the digits-only contact on either route; an unknown TIN gives
            // false.
            Assert.True(sync.ContactExists("123-45-6789"));
            Assert.False(sync.ContactExists("987654321"));
        }

        [Fact]
        public void SyncOnOpenWithoutDifferencesShowsNoDialog()
        {
            var sync = new TwSyncService();
            sync.Initialize(settings);
            var binder = Return();
            // Nothing differs apart from formatting, so the return keeps its values.
            sync.SyncOnOpen(binder);
            Assert.Equal("Springfield", binder["General|City"]);
        }

        [Fact]
        public async Task SyncOnOpenWritesTheTickedIFirmContactIntoTheReturn()
        {
            var (sync, contacts, presenter) = Sync(true);
            var binder = Return(city: "Chicago");
            // A blank birth date is filled from iFirm along with the differing city.
            binder["General|Born"] = "";
            await sync.SyncOnOpenAsync(contacts, binder);
            // After confirmation, iFirm values win: City is overwritten, the date comes back as
            // MM/dd/yyyy and the SSN is written without dashes.
            Assert.Equal(SyncContactDirection.iFirmToTax, presenter.Shown.Direction);
            Assert.Equal("Springfield", binder["General|City"]);
            Assert.Equal("07/03/1980", binder["General|Born"]);
            Assert.Equal("123456789", binder["General|SSN"]);
        }

        [Fact]
        public async Task SyncOnOpenDeclinedOrWithoutIFirmContactChangesNothing()
        {
            var (sync, contacts, presenter) = Sync(false);
            var binder = Return(city: "Chicago");
            await sync.SyncOnOpenAsync(contacts, binder);
            // Declining still shows the dialog, but the return is left as it was.
            Assert.NotNull(presenter.Shown);
            Assert.Equal("Chicago", binder["General|City"]);

            (sync, contacts, presenter) = Sync(true);
            await sync.SyncOnOpenAsync(contacts, Return(ssn: "987-65-4321"));
            Assert.Null(presenter.Shown);
        }

        [Fact]
        public async Task SyncOnCloseCreatesNewContactsAndUpdatesChangedOnesInIFirm()
        {
            var (sync, contacts, presenter) = Sync(true, useProxy: true);
            // Closing sends the return's values to iFirm through the proxy. The existing contact
            // keeps Id 7 and takes the new city.
            var sent = (await sync.SyncOnCloseAsync(contacts, Return(city: "Chicago"))).Single();
            Assert.Equal(SyncContactDirection.TaxToiFirm, presenter.Shown.Direction);
            Assert.Equal("Chicago", sent.GetMergedContact().City);
            var lee = firm.Contacts.Single(c => (string)c["Ssn"] == "123456789");
            Assert.Equal("Chicago", (string)lee["City"]);
            Assert.Equal(7, (int)lee["Id"]);

            // An S corporation with no matching EIN creates a contact. The EIN is stored as digits
            // only, SCorp becomes the S-Corporation entity type and the contact gets Id 8.
            await sync.SyncOnCloseAsync(contacts, new Binder("SCorp") { ["Corp|Name"] = "Lee Farms", ["Corp|EIN"] = "98-7654321" });
            var farm = firm.Contacts.Single(c => (string)c["Ein"] == "987654321");
            Assert.Equal(new object[] { "Lee Farms", "S-Corporation", 8 }, new object[] { (string)farm["Name"], (string)farm["EntityType"], (int)farm["Id"] });
        }

        [Fact]
        public async Task SyncOnCloseDeclinedSendsNothing()
        {
            var (sync, contacts, presenter) = Sync(false);
            // A declined dialog sends nothing, and the server keeps the old city.
            Assert.Empty(await sync.SyncOnCloseAsync(contacts, Return(city: "Chicago")));
            Assert.Equal("Springfield", (string)firm.Contacts.Single()["City"]);
        }

        [Fact]
        public void PortalDocumentUploadGoesToTheContactOfTheTin()
        {
            var pdf = Path.Combine(folder, "Lee 2025.pdf");
            // 13 characters, which the Length check below counts.
            File.WriteAllText(pdf, "%PDF-1.4 copy");
            IDocumentService documents = new DocumentServiceFactory().Create(settings, new OAuthFactory());
            Assert.True(documents.IsDocumentPortalEnabled());
            // GetContactId resolves the dashed TIN to 7. The server records the name without .pdf,
            // a PDF media type and the client-portal query, with EnableClientPortal set.
            documents.UploadDocument(documents.GetContactId("123-45-6789"), pdf);
            // A stream upload with an explicit name keeps the name, extension included, and gets
            // text/plain.
            documents.UploadDocument(7, "notes.txt", new MemoryStream(new byte[] { 65 }));

            // An unknown TIN yields contact id 0 instead of an exception.
            Assert.Equal(0, documents.GetContactId("987654321"));
            var sent = firm.Documents.Select(d => new { d.ContactId, d.FileName, d.MediaType, d.Query, Length = d.Content.Length }).ToList();
            Assert.Equal(new { ContactId = 7, FileName = "Lee 2025", MediaType = "application/pdf", Query = "?enableClientPortalSpace=true", Length = 13 }, sent[0]);
            Assert.Equal("notes.txt", sent[1].FileName);
            Assert.Equal("text/plain", sent[1].MediaType);
        }

        /// <summary>
        /// Takes description and amount pairs in turn, so the array needs an even length: an odd
        /// one indexes past its end at i + 1.
        /// </summary>
        static IInvoiceItemCollection Items(params string[] descriptionsAndAmounts)
        {
            IInvoiceItemCollection items = new InvoiceItemCollection();
            for (int i = 0; i < descriptionsAndAmounts.Length; i += 2)
                items.Add(new InvoiceItem { Description = descriptionsAndAmounts[i], Amount = descriptionsAndAmounts[i + 1] });
            return items;
        }

        [Fact]
        public void InvoiceItemsAreSentSignedToTheInvoiceUrlOnTheSiteOrAsGiven()
        {
            ITWInvoice invoice = new TWInvoice();
            // A relative invoice URL goes to the site. The second call passes a full URL and a
            // trailing true.
            Assert.True(invoice.SendInvoice(Items("Federal return", "325.00", "E-file fee", "25"), "crm/api/1.0/invoice", Return(), settings.ApiKey, settings.SiteUrl, settings.ProxyUrl, settings.ConsumerKey));
            Assert.True(invoice.SendInvoice(Items("State return", "95.5"), "http://127.0.0.1:" + port + "/crm/api/1.0/invoice", Return(), settings.ApiKey, settings.SiteUrl, settings.ProxyUrl, settings.ConsumerKey, true));

            // Amounts arrive as numbers: "325.00" reads back as 325.
            var sent = firm.Invoices.Select(i => string.Join("; ", i["Items"].Select(l => (string)l["Description"] + " " + (double)l["Amount"]))).ToList();
            Assert.Equal(new[] { "Federal return 325; E-file fee 25", "State return 95.5" }, sent);
        }

        [Fact]
        public void InvoicesTheSiteRefusesOrWithAnAmountThatIsNoNumberAreNotSaved()
        {
            ITWInvoice invoice = new TWInvoice();
            // A zero amount the site refuses comes back as false, not an exception.
            Assert.False(invoice.SendInvoice(Items("Discount", "0"), "crm/api/1.0/invoice", Return(), settings.ApiKey, settings.SiteUrl, settings.ProxyUrl, settings.ConsumerKey));
            // An amount that is no number throws FormatException from the call itself.
            Assert.Throws<FormatException>(() => invoice.SendInvoice(Items("Federal return", "325,00 USD"), "crm/api/1.0/invoice", Return(), settings.ApiKey, settings.SiteUrl, settings.ProxyUrl, settings.ConsumerKey));
            // A key the server does not accept surfaces as a 401 wrapped in an AggregateException.
            var e = Assert.Throws<AggregateException>(() => invoice.SendInvoice(Items("Federal return", "325"), "crm/api/1.0/invoice", Return(), "KEY-2", settings.SiteUrl, settings.ProxyUrl, settings.ConsumerKey));
            Assert.Contains("401", e.InnerException.Message);
            // None of the three attempts left an invoice on the server.
            Assert.Empty(firm.Invoices);
        }

        [Fact]
        public void InitializeRefusesIncompleteSettingsAndTheServiceRefusesWorkUntilInitialized()
        {
            var sync = new TwSyncService();
            // Until Initialize succeeds, work calls throw SyncServiceException.
            Assert.Throws<SyncServiceException>(() => sync.ContactExists("123456789"));
            Assert.Throws<SyncServiceException>(() => sync.SyncOnOpen(Return()));
            // A null proxy URL and an empty API key are refused as out of range; a missing map
            // file gives FileNotFoundException.
            Assert.Throws<ArgumentOutOfRangeException>(() => sync.Initialize(settings.SiteUrl, settings.ApiKey, settings.MapFilePath, "desktop", "desktop", null));
            Assert.Throws<ArgumentOutOfRangeException>(() => sync.Initialize(settings.SiteUrl, "", settings.MapFilePath, "desktop", "desktop", settings.ProxyUrl));
            Assert.Throws<FileNotFoundException>(() => sync.Initialize(settings.SiteUrl, settings.ApiKey, Path.Combine(folder, "none.xml"), "desktop", "desktop", settings.ProxyUrl));
            // Failed Initialize calls leave the service still uninitialized.
            Assert.Throws<SyncServiceException>(() => sync.ContactExists("123456789"));
        }

        [Fact]
        public void FinderReadsAndWritesTheContactOfThePackage()
        {
            var finder = new TwContactFinder(settings.MapFilePath);
            // The lowercase package name still finds the Individual definition.
            var binder = Return(package: "individual");
            // An unreadable date and a blank city are read as null, not as errors.
            binder["General|Born"] = "not a date";
            binder["General|City"] = "";
            var definition = finder.FindDefinitions(binder).Single();
            var contact = finder.Extract(binder, definition);
            // Name joins first and last name, and the TIN loses its dashes.
            Assert.Equal(new[] { "Individual", "Ann Lee", "123456789", null }, new[] { contact.EntityType, contact.Name, contact.Tin, contact.City });
            Assert.Null(contact.DateOfBirth);

            // Apply writes every mapped field: contact fields left unset become empty strings, and
            // the date is written as MM/dd/yyyy.
            finder.Apply(binder, new Contact { FirstName = "Bo", DateOfBirth = new DateTime(1975, 12, 1) }, definition);
            Assert.Equal(new[] { "Bo", "", "12/01/1975" }, new[] { binder["General|First"], binder["General|Last"], binder["General|Born"] });
            // A package type without a definition yields an empty result instead of throwing.
            Assert.Empty(finder.FindDefinitions(new Binder("Partnership")));
        }

        [Fact]
        public void FinderWritesDatesWithSlashesInACultureWithAnotherSeparator()
        {
            var culture = CultureInfo.CurrentCulture;
            // German culture formats dates with dots, so a slash result shows the finder ignores
            // the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var finder = new TwContactFinder(settings.MapFilePath);
                var binder = Return();
                finder.Apply(binder, new Contact { DateOfBirth = new DateTime(1975, 12, 1) }, finder.FindDefinitions(binder).Single());
                Assert.Equal("12/01/1975", binder["General|Born"]);
            }
            finally
            {
                // Restored in finally so later code on this thread keeps its culture.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PackageTypesMapToIFirmEntityTypesAndCharacters()
        {
            // Fiduciary maps to Other and ExemptOrgR to Non-Profit Organization. GiftTax gets null
            // and ExemptOrg an empty entity type.
            Assert.Equal("Other", "Fiduciary".PackageTypeFromPackageTypeString().IFirmEntityTypeFromPackageType());
            Assert.Equal("Non-Profit Organization", "ExemptOrgR".PackageTypeFromPackageTypeString().IFirmEntityTypeFromPackageType());
            Assert.Null("GiftTax".PackageTypeFromPackageTypeString().IFirmEntityTypeFromPackageType());
            Assert.Equal(string.Empty, "ExemptOrg".PackageTypeFromPackageTypeString().IFirmEntityTypeFromPackageType());
            // SCorp gives 'S', "XX" gives 'X', and an unknown short string gives a space.
            Assert.Equal(new[] { 'S', 'X', ' ' }, new[] { "SCorp".PackageCharFromPackageTypeString(), "XX".PackageCharFromPackageShortString(), "ZZ".PackageCharFromPackageShortString() });
            Assert.Equal(PackageType.EstateTax, "EE".PackageTypeFromPackageShortString());
            // An empty package string throws ArgumentNullException rather than a parse error.
            Assert.Throws<ArgumentNullException>(() => "".PackageTypeFromPackageTypeString());
        }

        /// <summary>
        /// Keeps the last view model it was asked to show, so Shown stays null when no dialog was
        /// requested. It answers yes only when confirm is set and at least one contact is ticked.
        /// </summary>
        sealed class Presenter : ISyncPresenter
        {
            readonly bool confirm;
            public Presenter(bool confirm) { this.confirm = confirm; }
            public ISyncContactViewModel Shown;

            public Task<bool> ShowSyncDialogAsync(ISyncContactViewModel vm)
            {
                Shown = vm;
                return Task.FromResult(confirm && vm.AtLeastOneContactChecked);
            }
        }

        /// <summary>
        /// In-memory return keyed as form|entry. Copy numbers are ignored, so every copy reads and
        /// writes the same entry.
        /// </summary>
        sealed class Binder : ITaxReturnBinder
        {
            readonly Dictionary<string, string> entries = new Dictionary<string, string>();
            public Binder(string package) { PackageTypeStr = package; }
            public string PackageTypeStr { get; }

            public string this[string key]
            {
                // Throws KeyNotFoundException for a key never set, where GetFormEntry returns null
                // instead.
                get { return entries[key]; }
                set { entries[key] = value; }
            }

            public FormEntry GetFormEntry(string formName, int formCopy, string entryName, int entryCopy)
            {
                string value;
                return entries.TryGetValue(formName + "|" + entryName, out value) ? new FormEntry { FormName = formName, EntryName = entryName, Value = value } : null;
            }

            public void SetFormEntry(string formName, int formCopy, string entryName, int entryCopy, string value)
            {
                // Adds or overwrites, so Apply can create entries the return did not hold.
                entries[formName + "|" + entryName] = value;
            }
        }
    }
}
