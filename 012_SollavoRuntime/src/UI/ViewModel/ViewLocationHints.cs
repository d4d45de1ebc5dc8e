namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Specifies "hints" for affecting methods that return coordinates, cells, and other properties.
    /// </summary>
    public enum ViewLocationHints
    {
        /// <summary>
        /// Default is the only defined hint, so no special treatment is requested.
        /// </summary>
        Default = 0
    }
}
