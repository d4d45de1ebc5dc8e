/*
 * Resolves a cell id to cell data from a sheet, using the axis of the id's parent segment to
 * choose this sheet, a named sheet in the same form, or the parent's own resolution.
 */
using System;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Active;

namespace Sollavo.Runtime.Structure.Forms.Data
{
    public static class ISheetDataExtensions
    {
        private static bool FormAxisIsCurrentForm(
            IUniformId uniformId
            )
        {
            // Returns true when some ancestor of the id lies on the current-form axis.
            return uniformId.GetParentId(FormsetUniformIdAxis.CurrentForm) != null;
        }

        public static ICellData ResolveCellData(
            this ISheetData sheetData,
            IUniformId uniformId
            )
        {
            // In every branch the cell key is the string value of the id's last segment.
            string key = uniformId.Segment.GetValue<string>();

            UniformIdAxis axis = uniformId.Parent.Segment.Axis;

            if (axis == FormsetUniformIdAxis.CurrentSheet)
                return sheetData.Cells.GetItem(key, true);
            if (axis == FormsetUniformIdAxis.Sheet)
            {
                // Sheet ids that are not under the current form are handed to the parent's
                // resolution.
                if (!FormAxisIsCurrentForm(uniformId))
                    return sheetData.Parent.ResolveCellData(uniformId);
                string sheetName = uniformId.GetSheetName();
                // Sheet names match ordinally and ignoring case, so a differently cased name still
                // resolves to this sheet; any other name is looked up among the parent's sheets.
                if (sheetName.Equals(sheetData.Name, StringComparison.OrdinalIgnoreCase))
                    return sheetData.Cells.GetItem(key, true);
                ISheetData containerSheet = sheetData.Parent.Sheets.GetItem(sheetName, true);
                return containerSheet.Cells.GetItem(key, true);
            }

            // Any other parent axis falls back to the parent's resolution.
            return sheetData.Parent.ResolveCellData(uniformId);
        }
    }
}
