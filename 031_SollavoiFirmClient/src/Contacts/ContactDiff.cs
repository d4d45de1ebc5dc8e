/*
 * Pairs a tax-side contact with its iFirm counterpart under one ContactDefinition. It produces a
 * merged contact or a summary of differences by delegating to that definition.
 */
namespace Sollavo.iFirm.Client.Contacts
{
    using System;
    using System.Reflection;

    [Serializable]
    public class ContactDiff
    {
        public ContactDiff(ContactDefinition definition, Contact taxContact, Contact ifirmContact)
        {
            Definition = definition;
            TaxContact = taxContact;
            IFirmContact = ifirmContact;
        }

        public Contact IFirmContact { get; private set; }

        public Contact TaxContact { get; private set; }

        public ContactDefinition Definition { get; private set; }

        public Contact GetMergedContact()
        {
            // Without an iFirm contact, the tax contact object itself is returned, not a copy.
            if (IFirmContact == null)
            {
                return TaxContact;
            }

            // Writable iFirm properties are copied onto a fresh contact and share their
            // references, so the merge below overwrites the copy rather than IFirmContact.
            var immutableContact = new Contact();
            var properties = typeof(Contact).GetProperties();

            foreach (var property in properties)
            {
                if (property.CanWrite == false)
                {
                    continue;
                }

                var value = property.GetValue(IFirmContact);

                property.SetValue(immutableContact, value);
            }

            return Definition.GetMergedContact(immutableContact, TaxContact);
        }

        public string DescribeDifferences()
        {
            var differentProperties = Definition.ItemizeDifferences(TaxContact, IFirmContact);

            // For example: Differences found in contact Taxpayer: 'City', 'State'.
            return $"Differences found in contact {Definition.Name}: '{string.Join("', '", differentProperties)}'.";
        }
    }
}
