using System;
using System.Collections;
using System.Collections.Generic;

namespace MELREMEX.PdfMerge.Images
{
	/// <summary>
	/// Represents a PDF dictionary object
	/// A dictionary object is an associative table containing pairs of 
	/// objects known as the dictionary's entries.
	/// The first element of each entry is the key and the second element is 
	/// the value.
	/// </summary>
	internal class PDFDictionary : PDFObject, IEnumerable
	{
	    /// <summary>
		/// Creates a new empty dictionary
		/// </summary>
		public PDFDictionary()
		{
			// Keys are stored as object so that both string and PDFName lookups work;
			// PDFName.Equals accepts a string, so a name key and a string key with the same text
			// match.
			Data= new Dictionary<object,PDFObject>();
            this.PDFObjectType = PDFObjectType.Dictionary;
		}
        /// <summary>
        /// Gets the dictionary enumerator
        /// </summary>
        /// <returns>An Iteration over dictionary data</returns>
		public IEnumerator GetEnumerator()
		{
            return ((Dictionary<object, PDFObject>)Data).GetEnumerator();
		}
		/// <summary>
		/// Gets if the dictionary contains a key by its name
		/// </summary>
		/// <param name="KeyName">The value to search</param>
		/// <returns>true if the dictionary has the specified key</returns>
		public bool ContainsKey(string KeyName)
		{
			return ((Dictionary<object,PDFObject>)Data).ContainsKey(KeyName);
		}
        public bool ContainsKey(PDFName KeyName)
        {
            return ((Dictionary<object, PDFObject>)Data).ContainsKey(KeyName);
        }

		/// <summary>
		/// Gets or sets the value of the dictionary by its name
		/// </summary>
		public PDFObject this[string KeyName]
		{
			get
			{
				// A missing key yields null rather than throwing, so callers test the result for
				// null.
				Dictionary<object,PDFObject> inner= (Dictionary<object,PDFObject>)Data;
				if(inner.ContainsKey(KeyName))
				{
					return inner[KeyName];
				}
				else
				{
					return null;
				}
			}
			set
			{
				Dictionary<object,PDFObject> inner= (Dictionary<object,PDFObject>)Data;
				
				//If mean to remove the named object?
				if(value==null)
				{
					if(inner.ContainsKey(KeyName))
					{
						inner.Remove(KeyName);
					}
					return;
				}

				
				
				// Parent and Owner are set before the value is stored, so every stored value
				// points back to this dictionary.
				value.Parent=this;	//can be a pdfobject
				value.Owner=Owner;

				// An existing key keeps its original key object; only the value is replaced.
				if(inner.ContainsKey(KeyName))
				{
					inner[KeyName]=value;
				}
				else
				{
					//Currently, Keys can only be string or PDFName objects
					//A PDF name will be stored for backward compatibility
					PDFName pdfk= new PDFName(KeyName);
					pdfk.Owner=Owner;
					pdfk.Parent=this;

					inner.Add(pdfk,value);
				}
			}
		}
		/// <summary>
		/// Gets or sets the value of the dictionary by its PDF name object
		/// </summary>
		public PDFObject this[PDFName KeyName]
		{
			get
			{
				Dictionary<object,PDFObject> inner= (Dictionary<object,PDFObject>)Data;
				if(inner.ContainsKey(KeyName))
				{
					return inner[KeyName];
				}
				else
				{
					return null;
				}
			}
			set
			{
				Dictionary<object,PDFObject> inner= (Dictionary<object,PDFObject>)Data;
				// Unlike the string indexer, a null value here throws rather than removing the
				// entry, because value.Parent is dereferenced.
				try
				{
					value.Parent=this;	//Every value of a dictionary must be a PDFObject, so this is valid!
					value.Owner=Owner;

					//This will throw a exception if name was not found
					inner[KeyName]=value;
				}
				catch
				{
					// Any failure, including a null value, is reported as a missing name.
					throw new Exception("Name [" + KeyName.Value + "] not found");
				}
			}
		}
		/// <summary>
		/// Gets a value searching its name; if the value is a indirect object, it will be deferenced (solved)
		/// Porpouse is for quick access to values of dictionary
		/// </summary>
		/// <param name="KeyName">The name of the value to search</param>
		/// <returns>The solved pdf object or null if not found</returns>
		public PDFObject RetrieveValue(string KeyName)
		{
			// A key that is not found passes null on to SolveIndirection.
			return PDFUtils.SolveIndirection(this[KeyName]);
		}

        public override void LoadDataFrom(byte[] block, int Index, int Length)
        { 
            // Dictionaries cannot be parsed from raw bytes; entries are only added through the
            // indexers.
            throw new Exception("Cannot load data for Dictionary objects. List must be filled by document loader manually");
        }
	}
}
