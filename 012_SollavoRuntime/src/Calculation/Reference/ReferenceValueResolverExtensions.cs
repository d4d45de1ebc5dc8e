using Sollavo.Core.UniformId;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Calculation.Reference
{
    public static class ReferenceValueResolverExtensions
    {
        /// <summary>
        /// The id of the cell a reference points at: a cell reference holds it; a range gives its
        /// first cell when asked to, or when it is a single cell.
        /// </summary>
        public static bool TryResolveToCellUniformId(this IReferenceValueResolver<CalcValue> resolver, IReference reference, out IUniformId cellId, bool resolveMatrixRangeToFirstCell)
        {
            cellId = null;
            switch (reference?.ReferenceType)
            {
                case ReferenceType.MatrixCell:
                    cellId = reference.ReferenceUniformId;
                    return true;
                case ReferenceType.MatrixRange:
                    var range = ((IMatrixRangeReference)reference).Range;
                    if (!resolveMatrixRangeToFirstCell && !range.IsSingleCell)
                        return false;
                    cellId = reference.ReferenceUniformId.CreateChildId(FormsetUniformIdAxis.MatrixCell, range.Cell1);
                    return true;
                default:
                    return false;
            }
        }
    }
}
