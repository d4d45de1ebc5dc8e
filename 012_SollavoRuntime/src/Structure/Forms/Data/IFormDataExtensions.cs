/*
 * Resolves a cell id to cell data within form data, accepting only ids whose parent segment lies
 * on the current-form axis and throwing for anything else.
 */
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Data
{
    public static class IFormDataExtensions
    {
        public static ICellData ResolveCellData(
            this IFormData formData,
            IUniformId uniformId
            )
        {
            // The id must have a parent, whose axis decides the case; the id's own segment value,
            // as a string, is the cell key.
            UniformIdAxis axis = uniformId.Parent.Segment.Axis;
            if (axis == FormsetUniformIdAxis.CurrentForm)
            {
                string key = uniformId.Segment.GetValue<string>();
                return formData.Cells.GetItem(key, true);
            }
            throw new CalcRuntimeException("CellDataResolution across forms is not supported.");
        }
    }
}
