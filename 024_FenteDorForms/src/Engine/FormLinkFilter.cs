using System;
using System.Collections.Generic;
using FenteDor.Core;
using FenteDor.Forms.Core;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Provides a basic method for removing potential links from the reference context.	
    /// </summary>
    /// <remarks>
    /// Introduced to cover situation where there is a known requirement of the system to remove a particular set of form links from the context. All it does is that it enumerates all possible links and attempts to remove any that are not wanted or are not alright in the system. This app has a set of default filters which perform some perfunctory checks that may happen to be unsuitable in certain apps so ability to create additional filters is supplied.
    /// </remarks>
    public class FormLinkFilter : IFormLinkFilter
    {
        #region Static section
        private static volatile List<IFormLinkFilter> _filters;
        private static readonly object _filtersLock = new object();

        /// <summary>
        /// Filters are collected from assemblies already loaded and from every assembly loaded
        /// later, so the list can grow while filtering runs.
        /// </summary>
        static FormLinkFilter()
        {
            _filters = new List<IFormLinkFilter>();

            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(NewAssemblyLoad);
            AssemblyUtils.CallForLoadedAssemblies(new AssemblyLoadEventHandler(NewAssemblyLoad));
        }

        #region Filter methods

        /// <summary>
        /// Filters the linked forms.
        /// </summary>		
        public static void FilterForms(FormLinkFilterContext context)
        {
            // Each registered filter changes the same context in turn, so registration order
            // decides what later filters see.
            foreach (IFormLinkFilter filter in _filters)
            {
                filter.FilterForms(context);
            }
        }

        /// <summary>
        /// Filters the forms that directly refer to this form as their parent.
        /// </summary>
        public static void FilterParentForms(FormLinkFilterContext context)
        {
            foreach (IFormLinkFilter filter in _filters)
            {
                filter.FilterParentForms(context);
            }
        }

        /// <summary>
        /// Filters the forms that this form is commanded to sync with.
        /// </summary>
        public static void FilterLinkedForms(FormLinkFilterContext context)
        {
            foreach (IFormLinkFilter filter in _filters)
            {
                filter.FilterLinkedForms(context);
            }
        }
        #endregion
        #endregion

        #region IFormLinkFilter members

        /// <summary>
        /// The default filter leaves FilterForms untouched; only parent and linked-form filtering
        /// do work here.
        /// </summary>
        void IFormLinkFilter.FilterForms(FormLinkFilterContext context)
        {}

        void IFormLinkFilter.FilterParentForms(FormLinkFilterContext context)
        {
            ParentingToSelfFilter(context);
            ForeignParentFormFilter(context);
        }

        void IFormLinkFilter.FilterLinkedForms(FormLinkFilterContext context)
        {
            // Foreign parents are dropped before scratchpad links are added, so the added
            // scratchpad links are not checked by it.
            ForeignParentFormFilter(context);
            ScratchpadFilter(context);
        }
        #endregion

        #region Instance section which contains actual filter implementations

        private void ScratchpadFilter(FormLinkFilterContext context)
        {
            ElementReference reference = context.LinkFrom;

            // We're only concerned about Entry linkage.
            if (!reference.IsEntryInstanceReference) return;
            Entry entry = context.Binder.GetElement<Entry>(reference);

            if (entry.CanAttachScratchpad)
            {
                // Resolve the scratchpad of the package's base module.
                ElementReference scratchpadReference = context.Binder.Package.BaseModule.ScratchpadReference;
                FormStaticData scratchpadStaticData = StaticDataManager.GetFormStaticData(scratchpadReference);

                // Are there any scratchpads spawned by the Entry?
                if (entry.IsScratchpadAttached)
                {
                    ICollection<Scratchpad> scratchpads = entry.GetAttachedScratchpads();

                    // Add scratchpads.
                    foreach (Scratchpad scratchpad in scratchpads)
                    {
                        context.Add(new FormLink(reference, FormLinkClassification.Existing, scratchpad));
                    }
                    // Add the static scratchpad too in case there are more scratchpads needed.
                    context.Add(new FormLink(reference, FormLinkClassification.NewSpawn, scratchpadStaticData));
                }
                else
                {
                    // With no scratchpad attached yet, the only choice is to load a new one from
                    // static data.
                    context.Add(new FormLink(reference, FormLinkClassification.NewLoad, scratchpadStaticData));
                }
            }
        }

        private void ParentingToSelfFilter(FormLinkFilterContext context)
        {
            // Removals are gathered first because removing from Links while iterating it would
            // break the enumeration.
            List<FormLink> linksToRemove = new List<FormLink>();
            // find any parent links that refer to the same form so we cannot link to ourselves
            foreach (FormLink link in context.Links)
            {
                if (context.LinkFrom.IsSameForm(link.LinkedTo))
                    linksToRemove.Add(link);
            }
            foreach (FormLink link in linksToRemove)
            {
                context.Links.Remove(link);
            }
        }

        private void ForeignParentFormFilter(FormLinkFilterContext context)
        {
            ElementReference reference = context.LinkFrom;

            if (!reference.IsEntryInstanceReference) return; // the filter only pertains to entries navigating to other entries

            // Builds a reference to the entry's module from its package and module ids, so links
            // can be compared per module.
            ElementReference moduleRef = ElementReference.CreateInstance(reference.PackageId, reference.ModuleId);
            Module currentModule = context.Binder.GetElement<Module>(moduleRef);

            // remove any links that refer to a different module than the currently loaded one and do not allow foreign parents
            List<FormLink> linksToRemove = new List<FormLink>();

            foreach (FormLink link in context.Links)
            {
                ElementReference fromModuleRef = link.LinkedTo;
                if (!currentModule.IsSameModule(fromModuleRef))
                {
                    FormStaticData staticData = StaticDataManager.GetFormStaticData(link.LinkedTo);
                    // Links into another module are removed unless that form's static data allows
                    // foreign parents; links in the same module are always kept.
                    if (!staticData.IsForeignParentsAllowed)
                    {
                        linksToRemove.Add(link);
                    }
                }
            }
            foreach (FormLink link in linksToRemove)
            {
                context.Links.Remove(link);
            }
        }
        #endregion

        #region Events

        internal static void NewAssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            // Only attributes declared on the assembly itself are read; an assembly without them
            // adds nothing.
            FormLinkFilterAttribute[] attributes = (FormLinkFilterAttribute[]) args.LoadedAssembly.GetCustomAttributes(typeof(FormLinkFilterAttribute), false);

            if (attributes.Length == 0)
                return;

            foreach (FormLinkFilterAttribute attr in attributes)
            {
                Type t = args.LoadedAssembly.GetType(attr.TypeName);

                // A type name the assembly cannot resolve fails the whole load event with
                // EngineException, and filters from later attributes of that assembly are not
                // registered.
                if (t == null)
                    throw new EngineException("Unable to resolve IFormLinkFilter type {0}", new object[] { attr.TypeName });

                // Each filter type needs a public parameterless constructor, and an instance is
                // created per attribute.
                IFormLinkFilter filter = (IFormLinkFilter) Activator.CreateInstance(t);
                lock (_filtersLock)
                {
                    List<IFormLinkFilter> filters = new List<IFormLinkFilter>(_filters);
                    filters.Add(filter);
                    _filters = filters;
                }
            }
        }
        #endregion
    }
}
