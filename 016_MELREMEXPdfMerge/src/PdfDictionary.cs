/*
 * Holds a PDF dictionary in memory and writes it out as a << key value ... >> block. Keys added
 * through the string indexer are stored as PDFName objects, and values are PDFObjects. Entries are
 * filled in by other code, since loading a dictionary from a stream throws. Clone and Dispose walk
 * every entry and recurse into the values.
 */
#region Using Directives

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace MELREMEX.PdfMerge
{
    internal class PDFDictionary : PDFObject, IEnumerable
    {
        private Dictionary<object, PDFObject> dictionary;

        /// <summary>
        /// Initializes a new instance of the PDFDictionary class   
        /// </summary>
        public PDFDictionary()
        {            
            this.dictionary = new Dictionary<object, PDFObject>();
        }

        public IEnumerator GetEnumerator()
        {
            return dictionary.GetEnumerator();
        }

        public bool ContainsKey(string KeyName)
        {
            return dictionary.ContainsKey(KeyName);
        }

        public bool ContainsKey(PDFName KeyName)
        {
            return dictionary.ContainsKey(KeyName);
        }

        /// <summary>
        /// Reading a missing key gives null, and assigning null removes the key, so this setter
        /// never stores a null value. A new key is wrapped in a PDFName, while an existing key
        /// keeps its stored key object and only its value changes.
        /// </summary>
        public PDFObject this[string KeyName]
        {
            get
            {
                if (dictionary.ContainsKey(KeyName))
                    return dictionary[KeyName];
                return null;
            }
            set
            {
                if (null == value)
                {
                    if (dictionary.ContainsKey(KeyName))
                        dictionary.Remove(KeyName);
                    return;
                }

                if (dictionary.ContainsKey(KeyName))
                {
                    dictionary[KeyName] = value;
                }
                else
                {
                    PDFName name = new PDFName(KeyName);
                    dictionary.Add(name, value);
                }
            }
        }

        /// <summary>
        /// Adds or replaces the entry under the given PDFName; unlike the string setter, a null
        /// value is stored rather than removing the key.
        /// </summary>
        public PDFObject this[PDFName KeyName]
        {
            get
            {
                if (dictionary.ContainsKey(KeyName))
                    return dictionary[KeyName];
                return null;
            }
            set
            {
                try
                {
                    dictionary[KeyName] = value;
                }
                catch
                {
                    throw new Exception("Name [" + KeyName.Value + "] not found");
                }
            }
        }

        /// <summary>
        /// Passes the raw entry, or null when the key is missing, to PDFUtils.SolveIndirection.
        /// </summary>
        public PDFObject RetrieveValue(string KeyName)
        {
            return PDFUtils.SolveIndirection(this[KeyName]);
        }


        #region PDFObject Members

        internal override void LoadObjectFromStream(Stream stream, long Position, long Length)
        {
            throw new Exception("Cannot load data for Dictionary objects. List must be filled by document loader manually");
        }

        /// <summary>
        /// Each entry becomes key, space, value and a newline, all between &lt;&lt; and &gt;&gt;;
        /// entry order follows the enumeration of the underlying Dictionary.
        /// </summary>
        internal override void SaveObjectToStream(Stream stream, PDFObject Caller)
        {
            stream.WriteByte((byte)'<');
            stream.WriteByte((byte)'<');
            foreach (KeyValuePair<object, PDFObject> kvp in this.dictionary)
            {
                ((PDFObject)kvp.Key).SaveObjectToStream(stream, this);
                stream.WriteByte((byte)' ');
                kvp.Value.SaveObjectToStream(stream, this);
                stream.WriteByte((byte)'\n');
            }
            stream.WriteByte((byte)'>');
            stream.WriteByte((byte)'>');
        }

        /// <summary>
        /// Values are cloned for the new owner, but the key objects are shared with the source.
        /// </summary>
        internal override PDFObject Clone(PdfDocument NewOwner)
        {
            PDFDictionary newDictionary = new PDFDictionary();

            foreach (KeyValuePair<object, PDFObject> kvp in this.dictionary)
            {
                newDictionary.dictionary.Add(kvp.Key, kvp.Value.Clone(NewOwner));
            }

            return newDictionary;
        }

        internal override void Dispose()
        {
            if (null != this.dictionary)
            {
                // The field is cleared before the entries are disposed, so a repeat Dispose finds
                // null and returns.
                Dictionary<object, PDFObject> tmpDictionary = this.dictionary;
                this.dictionary = null;

                foreach (KeyValuePair<object, PDFObject> kvp in tmpDictionary)
                {
                    ((PDFObject)kvp.Key).Dispose();
                    kvp.Value.Dispose();
                }
                tmpDictionary.Clear();
                tmpDictionary = null;
            }
        }

        #endregion
    }
}
