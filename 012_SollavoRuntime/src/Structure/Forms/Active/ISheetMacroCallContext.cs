namespace Sollavo.Runtime.Structure.Forms.Active
{
    using Core.Matrix;

    /// <summary>
    /// The sheet and range a macro call works on, and whether it waits for the next recalculation.
    /// </summary>
    public interface ISheetMacroCallContext
    {
        bool QueuUntilAfterNextRecalc { get; }

        IActiveSheet Sheet { get; }

        MatrixRange Range { get; }
    }
}
