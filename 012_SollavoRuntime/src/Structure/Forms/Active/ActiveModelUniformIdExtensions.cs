/*
 * Extension methods that pull one typed component out of a uniform id. Each asks for the parent id
 * on a single formset axis and reads that segment's value, returning a sentinel when the id has no
 * such ancestor.
 */
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Active
{
    public static class ActiveModelUniformIdExtensions
    {
        public static MatrixPos GetCellPosition(this IUniformId id)
        {
            var segment = id.GetParentId(FormsetUniformIdAxis.MatrixCell);
            // A missing cell segment yields MatrixPos.InvalidCell rather than an exception, so
            // callers must test for that value.
            if (segment == null) return MatrixPos.InvalidCell;
            return segment.Segment.GetValue<MatrixPos>();
        }

        public static string GetSheetName(this IUniformId id)
        {
            var segment = id.GetParentId(FormsetUniformIdAxis.Sheet);
            if (segment == null) return null;
            return segment.Segment.GetValue<string>();
        }

        public static FormKey GetFormKey(this IUniformId id)
        {
            var segment = id.GetParentId(FormsetUniformIdAxis.FormInstance);
            if (segment == null) return FormKey.Null;
            return segment.Segment.GetValue<FormKey>();
        }
    }
}
