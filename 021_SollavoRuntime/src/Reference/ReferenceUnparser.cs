/*
 * Turns a reference back into formula text. Once registered, a single static extender produces the
 * text for every non-simple reference. Simple references, and every kind when no extender is set,
 * go through the private formatters here. These take the text from the uniform id segment, or from
 * the cell position and its absolute flags.
 */
using System;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Reference
{
    public static class ReferenceUnparser
    {
        /// <summary>
        /// Static and shared by every caller in the process; it stays null until an extender is
        /// registered.
        /// </summary>
        private static IReferenceUnparserExtender _extender;

        /// <summary>
        /// A model with naming rules of its own (the forms runtime's form and sheet prefixes)
        /// takes over the text of every reference but the simple ones (arguments).
        /// </summary>
        public static void RegisterReferenceUnparserExtender<T>(T extender) where T : IReferenceUnparserExtender
        {
            // A later registration replaces the earlier one; only one extender is ever consulted.
            _extender = extender;
        }

        public static string UnparseReference(INavigableByUniformId context, IReference reference)
        {
            // Simple references skip the extender, so argument names are always written by
            // UnparseSimpleRef.
            if (_extender != null && reference.ReferenceType != ReferenceType.Simple)
            {
                return _extender.UnparseReference(context, reference, null);
            }
            switch (reference.ReferenceType)
            {
                case ReferenceType.Simple:
                    return UnparseSimpleRef(context, reference);

                case ReferenceType.Indirect:
                    return UnparseIndirectRef(context, reference);

                case ReferenceType.MatrixCell:
                    return UnparseCellRef(context, reference);

                case ReferenceType.MatrixRange:
                    return UnparseRangeRef(context, reference);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static string UnparseSimpleRef(INavigableByUniformId context, IReference reference)
        {
            // The text of a simple reference is its segment value as a string, for example an
            // argument name.
            return reference.ReferenceUniformId.Segment.Value.ToString();
        }

        private static string UnparseIndirectRef(INavigableByUniformId context, IReference reference)
        {
            // An indirect reference's text is the string value stored in its segment.
            var evalMeValue = reference.ReferenceUniformId.Segment.GetValue<string>();
            return UnparseSheetLevelReference(context, reference.ReferenceUniformId, evalMeValue);
        }

        private static string UnparseCellRef(INavigableByUniformId context, IReference reference)
        {
            var cellReference = (IMatrixCellReference) reference;
            // Each axis gets its own absolute flag, so a cell can be written with only its row or
            // only its column absolute.
            var cellString = cellReference.Position.ToString(cellReference.RowIsAbsolute, cellReference.ColumnIsAbsolute);
            return UnparseSheetLevelReference(context, cellReference.ReferenceUniformId, cellString);
        }

        private static string UnparseRangeRef(INavigableByUniformId context, IReference reference)
        {
            var rangeReference = (IMatrixRangeReference) reference;
            // The range text is cell1:cell2, and each end uses its own pair of absolute flags.
            var rangeString = $"{rangeReference.Range.Cell1.ToString(rangeReference.Row1IsAbsolute, rangeReference.Column1IsAbsolute)}:{rangeReference.Range.Cell2.ToString(rangeReference.Row2IsAbsolute, rangeReference.Column2IsAbsolute)}";
            return UnparseSheetLevelReference(context, rangeReference.ReferenceUniformId, rangeString);
        }

        private static string UnparseSheetLevelReference(INavigableByUniformId context, IUniformId referenceId, string postSheetReferenceString)
        {
            // Returns the passed string unchanged, so without an extender no sheet prefix appears
            // in the text.
            return postSheetReferenceString;
        }
    }
}
