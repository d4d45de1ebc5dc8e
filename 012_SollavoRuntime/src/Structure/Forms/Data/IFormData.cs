namespace Sollavo.Runtime.Structure.Forms.Data
{
    using Core.Collections;
    using Core.Metadata;
    using Core.UniformId;
    using Sollavo.Core;
    using Masters;
    using Common;

    /// <summary>
    /// Container for data for a <see cref="IFormsetData"/>.
    /// </summary>
    public interface IFormData : IMetadataItemProvider, INavigableChild<IFormsetData, string, FormKey>, IHasModifiedFlag, ISupportsKeyChange<FormKey>
    {
        /// <summary>
        /// Master on which the form is based.
        /// </summary>
        FormMasterId MasterId { get; set;}

        /// <summary>
        /// Formset-like list of <see cref="ISheetData"/> containing sheet data information.
        /// </summary>
        IItemProvider<string, ISheetData> Sheets { get; }

        /// <summary>
        /// Collection of form values (inputs).
        /// </summary>
        IItemProvider<string, INamedCellData<IFormData, FormKey>> Cells { get; }
    }
}
