namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Defines an interface that contains members to enable a sub-set of non-Client applications to not implement this internal interface.
    /// </summary>
    public interface IInternalViewModel
    {
        /// <summary>
        /// Closes the view model without going through the owning formset view.
        /// </summary>
        void InternalClose();
        /// <summary>
        /// Assigns the index that the view reports through its Index property.
        /// </summary>
        void SetIndex(int idx);
    }
}
