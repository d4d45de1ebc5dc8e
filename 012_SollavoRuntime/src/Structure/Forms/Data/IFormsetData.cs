namespace Sollavo.Runtime.Structure.Forms.Data
 {
     using Core.Collections;
     using Core.Metadata;
     using Core.UniformId;
     using Sollavo.Core;
     using Sollavo.Core.Values;
    
    using Masters;
    using StoredFormset;
    using Common;

    /// <summary>
     /// Container for data used to populate a <see cref="IFormsetData"/>.
     /// </summary>
    public interface IFormsetData : IMetadataItemProvider, IHasModifiedFlag, INavigable<string>, ISupportsKeyChange<string>
    {
        /// <summary>
        /// List of <see cref="INamedCellData"/> cells containing information for underlying model.
        /// </summary>
        /// <value>The value inputs.</value>
        new IItemProvider<string, INamedCellData<IFormsetData, string>> Cells { get; }

        /// <summary>
        /// List of <see cref="IFormData"/>s containing <see cref="IFormsetData"/>s for underlying model.
        /// </summary>
        /// <value>The forms.</value>
        IItemProvider<FormKey, IFormData> Forms { get; }

        /// <summary>
        /// Any file attachments available for this formset.
        /// </summary>
        /// <value>The attachments.</value>
        IItemProvider<Variant, IAttachment> Attachments { get; }
    }
}
