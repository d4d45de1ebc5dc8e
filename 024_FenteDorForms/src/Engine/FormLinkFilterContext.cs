using System;
using System.Collections.Generic;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Holds contextual information for selecting FormLinks from a binder.
    /// </summary>
    public class FormLinkFilterContext
    {
        #region Instance data

        /// <summary>
        /// The constructor does not check binder or linkFrom for null. IsValid reports whether
        /// either is missing.
        /// </summary>
        private Binder _binder;
        private Core.ElementReference _linkFrom;
        /// <summary>
        /// Never reassigned, so Links is never null.
        /// </summary>
        private List<FormLink> _links = new List<FormLink>();
        #endregion

        #region Constructor
        /// <summary>
        /// Create a new FormLinkFilterContext
        /// </summary>
        /// <param name="binder"></param>
        /// <param name="linkFrom"></param>
        public FormLinkFilterContext(Binder binder, Core.ElementReference linkFrom)
        {
            this._binder = binder;
            this._linkFrom = linkFrom;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the binder associated with this context
        /// </summary>
        public Binder Binder
        {
            get { return this._binder; }
        }

        /// <summary>
        /// The reference to the element which will be the starting point for the link, may be specific or of
        /// the All variety.
        /// </summary>
        /// <remarks>
        /// Using an All-style reference allows callers to filter by type of link in situations where it
        /// may be difficult to find, for example, a specific wage element or indicator element.
        /// </remarks>
        public Core.ElementReference LinkFrom
        {
            get { return this._linkFrom; }
        }

        /// <summary>
        /// Gets the Collection of proposed links between the LinkFrom and another element.
        /// </summary>
        public ICollection<FormLink> Links
        {
            // Returns the live list, so changes made through it act on this context.
            get { return this._links; }
        }

        /// <summary>
        /// Gets a value indicating whether or not this context is valid and has all the necessary
        /// information to perform filtering
        /// </summary>
        /// <remarks>
        /// Typically a FormLinkFilterContext that is not valid results from an error defining the context,
        /// callers should check this property before applying the filter.
        /// </remarks>
        public bool IsValid
        {
            // Callers should test this before filtering, since the constructor accepts null
            // arguments.
            get { return (this._binder != null && this._linkFrom != null && this._links != null); }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Add a FormLink to the context
        /// </summary>
        /// <param name="link"></param>
        /// <remarks>
        /// This method should be used in preference to the Links collection, it permits future modifications
        /// to the FormLinkFilterContext without a break to Callers.
        /// </remarks>
        public void Add(FormLink link)
        {
            // The list accepts null links.
            this._links.Add(link);
        }

        ///<summary>
        ///Remove elements matching the predicate from the context
        ///</summary>
        ///<param name="match">the predicate to match</param>
        ///<returns>the number of items removed</returns>
        public int RemoveAll(Predicate<FormLink> match)
        {
            // A null predicate throws ArgumentNullException.
            return this._links.RemoveAll(match);
        }

        #endregion
    }
}
