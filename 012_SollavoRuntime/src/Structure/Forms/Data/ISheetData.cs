namespace Sollavo.Runtime.Structure.Forms.Data
{
    using Core.Collections;
    using Core.Metadata;
    using Core.UniformId;
    using Masters;
    using Common;

    /// <summary>
    /// Container for data for a <see cref="IFormData"/>.
    /// </summary>
    public interface ISheetData : IMetadataItemProvider, INavigableChild<IFormData, FormKey, string>, IHasModifiedFlag, ISupportsKeyChange<string>
    {
        /// <summary>
        /// Name of the spreadsheet page on which this value container refers to (string used to match to corresponding);
        /// corresponds to a name on a <see cref="IFormData"/>
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Collection of <see cref="INamedCellData{TParent,TKey}"/>s of values referred to on the sheet
        /// </summary>
        IItemProvider<string, INamedCellData<ISheetData, string>> Cells { get; }
    }
}
