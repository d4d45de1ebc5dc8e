/*
 * Pipeline step that opens the ViewsForLoadedForms pipeline by adding the binder's existing forms;
 * context.Binder must be set.
 */
#region Using...

using FenteDor.Forms.Core;
using FenteDor.Forms.Engine;

#endregion

namespace FenteDor.Forms.Views
{
    public class ViewResolutionGetExistingForms : IPipelineStep<ViewResolutionPipelineContext>
    {
        public void Execute(ViewResolutionPipelineContext context)
        {
            context.AddForms(context.Binder.GetExistingForms());
        }
    }
}
