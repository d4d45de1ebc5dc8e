namespace FenteDor.Forms.Engine
{
    using System;
    using System.Collections.Generic;
    using FenteDor.Forms.Core;
    using FenteDor.Forms.Properties;
    using FenteDor.Forms.StaticData;
    using System.Linq;
    using Wintellect.PowerCollections;

    /// <summary>
    /// Fills a <see cref="FormLinkFilterContext"/> with the links available from a form or field
    /// </summary>
    public static class FormLinkFilterContextBuilder
    {
        /// <summary>
        /// Treats references as equal when package, module and form match, so entry and copy are
        /// ignored and the set keeps one reference per form.
        /// </summary>
        private class DuplicateElementReferenceComparer : IEqualityComparer<ElementReference>
        {
            private static IEqualityComparer<ElementReference> _instance = new DuplicateElementReferenceComparer();

            public static IEqualityComparer<ElementReference> Instance
            {
                get { return _instance; }
            }

            public DuplicateElementReferenceComparer()
            {
            }

            #region IEqualityComparer<ElementReference> Members

            public bool Equals(ElementReference x, ElementReference y)
            {
                // Null arguments throw rather than compare equal, so the input list must not hold
                // null references.
                if (x == null)
                {
                    throw new ArgumentNullException("x");
                }
                if (y == null)
                {
                    throw new ArgumentNullException("y");
                }

                return (x.PackageId == y.PackageId && x.ModuleId == y.ModuleId && x.FormId == y.FormId);
            }

            public int GetHashCode(ElementReference obj)
            {
                if (obj == null)
                {
                    throw new ArgumentNullException("obj");
                }

                // The hash is the sum of the three ids, so it agrees with Equals; different forms
                // can share a sum (package 1, module 2 and package 2, module 1), which only costs
                // a collision.
                return (obj.PackageId + obj.ModuleId + obj.FormId);
            }

            #endregion
        }

        /// <summary>
        /// Get form references that are linking to another form
        /// </summary>
        /// <param name="linkFrom"></param>
        /// <returns></returns>
        private static ElementReference[] GetFormsLinkedTo(ElementReference linkFrom)
        {
            EntryLinkStaticData entryLinkData = StaticDataManager.GetEntryLinkStaticData();

            // The links are looked up against the static reference, so every copy of the source
            // form gives the same set.
            ICollection<EntryLink> entryLinks = entryLinkData.GetEntriesReferenced(linkFrom);

            ICollection<ElementReference> formReferences = ExtractLinkableReferences(entryLinks);

            // Self-links are dropped before de-duplication, since a form never offers a link to
            // itself.
            formReferences = RemoveReferencesToLinkFromForm(linkFrom, formReferences);

            return RemoveDuplicates(formReferences);
        }

        /// <summary>
        /// Remove unwanted form references, such as ones deriving from one's own form
        /// </summary>
        /// <param name="linkFrom"></param>
        /// <param name="links"></param>
        /// <returns></returns>
        private static ICollection<ElementReference> RemoveReferencesToLinkFromForm( ElementReference linkFrom, IEnumerable<ElementReference> links )
        {
            List<ElementReference> list = new List<ElementReference>();

            foreach ( ElementReference term in links )
            {
                if ( !term.IsSameForm( linkFrom ) )
                {
                    list.Add( term );
                }
            }
            
            return list;
        }

        /// <summary>
        /// Extract form references from EntryLinks
        /// </summary>
        /// <param name="links"></param>
        /// <returns></returns>
        private static ICollection<ElementReference> ExtractLinkableReferences( IEnumerable<EntryLink> links )
        {
            List<ElementReference> references = new List<ElementReference>();

            foreach ( EntryLink link in links )
            {
                references.Add( link.FromElementReference );
            }

            return references;
        }

        /// <summary>
        /// Remove duplicates in the reference list
        /// </summary>
        /// <param name="referencesToDeDupe"></param>
        /// <returns></returns>
        private static ElementReference[] RemoveDuplicates( IEnumerable<ElementReference> referencesToDeDupe )
        {
            // The Set keeps one reference per form under the comparer above, so several fields
            // linking from the same form give one result.
            Set<ElementReference> deduper = new Set<ElementReference>( referencesToDeDupe, DuplicateElementReferenceComparer.Instance );

            return deduper.ToArray();
        }

        /// <summary>
        /// Fill FormLinkContext with links to existing forms matching given references
        /// </summary>
        /// <param name="context"></param>
        /// <param name="formReferences"></param>
        private static void FillListWithLinksToExistingForms( FormLinkFilterContext context, IEnumerable<ElementReference> formReferences )
        {
            Binder binder = context.Binder;
            ElementReference linkFrom = context.LinkFrom;
            List<FormLink> links = new List<FormLink>();
            ICollection<Form> copies;

            foreach ( ElementReference reference in formReferences )
            {
                if ( binder.IsFormLoaded( reference ) )
                {
                    copies = binder.GetFormCopies( reference );

                    foreach ( Form copy in copies )
                    {
                        // Only shows copies when the source is a form copy (FormCopy not zero) and
                        // the value can be carried into the target copy; internal copies are never
                        // offered.
                        if ( !copy.IsInternal && linkFrom.FormCopy != 0 && Form.CanCarryValue( binder, copy.Reference, linkFrom ) )
                        {
                            context.Add( new FormLink( linkFrom, FormLinkClassification.Existing, copy ) );

                            // Provide link to a new copy as well
                            if ( copy.IsSpawnable )
                            {
                                // Spawn links are gathered apart from the existing links so the
                                // duplicates by form name can be removed before they are added.
                                links.Add( new FormLink( linkFrom, FormLinkClassification.NewSpawn, copy.StaticData, copy.IsSupporting?linkFrom:null ) );
                            }
                        }
                    }
                }
            }

            // Keep only the first spawn link for each form name
            for ( int i = links.Count - 1; i > 0; i-- )
            {
                for ( int j = 0; j < i; j++ )
                {
                    if ( string.Compare( links[i].StaticData.Name, links[j].StaticData.Name, StringComparison.OrdinalIgnoreCase ) == 0 )
                    {
                        links.RemoveAt( i );
                        // Setting j to i ends the inner loop once entry i is removed, so it is
                        // never compared again.
                        j = i;
                    }
                }
            }

            foreach ( FormLink link in links )
            {
                context.Add( link );
            }
        }

        /// <summary>
        /// Fill FormLinkContext with links to new forms matching given references
        /// </summary>
        /// <param name="context"></param>
        /// <param name="formReferences"></param>
        private static void FillListWithLinksToNewForms( FormLinkFilterContext context, IEnumerable<ElementReference> formReferences )
        {
            FormStaticData form;

            foreach ( ElementReference reference in formReferences )
            {
                form = StaticDataManager.GetFormStaticData( reference );
                if ( !form.IsInternal )
                {
                    // A new load is offered when no copy is loaded, or when the form can be
                    // spawned again although it is loaded.
                    if ( !context.Binder.IsFormLoaded( reference ) || form.IsSpawnable )
                    {
                        // Supporting forms carry the source field as their parent so the new copy
                        // is tied to it.
                        context.Add( new FormLink( context.LinkFrom, FormLinkClassification.NewLoad, form, form.IsSupporting ? context.LinkFrom : null ) );
                    }
                }
            }
        }

        /// <summary>
        /// Fill linking context with form references
        /// </summary>
        /// <param name="context"></param>
        public static void FillContextWithLinksToForms( FormLinkFilterContext context )
        {
            ElementReference reference = context.LinkFrom;

            // Entry-level input is required because the static lookup below needs an EntryId.
            if ( !reference.IsEntryInstanceReference )
            {
                throw new EngineException( "FillContextWithLinksToForms() requires an EntryReference to resolve links" );
            }

            // Build reference to the static form (remove all instance information)
            ElementReference staticFormReference = ElementReference.Create( reference.PackageId, reference.ModuleId, reference.FormId, reference.EntryId );

            // Get form references that relate to this one
            ElementReference[] results = GetFormsLinkedTo( staticFormReference );

            // Existing links are added before new ones, so callers see open copies first.
            FillListWithLinksToExistingForms( context, results );
            FillListWithLinksToNewForms( context, results );
        }

        /// <summary>
        /// Add page 1 form for the form's group along with new instances for supporting forms, if any.
        /// Also add new instance for non-supporting form.
        /// </summary>
        public static void FillContextWithParentForms( FormLinkFilterContext context )
        {
            ElementReference reference = context.LinkFrom;

            // Form links return parent forms w.r.t to a dependent form reference.
            Binder binder = context.Binder;

            // If form is not loaded, select parent form, and link up
            if ( !binder.IsFormLoaded( reference ) )
            {
                FormStaticData generator = StaticDataManager.GetFormStaticData( reference );

                if ( generator.IsSupporting )
                {
                    // A supporting page beyond page 0 is reached through page 1 of its group, and
                    // only when that page is itself supporting; a supporting form at page 0 gives
                    // no link.
                    if ( generator.PageNumber > 0 )
                    {
                        // Build link to generator page 1
                        FormGroupInfo groupInfo = generator.Parent.GetFormGroupInfoByGroupId( generator.FormGroupId );
                        // Page 1 is looked up in the package and module of the reference, so the
                        // group must lie in the same module.
                        generator = StaticDataManager.GetFormStaticData( reference.PackageId, reference.ModuleId, groupInfo.GetFirstPage() );

                        // Only build link if page 1 is supporting
                        if ( generator.IsSupporting )
                        {
                            context.Add( new FormLink( reference, FormLinkClassification.NewLoad, generator ) );
                        }
                    }
                }
                else
                {
                    context.Add( new FormLink( reference, FormLinkClassification.NewLoad, generator ) );
                }
            }

                // Otherwise add all copies containing this field and an additional for each spawnable form
            else
            {
                FormStaticData staticData = StaticDataManager.GetFormStaticData( reference );

                ICollection<Form> copies = binder.GetFormCopies( reference );

                foreach ( Form copy in copies )
                {
                    context.Add( new FormLink( reference, FormLinkClassification.Existing, copy ) );
                }

                if ( staticData.IsSpawnable )
                {
                    context.Add( new FormLink( reference, FormLinkClassification.NewSpawn, staticData ) );
                }
            }

            // Add parent forms of given form. In fact the given form can itself be a parent form.
            {
                ElementReference[] parentForms = binder.GetParentFormsForDependentForm( reference );

                foreach ( ElementReference parent in parentForms )
                {
                    //link within the same form should be EXCLUDED
                    if (parent == reference)
                    {
                        continue;
                    }

                    var staticData = StaticDataManager.GetFormStaticData(parent);

                    if ( !binder.IsFormLoaded( parent ) )
                    {
                        if ( staticData.IsSupporting )
                        {
                            if ( staticData.PageNumber > 0 )
                            {
                                FormGroupInfo groupInfo = staticData.Parent.GetFormGroupInfoByGroupId( staticData.FormGroupId );
                                // The first page is taken from the module of the parent
                                // reference.
                                staticData = StaticDataManager.GetFormStaticData( parent.PackageId, parent.ModuleId, groupInfo.GetFirstPage() );

                                if ( staticData.IsSupporting )
                                {
                                    // The link keeps the dependent reference as its source,
                                    // although the target is the parent's first page.
                                    context.Add( new FormLink( reference, FormLinkClassification.NewLoad, staticData ) );
                                }
                            }
                        }
                        else
                        {
                            context.Add( new FormLink( reference, FormLinkClassification.NewLoad, staticData ) );
                        }
                    }
                    else
                    {
                        ICollection<Form> copies = binder.GetFormCopies( parent );

                        foreach ( Form copy in copies )
                        {
                            context.Add( new FormLink( reference, FormLinkClassification.Existing, copy ) );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add all loaded copies of a form to the context along with a new instance, if the form is spawnable
        /// </summary>
        /// <param name="context"></param>
        public static void FillContextWithLoadedForms( FormLinkFilterContext context )
        {
            ElementReference reference = context.LinkFrom;
            ICollection<Form> copies = context.Binder.GetFormCopies( reference );
            foreach ( Form copy in copies )
            {
                if ( !copy.IsInternal )
                {
                    context.Add( new FormLink( reference, FormLinkClassification.Existing, copy ) );
                }
            }

            FormStaticData staticData = StaticDataManager.GetFormStaticData( reference );

            // With no loaded copies a new load is offered; otherwise a spawn is offered only for
            // spawnable forms. An internal-only set of copies still counts as loaded.
            if ( copies.Count == 0 )
            {
                context.Add(new FormLink(reference, FormLinkClassification.NewLoad, staticData ));
            }
            else if ( staticData.IsSpawnable )
            {
                context.Add( new FormLink( reference, FormLinkClassification.NewSpawn, staticData ) );
            }
        }
    } // end FormLinkFilterContextBuilder class
}
