/*
 * Extends contact diffing with relationships. The source's tax contacts become placeholders, and
 * the primary contact's iFirm relationships add placeholders for related contacts. Every distinct
 * placeholder with a TIN is then looked up in iFirm and reported when its definition finds the
 * pair not equivalent. Tax placeholders are built eagerly when GetDifferences is called, while the
 * relationship and contact lookups run only when the returned observable is subscribed.
 */
using Sollavo.iFirm.Client.Contacts.Relationships;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;

namespace Sollavo.iFirm.Client.Contacts
{
    public class ContactDiffEvaluatorWithRelationships<T> : IContactDiffEvaluator<T>
    {
        private readonly IContactFinder<T> _finder;
        private readonly IContactService _contactService;
        private readonly IRelationshipService _relationshipService;

        public ContactDiffEvaluatorWithRelationships(IContactFinder<T> finder, IContactService contactService, IRelationshipService relationshipService)
        {
            _relationshipService = relationshipService;
            _contactService = contactService;
            _finder = finder;
        }

        public IObservable<ContactDiff> GetDifferences(T source)
        {
            var taxContactsPlaceholder = GetTaxContactPlaceholders(source);
            var relatedContactPlaceholder = GetRelatedContactPlaceholders(taxContactsPlaceholder);
            var allContactPlaceholders = GetAllContactPlaceholders(taxContactsPlaceholder, relatedContactPlaceholder);

            // Placeholders added from relationships carry a null Contact, so the definition
            // compares a missing tax contact with whatever iFirm returns for that TIN.
            var contactDiffs = from t in allContactPlaceholders
                                                .SelectMany(t => _contactService.GetByTinAsync(t.Tin), (t, c) => new { t, c })
                               where !t.t.Definition.AreEquivalent(t.t.Contact, t.c)
                               select new ContactDiff(t.t.Definition, t.t.Contact, t.c);

            return contactDiffs;
        }

        /// <summary>
        /// Tax placeholders without a TIN are left out here, but GetBestDefinition could still use
        /// them as empty slots. Concat subscribes to the relationship stream only after the tax
        /// placeholders finish. Distinct then drops repeats by value equality, for example a
        /// relationship whose child TIN matches an existing tax contact and so returns that same
        /// placeholder.
        /// </summary>
        private static IObservable<ContactPlaceholder> GetAllContactPlaceholders(IList<ContactPlaceholder> taxContactsPlaceholder, IObservable<ContactPlaceholder> relatedContactPlaceholders)
        {
            var taxContactPlaceholders = taxContactsPlaceholder.Where(p => !string.IsNullOrEmpty(p.Tin)).ToObservable();
            var combinedContactPlaceholders = taxContactPlaceholders.Concat(relatedContactPlaceholders);
            return combinedContactPlaceholders.Distinct();
        }

        /// <summary>
        /// Keeps every definition even when Extract gives null. The TIN is then null, and the
        /// placeholder can later be filled from a relationship.
        /// </summary>
        private IList<ContactPlaceholder> GetTaxContactPlaceholders(T source)
        {
            var taxContacts = from definition in _finder.FindDefinitions(source)
                              select new { d = definition, c = _finder.Extract(source, definition) } into b
                              select new ContactPlaceholder(b.d, b.c?.Tin, b.c);
            return taxContacts.ToList();
        }

        private IObservable<ContactPlaceholder> GetRelatedContactPlaceholders(IList<ContactPlaceholder> taxContactsPlaceholder)
        {
            // SingleOrDefault throws if more than one placeholder uses the primary contact
            // definition name.
            var taxpayerContact = taxContactsPlaceholder.SingleOrDefault(x => x.Definition.Name == ContactDefinition.PrimaryContactName);

            // Without a primary TIN no relationship request is made. Relationships with no child
            // id, or with no matching definition, produce nothing.
            var relatedContacts = from r in (string.IsNullOrEmpty(taxpayerContact?.Tin) ? Observable.Empty<Relationship>() : _relationshipService.GetByTinAsync(taxpayerContact.Tin)).Where(r => !string.IsNullOrEmpty(r.ChildId))
                                  select new { r, bestDefinition = GetBestDefinition(taxContactsPlaceholder, r) } into b
                                  where b.bestDefinition != null
                                  select b.bestDefinition;

            return relatedContacts;
        }

        /// <summary>
        /// Prefers the tax placeholder whose TIN equals the child id. Otherwise it takes the first
        /// TIN-less placeholder whose definition name, split on commas, lists the relationship
        /// type, and returns a new placeholder with that definition, the child id as TIN and no
        /// contact. For example, a definition named "Spouse,Partner" with type "Partner" uses that
        /// slot. Several relationships of one type reuse the same slot, each with its own TIN.
        /// </summary>
        private static ContactPlaceholder GetBestDefinition(IEnumerable<ContactPlaceholder> taxContacts, Relationship relationship)
        {
            var match = taxContacts.FirstOrDefault(t => t.Tin == relationship.ChildId);

            if (match == null)
            {
                match = taxContacts.FirstOrDefault(t => t.Definition.Name.Split(',').Contains(relationship.Type) && string.IsNullOrEmpty(t.Tin));

                if (match != null)
                {
                    match = new ContactPlaceholder(match.Definition, relationship.ChildId, null);
                }
            }

            return match;
        }

        [DebuggerDisplay("\\{ Definition = {Definition}, Tin = {Tin}, Contact = {Contact} \\}")]
        private sealed class ContactPlaceholder : IEquatable<ContactPlaceholder>
        {
            private readonly ContactDefinition _definition;
            private readonly string _tin;
            private readonly Contact _contact;

            public ContactPlaceholder(ContactDefinition definition, string tin, Contact contact)
            {
                _definition = definition;
                _tin = tin;
                _contact = contact;
            }

            public override bool Equals(object obj)
            {
                return obj is ContactPlaceholder && Equals((ContactPlaceholder)obj);
            }

            public bool Equals(ContactPlaceholder obj)
            {
                if (obj == null) return false;

                if (!Equals(_definition, obj._definition)) return false;
                if (!Equals(_tin, obj._tin)) return false;
                if (!Equals(_contact, obj._contact)) return false;
                return true;
            }

            public override int GetHashCode()
            {
                return 0 ^
                    (Equals(null, _definition) ? 0 : _definition.GetHashCode()) ^
                    (Equals(null, _tin) ? 0 : _tin.GetHashCode()) ^
                    (Equals(null, _contact) ? 0 : _contact.GetHashCode());
            }

            public override string ToString()
            {
                return string.Format("{{ Definition = {0}, Tin = {1}, Contact = {2} }}", _definition, _tin, _contact);
            }

            public ContactDefinition Definition { get { return _definition; } }
            public string Tin { get { return _tin; } }
            public Contact Contact { get { return _contact; } }
        }
    }
}
