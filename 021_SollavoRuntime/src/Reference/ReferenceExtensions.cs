/*
 * Two helpers over references. ResolveIndirect follows indirect references until it reaches one of
 * another kind. DuplicateReference rebuilds a reference of the same kind for a new context through
 * an IReferenceCreator, carrying over its uniform id and, for matrix cells and ranges, the range
 * and the absolute row and column flags.
 */
using System;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Reference
{
    public static class ReferenceExtensions
    {
        public static IReference ResolveIndirect(this IReference reference)
        {
            // Each pass replaces the reference with the one it points at, so a chain of indirect
            // references is followed hop by hop. A reference that is not indirect is returned as
            // passed.
            while (reference.ReferenceType == ReferenceType.Indirect)
                reference = ((IHasIndirectReference)reference).IndirectReference;
            return reference;
        }
        
        public static IReference DuplicateReference(this IReferenceCreator refCreator, IUniformId context, IReference reference)
        {
            // A null reference yields null rather than an exception, so callers can pass an
            // optional reference straight through.
            if (reference == null)
                return null;
            switch (reference.ReferenceType)
            {
                case ReferenceType.Simple:
                    return refCreator.CreateSimpleReference(context, reference.ReferenceUniformId);

                case ReferenceType.Indirect:
                    return refCreator.CreateIndirectReference(context, reference.ReferenceUniformId);

                case ReferenceType.MatrixCell:
                {
                    var cellReference = (IMatrixCellReference) reference;
                    return refCreator.CreateMatrixCellReference(context, cellReference.ReferenceUniformId,
                        cellReference.RowIsAbsolute, cellReference.ColumnIsAbsolute);
                }

                case ReferenceType.MatrixRange:
                {
                    var rangeReference = (IMatrixRangeReference) reference;
                    return refCreator.CreateRangeReference(context, rangeReference.ReferenceUniformId,
                        rangeReference.Range, rangeReference.Row1IsAbsolute, rangeReference.Column1IsAbsolute,
                        rangeReference.Row2IsAbsolute, rangeReference.Column2IsAbsolute);
                }

                // Any reference kind outside the four handled above throws
                // ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
