using System.Collections.Generic;

namespace Sollavo.iFirm.Client.Contacts
{
    ///<summary>
    ///Contact finder interface.
    ///</summary>
    public interface IContactFinder<TSource>
    {
        ///<summary>
        ///Finds contacts in the specifed source.
        ///</summary>
        IEnumerable<ContactDefinition> FindDefinitions(TSource source);

        ///<summary>
        ///Applies specified contact to the specified destination.
        ///</summary>
        void Apply(TSource destination, Contact contact, ContactDefinition definition);

        ///<summary>
        /// Extract a contact using the specified definition from the source.
        ///</summary>
        Contact Extract(TSource source, ContactDefinition definition);
    }
}
