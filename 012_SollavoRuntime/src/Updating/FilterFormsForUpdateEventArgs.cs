/*
 * Event arguments that carry a sequence of stored item descriptors to a handler, along with an
 * initially empty list the handler fills with the ones it picks. The class only holds the two
 * collections and does no filtering itself.
 */
using System;
using System.Collections.Generic;
using Sollavo.Runtime.Structure.Generic.StoredItem;

namespace Sollavo.Runtime.Updating
{
    public class FilterFormsForUpdateEventArgs : EventArgs
    {
        private readonly IEnumerable<IStoredItemDescriptor>
            _formMasterMetadataDescriptors;

        private readonly List<IStoredItemDescriptor>
            _filteredDescriptors = new List<IStoredItemDescriptor>();

        public FilterFormsForUpdateEventArgs(
            IEnumerable<IStoredItemDescriptor>
                formMasterMetadataDescriptors)
        {
            // The reference is stored as given, so Forms enumerates whatever the caller passed.
            _formMasterMetadataDescriptors =
                formMasterMetadataDescriptors;
        }

        public IEnumerable<IStoredItemDescriptor> Forms
        {
            get { return _formMasterMetadataDescriptors; }
        }

        public List<IStoredItemDescriptor> Filtered
        {
            get { return _filteredDescriptors; }
        }
    }
}
