/*
 * Holds an ordered list of PDF objects that form a PDF array. The loader fills it with Add when it
 * reads ']', because LoadObjectFromStream refuses to load anything. SaveObjectToStream writes the
 * elements between brackets, Clone copies each element into another document, and Dispose releases
 * the elements.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;

namespace MELREMEX.PdfMerge
{
    class PDFArray : PDFObject, IEnumerable
    {
        List<PDFObject> Container;

        public IEnumerator GetEnumerator()
        {
            return Container.GetEnumerator();
        }
        public PDFArray() : base()
        {
            Container = new List<PDFObject>();
        }
        public Int32 Count
        {
            get {
                return Container.Count;
            }
        }

        public PDFObject this[Int32 index]
        {
            get
            {
                return Container[index];
            }
            set
            {
                // Only the setter checks bounds, and it throws a plain Exception; the getter
                // relies on List<T>, which throws ArgumentOutOfRangeException.
                if (index < 0 || index >= Container.Count)
                    throw new Exception("Index " + index.ToString() + " out of Array bounds");

                Container[index] = value;
            }
        }
        public void Add(PDFObject obj)
        {
            this.Container.Add(obj);
        }
        /// <summary>
        /// List&lt;T&gt;.Remove compares with Equals, so for indirect objects it removes the first
        /// element with the same object and generation numbers, not necessarily the same instance.
        /// </summary>
        public Boolean Remove(PDFObject obj)
        {
            return this.Container.Remove(obj);
        }
        public void Remove(int index)
        {
            this.Container.RemoveAt(index);
        }
        internal override void LoadObjectFromStream(Stream stream, long Position, long Length)
        {
            throw new Exception("Cannot load data for Array objects. List must be filled by document loader manually");
        }

        internal override void SaveObjectToStream(Stream stream, PDFObject Caller)
        {
            stream.WriteByte((byte)'[');
            foreach (PDFObject obj in Container)
            {
                // Each element is preceded by a space unless it is a PDFArray that matches none of
                // the other listed types. Elements write themselves with this array as caller, so
                // indirect objects appear as 'n g R' references.
                if (!(obj is PDFArray) || obj is PDFDictionary || obj is PDFHexData || obj is PDFName || obj is PDFString)
                    stream.WriteByte((byte)' ');
                obj.SaveObjectToStream(stream, this);
            }
            stream.WriteByte((byte)']');
        }

        internal override PDFObject Clone(PdfDocument NewOwner)
        {
            PDFArray array = new PDFArray();

            foreach (PDFObject obj in Container)
            {
                array.Add(obj.Clone(NewOwner));
            }

            return array;
        }

        /// <summary>
        /// The list is detached before the elements are disposed. After that, Count, the indexer
        /// and enumeration can no longer be used.
        /// </summary>
        internal override void Dispose()
        {
            if (Container != null)
            {
                List<PDFObject> TmpContainer = Container;
                Container = null;

                foreach (PDFObject obj in TmpContainer)
                {
                    obj.Dispose();
                }

                TmpContainer.Clear();
                TmpContainer = null;
            }
        }
    }
}
