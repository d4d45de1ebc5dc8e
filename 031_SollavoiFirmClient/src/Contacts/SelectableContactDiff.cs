/*
 * Wraps a contact diff for selection in the sync dialog. DisplayContact shows the iFirm contact
 * only for the iFirmToTax direction, and the tax contact for any other direction.
 */
using Sollavo.Core.Model;

namespace Sollavo.iFirm.Client.Contacts
{
    internal class SelectableContactDiff : Selectable<ContactDiff>
    {
        private readonly SyncContactDirection _direction;
        
        public SelectableContactDiff(SyncContactDirection direction, ContactDiff item)
            : base(item)
        {
            _direction = direction;
        }

        public Contact DisplayContact
        {
            get { return _direction != SyncContactDirection.iFirmToTax ? base.Item.TaxContact : base.Item.IFirmContact; }
        }
    }
}
