using System.Collections.Generic;
using System.Linq;

namespace Sollavo.iFirm.Client.Contacts.Relationships
{
    public class RelationshipFinder : IRelationshipFinder
    {
        public IEnumerable<Relationship> FindRelationships(IEnumerable<ContactDiff> taxContacts)
        {
            // The primary is the diff whose definition is named "Taxpayer". If several match, the
            // first one is used.
            var primary = taxContacts.FirstOrDefault(x => x.Definition.Name == ContactDefinition.PrimaryContactName);

            if (primary == null || string.IsNullOrEmpty(primary.TaxContact.Tin))
            {//no primary, or primary is new record & does not have a TIN (i.e. is new in iFirm)) so nothing that can be done here.
                return Enumerable.Empty<Relationship>();
            }

            var result = from child in taxContacts
                         where child != primary && !string.IsNullOrEmpty(child.TaxContact.Tin)
                         let firstType = child.Definition.Name.Split(',')[0]
                         select new Relationship()
                         {
                             Id = primary.TaxContact.Tin,
                             ChildId = child.TaxContact.Tin,
                             Type = firstType
                         };
            
            return result;
        }

    }
}
