/*
 * Shared state passed between the view-resolution steps. It holds the binder to read, an optional
 * predicate on form views, the view families, and lists of forms, static form data and resolved
 * form views. Gathering steps append through the Add methods, filter steps replace a list with its
 * matching items, and the resolve step reads forms, static data, families and the predicate, then
 * appends form view infos.
 */
#region Using...

using System;
using System.Collections.Generic;
using FenteDor.Forms.Core;
using FenteDor.Forms.Engine;
using FenteDor.Forms.StaticData;

#endregion

namespace FenteDor.Forms.Views
{
    /// <summary>
    /// The context is used to share state between the individual steps of the pipeline.
    /// </summary>
    public class ViewResolutionPipelineContext: PipelineContext
    {
        #region Private

        private Binder _binder;
        private Predicate<FormViewInfo> _formViewPredicate;
        private List<ViewFamily> _families = new List<ViewFamily>();
        private List<Form> _forms = new List<Form>();
        private List<FormStaticData> _staticData = new List<FormStaticData>();
        private List<FormViewInfo> _formViews = new List<FormViewInfo>();

        #endregion

        #region Constructor

        public ViewResolutionPipelineContext()
        {  }

        #endregion

        #region Public Properties

        public Binder Binder
        {
            // Must be set before the gathering steps run, because they call it directly.
            get { return _binder; }
            set { _binder = value; }
        }

        /// <summary>
        /// Null unless set; the resolve step passes it unchanged to ViewServices.GetViews.
        /// </summary>
        public Predicate<FormViewInfo> FormViewPredicate
        {
            get { return _formViewPredicate; }
            set { _formViewPredicate = value; }
        }

        public ICollection<ViewFamily> Families
        { get { return _families; } }

        public ICollection<Form> Forms
        { get { return _forms; } }

        public ICollection<FormStaticData> StaticData
        { get { return _staticData; } }

        public ICollection<FormViewInfo> FormViewInfos
        { get { return _formViews; } }

        #endregion

        #region Public Methods

        /// <summary>
        /// Null input throws, but duplicates are kept, so running a gathering step twice lists each
        /// form twice.
        /// </summary>
        public void AddForms(IEnumerable<Form> forms)
        {
            if (forms == null)
                throw new ArgumentNullException("forms");

            _forms.AddRange(forms);
        }

        public void AddFormStaticData(IEnumerable<FormStaticData> staticData)
        {
            if (staticData == null)
                throw new ArgumentNullException("staticData");

            _staticData.AddRange(staticData);
        }

        public void AddViewFamilies(IEnumerable<ViewFamily> families)
        {
            if (families == null)
                throw new ArgumentNullException("families");

            _families.AddRange(families);
        }

        public void AddFormViewInfos(IEnumerable<FormViewInfo> items)
        {
            if (items == null)
                throw new ArgumentNullException("items");

            _formViews.AddRange(items);
        }

        /// <summary>
        /// A null predicate keeps every form. Otherwise the list is replaced by a new one holding
        /// only the matches, so a collection obtained earlier from Forms does not show the
        /// filtering.
        /// </summary>
        public void FilterForms(Predicate<Form> match)
        {
            if (match == null)
                return;

            _forms = _forms.FindAll(match);
        }

        public void FilterFormStaticData(Predicate<FormStaticData> match)
        {
            // Works the same way as FilterForms, but on the static data list.
            if (match == null)
                return;

            _staticData = _staticData.FindAll(match);
        }

        #endregion
    }
}
