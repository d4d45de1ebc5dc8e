namespace Sollavo.Etl.Processing
{
    /// <summary>
    /// Everything a processor needs while converting data for one target.
    /// </summary>
    public interface IDataElementProcessorContext
    {
        /// <summary>
        /// Gets the name of the target for which the data is being converted.
        /// </summary>
        string TargetName { get; }

        /// <summary>
        /// Gets the session that this target is a part of.
        /// </summary>
        IEtlSession Session { get; }

        /// <summary>
        /// Gets the binding pool for the Session's SourceConnector.
        /// </summary>
        Storage.IItemRepository<string, IBindingPool> Bindings { get; }

        /// <summary>
        /// Gets the 'original' data that was used to generate the current data.
        /// </summary>
        IDataElementSet OriginalDataSet { get; }

        /// <summary>
        /// Gets the options that is used to configure the serialization process.
        /// </summary>
        Options SerializationOptions { get; }
    }
}
