/*
 * Turns a stored formset into an active, in-memory formset instance.
 */
namespace Sollavo.Runtime.Structure.Forms.Active
{
    using StoredFormset;

    public interface IFormsetLoader
    {
        IActiveFormset Load(IStoredFormset storedFormset);
    }
}
