/*
 * Indexes EntryLink objects in two PowerCollections multi-maps, one keyed by each link's
 * FromElementReference and one by its ToElementReference, so a link can be found from either end.
 * Adding a sequence and Clear take the writer side of one static ReaderWriterLock, and queries
 * take the reader side. Each wait gives up after 5000 ms with an ApplicationException. Query
 * results are copied into new lists before the lock is released.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Wintellect.PowerCollections;
using ElementReference = FenteDor.Forms.Core.ElementReference;

namespace FenteDor.Forms.StaticData
{
    public class EntryLinkStaticData
    {
        /// <summary>
        /// Static, so every instance shares it, and a writer on any instance blocks readers on all
        /// of them.
        /// </summary>
        private static ReaderWriterLock _lock = new ReaderWriterLock();
        private const int _lockTimeout = 5000; // Timeout value for lock acquisitions

        /// <summary>
        /// false rejects duplicate values per key, so the same link added twice under one key is
        /// kept once.
        /// </summary>
        private MultiDictionary<ElementReference, EntryLink> _usedByMap = new MultiDictionary<ElementReference, EntryLink>(false);
        private MultiDictionary<ElementReference, EntryLink> _usesMap = new MultiDictionary<ElementReference, EntryLink>(false);

        /// <summary>
        /// ReaderWriterLock lets one thread nest reader acquisitions, so callers that already hold
        /// the reader lock can call this. The copy is taken while no writer runs.
        /// </summary>
        private static ICollection<EntryLink> ConvertToList(ICollection<EntryLink> values)
        {
            _lock.AcquireReaderLock(_lockTimeout);
            try
            {
                return new List<EntryLink>(values);
            }
            finally
            {
                _lock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// The whole batch goes in under one writer lock. Links added before an exception stay in
        /// both maps.
        /// </summary>
        public void Add(System.Collections.Generic.IEnumerable<EntryLink> list)
        {
            _lock.AcquireWriterLock(_lockTimeout);
            try
            {
                foreach (EntryLink link in list)
                {
                    Add(link);
                }
            }
            finally
            {
                _lock.ReleaseWriterLock();
            }
        }

        // Mustn't do any acquiring of locks here.  Doing this within a _lock.AcquireWriterLock.
        public void Add(EntryLink link)
        {
            _usedByMap.Add(link.FromElementReference, link);
            _usesMap.Add(link.ToElementReference, link);
        }

        public ICollection<EntryLink> GetAllLinks()
        {
            return ConvertToList(_usedByMap.Values);
        }

        /// <summary>
        /// Returns links whose source is reference. For a missing key the indexer gives an empty
        /// collection rather than an exception.
        /// </summary>
        public ICollection<EntryLink> GetEntriesThatUse(ElementReference reference)
        {
            _lock.AcquireReaderLock(_lockTimeout);
            try
            {
                ICollection<EntryLink> links = _usedByMap[reference];
                // An empty result returns a fresh list.
                return links.Count == 0 ? new List<EntryLink>() : ConvertToList(links);
            }
            finally
            {
                _lock.ReleaseReaderLock();
            }
        }

        public ICollection<EntryLink> GetEntriesThatUse(int packageId, int moduleId, int formId, int entryId)
        {
            ElementReference reference = ElementReference.Create(packageId, moduleId, formId, entryId);
            return GetEntriesThatUse(reference);
        }

        /// <summary>
        /// Same as GetEntriesThatUse, but returns links whose target is reference.
        /// </summary>
        public ICollection<EntryLink> GetEntriesReferenced(ElementReference reference)
        {
            _lock.AcquireReaderLock(_lockTimeout);
            try
            {
                ICollection<EntryLink> links = _usesMap[reference];
                return links.Count == 0 ? new List<EntryLink>() : ConvertToList(links);
            }
            finally
            {
                _lock.ReleaseReaderLock();
            }
        }

        public ICollection<EntryLink> GetEntriesReferenced(int packageId, int moduleId,
            int formId, int entryId)
        {
            ElementReference reference = ElementReference.Create(packageId, moduleId, formId, entryId);
            return GetEntriesReferenced(reference);
        }

        /// <summary>
        /// Collects each distinct target form, with no entry id, of links whose source lies in the
        /// same form as form. It works on the GetAllLinks snapshot outside the lock and removes
        /// repeats with List.Contains, which relies on ElementReference equality.
        /// </summary>
        public ICollection<ElementReference> GetFormsThatReference(ElementReference form)
        {
            List<ElementReference> formIds = new List<ElementReference>();
            ICollection<EntryLink> allLinks = GetAllLinks();
            foreach (EntryLink link in allLinks)
            {
                if (link.FromElementReference.IsSameForm(form))
                {
                    ElementReference uses = ElementReference.Create(link.ToPackageId, link.ToModuleId, link.ToFormId);
                    if(!formIds.Contains(uses))
                    {
                        formIds.Add(uses);
                    }
                }
            }
            return formIds;
        }

        /// <summary>
        /// Both maps are emptied under one writer lock, so a reader never sees one cleared and the
        /// other not.
        /// </summary>
        public void Clear()
        {
            _lock.AcquireWriterLock(_lockTimeout);
            try
            {
                _usedByMap.Clear();
                _usesMap.Clear();
            }
            finally
            {
                _lock.ReleaseWriterLock();
            }
        }
    }
}
