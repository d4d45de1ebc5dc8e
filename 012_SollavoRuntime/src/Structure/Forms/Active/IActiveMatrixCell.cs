namespace Sollavo.Runtime.Structure.Forms.Active
{
    using Sollavo.Core.Matrix;
    using Sollavo.Core.UniformId;

    /// <summary>
    /// A cell of an active sheet, at its position in the sheet's matrix.
    /// </summary>
    public interface IActiveMatrixCell : IActiveCell, INavigableChild<IActiveSheet, string, MatrixPos>
    {
        MatrixPos Position { get; }
    }
}
