/*
 * Tests the contact model and its sync helpers with xUnit: how tax identification numbers and
 * names are formatted, how JSON fields map to properties, how a definition compares and merges a
 * tax-side contact with a firm-side one, the sync dialog's tick-all selection, relationship sync,
 * and the base addresses given to services. The Definition helper builds the ContactDefinition
 * that most tests feed into ContactDiff. RelationshipSite is an in-memory relationship store, and
 * the relationship test inspects its item list after the sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Sollavo.iFirm.Client;
using Sollavo.iFirm.Client.Firm;
using Sollavo.iFirm.Client.Jobs;
using Sollavo.iFirm.Client.Portal;
using Sollavo.iFirm.Client.Contacts;
using Sollavo.iFirm.Client.Contacts.Relationships;
using Xunit;

namespace SollavoiFirmClient.Tests
{
    public class ContactTests
    {
        /// <summary>
        /// Each property name is mapped to itself, so the definition's keys are the Contact
        /// properties that comparison and merge look at; called with no arguments, the definition
        /// covers no property.
        /// </summary>
        static ContactDefinition<string> Definition(params string[] properties)
        {
            // This label is the one DescribeDifferences quotes, as the expected message in the
            // merge test shows.
            var definition = new ContactDefinition<string>("Taxpayer");
            foreach (var property in properties)
                definition.PropertyToCellMappings.Add(property, property);
            return definition;
        }

        [Fact]
        public void TinsAreKeptWithoutDashesAndShownWithThemByEntityType()
        {
            // Dashes in Ssn and Ein are expected to be dropped when stored; an individual shows
            // the SSN grouped 3-2-4, and Name is the trimmed first and last name joined by one
            // space.
            var person = new Contact { EntityType = Contact.IndividualEntityType, Ssn = "123-45-6789", Ein = "98-7654321", FirstName = " Ann", LastName = "Lee " };
            // For a non-individual entity type the EIN is the Tin and is shown grouped 2-7, and
            // Name stays null even though a first name is set.
            var company = new Contact { EntityType = "S-Corporation", Ssn = "123456789", Ein = "987654321", FirstName = "Ann" };
            Assert.Equal(new[] { "123456789", "123-45-6789", "Ann Lee" }, new[] { person.Tin, person.FormattedTin, person.Name });
            Assert.Equal(new[] { "987654321", "98-7654321", null }, new[] { company.Tin, company.FormattedTin, company.Name });
            // A value set on Name directly is read back as is, not rebuilt from the name parts.
            person.Name = "Ann B. Lee";
            Assert.Equal("Ann B. Lee", person.Name);
        }

        [Fact]
        public void AddressKeepsTheFirstOfTheEscapedLinesAndIFirmFieldsAreMappedFromJson()
        {
            // The verbatim string puts a doubled backslash into the JSON, so after JSON unescaping
            // Address receives a literal backslash-r backslash-n sequence, and it is expected to
            // keep only the text before it.
            var contact = JsonConvert.DeserializeObject<Contact>(
                @"{ ""address"": ""12 Elm St\\r\\nSuite 4"", ""clientCode"": ""LEE01"", ""postalAddressee"": ""Ms A Lee"", ""emailAddress"": ""ann@example.com"" }");
            Assert.Equal(new[] { "12 Elm St", "LEE01", "Ms A Lee", "ann@example.com" }, new[] { contact.Address, contact.Code, contact.Addressee, contact.Email });
            // A null address reads back as an empty string.
            contact.Address = null;
            Assert.Equal(string.Empty, contact.Address);
        }

        [Fact]
        public void DefinitionComparesOnlyItsPropertiesIgnoringCaseAndEmptiness()
        {
            // NoSuchProperty names no Contact property and must not count as a difference; Fax
            // differs between the two contacts but lies outside the definition.
            var definition = Definition("City", "State", "DateOfBirth", "NoSuchProperty");
            // City differs only in case, and State is empty on one side and null on the other, so
            // neither counts as a difference.
            var tax = new Contact { City = "springfield", State = "", Fax = "1", DateOfBirth = new DateTime(1980, 7, 3) };
            var iFirm = new Contact { City = "Springfield", State = null, Fax = "2", DateOfBirth = new DateTime(1980, 7, 3) };
            Assert.True(definition.AreEquivalent(tax, iFirm));
            // Two null contacts are equivalent, while one null against a real contact is not.
            Assert.True(definition.AreEquivalent(null, null));
            Assert.False(definition.AreEquivalent(tax, null));

            iFirm.DateOfBirth = null;
            Assert.False(definition.AreEquivalent(tax, iFirm));
            // Only the definition property that now differs is itemized.
            Assert.Equal(new[] { "DateOfBirth" }, definition.ItemizeDifferences(tax, iFirm));
            // Against a null contact every real property of the definition is listed, the empty
            // State included; the stable OrderBy moves DateOfBirth last, so only its position is
            // left unchecked.
            Assert.Equal(new[] { "City", "State", "DateOfBirth" }, definition.ItemizeDifferences(tax, null).OrderBy(p => p == "DateOfBirth"));
        }

        [Fact]
        public void MergeTakesTheDefinitionsPropertiesAndEntityTypeFromTheTaxSide()
        {
            var tax = new Contact { EntityType = "Individual", City = "Chicago", Email = "new@example.com" };
            var iFirm = new Contact { Id = 7, EntityType = "Other", City = "Springfield", Email = "old@example.com", Code = "LEE01" };
            // Id, Email and Code lie outside the definition, so the merge keeps the firm-side
            // values, while City and EntityType come from the tax side.
            var diff = new ContactDiff(Definition("City"), tax, iFirm);
            var merged = diff.GetMergedContact();
            Assert.Equal(new object[] { 7, "Individual", "Chicago", "old@example.com", "LEE01" }, new object[] { merged.Id, merged.EntityType, merged.City, merged.Email, merged.Code });
            // The merge has to build a new contact rather than write into the firm-side one.
            Assert.Equal("Springfield", iFirm.City);
            // With no firm-side contact, the merge result is the tax contact object itself.
            Assert.Same(tax, new ContactDiff(Definition("City"), tax, null).GetMergedContact());
            Assert.Equal("Differences found in contact Taxpayer: 'City'.", diff.DescribeDifferences());
        }

        [Fact]
        public void SyncDialogStartsWithEveryContactTickedAndUntickingAllLeavesNone()
        {
            // One diff has no firm-side contact and the other has an empty one; both are expected
            // to start selected.
            var diffs = new[] { new ContactDiff(Definition("City"), new Contact { City = "a" }, null), new ContactDiff(Definition("City"), new Contact { City = "b" }, new Contact()) };
            var vm = new SyncContactViewModelFactory().Create(SyncContactDirection.TaxToiFirm, diffs);
            Assert.True(vm.AllContactsChecked);
            Assert.Equal(diffs, vm.SelectedContacts);
            // Clearing the all-checked flag unticks each row, so no contact stays selected.
            vm.AllContactsChecked = false;
            Assert.False(vm.AtLeastOneContactChecked);
            Assert.Empty(vm.SelectedContacts);
        }

        [Fact]
        public void RelationshipSyncReturnsTheRelationshipsItAdded()
        {
            var site = new RelationshipSite();
            // The first diff's label is Taxpayer and the second's is Spouse; only the Spouse diff
            // is expected to produce a relationship, and its ChildId is that contact's Tin.
            var diffs = new[] { new ContactDiff(Definition(), new Contact { EntityType = Contact.IndividualEntityType, Ssn = "123456789" }, null),
                new ContactDiff(new ContactDefinition<string>("Spouse"), new Contact { EntityType = Contact.IndividualEntityType, Ssn = "987654321" }, null) };

            // The same site serves as the evaluator's source and as the target of the adds; Result
            // blocks until the sync completes.
            var added = new RelationshipSyncService(new RelationshipFinder(), new RelationshipDiffEvaluator(site)).AddRelationshipsAsync(diffs, site).Result;

            Assert.Equal("987654321", Assert.Single(added).ChildId);
            // The returned relationship is the very object that AddAsync stored.
            Assert.Same(added.Single(), Assert.Single(site.Items));
        }

        [Fact]
        public void ServicesMadeWithoutAModeGoStraightToTheSite()
        {
            // Each expected base address below is built from the site Uri, never from the proxy
            // Uri given to the factory.
            var factory = new OAuth1ServiceFactory(new Uri("http://127.0.0.1:1/proxy/"), "desktop");
            var site = new Uri("http://127.0.0.1:2/");
            // The firm and portal services append their own API paths to the site, while the job
            // service's base address is the site itself.
            Assert.Equal(new Uri(site, "fe/api/us/1.0/"), ((FirmService)factory.CreateFirmService(site, "FIRM-API-KEY-1")).Client.BaseAddress);
            Assert.Equal(site, ((JobService)factory.CreateJobService(site, "FIRM-API-KEY-1")).Client.BaseAddress);
            Assert.Equal(new Uri(site, "crm/api/1.0/"), ((PortalService)factory.CreatePortalService(site, "FIRM-API-KEY-1")).Client.BaseAddress);
        }

        /// <summary>The firm site's relationships.</summary>
        sealed class RelationshipSite : IRelationshipService
        {
            /// <summary>
            /// Public so the test can see what AddAsync stored.
            /// </summary>
            public readonly List<Relationship> Items = new List<Relationship>();
            /// <summary>
            /// Matches each relationship's Id against the tin; ToList copies the matches before
            /// they become an observable.
            /// </summary>
            public IObservable<Relationship> GetByTinAsync(string tin) { return Items.Where(r => r.Id == tin).ToList().ToObservable(); }
            /// <summary>
            /// Completes at once; update and delete do nothing.
            /// </summary>
            public Task AddAsync(Relationship relationship) { Items.Add(relationship); return Task.FromResult(0); }
            public Task UpdateAsync(Relationship relationship) { return Task.FromResult(0); }
            public Task DeleteAsync(Relationship relationship) { return Task.FromResult(0); }
        }
    }
}
