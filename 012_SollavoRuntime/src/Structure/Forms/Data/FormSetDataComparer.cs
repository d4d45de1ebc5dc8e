/*
 * Orders two formset data trees by comparing metadata values first and then forms, returning the
 * first nonzero result. Each level (formset, form, sheet, cell) compares its id or master id
 * first, then its metadata. Whole collections are compared through CompareItemProviderTo, given
 * the matching per-item method and the shared log. DeeperCompare decides whether form comparison
 * goes down into cells and sheets.
 */
using System;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Diagnostics;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Data
{
    public class FormsetDataComparer
    {
        private readonly ILog _log = LogFactory.Create<FormsetDataComparer>();

        /// <summary>
        /// When false (the default), CompareForms stops after master id and metadata, so forms that
        /// differ only in cells or sheets compare as 0.
        /// </summary>
        public bool DeeperCompare = false;
        public int Compare(IFormsetData left, IFormsetData right)
        {
            int r;

            r = left.MetadataValues.CompareItemProviderTo(right.MetadataValues, CompareMetadataValues, _log);
            if (r != 0) return r;

            r = left.Forms.CompareItemProviderTo(right.Forms, CompareForms, _log);
            if (r != 0) return r;

            return 0;
        }



        public int CompareMetadataValues(IMetadataValue left, IMetadataValue right)
        {
            // Both metadata values are wrapped as runtime values and reduced to raw values, so
            // ExactValueComparison sees one representation on both sides.
            var leftValue = RuntimeValue.Create(left.Value);
            var rightValue = RuntimeValue.Create(right.Value);
            int c = ExactValueComparison.Compare(leftValue.ToRawValue(), rightValue.ToRawValue());
            return c;
        }

        public int CompareDataValues(INamedValue<RawValue> left, INamedValue<RawValue> right)
        {
            int r = ExactValueComparison.Compare(left.Value, right.Value);
            return r;
        }

        public int CompareForms(IFormData left, IFormData right)
        {
            // Master id decides first; metadata is consulted only when master ids are equal.
            int r = left.MasterId.CompareToAndHandleNull(right.MasterId);
            if (r != 0) return r;

            r = left.MetadataValues.CompareItemProviderTo(right.MetadataValues, CompareMetadataValues, _log);
            if (r != 0) return r;

            if (DeeperCompare)
            {
                r = left.Cells.CompareItemProviderTo(right.Cells, CompareCells, _log);
                if (r != 0) return r;

                r = left.Sheets.CompareItemProviderTo(right.Sheets, CompareSheets, _log);
                if (r != 0) return r;

            }

            return 0;
        }
        public int CompareSheets(ISheetData left, ISheetData right)
        {
            int r;

            r = left.Id.CompareToAndHandleNull(right.Id);
            if (r != 0) return r;

            r = left.MetadataValues.CompareItemProviderTo(right.MetadataValues, CompareMetadataValues, _log);
            if (r != 0) return r;

            r = left.Cells.CompareItemProviderTo(right.Cells, CompareCells, _log);
            if (r != 0) return r;

            return 0;
        }

        /// <summary>
        /// Cells compare by id, then metadata, then scalar value; a later step runs only if every
        /// earlier one returned 0.
        /// </summary>
        public int CompareCells(INamedCellData left, INamedCellData right)
        {
            int r;

            r = left.Id.CompareToAndHandleNull(right.Id);
            if (r != 0) return r;

            r = left.MetadataValues.CompareItemProviderTo(right.MetadataValues, CompareMetadataValues, _log);
            if (r != 0) return r;

            // If either side holds a cell-data array, an array reference or a value array, the
            // value step is skipped entirely, so such cells compare as 0 once id and metadata
            // match.
            if (
                (!left.Value.IsCellDataArray()) &&
                (!left.Value.IsArrayRef()) &&
                (!left.Value.IsValueArray()) &&
                (!right.Value.IsCellDataArray()) &&
                (!right.Value.IsArrayRef()) &&
                (!right.Value.IsValueArray())
                )
            {
                // Unequal scalars yield 1 whichever side is larger, so this step signals a
                // difference rather than an order.
                r = left.Value.Equals(right.Value) ? 0 : 1;
                if (r != 0) return r;
            }

            return 0;
        }

    }


}
