namespace Sollavo.Runtime.Structure.Forms.Client
{
    using System.ComponentModel;

    /// <summary>
    /// Hidden from editor browsing; meant for repositories rather than application code.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IHasPersistableFormsetData
    {
        /// <summary>
        /// Return pertinent persistance values for this formset to allow
        /// a <see cref="IStoredFormsetRepository"/> to save it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        IPersistableFormsetData GetPeristableData();
    }
}
