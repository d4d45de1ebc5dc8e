namespace Sollavo.Core.Model
{
    /// <summary>
    /// Lifecycle states of a view model, as described on each member.
    /// </summary>
    public enum ViewModelState
    {
        /// <summary>
        /// During fetching objects state.
        /// </summary>
        Fetching,
        /// <summary>
        /// Factory was created, but memento not applied.
        /// </summary>
        Invalid,
        /// <summary>
        /// Factory is responsible for updating composite graph.
        /// </summary>
        Active,
    }
}
