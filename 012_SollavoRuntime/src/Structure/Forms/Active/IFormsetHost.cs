namespace Sollavo.Runtime.Structure.Forms.Active
{
    using Core.Collections;

    /// <summary>
    /// A host capable of holding <see cref="IActiveFormset"/>s;
    /// The current <see cref="FormsetManager"/> is a classic example.
    /// </summary>
    public interface IFormsetHost
    {
        /// <summary>
        /// Formsets held by this host, keyed by string.
        /// </summary>
        IItemProvider<string, IActiveFormset> Formsets { get; }
    }
}
