/*
 * Compares and merges two contacts over a set of property names that subclasses supply through
 * ContactProperties. Names are matched to Contact's public properties by reflection, and names
 * that match no property are ignored. A subclass may narrow the set for each contact by overriding
 * FilterForContactType. String values compare leniently: null equals empty and letter case is
 * ignored.
 */
namespace Sollavo.iFirm.Client.Contacts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    [Serializable]
    public abstract class ContactDefinition
    {
        public const string PrimaryContactName = "Taxpayer";

        public abstract IEnumerable<string> ContactProperties { get; }

        public ContactDefinition(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        protected virtual IEnumerable<string> FilterForContactType(Contact taxContact, IEnumerable<string> properties)
        {
            return properties;
        }

        public virtual bool AreEquivalent(Contact taxContact, Contact iFirmContact)
        {
            // Both null count as equivalent; exactly one null does not.
            if (taxContact == null || iFirmContact == null)
            {
                return (taxContact == null) && (iFirmContact == null);
            }

            // Each listed property must match; when no property is listed, All returns true.
            return iFirmContact.GetType().GetProperties()
                .Join(this.FilterForContactType(taxContact, this.ContactProperties), p => p.Name, d => d, (p, d) => p)
                .ToList()                                 
                .All(p => PropertiesAreEqual(p, taxContact, iFirmContact));
        }

        public IEnumerable<string> ItemizeDifferences(Contact taxContact, Contact iFirmContact)
        {
            if (taxContact == null && iFirmContact == null)
            {
                return Enumerable.Empty<string>();
            }

            // Reflects on whichever contact is present, so a single null side still yields the
            // property list.
            var commonProperties = (iFirmContact ?? taxContact).GetType().GetProperties()
                .Join(
                    this.FilterForContactType(taxContact, this.ContactProperties),
                    p => p.Name,
                    d => d,
                    (p, d) => p)
                .ToList();

            // When one side is missing, every listed property that exists counts as different.
            if (taxContact == null || iFirmContact == null)
            {
                return commonProperties.Select(p => p.Name);
            }

            return commonProperties.Where(p => !PropertiesAreEqual(p, taxContact, iFirmContact)).Select(p => p.Name);
        }

        public virtual Contact GetMergedContact(Contact targetContact, Contact sourceContact)
        {
            if (sourceContact == null)
            {
                throw new ArgumentNullException("sourceContact");
            }

            if (targetContact == null)
            {
                throw new ArgumentNullException("targetContact");
            }

            // The filter is applied to the source contact. Read-only names such as Tin are
            // skipped, and null source values overwrite target values. The target is changed in
            // place.
            var properties = this.FilterForContactType(sourceContact, this.ContactProperties)
                .Select(key => new { key, p = typeof(Contact).GetProperty(key) })
                .Where(b => b.p != null && b.p.CanWrite)
                .Select(b => b.p);

            foreach (var p in properties)
            {
                var value = p.GetValue(sourceContact);
                p.SetValue(targetContact, value);
            }

            // EntityType is always copied from the source at the end, even when it is not a listed
            // property.
            if (sourceContact.EntityType != targetContact.EntityType)
            {
                targetContact.EntityType = sourceContact.EntityType;
            }

            return targetContact;
        }

        private static bool PropertiesAreEqual(PropertyInfo p, Contact taxContact, Contact iFirmContact)
        {
            var taxValue = p.GetValue(taxContact);
            var iFirmValue = p.GetValue(iFirmContact);

            if (p.PropertyType == typeof(string))
            {
                return StringPropertiesAreEqual(taxValue as string, iFirmValue as string);
            }

            // Non-string values use the tax side's Equals, so boxed dates compare by value; a null
            // tax value matches only null.
            if (taxValue != null)
            {
                return taxValue.Equals(iFirmValue);
            } 

            return iFirmValue == null;
        }

        private static bool StringPropertiesAreEqual(string taxValue, string iFirmValue)
        {
            // For example, null against "" is true, and "Main St" against "MAIN ST" is true under
            // the current culture.
            return (string.IsNullOrEmpty(taxValue) && string.IsNullOrEmpty(iFirmValue))
                || string.Equals(taxValue, iFirmValue, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
