using System;
using System.Collections.Generic;
using FenteDor.Forms.Engine;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Views
{
    /// <summary>
    /// Provides various methods for finding views which can be loaded into Forms.
    /// </summary>
    public static class ViewServices
    {
        private static ICollection<ViewFamily> GetViewFamilies(Binder binder)
        {
            return ViewStore.GetFamilesWithViews(binder.GetLoadedModuleNames());
        }

        private static ViewResolutionPipelineContext CreatePipelineContext(ViewResolutionPipeline pipeline, Binder binder, Predicate<FormViewInfo> match)
        {
            ViewResolutionPipelineContext context = pipeline.CreateContext();
            context.Binder = binder;
            context.FormViewPredicate = match;
            context.AddViewFamilies(GetViewFamilies(binder));
            return context;
        }

        /// <summary>
        /// Keeps the first view seen for each key and drops later ones, so input order decides
        /// which duplicate wins.
        /// </summary>
        private static Dictionary<string, FormViewInfo> ConvertToDictionary(IEnumerable<FormViewInfo> list)
        {
            Dictionary<string, FormViewInfo> dictionary = new Dictionary<string, FormViewInfo>();
            foreach (FormViewInfo item in list)
                if (!dictionary.ContainsKey(item.Key))
                    dictionary.Add(item.Key, item);

            return dictionary;
        }

        /// <summary>
        /// Builds one view info per form descriptor, family and view for that primary form, keeps
        /// those the predicate accepts (all when it is null), then applies culture preference.
        /// </summary>
        internal static ICollection<FormViewInfo> GetViews(IEnumerable<FormDescriptor> formDescriptors, Predicate<FormViewInfo> match, IEnumerable<ViewFamily> families)
        {
            List<FormViewInfo> list = new List<FormViewInfo>();
            foreach (FormDescriptor descriptor in formDescriptors)
            {
                foreach (ViewFamily family in families)
                {
                    ICollection<ViewDescriptor> viewsInFamily = family.GetViewsForPrimaryForm(descriptor.Name);
                    foreach (ViewDescriptor viewInFamily in viewsInFamily)
                    {
                        FormViewInfo viewInfo = new FormViewInfo(viewInFamily, descriptor);
                        if (match == null || match(viewInfo))
                            list.Add(viewInfo);
                    }
                }
            }
            // Culture filtering runs after the predicate, so a preferred-culture view rejected by
            // the predicate lets another culture's copy through.
            return FilterOnCulture(list);
        }

        #region Stuff used to find the views for related forms
        private static ICollection<FormLink> GetLinksForReference(Binder binder, Core.ElementReference reference)
        {
            FormLinkFilterContext context = new FormLinkFilterContext(binder, reference);
            // find out what forms are linked to the current form and get the ones that are loaded and the ones that aren't.
            FormLinkFilterContextBuilder.FillContextWithLinksToForms(context);
            FormLinkFilter.FilterLinkedForms(context);
            return context.Links;
        }

        private static IEnumerable<FormDescriptor> ConvertToDescriptors<TInput>(IEnumerable<TInput> items)
            where TInput : Core.IDescribable<FormDescriptor>
        {
            return Core.Descriptor<FormStaticData>.ConvertToDescriptors<TInput, FormDescriptor>(items);
        }

        /// <summary>
        /// Existing links carry a loaded Form and all others carry only static data, so the two are
        /// turned into descriptors separately and merged, loaded forms first.
        /// </summary>
        private static Dictionary<string, FormViewInfo> ConvertLinkInfoList(ICollection<ViewFamily> families, IEnumerable<FormLink> items)
        {
            List<FormLink> itemList = new List<FormLink>(items);
            List<FormLink> forms = itemList.FindAll(delegate(FormLink link) { return link.Classification == FormLinkClassification.Existing; });
            List<FormLink> potentialForms = itemList.FindAll(delegate(FormLink link) { return link.Classification != FormLinkClassification.Existing; });

            List<Form> formList;
            List<FormStaticData> formStaticDataItems;
            formList = forms.ConvertAll<Form>(delegate(FormLink link) { return link.Form; });
            formStaticDataItems = potentialForms.ConvertAll<FormStaticData>(delegate(FormLink link) { return link.StaticData; });

            ICollection<FormViewInfo> viewInfoItems = GetViews(ConvertToDescriptors(formList), null, families);
            ICollection<FormViewInfo> fsdViewItems = GetViews(ConvertToDescriptors(formStaticDataItems), null, families);
            // Add Form static data derived items
            foreach (FormViewInfo viewInfo in fsdViewItems)
            {
                viewInfoItems.Add(viewInfo);
            }
            // Because loaded forms come first, a loaded form's view wins over a static-data view
            // with the same key.
            return ConvertToDictionary(viewInfoItems);
        }

        /// <summary>
        /// Indicates that the Binder instance passed to the method has outgoing references to other forms (as defined by the template). Does not take into account whether those linked forms are loaded or not.
        /// </summary>
        /// <returns>true if there are outgoing references from the loaded Entry instance, otherwise false.</returns>
        internal static bool DoesEntryHaveLinks(Binder binder, Core.ElementReference reference)
        {
            // Counts links after FilterLinkedForms has run, so links removed by filters do not
            // count and scratchpad links added by filters do.
            ICollection<FormLink> items = GetLinksForReference(binder, reference);
            return items.Count > 0;
        }
        #endregion

        /// <summary>
        /// Runs the pipeline.
        /// </summary>		
        public static ViewResolutionPipelineContext RunLoadedFormResolutionPipeline(Binder binder, Predicate<FormViewInfo> match)
        {
            ViewResolutionPipeline pipeline = ViewResolutionPipeline.GetViewsForLoadedFormsPipeline();
            return pipeline.Run(CreatePipelineContext(pipeline, binder, match));
        }

        /// <summary>
        /// Gets the view definition.
        /// </summary>		
        public static ViewDefinition GetViewDefinition(ViewDescriptor descriptor)
        {
            return ViewStore.GetViewDefinition(descriptor);
        }

        /// <summary>
        /// Gets the views for loaded form.
        /// </summary>		
        public static IDictionary<string, FormViewInfo> GetViewsForLoadedForms(Binder binder, Predicate<FormViewInfo> match)
        {
            ViewResolutionPipelineContext context = RunLoadedFormResolutionPipeline(binder, match);
            return ConvertToDictionary(context.FormViewInfos);
        }

        /// <summary>
        /// Gets the views for loaded form.
        /// </summary>		
        public static IDictionary<string, FormViewInfo> GetViewsForLoadedForms(Binder binder)
        {
            return GetViewsForLoadedForms(binder, null);
        }

        /// <summary>
        /// Gets the view for available forms.
        /// </summary>		
        public static IDictionary<string, FormViewInfo> GetViewsForAvailableForms(Binder binder, Predicate<FormViewInfo> match)
        {
            ViewResolutionPipeline pipeline = ViewResolutionPipeline.GetViewsForAvailableFormsPipeline();
            ViewResolutionPipelineContext result = pipeline.Run(CreatePipelineContext(pipeline, binder, match));
            return ConvertToDictionary(result.FormViewInfos);
        }

        /// <summary>
        /// Gets the view for available forms.
        /// </summary>		
        public static IDictionary<string, FormViewInfo> GetViewsForAvailableForms(Binder binder)
        {
            return GetViewsForAvailableForms(binder, null);
        }

        /// <summary>
        /// Gets the list of views which can currently be loaded into the binder for a particular element reference. 
        /// </summary>		
        /// <param name="binder">The binder instance to look in.</param>
        /// <param name="reference">The reference of a form in the binder. We will lookup the binder to determine what other forms are referenced, 
        /// and then return a list of views that are registered for those forms.</param>
        public static IDictionary<string, FormViewInfo> GetRelatedViews(Binder binder, Core.ElementReference reference)
        {    
            ICollection<FormLink> links = GetLinksForReference(binder, reference);
            return ConvertLinkInfoList(GetViewFamilies(binder), links);
        }

        /// <summary>
        /// Gets the list of views which can be referenced from the particular FormViewInfo instance.
        /// </summary>
        /// <remarks>The loaded forms and the parent forms of the primary form of the view are gathered and filtered before their views are returned.</remarks>
        public static IDictionary<string, FormViewInfo> GetRelatedViews(Binder binder, FormViewInfo viewInfo)
        {
            // Unlike the reference overload, this gathers loaded and parent forms and runs the
            // parent filters instead of the linked-form filters.
            FormLinkFilterContext context = new FormLinkFilterContext(binder, viewInfo.PrimaryFormDescriptor.Reference);
            FormLinkFilterContextBuilder.FillContextWithLoadedForms(context);
            FormLinkFilterContextBuilder.FillContextWithParentForms(context);
            FormLinkFilter.FilterParentForms(context);

            return ConvertLinkInfoList(GetViewFamilies(binder), context.Links);
        }
        #region Internal and extended lightweight form filtering on the way out of the pipeline

        private static List<FormViewInfo> ExtractViewsWithMatchingCulture(System.Globalization.CultureInfo culture, List<FormViewInfo> candiateItems)
        {
            // The matched items are taken out of the candidate list, so the caller's list
            // afterwards holds only other cultures.
            List<FormViewInfo> result = candiateItems.FindAll(delegate(FormViewInfo infoItem) { return infoItem.Descriptor.Culture.Equals(culture); });

            foreach (FormViewInfo item in result)
            {
                candiateItems.Remove(item);
            }

            return result;
        }

        private static bool ExistsInResult(IEnumerable<FormViewInfo> resultItems, FormViewInfo candiateItem)
        {
            bool result = false;
            foreach (FormViewInfo item in resultItems)
            {
                if (item.MatchesExceptForCulture(candiateItem))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Views in the presentation culture come first; a view in another culture is kept only
        /// when no already kept view matches it except for culture. For example, with German
        /// preferred, a German and an English copy of one view leave just the German one, while an
        /// English-only view is kept.
        /// </summary>
        private static ICollection<FormViewInfo> FilterOnCulture(IEnumerable<FormViewInfo> views)
        {
            List<FormViewInfo> result = new List<FormViewInfo>(views);
            List<FormViewInfo> filteredMatches = ExtractViewsWithMatchingCulture(Core.ApplicationServices.Instance.ViewPresentationCulture, result);

            foreach (FormViewInfo item in result)
            {
                if (!ExistsInResult(filteredMatches, item))
                    filteredMatches.Add(item);
            }

            return filteredMatches;
        }

        private static Dictionary<string, FormViewInfo> BuildDuplicateDetectionList(Dictionary<string, FormViewInfo> items)
        {
            Dictionary<string, FormViewInfo> dictionary = new Dictionary<string, FormViewInfo>();

            foreach (FormViewInfo item in items.Values)
            {
                string key = GetTempFormViewInfoKey(item);
                if (!dictionary.ContainsKey(key))
                    dictionary.Add(key, item);
            }

            return dictionary;
        }

        /// <summary>
        /// The key joins module name and view name with a dot, e.g. module "M1" and view "Summary"
        /// give "M1.Summary".
        /// </summary>
        private static string GetTempFormViewInfoKey(FormViewInfo item)
        {
            return string.Format("{0}.{1}", item.PrimaryFormDescriptor.ModuleName, item.Descriptor.Name);
        }
        #endregion
    }
}
