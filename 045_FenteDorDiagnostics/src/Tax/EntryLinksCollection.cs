/*
 * Keeps a list of entry links that accepts only IEntryLink items and can build a link from its
 * parts. The six-argument Add wraps the names and copies in FormId and EntryId, then passes the
 * result of EntryLink.CreateEntryLink to the list; that result is null when the form name is empty
 * and its copy is 0.
 */
using System;
using System.Collections;
using System.Globalization;

using Core = FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax {
    public class EntryLinksCollection : Core.TypedCollection, IEntryLinksCollection {
        /// <summary>
        /// null is not an IEntryLink, so a null value gets the same ArgumentException as a value of
        /// another type.
        /// </summary>
        protected override void CheckType(object value) {
            if (!(value is IEntryLink)) {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture, 
                        "value must be of {0} type.",
                        typeof(IEntryLink).ToString()));
            }
        }

        public IEntryLink this[int index]
        {
            get { return (IEntryLink)List[index]; }
            set { List[index] = value; }
        }

        public void CopyTo(IEntryLink[] array, int index) {
            ((ICollection)this).CopyTo(array, index);
        }

        public int Add(IEntryLink value)
        {
            return List.Add(value);
        }

        public int Add(string elementReference, string moduleName, string formName, int formCopy, string entryName, int entryCopy) {
            FormId formId = new FormId(formName, formCopy);
            EntryId entryId = new EntryId(elementReference, entryName, entryCopy);
            // For an empty form name with copy 0, CreateEntryLink returns null, and that null goes
            // to List.Add unchanged.
            IEntryLink entryLink = EntryLink.CreateEntryLink(moduleName, formId, entryId);
            return List.Add(entryLink);
        }
        
        /// <summary>
        /// EntryLink does not override Equals, so IndexOf, Contains and Remove match links by
        /// reference; a new link built from the same values is not found.
        /// </summary>
        public int IndexOf(IEntryLink value)
        {
            return List.IndexOf(value);
        }
    
        public void Insert(int index, IEntryLink value)
        {
            List.Insert(index, value);
        }
    
        public void Remove(IEntryLink value)
        {
            List.Remove(value);
        }

        public bool Contains(IEntryLink value)
        {
            return List.Contains(value);
        }
    }
}
