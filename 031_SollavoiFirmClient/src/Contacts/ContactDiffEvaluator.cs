/*
 * Finds contact differences for one source. Each contact definition the finder reports is
 * extracted, and those with a TIN are looked up in iFirm. A ContactDiff is emitted for each pair
 * that the definition does not call equivalent.
 */
using System;
using System.Linq;
using System.Reactive.Linq;

namespace Sollavo.iFirm.Client.Contacts
{
    public class ContactDiffEvaluator<T> : IContactDiffEvaluator<T>
    {
        private readonly IContactFinder<T> _finder;
        private readonly IContactService _service;
        
        public ContactDiffEvaluator(IContactFinder<T> finder, IContactService service)
        {
            _service = service;
            _finder = finder;
        }

        public IObservable<ContactDiff> GetDifferences(T source)
        {
            var bundles = from definition in _finder.FindDefinitions(source).ToObservable()
                select new { definition, taxContact = _finder.Extract(source, definition) };
            // Extracted contacts that are null or lack a TIN are dropped before any lookup.
            // Results arrive in the order the lookups complete, not in definition order.
            var matches = from x in bundles
                where x.taxContact != null && !string.IsNullOrEmpty(x.taxContact.Tin)
                from ifirmContact in _service.GetByTinAsync(x.taxContact.Tin)
                select new { bundle = x, ifirmContact };
            var differences = from x in matches
                where !x.bundle.definition.AreEquivalent(x.bundle.taxContact, x.ifirmContact)
                select new ContactDiff(x.bundle.definition, x.bundle.taxContact, x.ifirmContact);
            return differences;
        }
    }
}
