using System;
using System.Collections.Generic;
using System.IO;

namespace MELREMEX.PdfMerge.Images
{
	/// <summary>
	/// Represents the type of a PDF object
	/// </summary>
	internal enum PDFObjectType
	{
		/// <summary>
		/// The PDF type is a Boolean
		/// </summary>
		Boolean,
		/// <summary>
		/// The PDF type is a Number. PDF numbers can be integer or floating point type
		/// </summary>
		Numeric,
		/// <summary>
		/// The PDF type is hexexadecimal (hex) data
		/// </summary>
		HexData,
		/// <summary>
		/// The PDF type is a string
		/// </summary>
		String,
		/// <summary>
		/// The PDF type is a Name.
		/// </summary>
		Name,
		/// <summary>
		/// The PDF type is a array. PDF arrays mapt directly to .NET IList interface and is represented internally as a List
        /// </summary>
		Array,
        /// <summary>
        /// The PDF type is a dictionary. PDF dictionaries maps directly to .NET Dictionary type, keys are converted (or rather retrieved) as a String type
        /// </summary>
		Dictionary,
        /// <summary>
        /// The PDF type is a null object
        /// </summary>
		Null,
        /// <summary>
        /// The object is a indirect object. Indirect objects can be numbered so they can be referenced within the PDF document. 
        /// If reference is done, a new PDFIndirectObject is created, pointing to the directed PDF object
        /// </summary>
		IndirectObject,
		/// <summary>
		/// The object is a reference to a PDF indirect object
		/// If you want to expand the inner PDF object, call it PDFIndirectObject.Inner property
		/// </summary>
		Reference,
        /// <summary>
        /// A special PDF object that we call PDF stream. Stream objects has attach a PDF Dictionary that describes the stream, and the stream itself
        /// </summary>
		Stream,
        /// <summary>
        /// This is a indentifier PDF type only, used when PDF parser cannot identify the type. 
        /// This PDF type never appear in a document
        /// </summary>
		Unknown
	}

    /// <summary>
    /// A delegate event handler that is called when an image has been extracted
    /// </summary>
    /// <param name="ExtractedImage">The extracted image</param>
    public delegate void OnImageExtractedEvent(System.Drawing.Bitmap ExtractedImage);
    /// <summary>
    /// A delegate event handler that is called as different milleston has been achieved by the extrator
    /// </summary>
    /// <param name="ProcessDonePercent">A value indicating the percentage of completion</param>
    public delegate void OnUpdateProgressEvent(double ProcessDonePercent);
}
