/*
 * Final pipeline step: converts the gathered forms and static form data into form descriptors,
 * asks ViewServices for the matching views using the context's predicate and families, and adds
 * the results to the context.
 */
#region Using...

using System.Collections.Generic;
using FenteDor.Forms.Core;
using FenteDor.Forms.Engine;
using FenteDor.Forms.StaticData;

#endregion

namespace FenteDor.Forms.Views
{
    public class ViewResolutionResolveViews : IPipelineStep<ViewResolutionPipelineContext>
    {
        #region Private Members

        void ResolveViews(IEnumerable<FormDescriptor> descriptors, ViewResolutionPipelineContext context)
        {
            ICollection<FormViewInfo> viewInfos = ViewServices.GetViews(
                descriptors
                , context.FormViewPredicate
                , context.Families
                );

            context.AddFormViewInfos(viewInfos);
        }

        #endregion

        #region IPipelineStep<ViewResolutionPipelineContext> Members

        public void Execute(ViewResolutionPipelineContext context)
        {
            // Forms and static data are resolved in two separate calls, so views for instances are
            // added before views for static data; either list may be empty.
            ResolveViews(Descriptor<FormStaticData>.ConvertToDescriptors<Engine.Form, FormDescriptor>(context.Forms), context);
            ResolveViews(Descriptor<FormStaticData>.ConvertToDescriptors<FormStaticData, FormDescriptor>(context.StaticData), context);
        }

        #endregion
    }
}
