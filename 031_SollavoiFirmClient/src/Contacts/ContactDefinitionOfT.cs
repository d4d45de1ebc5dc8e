namespace Sollavo.iFirm.Client.Contacts
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A definition whose property mappings carry a value of type T for each contact property.
    /// </summary>
    [Serializable]
    public class ContactDefinition<T> : ContactDefinition
    {
        public ContactDefinition(string name)
            : base(name)
        {
            PropertyToCellMappings = new Dictionary<string, T>();
        }

        /// <summary>
        /// Contact properties (e.g. .Name or .Address) and their corresponding cell mappings (e.g 'A1:5' or 'MY_NAMED_RANGE')
        /// </summary>
        public IDictionary<string, T> PropertyToCellMappings { get; private set; }

        /// <summary>
        /// List of properties of contact. 
        /// </summary>
        public override IEnumerable<string> ContactProperties => PropertyToCellMappings.Keys;
    }
}
