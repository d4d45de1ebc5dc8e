using FenteDor.Forms.Core;
using FenteDor.Forms.Engine;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Views
{
    /// <summary>
    /// The default view resolution step that filters out linked forms which are listed as internal.
    /// </summary>
    public class ViewResolutionFilterInternalForms : FenteDor.Forms.Core.IPipelineStep<ViewResolutionPipelineContext>
    {

        #region IPipelineStep<ViewResolutionPipelineContext> Members

        /// <summary>
        /// Drops internal forms, both loaded ones and static-data candidates, from the context
        /// before views are resolved.
        /// </summary>
        public void Execute(ViewResolutionPipelineContext context)
        {
            context.FilterForms(delegate(Form form) { return form.IsInternal == false; });
            context.FilterFormStaticData(delegate(FormStaticData fsd) { return fsd.IsInternal == false; });
        }

        #endregion
    }
}
