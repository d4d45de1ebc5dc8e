/*
 * Pipeline step that appends the static data of the forms the binder reports as available to the
 * context; it opens the ViewsForAvailableForms pipeline.
 */
#region Using...

using FenteDor.Forms.Core;
using FenteDor.Forms.StaticData;
using FenteDor.Forms.Engine;

#endregion

namespace FenteDor.Forms.Views
{
    public class ViewResolutionGetAvailableForms : IPipelineStep<ViewResolutionPipelineContext>
    {
        public void Execute(ViewResolutionPipelineContext context)
        {
            context.AddFormStaticData(context.Binder.GetAvailableForms());
        }
    }
}
