namespace Sollavo.Runtime.Structure.Forms.Active
{
    /// <summary>
    /// Provides information about the current state of the view model to the formset.
    /// </summary>
    public interface IActiveViewModelInfoProvider
    {
        /// <summary>
        /// Record currently selected in the view, which the formset reads back from the view model.
        /// </summary>
        int SelectedRecordNum { get; }
    }
}
