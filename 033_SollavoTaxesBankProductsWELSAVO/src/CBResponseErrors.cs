/*
 * Keeps response error entries in a private list in the order they were added and exposes them by
 * position, by error number and by enumeration, with a COM-visible auto-dual interface. Lookup by
 * error number goes through the private GetError, which scans the list and matches without regard
 * to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using System.Collections;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
    [Guid("7D2225A2-A77D-4580-9FE1-AD883A797463"), ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CBResponseErrors : IResponseErrorCollection, IEnumerable<ICBResponseError>, IEnumerable
    {
        /// <summary>
        /// The only state. It is readonly, so the list object is never replaced, but Add, Insert
        /// and Remove change its contents.
        /// </summary>
        readonly List<ICBResponseError> errors;

        public CBResponseErrors()
        {
            this.errors = new List<ICBResponseError>();
        }

        #region IResponseErrorCollection Members

        public ICBResponseError this[int index]
        {
            // Relies on List indexing, so an index below zero or at or beyond Count throws
            // ArgumentOutOfRangeException.
            get { return errors[index]; }
        }

        /// <summary>
        /// Unlike the integer indexer, an unknown code does not throw. It returns null.
        /// </summary>
        public ICBResponseError this[string errCde]
        {
            get { return GetError(errCde); }
        }

        /// <summary>
        /// Null is rejected here, but duplicates are accepted and stored again.
        /// </summary>
        public void Add(ICBResponseError cbError)
        {
            if (cbError == null)
            {
                throw new ArgumentNullException("cbError");
            }

            this.errors.Add(cbError);
        }

        public int Count
        {
            get { return errors.Count; }
        }

        public int IndexOf(ICBResponseError value)
        {
            return errors.IndexOf(value);
        }

        public void Insert(int index, ICBResponseError value)
        {
            this.errors.Insert(index, value);
        }

        public void Remove(ICBResponseError value)
        {
            this.errors.Remove(value);
        }

        public bool Contains(ICBResponseError value)
        {
            return this.errors.Contains(value);
        }

        public IEnumerator<ICBResponseError> GetEnumerator()
        {
            return this.errors.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        private ICBResponseError GetError(string errCde)
        {
            // Compares ordinally and ignores case, so "e100" matches an entry whose ErrorNumber is
            // "E100". FirstOrDefault returns the earliest match, so a later entry with the same
            // number can only be reached by index or enumeration.
            return this.errors.FirstOrDefault((error) => string.Compare(error.ErrorNumber, errCde, StringComparison.OrdinalIgnoreCase) == 0);
        }

        private ICBResponseError GetError(int index)
        {
            return errors[index];
        }
    }
}
