namespace Sollavo.Runtime.Structure.Forms.Static
{
    using Sollavo.Core;
    using Sollavo.Core.UniformId;
    using Core.Collections;
    using Core.Matrix;
    using Core.Metadata;

    using Masters;

    /// <summary>
    /// Model-element based spreadsheet sheet; together with <see cref="IStaticCalcCell" /> this members of the Formset Definition (model),
    /// discoverable from a client key; holds model-element-based data.
    /// </summary>
    public interface IStaticCalcSheet : IMetadataItemProvider, INavigableChild<IStaticCalcForm, FormMasterId, string>, ISupportsKeyChange<string>
    {
        /// <summary>
        /// Sheet name, which is also its key within the form.
        /// </summary>
        string Name { get; }

        IMatrix<IStaticCalcCell> SpreadsheetCells { get; }

        IItemProvider<string, IStaticCalcNamedReference> NamedReferences { get; }
    }
}
