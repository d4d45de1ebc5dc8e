/*
 * Follows a runtime element's reflected field to the element it stands for. If the field holds a
 * reference, that reference is resolved through the calc model adaptor. If it holds an array
 * reference, the item at the referenced position is read.
 */
namespace Sollavo.Runtime.Presentation;

using Calculation.Reference;
using Calculation.Values;
using Calculation.ValueArray;
using Calculation.ValueArray.Standard;
using Core.Matrix;
using Core.Values;
using Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Reference;
using Structure.Active.Functions.MatrixFunctions;

public static class CalcModelAdapterHelper
{
    public static IRuntimeElement ResolveEffectiveElementDefaultImpl(this ICalcModelAdaptor calcModelAdapter, IRuntimeElement element)
    {
        // No reflected field means the element stands for itself.
        var reflectedField = GetEnhancedDataFieldVisitor.GetField(RuntimeConstants.ReflectedFieldName, element.Value.RawValue);
        if (reflectedField == null)
        {
            return element;
        }

        if (reflectedField.IsReference())
        {
            var reference       = reflectedField.ActualValue<IReference>();
            // A reference counts only if the adaptor resolves it to an active model cell;
            // otherwise it falls through and the original element is returned.
            if (calcModelAdapter.ResolveActiveModelCell(reference.ReferenceUniformId, out var activeCell) != null)
            {
                // found a cell so wrap the active cell in the interface and return an adapter for it.
                return new RuntimeElementAdapter(activeCell);
            }
        }
        else if (reflectedField.IsArrayRef())
        {
            var arrayRef = reflectedField.ActualValue<IValueArrayRef>();
            // The array item at the referenced position is wrapped directly, with no resolution
            // step.
            var cellData = arrayRef.Array.GetItem(arrayRef.ReferencedPosition);
            return new RuntimeElementAdapter(cellData);
        }

        return element;
    }
}
