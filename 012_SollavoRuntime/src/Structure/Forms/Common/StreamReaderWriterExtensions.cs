/*
 * Turns formula references into serialized values in two forms: PackReferenceIntoValue builds one
 * RawValue list wrapped as a PackedReference app-defined value, while the Write overloads emit a
 * flat sequence of fields to a stream writer. Both forms begin with the reference type as an int
 * and then the uniform id. Both throw ArgumentOutOfRangeException for any reference type other
 * than calculation cell name, symbol name, matrix cell and matrix range. A reader of either form
 * must take the fields back in the same order.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.IO;
using Sollavo.Core.Layout;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Models.Common;

namespace Sollavo.Runtime.Structure.Forms.Common
{
    public static  class StreamReaderWriterExtensions
    {
        /// <summary>
        /// The list holds the type first, then, depending on the type: the uniform id alone for
        /// names (2 parts); id, row, column and two absolute flags for a cell (6 parts); id, both
        /// corners and four flags for a range (10 parts).
        /// </summary>
        public static RawValue PackReferenceIntoValue(this IReference reference)
        {
            List<RawValue> parts = new List<RawValue>();

            parts.Add(RawValue.Create((int)reference.ReferenceType));

            switch (reference.ReferenceType)
            {
                case ReferenceType.CalculationCellName:
                case ReferenceType.SymbolName:
                    parts.Add(reference.ReferenceUniformId.ToRawVariant());
                    break;
                case ReferenceType.MatrixCell:
                    // The cast relies on a MatrixCell reference implementing IMatrixCellReference;
                    // any other object throws InvalidCastException here.
                    IMatrixCellReference matrixCellReference = (IMatrixCellReference)reference;
                    parts.Add(reference.ReferenceUniformId.ToRawVariant());
                    parts.Add(RawValue.Create(matrixCellReference.Position.Row));
                    parts.Add(RawValue.Create(matrixCellReference.Position.Column));
                    parts.Add(RawValue.Create(matrixCellReference.RowIsAbsolute));
                    parts.Add(RawValue.Create(matrixCellReference.ColumnIsAbsolute));
                    break;
                case ReferenceType.MatrixRange:
                    IMatrixRangeReference matrixRangeReference = (IMatrixRangeReference)reference;
                    parts.Add(reference.ReferenceUniformId.ToRawVariant());
                    parts.Add(RawValue.Create(matrixRangeReference.Range.Row1));
                    parts.Add(RawValue.Create(matrixRangeReference.Range.Column1));
                    parts.Add(RawValue.Create(matrixRangeReference.Range.Row2));
                    parts.Add(RawValue.Create(matrixRangeReference.Range.Column2));
                    parts.Add(RawValue.Create(matrixRangeReference.Row1IsAbsolute));
                    parts.Add(RawValue.Create(matrixRangeReference.Column1IsAbsolute));
                    parts.Add(RawValue.Create(matrixRangeReference.Row2IsAbsolute));
                    parts.Add(RawValue.Create(matrixRangeReference.Column2IsAbsolute));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();

            }

            return RawValue.Create(AppDefinedValue.Create(RuntimeAppDefinedValue.PackedReference, RawValue.Create(parts)));
        }

        /// <summary>
        /// Packs the two absolute flags into one int: row sets bit 0x1 and column sets bit 0x2. An
        /// absolute row with a relative column writes 1, and both absolute writes 3.
        /// </summary>
        public static void WriteMatrixCellReference(this IStreamWriter<RawValue> writer, IMatrixCellReference reference)
        {
            writer.Write((int)reference.ReferenceType);
            writer.Write(reference.ReferenceUniformId);
            writer.Write((reference.RowIsAbsolute ? 0x1 : 0x0) |
                  (reference.ColumnIsAbsolute ? 0x2 : 0x0));
        }

        public static void WriteMatrixRangeReference(this IStreamWriter<RawValue> writer, IMatrixRangeReference reference)
        {
            writer.Write((int)reference.ReferenceType);
            writer.Write(reference.ReferenceUniformId);
            writer.Write(reference.Range.Row1);
            writer.Write(reference.Range.Column1);
            writer.Write(reference.Range.Row2);
            writer.Write(reference.Range.Column2);
            // Four flags share one int in the order row1, column1, row2, column2, with bits 0x1,
            // 0x2, 0x4 and 0x8. An absolute first corner with a relative second corner gives 1 | 2
            // = 3, and all four absolute gives 15.
            writer.Write((reference.Row1IsAbsolute ? 0x1 : 0x0) |
                  (reference.Column1IsAbsolute ? 0x2 : 0x0) |
                  (reference.Row2IsAbsolute ? 0x4 : 0x0) |
                  (reference.Column2IsAbsolute ? 0x8 : 0x0));
        }


        public static void Write(this IStreamWriter<RawValue> writer, IReference reference)
        {
            // A null reference is written as a single 0 in place of the type, with no further
            // fields.
            if (reference == null)
            {
                writer.Write(0); // no reference
                return;
            }

            switch (reference.ReferenceType)
            {
                case ReferenceType.CalculationCellName:
                case ReferenceType.SymbolName:
                    writer.Write((int)reference.ReferenceType);
                    writer.Write(reference.ReferenceUniformId);
                    return;
                case ReferenceType.MatrixCell:
                    writer.WriteMatrixCellReference((IMatrixCellReference)reference);
                    return;
                case ReferenceType.MatrixRange:
                    writer.WriteMatrixRangeReference((IMatrixRangeReference)reference);
                    return;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
