/*
 * Extension methods that go from the function context's uniform id up to its parent on one formset
 * axis (sheet, form instance or formset). Each resolves that parent id to the matching active
 * object.
 */
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.FunctionSupport;
using IRuntimeFunctionContext = Sollavo.Runtime.Functions.IRuntimeFunctionContext<Sollavo.Core.Values.Proxy.CalcValue>;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Calculation.Reference
{
    public static class ActiveModelCalculationContextExtensions
    {
        public static IActiveSheet GetParentSheet(this IRuntimeFunctionContext context)
        {
            IUniformId uId = context.FunctionContext.UniformId.GetParentId(FormsetUniformIdAxis.Sheet);
            // Returns null when the uniform id has no parent on the sheet axis.
            if (uId == null)
                return null;
            
            // The as cast returns null when the resolved object is not an IActiveSheet, so callers
            // get null in both failure cases.
            return context.FunctionContext.ResolveId(uId) as IActiveSheet;
        }

        public static IActiveForm GetParentForm(this IRuntimeFunctionContext context)
        {
            IUniformId uId = context.FunctionContext.UniformId.GetParentId(FormsetUniformIdAxis.FormInstance);
            if (uId == null)
                return null;
            
            return context.FunctionContext.ResolveId(uId) as IActiveForm;
        }

        public static IActiveFormset GetParentFormset(this IRuntimeFunctionContext context)
        {
            IUniformId uId = context.FunctionContext.UniformId.GetParentId(FormsetUniformIdAxis.Formset);
            if (uId == null)
                return null;

            return context.FunctionContext.ResolveId(uId) as IActiveFormset;
        }
    }
}
