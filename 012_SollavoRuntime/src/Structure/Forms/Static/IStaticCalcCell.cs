namespace Sollavo.Runtime.Structure.Forms.Static
{
    using Core;
    using Core.Collections;
    using Core.Matrix;
    using Core.Metadata;
    using Core.UniformId;
    
    /// <summary>
    /// Model-element based spreadsheet cell; together with <see cref="IStaticCalcSheet"/> this members of the Formset Definition (model),
    /// discoverable from a client key; holds model-element-based data; supplies the calculation storage for cells on RuntimeSheets.
    /// </summary>
    public interface IStaticCalcCell : IMetadataItemProvider, INavigableChild<IStaticCalcSheet, string, MatrixPos>
    {
        /// <summary>
        /// Alternate reference name for this cell.
        /// </summary>
        IUniformId DataBindingName { get; set; }

        /// <summary>
        /// Primary formula record for this calculation location.
        /// </summary>
        IStaticFormulaSlot PrimaryFormula { get; }

        /// <summary>
        /// Additional formula records for this calculation location;
        /// used for limited circumstances.
        /// </summary>
        IItemProvider<string, IStaticFormulaSlot> FormulaSlots { get; }

    }
}
