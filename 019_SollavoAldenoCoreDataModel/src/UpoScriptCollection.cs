/*
 * Wraps an IList<UpoScript> behind the non-generic ICollection interface plus a typed indexer, Add
 * and Clear. Every member delegates to the one inner list, and GetList hands out that same list,
 * so changes made through either path are seen by both.
 */
using System;
using System.Collections.Generic;
namespace Sollavo.Aldeno.Core.DataModel
{
    public interface IUpoScriptCollection : System.Collections.ICollection
    {
        UpoScript this[int index] { get; set; }

        void Add(UpoScript pUpoScript);

        void Clear();
    }

    [Serializable()]
    public class UpoScriptCollection : IUpoScriptCollection
    {
        private IList<UpoScript> _arrayInternal;

        public UpoScriptCollection()
        {
            _arrayInternal = new List<UpoScript>();
        }

        /// <summary>
        /// Keeps the passed list itself instead of a copy, so the caller's later changes show
        /// through; a null source becomes a new empty List.
        /// </summary>
        public UpoScriptCollection(IList<UpoScript> pSource)
        {
            _arrayInternal = pSource;
            if (_arrayInternal == null)
            {
                _arrayInternal = new List<UpoScript>();
            }
        }

        public UpoScript this[int index]
        {
            get { return _arrayInternal[index]; }
            set { _arrayInternal[index] = value; }
        }

        public int Count
        {
            get { return _arrayInternal.Count; }
        }

        public bool IsSynchronized
        {
            // No locking is done; threads sharing the collection can lock on SyncRoot, which is
            // the inner list.
            get { return false; }
        }

        public object SyncRoot
        {
            get { return _arrayInternal; }
        }

        public void CopyTo(Array array, int index)
        {
            // The cast requires a UpoScript[]; an object[] or other array type throws
            // InvalidCastException before anything is copied.
            _arrayInternal.CopyTo((UpoScript[])array, index);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _arrayInternal.GetEnumerator();
        }

        public void Add(UpoScript pUpoScript)
        {
            _arrayInternal.Add(pUpoScript);
        }

        public void Clear()
        {
            _arrayInternal.Clear();
        }

        public IList<UpoScript> GetList() 
        { 
            return _arrayInternal; 
        } 

    }
}
