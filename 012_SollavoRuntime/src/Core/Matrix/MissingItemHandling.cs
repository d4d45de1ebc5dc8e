namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// What a walk over positions gives where a matrix holds no item.
    /// </summary>
    public enum MissingItemHandling
    {
        /// <summary>
        /// The matrix makes the item, as GetOrCreateItem does.
        /// </summary>
        Default,

        /// <summary>
        /// The position comes with the default item (null).
        /// </summary>
        NullItem,

        /// <summary>
        /// The position is left out.
        /// </summary>
        SkipItem
    }
}
