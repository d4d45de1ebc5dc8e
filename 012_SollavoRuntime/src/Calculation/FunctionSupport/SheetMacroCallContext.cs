/*
 * Carries a sheet, a matrix range and the QueuUntilAfterNextRecalc flag for a sheet macro call;
 * all three are set once in the constructor and have private setters.
 */
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Structure.Forms.Active;

namespace Sollavo.Runtime.Calculation.FunctionSupport
{
    public class SheetMacroCallContext
        : ISheetMacroCallContext
    {
        public SheetMacroCallContext(IActiveSheet sheet, MatrixRange range, bool queuUntilAfterNextRecalc)
        {
            QueuUntilAfterNextRecalc = queuUntilAfterNextRecalc;
            Sheet = sheet;
            Range = range;
        }

        public bool QueuUntilAfterNextRecalc { get; private set; }

        public IActiveSheet Sheet { get; private set; }

        public MatrixRange Range { get; private set; }
    }
}
