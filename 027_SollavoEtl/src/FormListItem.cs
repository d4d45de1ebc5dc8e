/*
 * Holds one form instance, identified by its FormKey, together with lazily created lists of
 * friendly-name strings and element maps gathered for it. Equality and hashing use only the key,
 * so two items with the same key match in sets and dictionaries whatever data they carry.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Etl
{
    [DebuggerDisplay("FormListItem {Key.Name}:{Key.InstanceId}")]
    public class FormListItem
    {
        private IEnumerable<string> _friendlyNameData;
        private IList<ElementMap> _mapData;

        public FormListItem(
            FormKey key
            )
        {
            this.Key = key;
        }

        public FormListItem(
            string form
            , int    instance
            )
       {
            this.Key = FormKey.Create(
                form
                , instance
                );
        }

        public FormKey Key { get; private set; }

        public IEnumerable<string> FriendlyNameData
        {
            get
            {
                // Created on first read, so the property never returns null and the casts in the
                // add methods find a List.
                return _friendlyNameData = _friendlyNameData ?? new List<string>();
            }
        }

        public IEnumerable<ElementMap> ElementMapData
        {
            get
            {
                return _mapData = _mapData ?? new List<ElementMap>();
            }
        }

        public override bool Equals(
            object obj
            )
        {
            // The types must match exactly, so an instance of a derived class never equals a plain
            // FormListItem, even with the same key.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            var other = obj as FormListItem;
            return other.Key == this.Key;
        }

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }

        public void AddFriendlyNameData(
            IEnumerable<string> data
            )
        {
            ((ICollection<string>)FriendlyNameData).AddRange(data);
        }

        public void Add(
            ElementMap map
            )
        {
            ((IList<ElementMap>)ElementMapData).Add(map);
        }
    }
}
