namespace Sollavo.Runtime.Structure.Forms.Client
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides the <see cref="FormFiller"/> (mostly) with information about forms
    /// installed on this computer, forms currently existing in the current formset
    /// or forms available to download from the web.
    /// The base type parameter works out the return type when types derive from
    /// <see cref="FormDescriptorBase{TDescriptor}"/>
    /// </summary>
    public interface IFormDescriptorCatalog<out T> where T : FormDescriptorBase<T>
    {
        /// <summary>
        /// Return metadata header information for existing children of a formset.
        /// </summary>
        IEnumerable<T> GetExistingDescriptors(IFormset formset);

        /// <summary>
        /// Return metadata header information for forms that can be added to a formset.
        /// </summary>
        IEnumerable<T> GetAddableDescriptors(IFormset formset);

        /// <summary>
        /// Return metadata header information for forms installed on the computer.
        /// </summary>
        IEnumerable<T> GetInstalledDescriptors(); 
    }
}
