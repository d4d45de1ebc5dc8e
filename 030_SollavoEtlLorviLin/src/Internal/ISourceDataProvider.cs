namespace Sollavo.Etl.LorviLin.Internal
{
    /// <summary>
    /// Provides LorviLin Source data pool that Engine binds to.
    /// </summary>
    public interface ISourceDataProvider
    {
        /// <summary>
        /// Source data pool the engine binds to.
        /// </summary>
        IDataElementSet Data { get; }
        /// <summary>
        /// Bindings the engine resolves against Data.
        /// </summary>
        IBindingPool BindingPool { get; }
    }
}
