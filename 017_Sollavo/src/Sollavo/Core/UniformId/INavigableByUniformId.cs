namespace Sollavo.Core.UniformId
{
    /// <summary>
    /// Represents an element that can be navigated using a <see cref="UniformId"/>.
    /// The element itself <see cref="INavigableByUniformId"/>  is created using a <see cref="IUniformId.Segment"/>,
    /// while the element's children <see cref="INavigable<TKey>{TKey}"/> are created using a <see cref="IUniformId"/>.
    /// </summary>
    public interface INavigableByUniformId : IHasUniformId
    {
        /// <summary>
        /// Navigates one level up; GetChild resolves a single segment below this element.
        /// </summary>
        INavigableByUniformId ParentNavigator { get; }
        /// <summary>
        /// Returns the child addressed by one segment, not by a full uniform id.
        /// </summary>
        IHasUniformId GetChild(IUniformIdSegment segment);
    }
}
