/*
 * Defines and retrieves two named view-resolution pipelines. Register adds a factory for each one
 * unless a pipeline with that name already exists, so calling it more than once adds nothing
 * further. Both pipelines filter internal forms and then resolve views. They differ only in the
 * first step, which gathers either the binder's existing forms or its available static form data.
 */
#region Using...

using FenteDor.Forms.Core;

#endregion

namespace FenteDor.Forms.Views
{
    public sealed class ViewResolutionPipeline : Pipeline<ViewResolutionPipelineContext>
    {
        private const string ViewsForAvailableFormsPipelineName = "ViewsForAvailableForms";
        private const string ViewsForLoadedFormsPipelineName = "ViewsForLoadedForms";

        #region Registration Methods
        static void AddViewsForLoadedFormsPipeline()
        {
            if (Pipelines.PipelineExists(ViewsForLoadedFormsPipelineName))
                return;

            // The three steps are added in the order gather, filter internal forms, resolve views.
            PipelineFactory pipelineFactory = new PipelineFactory(ViewsForLoadedFormsPipelineName, typeof(ViewResolutionPipeline));
            pipelineFactory.AddStep("one", typeof(ViewResolutionGetExistingForms));
            pipelineFactory.AddStep("two", typeof(ViewResolutionFilterInternalForms));
            pipelineFactory.AddStep("three", typeof(ViewResolutionResolveViews));
            Pipelines.AddPipelineFactory(pipelineFactory);
        }

        static void AddViewsForAvailableFormsPipeline()
        {
            if (Pipelines.PipelineExists(ViewsForAvailableFormsPipelineName))
                return;

            PipelineFactory pipelineFactory = new PipelineFactory(ViewsForAvailableFormsPipelineName, typeof(ViewResolutionPipeline));
            pipelineFactory.AddStep("one", typeof(ViewResolutionGetAvailableForms));
            pipelineFactory.AddStep("two", typeof(ViewResolutionFilterInternalForms));
            pipelineFactory.AddStep("three", typeof(ViewResolutionResolveViews));
            Pipelines.AddPipelineFactory(pipelineFactory);
        }

        internal static void Register()
        {
            AddViewsForAvailableFormsPipeline();
            AddViewsForLoadedFormsPipeline();
        }

        #endregion

        #region Public (Static) Methods

        /// <summary>
        /// The name exists in Pipelines only after Register has added its factory.
        /// </summary>
        public static ViewResolutionPipeline GetViewsForAvailableFormsPipeline()
        {
            return Pipelines.GetPipeline<ViewResolutionPipeline>(ViewsForAvailableFormsPipelineName);
        }

        public static ViewResolutionPipeline GetViewsForLoadedFormsPipeline()
        {
            return Pipelines.GetPipeline<ViewResolutionPipeline>(ViewsForLoadedFormsPipelineName);
        }
        #endregion
    }
}
