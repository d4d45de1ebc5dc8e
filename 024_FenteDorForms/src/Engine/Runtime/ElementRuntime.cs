/*
 * Pops an element reference from the engine stack, resolves it through the data resolver under the
 * given context and constraint, and pushes the resulting value back.
 */
using FenteDor.Forms.Core;
using FenteDor.Forms.Core.Code;

namespace FenteDor.Forms.Engine.Runtime
{
    internal static class ElementRuntime
    {
        public static void PushDataRefValue( ICalculationEngine eng, DataResolver dataResolver, CalculationContext calcContext, CalculationConstraint constraint )
        {
            ElementReference dataRef = (ElementReference) eng.PopObject();
            CalculationDataValue dataValue = dataResolver.GetDataValue( dataRef, calcContext, constraint );
            eng.PushValue( dataValue );
        }
    }
}
