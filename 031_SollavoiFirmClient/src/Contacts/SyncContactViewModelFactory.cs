/*
 * Exported through MEF as the ISyncContactViewModelFactory; each Create call builds a new view
 * model for the given direction and diffs.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Sollavo.iFirm.Client.Contacts
{
    [Export(typeof(ISyncContactViewModelFactory))]
    public class SyncContactViewModelFactory : ISyncContactViewModelFactory
    {
        public ISyncContactViewModel Create(SyncContactDirection direction, IEnumerable<ContactDiff> contacts)
        {
            return new SyncContactViewModel(direction, contacts);
        }
    }
}
