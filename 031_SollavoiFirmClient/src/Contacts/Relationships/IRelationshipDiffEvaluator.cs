using Sollavo.iFirm.Client.Contacts.Relationships;
using System.Collections.Generic;

namespace Sollavo.iFirm.Client.Contacts.Relationships
{
    ///<summary>
    ///Relationship difference evaluator interface.
    ///</summary>
    public interface IRelationshipDiffEvaluator
    {
        ///<summary>
        ///Returns relationships between contacts in iFirm and the specified sequence of taxpayer contacts.
        ///</summary>
        IEnumerable<Relationship> GetDifferences(IEnumerable<Relationship> contacts, IRelationshipService relationshipService);
    }
}
