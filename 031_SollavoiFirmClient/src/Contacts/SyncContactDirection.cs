/*
 * Names which side of a contact sync is copied to the other.
 */
namespace Sollavo.iFirm.Client.Contacts {
    public enum SyncContactDirection {
        TaxToiFirm,
        iFirmToTax
    }
}
