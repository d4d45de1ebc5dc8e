using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Exposes methods for persisting ui specific data with an IFormsetView (including each contained IFormView and
    /// associated ISheetViews).
    /// </summary>
    public interface IViewStateStore
    {
        /// <summary>
        /// Provides a mechanism to store Form specific state information in the FormsetView as a general purpose store.
        /// </summary>
        void SetActiveFormInformation(FormKey activeForm);

        /// <summary>
        /// Records the form that was active before the current one, so its state can be restored.
        /// </summary>
        void SetPriorActiveInformation(FormKey priorActiveForm);
    }
}
