/*
 * Saves an active formset; the save settings are optional and default to null.
 */
namespace Sollavo.Runtime.Structure.Forms.StoredFormset
{
    using Active;

    public interface IFormsetSaver
    {
        void Save(IActiveFormset formset, IFormsetSaveSettings saveSettings = null);
    }
}
